/*
 * Shows a read-only source path and a caption built from a name, and lets the user enter a new
 * path and confirm or cancel. When the form is first shown, it starts a background
 * DownloadPageTask for the path. When that task finishes, the dialog either reports the error in
 * the status bar or records whether the result is running. That flag then decides which operation
 * the confirm button binds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using cylelin.ui.Properties;

sealed class PageSelectionDialog : StatusDialog {
  static readonly Size defSize= new Size( 600, 400 );

  /// <summary>
  /// Stays false until the background task succeeds, so confirming earlier binds
  /// RecordLoadOperation.
  /// </summary>
  bool shouldRename;
  readonly string path;
  readonly string name;

  IContainer components;
  PictureBox stateIcon;
  TextLabel lblDescription;
  ActionButton btnCancel;
  ActionButton btnSkip;
  InputTextBox newFilePath;
  TextBox srcFilePath;
  TextLabel lblNewFilePath;
  TextLabel llEditFileName;
  TextLabel lblExists;
  PictureBox progressIcon;
  TextLabel itemExistsLabel;
  SeparatorLine separator;
  StatusStrip statusbar;
  ToolStripStatusLabel statusLabel;
  EditBox newFileSize;

  public PageSelectionDialog(string path, string name): base( defSize, null ) {
    InitializeComponent();

    this.path= path;
    this.name= name;

    // OnStart reads path and name, so both fields must be assigned first; OnStop attaches the
    // button click handlers.
    OnStart();
    OnStop();
    Shown+= DlgShown;
  }

  void ShowInfo() {
    BackgroundRunner.RunAsync( new DownloadPageTask(path), ShowInfoDone );
  }

  void ShowInfoDone( object sender, EventArgs e ) {
    // The completion callback may arrive off the UI thread, so it re-enters itself through
    // BeginInvoke before touching any controls.
    if( InvokeRequired ) {
      BeginInvoke( new Action( delegate() { ShowInfoDone( sender, e ); } ) );
      return;
    }

    DownloadPageTask info= sender as DownloadPageTask;
    // On failure shouldRename keeps its earlier value.
    if( !info.IsSucceeded ) {
      ErrorReporter.ShowErrorWithStatus( info, statusLabel );
      return;
    }

    shouldRename= info.Result.IsRunning;
  }

  void Rename() {
    BindResult( new SourceConvertOperation( path, newFilePath.Text ) );
  }

  void Skip() {
    BindResult( new RecordLoadOperation( path, newFilePath.Text ) );
  }

  protected override void OnStart() {
    srcFilePath.Text= path;

    newFileSize.Text= Tk.ItemExistsDialog_Label_Prefix+name+Tk.ItemExistsDialog_Label_Suffix;
    OnInputChanged();
  }

  protected override void OnStop() {
    btnCancel.Click+= btnCancel_Click;
    btnSkip.Click+= btnSkip_Click;
  }

  protected override void Dispose( bool v ) {
    if( v ) {
      if( components!=null ) {
        components.Dispose();
      }
    }

    base.Dispose( v );
  }

  void InitializeComponent() {
    srcFilePath= new TextBox();
    lblNewFilePath= new TextLabel();
    llEditFileName= new TextLabel();
    lblExists= new TextLabel();
    btnCancel= new ActionButton();
    newFilePath= new InputTextBox();
    stateIcon= new PictureBox();
    lblDescription= new TextLabel();
    separator= new SeparatorLine();
    progressIcon= new PictureBox();
    itemExistsLabel= new TextLabel();
    btnSkip= new ActionButton();
    statusbar= new StatusStrip();
    statusLabel= new ToolStripStatusLabel();
    newFileSize= new EditBox();
    ((ISupportInitialize)(stateIcon)).BeginInit();
    ((ISupportInitialize)(progressIcon)).BeginInit();
    statusbar.SuspendLayout();
    SuspendLayout();
    stateIcon.Image= global::cylelin.ui.Properties.Resources.Bitmap109;
    stateIcon.Location= new Point(16, 15);
    stateIcon.Margin= new Padding(4);
    stateIcon.Name= "stateIcon";
    stateIcon.Size= new Size(48, 48);
    stateIcon.SizeMode= PictureBoxSizeMode.AutoSize;
    stateIcon.TabIndex= 0;
    stateIcon.TabStop= false;
    lblDescription.AutoSize= true;
    lblDescription.Location= new Point(79, 47);
    lblDescription.Margin= new Padding(4, 0, 4, 0);
    lblDescription.Name= "lblDescription";
    lblDescription.Size= new Size(478, 16);
    lblDescription.TabIndex= 4;
    lblDescription.Text= "";
    srcFilePath.Anchor= ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)|AnchorStyles.Right));
    srcFilePath.Location= new Point(34, 123);
    srcFilePath.Name= "srcFilePath";
    srcFilePath.ReadOnly= true;
    srcFilePath.Size= new Size(699, 22);
    srcFilePath.TabIndex= 4;
    lblNewFilePath.AutoSize= true;
    lblNewFilePath.Location= new Point(13, 235);
    lblNewFilePath.Margin= new Padding(4, 0, 4, 0);
    lblNewFilePath.Name= "lblNewFilePath";
    lblNewFilePath.Size= new Size(334, 16);
    lblNewFilePath.TabIndex= 40;
    lblNewFilePath.Text= "New name";
    llEditFileName.AutoSize= true;
    llEditFileName.Location= new Point(13, 166);
    llEditFileName.Margin= new Padding(4, 0, 4, 0);
    llEditFileName.Name= "llEditFileName";
    llEditFileName.Size= new Size(71, 16);
    llEditFileName.TabIndex= 21;
    llEditFileName.Text= "linkLabel1";
    lblExists.AutoSize= true;
    lblExists.Font= new Font("Tahoma", 10.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
    lblExists.Location= new Point(79, 15);
    lblExists.Margin= new Padding(4, 0, 4, 0);
    lblExists.Name= "lblExists";
    lblExists.Size= new Size(198, 16);
    lblExists.TabIndex= 14;
    lblExists.Text= "XXXX exists at destination";
    btnCancel.Anchor= ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
    btnCancel.IconIndex= 2;
    btnCancel.Location= new Point(633, 310);
    btnCancel.Margin= new Padding(4);
    btnCancel.Name= "btnCancel";
    btnCancel.Size= new Size(100, 36);
    btnCancel.TabIndex= 3;
    btnCancel.Text= "Cancel";
    btnCancel.TextImageRelation= TextImageRelation.ImageBeforeText;
    btnCancel.UseVisualStyleBackColor= true;
    newFilePath.Anchor= ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)|AnchorStyles.Right));
    newFilePath.Location= new Point(34, 192);
    newFilePath.Name= "newFilePath";
    newFilePath.Size= new Size(699, 22);
    newFilePath.TabIndex= 0;
    separator.Anchor= ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)|AnchorStyles.Right));
    separator.Location= new Point(16, 81);
    separator.Name= "separator";
    separator.Size= new Size(717, 2);
    separator.TabIndex= 35;
    separator.TabStop= false;
    progressIcon.Anchor= ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
    progressIcon.Location= new Point(16, 310);
    progressIcon.Name= "progressIcon";
    progressIcon.Size= new Size(25, 25);
    progressIcon.TabIndex= 39;
    progressIcon.TabStop= false;
    progressIcon.Visible= false;
    itemExistsLabel.AutoSize= true;
    itemExistsLabel.Location= new Point(13, 97);
    itemExistsLabel.Margin= new Padding(4, 0, 4, 0);
    itemExistsLabel.Name= "itemExistsLabel";
    itemExistsLabel.Size= new Size(74, 16);
    itemExistsLabel.TabIndex= 19;
    itemExistsLabel.Text= "Item exists:";
    btnSkip.Anchor= ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
    btnSkip.AutoSize= true;
    btnSkip.AutoSizeMode= AutoSizeMode.GrowAndShrink;
    btnSkip.IconIndex= 1;
    btnSkip.Location= new Point(490, 310);
    btnSkip.Margin= new Padding(4);
    btnSkip.MinimumSize= new Size(100, 36);
    btnSkip.Name= "btnSkip";
    btnSkip.Padding= new Padding(5, 0, 0, 0);
    btnSkip.Size= new Size(126, 36);
    btnSkip.TabIndex= 2;
    btnSkip.Text= "Skip it!";
    btnSkip.TextImageRelation= TextImageRelation.ImageBeforeText;
    btnSkip.UseVisualStyleBackColor= true;
    statusbar.ImageScalingSize= new Size(20, 20);
    statusbar.Items.AddRange(new ToolStripItem[] {
            statusLabel});
    statusbar.Location= new Point(0, 350);
    statusbar.Name= "statusbar";
    statusbar.Size= new Size(746, 22);
    statusbar.TabIndex= 42;
    statusbar.Text= "statusbar";
    statusLabel.Name= "statusLabel";
    statusLabel.Size= new Size(731, 17);
    statusLabel.Spring= true;
    statusLabel.TextAlign= ContentAlignment.MiddleLeft;
    newFileSize.Anchor= ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
    newFileSize.Location= new Point(34, 261);
    newFileSize.Name= "newFileSize";
    newFileSize.ReadOnly= true;
    newFileSize.Size= new Size(699, 22);
    newFileSize.TabIndex= 1;
    AutoScaleDimensions= new SizeF(96F, 96F);
    AutoScaleMode= AutoScaleMode.Dpi;
    ClientSize= new Size(746, 372);
    Controls.Add(this.newFileSize);
    Controls.Add(this.statusbar);
    Controls.Add(this.lblNewFilePath);
    Controls.Add(this.progressIcon);
    Controls.Add(this.separator);
    Controls.Add(this.newFilePath);
    Controls.Add(this.srcFilePath);
    Controls.Add(this.btnSkip);
    Controls.Add(this.llEditFileName);
    Controls.Add(this.itemExistsLabel);
    Controls.Add(this.btnCancel);
    Controls.Add(this.lblExists);
    Controls.Add(this.lblDescription);
    Controls.Add(this.stateIcon);
    Font= new Font("Tahoma", 9.75F);
    Margin= new Padding(4);
    Name= "ItemExistsDlg";
    StartPosition= FormStartPosition.Manual;
    Text= "The item already exists";
    ((ISupportInitialize)(this.stateIcon)).EndInit();
    ((ISupportInitialize)(this.progressIcon)).EndInit();
    this.statusbar.ResumeLayout(false);
    this.statusbar.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();

  }

  void DlgShown( object sender, EventArgs e ) {
    ShowInfo();
  }

  void btnCancel_Click( object sender, EventArgs e ) {
    CloseWithResult( DialogResult.Cancel );
  }

  void btnSkip_Click( object sender, EventArgs e ) {
    // If the running flag is set, a SourceConvertOperation is bound; otherwise a
    // RecordLoadOperation. Both get the source path and the typed new path.
    if( shouldRename ) {
      Rename();
    } else {
      Skip();
    }
  }

  protected override ToolStripStatusLabel StatusLabel { get { return statusLabel; } }

  protected override PictureBox LogoBox { get { return stateIcon; } }

  protected override Image[] ButtonImages { get { return LazyImageSets.EleventhImages; } }

  protected override PictureBox FooterLogo { get { return progressIcon; } }

  protected override Size BaseMinimumSize { get { return defSize; } }

  protected override Button DefaultButton { get { return btnSkip; } }

  protected override void OnInputChanged() {
    // Confirming needs a non-empty new path.
    btnSkip.Enabled= !string.IsNullOrEmpty( newFilePath.Text );
  }

  protected override void SetBusy( bool busy ) {
    progressIcon.Visible= busy;
    itemExistsLabel.Enabled= !busy;
    srcFilePath.Enabled= !busy;
    llEditFileName.Enabled= !busy;
    newFilePath.Enabled= !busy;
    // Leaving busy re-applies the input rule instead of simply enabling btnSkip.
    if( !busy ) {
      OnInputChanged();
    }
  }
}
