/*
 * A user control with a caption, a text box and a hint label. The constructor builds them, calls
 * Start and then Stop, which wires the Enter handler, and passes 96 to CaptureInitialLayout,
 * matching AutoScaleDimensions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class TextInputForm : DpiScalingUserControl, IRunnable
{
    private IContainer components;
    private HintLabel hintLabel;
    private TextBox inputTextBox;
    private TextLabel captionLabel;

    public event EventHandler Changed;

    public event EventHandler Submitted;

    /// <summary>
    /// Both directions trim, so "  ab " reads back as "ab"; setting null empties the box.
    /// </summary>
    public string InputText
    {
        get
        {
            return this.inputTextBox.Text.Trim();
        }
        set
        {
            this.inputTextBox.Text = value != null ? value.Trim() : null;
        }
    }

    public bool AcceptsInput
    {
        get
        {
            return true;
        }
    }

    public TextInputForm()
    {
        this.InitializeComponent();
        this.Start();
        this.Stop();
        this.CaptureInitialLayout(96);
    }

    public void Start()
    {
    }

    public void Stop()
    {
        // Each call adds another subscription, so repeated calls raise Submitted repeatedly per
        // Enter.
        this.inputTextBox.KeyPress += new KeyPressEventHandler(this.InputTextBox_KeyPress);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.hintLabel = new HintLabel();
        this.inputTextBox = new TextBox();
        this.captionLabel = new TextLabel();
        this.SuspendLayout();
        // 
        // hintLabel
        // 
        this.hintLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.hintLabel.AutoSize = true;
        this.hintLabel.BackColor = Color.Transparent;
        this.hintLabel.ForeColor = SystemColors.ControlDarkDark;
        this.hintLabel.Location = new Point(20, 56);
        this.hintLabel.Name = ResourceStrings.GetString(23105);
        this.hintLabel.Size = new Size(561, 16);
        this.hintLabel.TabIndex = 131;
        this.hintLabel.Text = ResourceStrings.GetString(22981);
        // 
        // inputTextBox
        // 
        this.inputTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.inputTextBox.Location = new Point(20, 26);
        this.inputTextBox.Margin = new Padding(5);
        this.inputTextBox.Name = ResourceStrings.GetString(28604);
        this.inputTextBox.Size = new Size(625, 22);
        this.inputTextBox.TabIndex = 130;
        // 
        // captionLabel
        // 
        this.captionLabel.AutoSize = true;
        this.captionLabel.Location = new Point(0, 0);
        this.captionLabel.Margin = new Padding(5, 0, 5, 0);
        this.captionLabel.Name = ResourceStrings.GetString(22863);
        this.captionLabel.Size = new Size(75, 16);
        this.captionLabel.TabIndex = 132;
        this.captionLabel.Text = ResourceStrings.GetString(22711);
        // 
        // TextInputForm
        // 
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.None;
        this.Controls.Add(this.hintLabel);
        this.Controls.Add(this.inputTextBox);
        this.Controls.Add(this.captionLabel);
        this.Font = new Font(ResourceStrings.GetString(28564), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.Margin = new Padding(4);
        this.Name = ResourceStrings.GetString(23148);
        this.Size = new Size(650, 90);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void InputTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        if ('\r' == e.KeyChar)
        {
            // Copying the delegate guards against a subscriber detaching between the check and the
            // call.
            EventHandler handler = this.Submitted;
            if (handler == null)
            {
                return;
            }
            handler(this, new EventArgs());
        }
    }
}
