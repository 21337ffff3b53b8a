using System.Windows.Forms;

internal abstract partial class ItemListForm
{
    private System.ComponentModel.IContainer mContainer;
    private SeparatorLine mSeparatorLine;
    private TextLabel mLabelHeader;
    private TextLabel mLabelDescription;
    private System.Windows.Forms.PictureBox mPictureBoxIcon;
    private HelpLinkLabel mHelpLink;
    private DpiAwareToolStrip mToolstrip;
    private System.Windows.Forms.ToolStripButton mButtonAdd;
    private System.Windows.Forms.ToolStripButton mButtonEdit;
    private System.Windows.Forms.ToolStripButton mButtonDel;
    private System.Windows.Forms.ToolStripButton mButtonCancel;
    private System.Windows.Forms.ToolStripButton mButtonOk;
    private System.Windows.Forms.ToolStripDropDownButton mOperationDropDownButton;
    private System.Windows.Forms.ToolStripMenuItem mMenuCopy;
    private System.Windows.Forms.ToolStripMenuItem mMenuPaste;
    private System.Windows.Forms.ToolStripSeparator mSeparator1;
    private System.Windows.Forms.ToolStripMenuItem mMenuMoveUp;
    private System.Windows.Forms.ToolStripMenuItem mMenuMoveDown;
    private System.Windows.Forms.ToolStripSeparator mSeparator2;
    private System.Windows.Forms.ToolStripMenuItem mMenuSelectAll;
    private System.Windows.Forms.ToolStripMenuItem mMenuInvertSelection;

