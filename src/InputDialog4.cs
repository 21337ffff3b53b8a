/*
 * A text-entry dialog with a prompt label, one input box, OK and Cancel. OK is enabled only while
 * the box holds text, and Enter in the box clicks it. OK on empty text shows an error built from
 * the prompt instead of closing, and any key typed in the box hides that error. When shown, the
 * box takes focus with its text selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class InputDialog4 : MainForm6 {
  /// <summary>
  /// Unscaled minimum size; it is passed to the base and rescaled by ApplyDpiScaling for the
  /// current DPI percentage.
  /// </summary>
  private static readonly Size baseSize = new Size(475, 185);

  /// <summary>
  /// Write-only, and OnOkClick also reads the prompt text to build its empty-input error.
  /// </summary>
  public string HintText {
    set => promptLabel.Text = value;
  }

  public string InputText {
    get => InputBox.Text;
    set => InputBox.Text = value;
  }

  /// <summary>
  /// The error stays visible until the next key press in the input box.
  /// </summary>
  public void ShowError(string msg) {
    errorLabel.Text = msg;
    errorLabel.Visible = true;
  }

  public InputDialog4()
    : base(baseSize) {

    InitializeComponent();

    // Handlers are attached after InitializeComponent because that is where the controls are
    // created.
    HandleHandlers();
  }

  private void HandleHandlers() {

    InputBox.TextChanged += OnInputTextChanged;
    InputBox.KeyPress += OnInputKeyPress;
    // Selecting all lets typing replace any preset InputText at once.
    Shown += (sender, e) => {
      InputBox.Focus();
      InputBox.SelectAll();
    };
    okButton.Click += OnOkClick;
    cancelButton.Click += OnCancelClick;
  }

  protected override void ApplyDpiScaling(int perc) =>
    MinimumSize = new Size(DpiScaling.ScaleValue(baseSize.Width, perc), DpiScaling.ScaleValue(baseSize.Height, perc));

  protected override void Dispose(bool disposing) {
    if (disposing && (components != null)) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent() {
    this.promptLabel = new TextLabel();
    this.InputBox = new TextBox();
    this.okButton = new ActionButton();
    this.cancelButton = new ActionButton();
    this.errorLabel = new TextLabel();
    this.SuspendLayout();

    this.promptLabel.AutoSize = true;
    this.promptLabel.Location = new Point(13, 23);
    this.promptLabel.Margin = new Padding(4, 0, 4, 0);
    this.promptLabel.Name = "promptLabel";
    this.promptLabel.Size = new Size(138, 16);
    this.promptLabel.TabIndex = 0;
    this.promptLabel.Text = "h34550127ca82467a";

    this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
    this.okButton.Enabled = false;
    this.okButton.IconIndex = 1;
    this.okButton.Location = new Point(238, 97);
    this.okButton.Margin = new Padding(4);
    this.okButton.Name = "okButton";
    this.okButton.Size = new Size(100, 36);
    this.okButton.TabIndex = 2;
    this.okButton.Text = "OK";
    this.okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
    this.okButton.UseVisualStyleBackColor = true;

    this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
    this.cancelButton.IconIndex = 2;
    this.cancelButton.Location = new Point(346, 97);
    this.cancelButton.Margin = new Padding(4);
    this.cancelButton.Name = "cancelButton";
    this.cancelButton.Size = new Size(100, 36);
    this.cancelButton.TabIndex = 3;
    this.cancelButton.Text = "Cancel";
    this.cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
    this.cancelButton.UseVisualStyleBackColor = true;

    this.InputBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right))));
    this.InputBox.Location = new Point(26, 48);
    this.InputBox.Margin = new Padding(4);
    this.InputBox.Name = "InputBox";
    this.InputBox.Size = new Size(420, 22);
    this.InputBox.TabIndex = 1;

    this.errorLabel.AutoSize = true;
    this.errorLabel.Text = "hgjkhgk";
    this.errorLabel.Visible = false;
    this.errorLabel.Highlighted = true;
    this.errorLabel.ForeColor = Color.Red;
    this.errorLabel.Location = new Point(23, 75);
    this.errorLabel.Name = "errorLabel";
    this.errorLabel.Size = new Size(219, 16);
    this.errorLabel.TabIndex = 21;

    this.AutoScaleDimensions = new SizeF(96F, 96F);
    this.AutoScaleMode = AutoScaleMode.Dpi;
    this.ClientSize = new Size(459, 146);
    this.Controls.Add(this.errorLabel);
    this.Controls.Add(this.okButton);
    this.Controls.Add(this.cancelButton);
    this.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
    this.Margin = new Padding(4);
    this.Controls.Add(this.InputBox);
    this.Controls.Add(this.promptLabel);
    this.MaximizeBox = false;
    this.Name = "InputDialog4";
    this.StartPosition = FormStartPosition.Manual;
    this.ResumeLayout(false);
    this.PerformLayout();

  }

  private IContainer components;
  private TextLabel promptLabel;
  private ActionButton okButton;
  private ActionButton cancelButton;
  public System.Windows.Forms.TextBox InputBox;
  private TextLabel errorLabel;

  /// <summary>
  /// Whitespace counts as text here, so a single space enables OK.
  /// </summary>
  private void OnInputTextChanged(object a, EventArgs b) => okButton.Enabled = !string.IsNullOrEmpty(InputBox.Text);

  private void OnInputKeyPress(object a, KeyPressEventArgs b) {
    // Every key, Enter included, hides the error before OK may set it again.
    errorLabel.Visible = false;

    if ('\r' == b.KeyChar) {
      okButton.PerformClick();
    }
  }

  private void OnOkClick(object a, EventArgs b) {
    if (string.IsNullOrEmpty(InputBox.Text)) {
      // For a prompt "Name:" this gives "empty name:", and the TrimEnd below turns it into "empty
      // name".
      errorLabel.Text = "empty " + promptLabel.Text.ToLower();

      errorLabel.Text = errorLabel.Text.TrimEnd(':');
      errorLabel.Visible = true;

      return;
    }
    CloseWithResult(DialogResult.OK);
  }

  private void OnCancelClick(object a, EventArgs b) => CloseWithResult(DialogResult.Cancel);
}
