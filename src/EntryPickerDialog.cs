/*
 * Shows a list of EntryDefinition records in a details list view and lets the user pick one, which
 * callers read back through SelectedEntry after the dialog closes with OK. The constructor fills
 * one row per entry, and each row keeps its entry in Tag. OK is enabled only while exactly one row
 * is selected, and a double-click routes through the OK button's click. Column widths are
 * recomputed from fixed ratios after filling, after DPI scaling and on every list resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

sealed class EntryPickerDialog : MainForm6
{
	private System.ComponentModel.IContainer components;
	private PictureBox textBoxIcon;
	private TextLabel label1;
	private TextLabel label2;
	private TextLabel label3;
	private SeparatorLine separator1;
	private ScaledListView myLV;
	private ColumnHeader fldN;
	private ActionButton buttonOK;
	/// <summary>
	/// Passed to the base constructor and also returned as the minimum size.
	/// </summary>
	private static readonly Size FormSize = new Size( 710, 525 );
	/// <summary>
	/// One width fraction per list column, in column order; together they add up to 1.0.
	/// </summary>
	private static readonly double[] ColRatios = new double[] { 0.11,
																0.12,
																0.16,
																0.11,
																0.19,
																0.08,
																0.07,
																0.16 };
	private const uint LVM_SCROLL = 0x1014;
	private ActionButton buttonCancel;

	private ColumnHeader fldPath;
	private ColumnHeader header_S;
	private ColumnHeader flakNone;
	private ColumnHeader flagPublic;
	private ColumnHeader flagFolder;
	private ColumnHeader flagLegalHold;
	private ColumnHeader flagReadonly;
	private HelpLinkLabel helpLink;

	public EntryDefinition SelectedEntry
	{
		// Returns null unless exactly one row is selected; the row's Tag holds the entry that
		// AddItemToLV stored.
		get {
			if (!myLV.HasSingleSelection)
				return null;
			return myLV.SelectedItems[0].Tag as EntryDefinition;
		}
	}

	public EntryPickerDialog( string fullPath, EntryDefinition[] entries )
		: base( FormSize )
	{
		InitializeComponent();

		SetLabel3( fullPath );
		HookEvents();
		CommonExtensions.ForEach<EntryDefinition>( entries, AddItemToLV );
		CorrectColWidthsInList();
	}
	protected override PictureBox LogoBox
	{
		get {
			return textBoxIcon;
		}
	}

	protected override Image[] ButtonImages {
		get {
			return ImageSetCatalog.ImageSetEleven;
		}
	}

	protected override Size BaseMinimumSize {
		get {
			return FormSize;
		}
	}

	protected override void ApplyDpiScaling( int dW )
	{
		base.ApplyDpiScaling( dW );
		// Stretches the list to the separator's right edge and down to a scaled 7-pixel gap above
		// the OK button, then redistributes the columns.
		int gap = DpiScaling.ScaleValue( 7, dW );
		myLV.Width = separator1.Right - myLV.Left;
		int hght = buttonOK.Top - gap - myLV.Top;
		myLV.Height = hght;
		CorrectColWidthsInList();
	}

	private void SetLabel3( string fullPath )
	{
		label3.Text = "Choose file \"" + fullPath + "\"";
	}

	private void HookEvents()
	{
		this.helpLink.Click += new System.EventHandler(this.helpLink_Click);
		this.myLV.SelectedIndexChanged += new System.EventHandler(this.myLV_SelectedIndexChanged);
		this.myLV.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.myLV_MouseDoubleClick);
		this.myLV.SizeChanged += new System.EventHandler(this.MyLV_LIST_SizeChanged);
		this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
		this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
	}

	private void CorrectColWidthsInList()
	{
		ColumnHeader[] cols = myLV.ColumnHeaders;
		// Skips resizing if the column count and the ratio count differ.
		if (cols.Length != ColRatios.Length)
			return;
		Size clientSize = myLV.ClientSize;
		// Reserves room for a vertical scrollbar so the columns fit without a horizontal one.
		int width = clientSize.Width - SystemInformation.VerticalScrollBarWidth;
		if (width < cols.Length)
			return;
		int used = 0;
		for (int i = 0; i < cols.Length - 1; i++)
		{
			cols[i].Width = (int)(width * ColRatios[i]);
			used += cols[i].Width;
		}
		// The last column takes the rounding remainder. For a width of 700, the first seven
		// columns get 77, 84, 112, 77, 133, 56 and 49 (588 in total), so the last gets 112.
		cols[cols.Length - 1].Width = width - used;
		// Reading Handle would create it, so the message is sent only once the handle already
		// exists.
		if (myLV.IsHandleCreated)
			NativeMethods.SendMessage(myLV.Handle, LVM_SCROLL, IntPtr.Zero, IntPtr.Zero);
	}

	private void AddItemToLV(EntryDefinition item)
	{
		// Non-required entries are drawn in gray text.
		myLV.Items.Add(new ListViewItem(new string[] {
			ResourceStrings.GetString(42696),
			item.Key,
			item.Hint,
			item.Tooltip,
			item.Resource.FileName,
			item.Value,
			item.Required ? ResourceStrings.GetString(42731) : ResourceStrings.GetString(42724),
			item.Label })
		{  Tag = item,
			ForeColor = item.Required ? SystemColors.WindowText : SystemColors.GrayText});
	}

	private void InitializeComponent()
	{
		textBoxIcon = new PictureBox();
		label1 = new TextLabel();
		label2 = new TextLabel();
		label3 = new TextLabel();
		separator1 = new SeparatorLine();
		myLV = new ScaledListView();
		fldN = new ColumnHeader();
		fldPath = new ColumnHeader();
		header_S = new ColumnHeader();
		flakNone = new ColumnHeader();
		flagPublic = new ColumnHeader();
		flagFolder = new ColumnHeader();
		flagLegalHold = new ColumnHeader();
		flagReadonly = new ColumnHeader();
		buttonOK = new ActionButton();
		buttonCancel = new ActionButton();
		helpLink = new HelpLinkLabel();
		((System.ComponentModel.ISupportInitialize)(this.textBoxIcon)).BeginInit();
		this.SuspendLayout();

		// 
		// textBoxIcon
		// 
		this.textBoxIcon.Image = global::cylelin.ui.Properties.Resources.qx;
		this.textBoxIcon.Location = new System.Drawing.Point(16, 15);
		this.textBoxIcon.Margin = new System.Windows.Forms.Padding(4);
		this.textBoxIcon.Name = "iapp";
		this.textBoxIcon.Size = new System.Drawing.Size(48, 48);
		this.textBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.textBoxIcon.TabIndex = 0;
		this.textBoxIcon.TabStop = false;
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.BackColor = System.Drawing.SystemColors.Control;
		this.label1.Location = new System.Drawing.Point(79, 47);
		this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.label1.Name = "ilbl1";
		this.label1.Size = new System.Drawing.Size(589, 17);
		this.label1.TabIndex = 4;
		this.label1.Text = "File \"E:\\Projects\\cylelin\\build\\s3b.exe\" contains some logging information" +
", which was saved in previous release.";
		this.label1.UseMnemonic = false;
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.BackColor = System.Drawing.SystemColors.Control;
		this.label2.Font = new System.Drawing.Font("Segoe UI", 10.75F,
			System.Drawing.FontStyle.Bold,
			System.Drawing.GraphicsUnit.Point,
			((byte)(204)));
		this.label2.Location = new System.Drawing.Point(79, 15);
		this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.label2.Name = "captionLabel";
		this.label2.Size = new System.Drawing.Size(221, 17);
		this.label2.TabIndex = 14;
		this.label2.Text = "Parquet file viewer";
		this.label2.UseMnemonic = false;
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.BackColor = System.Drawing.SystemColors.Control;
		this.label3.Location = new System.Drawing.Point(13, 97);
		this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.label3.Name = ResourceStrings.GetString(42568);
		this.label3.Size = new System.Drawing.Size(85, 17);
		this.label3.TabIndex = 19;
		this.label3.Text = ResourceStrings.GetString(42399);
		this.label3.UseMnemonic = false;
		// 
		// separator1
		// 
		this.separator1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.separator1.Location = new System.Drawing.Point(16, 81);
		this.separator1.Margin = new System.Windows.Forms.Padding(3);
		this.separator1.Name = "separator1";
		this.separator1.Size = new System.Drawing.Size(1028, 2);
		this.separator1.TabIndex = 35;
		this.separator1.TabStop = false;
		// 
		// myLV
		// 
		this.myLV.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.myLV.Columns.AddRange(new ColumnHeader[] {
			this.fldN,
			this.fldPath,
			this.header_S,
			this.flakNone,
			this.flagPublic,
			this.flagFolder,
			this.flagLegalHold,
			this.flagReadonly });
		this.myLV.ColumnHeaders = new ColumnHeader[] {
			this.fldN,
			this.fldPath,
			this.header_S,
			this.flakNone,
			this.flagPublic,
			this.flagFolder,
			this.flagLegalHold,
			this.flagReadonly };
		this.myLV.FullRowSelect = true;
		this.myLV.GridLines = true;
		this.myLV.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		this.myLV.HideSelection = false;
		this.myLV.Location = new System.Drawing.Point(13, 127);
		this.myLV.Margin = new System.Windows.Forms.Padding(3);
		this.myLV.MultiSelect = false;
		this.myLV.Name = "lv";
		this.myLV.ShowItemToolTips = true;
		this.myLV.Size = new System.Drawing.Size(1031, 542);
		this.myLV.TabIndex = 43;
		this.myLV.UseCompatibleStateImageBehavior = false;
		this.myLV.View = System.Windows.Forms.View.Details;
		// 
		// fldN
		// 
		this.fldN.Text = "Bucket";
		this.fldN.Width = 114;
		// 
		// fldPath
		// 
		this.fldPath.Text = "Path";
		this.fldPath.Width = 87;
		// 
		// header_S
		// 
		this.header_S.Text = "Size";
		this.header_S.Width = 104;
		// 
		// flakNone
		// 
		this.flakNone.Text = "Details";
		this.flakNone.Width = 78;
		// 
		// flagPublic
		// 
		this.flagPublic.Text = "Never deletes";
		// 
		// flagFolder
		// 
		this.flagFolder.Text = "Legal hold";
		// 
		// flagLegalHold
		// 
		this.flagLegalHold.Text = "Public";
		// 
		// flagReadonly
		// 
		this.flagReadonly.Text = "Backup bucket";
		this.flagReadonly.Width = 93;
		// 
		// buttonOK
		// 
		this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.buttonOK.Enabled = false;
		this.buttonOK.IconIndex = 1;
		this.buttonOK.Location = new System.Drawing.Point(839, 676);
		this.buttonOK.Margin = new System.Windows.Forms.Padding(4);
		this.buttonOK.Name = "okButton";
		this.buttonOK.Size = new System.Drawing.Size(100, 36);
		this.buttonOK.TabIndex = 44;
		this.buttonOK.Text = "OK";
		this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		this.buttonOK.UseVisualStyleBackColor = true;
		// 
		// buttonCancel
		// 
		this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.buttonCancel.IconIndex = 2;
		this.buttonCancel.Location = new System.Drawing.Point(947, 676);
		this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
		this.buttonCancel.Name = "cancelButton";
		this.buttonCancel.Size = new System.Drawing.Size(100, 36);
		this.buttonCancel.TabIndex = 45;
		this.buttonCancel.Text = ResourceStrings.GetString(38153);
		this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		this.buttonCancel.UseVisualStyleBackColor = true;
		// 
		// helpLink
		// 
		this.helpLink.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.helpLink.AutoSize = true;
		this.helpLink.BackColor = System.Drawing.SystemColors.Control;
		((TextLabel)this.helpLink).AutoUnderline = true;
		this.helpLink.ForeColor = System.Drawing.Color.FromArgb(38, 135, 200);
		this.helpLink.HoverColor = System.Drawing.Color.FromArgb(38, 135, 200);
		this.helpLink.Location = new System.Drawing.Point(972, 9);
		this.helpLink.Margin = new System.Windows.Forms.Padding(0);
		this.helpLink.Name = ResourceStrings.GetString(38040);
		this.helpLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.helpLink.Size = new System.Drawing.Size(73, 16);
		this.helpLink.TabIndex = 46;
		this.helpLink.TabStop = true;
		this.helpLink.Text = ResourceStrings.GetString(37748);
		this.helpLink.HelpTopic = "";
		this.helpLink.UseMnemonic = false;
		// 
		// EntryPickerDialog
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		ClientSize = new System.Drawing.Size(1057, 725);
		this.Controls.Add(this.helpLink);
		this.Controls.Add(this.buttonOK);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.myLV);
		this.Controls.Add(this.separator1);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.textBoxIcon);
		this.Font = new System.Drawing.Font("Segoe UI", 9.75f);
		this.Margin = new System.Windows.Forms.Padding(4);
		this.Name = "SelectFile";
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "Parquet file viewer";
		((System.ComponentModel.ISupportInitialize)(this.textBoxIcon)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	private void helpLink_Click(object sender, EventArgs e)
	{
		this.ShowHelpTopic(Endpoints.OAuthLinks.Tokens.Introspect);
	}

	private void myLV_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.buttonOK.Enabled = this.myLV.HasSingleSelection;
	}

	/// <summary>
	/// Goes through PerformClick so double-click follows the same path as the OK button.
	/// </summary>
	private void myLV_MouseDoubleClick(object sender, MouseEventArgs e)
	{
		this.buttonOK.PerformClick();
	}

	private void MyLV_LIST_SizeChanged(object sender, EventArgs e)
	{
		CorrectColWidthsInList();
	}

	private void buttonOK_Click(object sender, EventArgs e)
	{
		this.CloseWithResult(DialogResult.OK);
	}

	private void buttonCancel_Click(object sender, EventArgs e)
	{
		this.CloseWithResult(DialogResult.Cancel);
	}
}