    private void InitializeComponent()
    {
        mSeparatorLine = new SeparatorLine();
        mLabelHeader = new TextLabel();
        mLabelDescription = new TextLabel();
        mPictureBoxIcon = new System.Windows.Forms.PictureBox();
        mHelpLink = new HelpLinkLabel();
        mToolstrip = new DpiAwareToolStrip();
        mButtonAdd = new System.Windows.Forms.ToolStripButton();
        mButtonEdit = new System.Windows.Forms.ToolStripButton();
        mButtonDel = new System.Windows.Forms.ToolStripButton();
        mButtonCancel = new System.Windows.Forms.ToolStripButton();
        mButtonOk = new System.Windows.Forms.ToolStripButton();
        mOperationDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
        mMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
        mMenuPaste = new System.Windows.Forms.ToolStripMenuItem();
        mSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        mMenuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
        mMenuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
        mSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        mMenuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
        mMenuInvertSelection = new System.Windows.Forms.ToolStripMenuItem();
        ((System.ComponentModel.ISupportInitialize)(mPictureBoxIcon)).BeginInit();
        mToolstrip.SuspendLayout();
        SuspendLayout();
        // 
        // mSeparatorLine
        // 
        mSeparatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        mSeparatorLine.Location = new System.Drawing.Point(10, 86);
        mSeparatorLine.Name = ResourceStrings.GetString(24228);
        mSeparatorLine.Size = new System.Drawing.Size(754, 2);
        mSeparatorLine.TabIndex = 39;
        mSeparatorLine.TabStop = false;
        // 
        // mLabelHeader
        // 
        mLabelHeader.AutoSize = true;
        mLabelHeader.Font = new System.Drawing.Font(ResourceStrings.GetString(24264), 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        mLabelHeader.Location = new System.Drawing.Point(79, 15);
        mLabelHeader.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        mLabelHeader.Name = ResourceStrings.GetString(24473);
        mLabelHeader.Size = new System.Drawing.Size(86, 16);
        mLabelHeader.TabIndex = 38;
        mLabelHeader.Text = ResourceStrings.GetString(24508);
        // 
        // mLabelDescription
        // 
        mLabelDescription.AutoSize = true;
        mLabelDescription.Location = new System.Drawing.Point(79, 47);
        mLabelDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        mLabelDescription.Name = ResourceStrings.GetString(24541);
        mLabelDescription.Size = new System.Drawing.Size(105, 16);
        mLabelDescription.TabIndex = 37;
        mLabelDescription.Text = ResourceStrings.GetString(23083);
        // 
        // mPictureBoxIcon
        // 
        mPictureBoxIcon.Image = global::cylelin.ui.Properties.Resources.Bitmap055;
        mPictureBoxIcon.Location = new System.Drawing.Point(16, 15);
        mPictureBoxIcon.Margin = new System.Windows.Forms.Padding(4);
        mPictureBoxIcon.Name = ResourceStrings.GetString(23134);
        mPictureBoxIcon.Size = new System.Drawing.Size(48, 48);
        mPictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        mPictureBoxIcon.TabIndex = 36;
        mPictureBoxIcon.TabStop = false;
        // 
        // mHelpLink
        // 
        mHelpLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        mHelpLink.AutoSize = true;
        mHelpLink.Location = new System.Drawing.Point(689, 15);
        mHelpLink.Name = ResourceStrings.GetString(24291);
        mHelpLink.Size = new System.Drawing.Size(73, 16);
        mHelpLink.TabIndex = 40;
        mHelpLink.TabStop = true;
        mHelpLink.Text = ResourceStrings.GetString(16497);
        // 
        // mToolstrip
        // 
        mToolstrip.AutoSize = false;
        mToolstrip.Dock = System.Windows.Forms.DockStyle.Bottom;
        mToolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        mToolstrip.Items.AddRange(new ToolStripItem[]
                                 {
                                     mButtonAdd, mButtonEdit, mButtonDel, mButtonCancel,
                                     mButtonOk, mOperationDropDownButton
                                 });
        mToolstrip.Location = new System.Drawing.Point(7, 459);
        mToolstrip.Name = ResourceStrings.GetString(23100);
        mToolstrip.Padding = new Padding(3, 0, 3, 3);
        mToolstrip.Size = new System.Drawing.Size(760, 29);
        mToolstrip.TabIndex = 53;
        mToolstrip.Text = ResourceStrings.GetString(23100);
        // 
        // mButtonAdd
        // 
        mButtonAdd.Image = global::cylelin.ui.Properties.Resources.BitmapResource094;
        mButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
        mButtonAdd.Margin = new Padding(0);
        mButtonAdd.Name = ResourceStrings.GetString(18314);
        mButtonAdd.Padding = new Padding(3);
        mButtonAdd.Size = new System.Drawing.Size(55, 26);
        mButtonAdd.Text = ResourceStrings.GetString(18353);
        // 
        // mButtonEdit
        // 
        mButtonEdit.Enabled = false;
        mButtonEdit.Image = global::cylelin.ui.Properties.Resources.BitmapResource0032;
        mButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
        mButtonEdit.Margin = new Padding(0);
        mButtonEdit.Name = ResourceStrings.GetString(24560);
        mButtonEdit.Padding = new Padding(3);
        mButtonEdit.Size = new System.Drawing.Size(53, 26);
        mButtonEdit.Text = ResourceStrings.GetString(24553);
        // 
        // mButtonDel
        // 
        mButtonDel.Enabled = false;
        mButtonDel.Image = global::cylelin.ui.Properties.Resources.BitmapResource190;
        mButtonDel.ImageTransparentColor = System.Drawing.Color.Magenta;
        mButtonDel.Margin = new Padding(0);
        mButtonDel.Name = ResourceStrings.GetString(16483);
        mButtonDel.Padding = new Padding(3);
        mButtonDel.Size = new System.Drawing.Size(66, 26);
        mButtonDel.Text = ResourceStrings.GetString(18327);
        // 
        // mButtonCancel
        // 
        mButtonCancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        mButtonCancel.Image = global::cylelin.ui.Properties.Resources.CancelBitmap;
        mButtonCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
        mButtonCancel.Margin = new Padding(0);
        mButtonCancel.Name = ResourceStrings.GetString(24083);
        mButtonCancel.Padding = new Padding(3);
        mButtonCancel.Size = new System.Drawing.Size(69, 26);
        mButtonCancel.Text = ResourceStrings.GetString(24071);
        // 
        // mButtonOk
        // 
        mButtonOk.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        mButtonOk.Image = global::cylelin.ui.Properties.Resources.OkBitmap;
        mButtonOk.ImageTransparentColor = System.Drawing.Color.Magenta;
        mButtonOk.Margin = new Padding(0);
        mButtonOk.Name = ResourceStrings.GetString(23165);
        mButtonOk.Padding = new Padding(3);
        mButtonOk.Size = new System.Drawing.Size(104, 26);
        mButtonOk.Text = ResourceStrings.GetString(22929);
        // 
        // mOperationDropDownButton
        // 
        mOperationDropDownButton.DropDownItems.AddRange(new ToolStripItem[]
                                                        {
                                                            mMenuCopy, mMenuPaste, mSeparator1, mMenuMoveUp,
                                                            mMenuMoveDown, mSeparator2, mMenuSelectAll, mMenuInvertSelection
                                                        });
        mOperationDropDownButton.Image = global::cylelin.ui.Properties.Resources.BitmapResource1012;
        mOperationDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        mOperationDropDownButton.Margin = new Padding(0);
        mOperationDropDownButton.Name = ResourceStrings.GetString(16428);
        mOperationDropDownButton.Padding = new Padding(3);
        mOperationDropDownButton.Size = new System.Drawing.Size(76, 26);
        mOperationDropDownButton.Text = ResourceStrings.GetString(16450);
        // 
        // mMenuCopy
        // 
        mMenuCopy.Enabled = false;
        mMenuCopy.Image = global::cylelin.ui.Properties.Resources.BitmapResource166;
        mMenuCopy.Name = ResourceStrings.GetString(16459);
        mMenuCopy.Padding = new Padding(3);
        mMenuCopy.ShortcutKeys = Keys.Control | Keys.C;
        mMenuCopy.Size = new System.Drawing.Size(207, 26);
        mMenuCopy.Text = ResourceStrings.GetString(24425);
        // 
        // mMenuPaste
        // 
        mMenuPaste.Enabled = false;
        mMenuPaste.Image = global::cylelin.ui.Properties.Resources.BitmapResource1412;
        mMenuPaste.Name = ResourceStrings.GetString(24220);
        mMenuPaste.Padding = new Padding(3);
        mMenuPaste.ShortcutKeys = Keys.Control | Keys.V;
        mMenuPaste.Size = new System.Drawing.Size(207, 26);
        mMenuPaste.Text = ResourceStrings.GetString(24152);
        // 
        // mSeparator1
        // 
        mSeparator1.Name = ResourceStrings.GetString(16412);
        mSeparator1.Size = new System.Drawing.Size(198, 6);
        // 
        // mMenuMoveUp
        // 
        mMenuMoveUp.Enabled = false;
        mMenuMoveUp.Image = global::cylelin.ui.Properties.Resources.BitmapResource1252;
        mMenuMoveUp.Name = ResourceStrings.GetString(16392);
        mMenuMoveUp.Padding = new Padding(3);
        mMenuMoveUp.ShortcutKeys = Keys.Control | Keys.Up;
        mMenuMoveUp.Size = new System.Drawing.Size(207, 26);
        mMenuMoveUp.Text = ResourceStrings.GetString(18320);
        // 
        // mMenuMoveDown
        // 
        mMenuMoveDown.Enabled = false;
        mMenuMoveDown.Image = global::cylelin.ui.Properties.Resources.BitmapResource1092;
        mMenuMoveDown.Name = ResourceStrings.GetString(18328);
        mMenuMoveDown.Padding = new Padding(3);
        mMenuMoveDown.ShortcutKeys = Keys.Control | Keys.Down;
        mMenuMoveDown.Size = new System.Drawing.Size(207, 26);
        mMenuMoveDown.Text = ResourceStrings.GetString(22925);
        // 
        // mSeparator2
        // 
        mSeparator2.Name = ResourceStrings.GetString(22963);
        mSeparator2.Size = new System.Drawing.Size(198, 6);
        // 
        // mMenuSelectAll
        // 
        mMenuSelectAll.Image = global::cylelin.ui.Properties.Resources.SelectAllBitmap;
        mMenuSelectAll.Name = ResourceStrings.GetString(22632);
        mMenuSelectAll.ShortcutKeys = Keys.Control | Keys.A;
        mMenuSelectAll.Size = new System.Drawing.Size(201, 22);
        mMenuSelectAll.Text = ResourceStrings.GetString(24344);
        // 
        // mMenuInvertSelection
        // 
        mMenuInvertSelection.Image = global::cylelin.ui.Properties.Resources.BitmapResource0852;
        mMenuInvertSelection.Name = ResourceStrings.GetString(24359);
        mMenuInvertSelection.ShortcutKeys = Keys.Control | Keys.I;
        mMenuInvertSelection.Size = new System.Drawing.Size(201, 22);
        mMenuInvertSelection.Text = ResourceStrings.GetString(24387);
        // 
        // ItemListForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        ClientSize = new System.Drawing.Size(774, 491);
        Controls.Add(mToolstrip);
        Controls.Add(mHelpLink);
        Controls.Add(mSeparatorLine);
        Controls.Add(mLabelHeader);
        Controls.Add(mLabelDescription);
        Controls.Add(mPictureBoxIcon);
        Font = new System.Drawing.Font(ResourceStrings.GetString(24264), 9.75F);
        Margin = new System.Windows.Forms.Padding(4);
        Name = ResourceStrings.GetString(23506);
        Padding = new System.Windows.Forms.Padding(7, 10, 7, 3);
        StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        Text = ResourceStrings.GetString(23546);
        ((System.ComponentModel.ISupportInitialize)(mPictureBoxIcon)).EndInit();
        mToolstrip.ResumeLayout(false);
        mToolstrip.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
