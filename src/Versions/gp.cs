// gp: the window that the fourth rule-list item of the Tools menu (OnShowListForm) opens; its content was lost, so it is the plainest window titled after its menu item, with a Close button. MainForm4 is another of its kind.
using System;
using System.Drawing;
using System.Windows.Forms;

internal class gp : MainForm6
{
    private ActionButton closeButton;

    public gp() : this(93188)
    {
    }

    // A window of this kind titled after the menu item whose text has the id given.
    protected gp(int titleId) : base(new Size(520, 360))
    {
        this.InitializeComponent();
        this.Text = ResourceStrings.GetString(titleId).Replace("&", string.Empty).TrimEnd('.');
    }

    protected override Button DefaultButton
    {
        get { return this.closeButton; }
    }

    private void InitializeComponent()
    {
        this.closeButton = new ActionButton();
        this.SuspendLayout();
        //
        // closeButton
        //
        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.Location = new Point(420, 322);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new Size(88, 28);
        this.closeButton.TabIndex = 0;
        this.closeButton.Text = "Close";
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new EventHandler(this.OnCloseClick);
        //
        // gp
        //
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.CancelButton = this.closeButton;
        this.ClientSize = new Size(520, 360);
        this.Controls.Add(this.closeButton);
        this.Font = new Font("Segoe UI", 9F);
        this.Name = "gp";
        this.ShowInTaskbar = false;
        this.ResumeLayout(false);
    }

    private void OnCloseClick(object sender, EventArgs e)
    {
        this.Close();
    }
}
