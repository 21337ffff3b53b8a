/*
 * A WinForms control that edits a Rule through a checkbox and a DateModeEditor inside a titled
 * group box. The checkbox enables the editor and raises ValueChangedCallback, while IsOn chooses
 * whether reading Setting builds an ActiveRule or a PassiveRule. Key presses the editor forwards
 * go out through KeyPressCallback.
 */
using System;
using System.Windows.Forms;

internal sealed class SettingToggleControl : UserControl
{
	public KeyPressEventHandler KeyPressCallback;

	public EventHandler ValueChangedCallback;

	private bool isOn;

	private global::System.ComponentModel.IContainer components;

	private TitledGroupBox groupBox;

	private global::System.Windows.Forms.CheckBox enabledCheckBox;

	private DateModeEditor dateModeEditor;

    public bool IsOn
	{
		get
		{
			return isOn;
		}
		set
		{
			isOn = value;
			enabledCheckBox.Text = ResourceStrings.GetString(129321) + (value ? ResourceStrings.GetString(130735) : ResourceStrings.GetString(129355));
		}
	}

	public Rule Setting
	{
		get
		{
			if (enabledCheckBox.Checked)
			{
				if (IsOn)
				{
					return new ActiveRule { Offset = dateModeEditor.Amount, Date = dateModeEditor.Date };
				}
				// A PassiveRule takes only the offset; the editor's date is dropped.
				return new PassiveRule { Offset = dateModeEditor.Amount };
			}
			// While unchecked, a fresh ActiveRule is returned whatever IsOn holds.
			return new ActiveRule();
		}
		set
		{
			IsOn = value is ActiveRule;
			enabledCheckBox.Checked = value.HasValue;
			dateModeEditor.ModeChoices = IsOn;
			dateModeEditor.Amount = value.Offset;
			dateModeEditor.Date = value.Date;
		}
	}

	public SettingToggleControl()
	{
		InitializeComponent();
		HookEvents();
		// Brings the editor's Enabled state in line with the initial checkbox state.
		ApplyCheckedState();
	}

	protected override void OnLayout(LayoutEventArgs a)
	{
		base.OnLayout(a);
		this.UpdateEditorWidth();
	}

	protected override void OnSizeChanged(EventArgs a)
	{
		base.OnSizeChanged(a);
		this.UpdateEditorWidth();
	}

	private void UpdateEditorWidth()
	{
		if (groupBox != null && dateModeEditor != null)
		{
			int num = DpiScaling.ScaleValue(8, ControlDpi.Of(this));
			// Drops the right anchor so the anchor doesn't fight this width. With client width
			// 611, editor left 12 and a scaled margin of 8, the width is 591. Negative results
			// clamp to 0.
			dateModeEditor.Anchor &= ~AnchorStyles.Right;
			dateModeEditor.Width = global::System.Math.Max(0, groupBox.ClientSize.Width - dateModeEditor.Left - num);
		}
	}

	private void HookEvents()
	{
		enabledCheckBox.CheckedChanged += OnCheckBoxCheckedChanged;
		dateModeEditor.ForwardedKeyPress += OnEditorKeyPress;
	}

	private void ApplyCheckedState()
	{
		dateModeEditor.Enabled = enabledCheckBox.Checked;
		if (ValueChangedCallback != null)
		{
			ValueChangedCallback(this, EventArgs.Empty);
		}
	}

	protected override void Dispose(bool a)
	{
		if (a && components != null)
		{
			components.Dispose();
		}
		base.Dispose(a);
	}

	private void InitializeComponent()
	{
		groupBox = new TitledGroupBox();
		enabledCheckBox = new global::System.Windows.Forms.CheckBox();
		dateModeEditor = new DateModeEditor();
		groupBox.SuspendLayout();
		SuspendLayout();
		groupBox.Controls.Add(dateModeEditor);
		groupBox.Controls.Add(enabledCheckBox);
		groupBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
		groupBox.Location = new global::System.Drawing.Point(0, 0);
		groupBox.Name = ResourceStrings.GetString(130627);
		groupBox.Size = new global::System.Drawing.Size(611, 122);
		groupBox.TabIndex = 74;
		groupBox.TabStop = false;
		groupBox.Text = ResourceStrings.GetString(130603);
		enabledCheckBox.AutoSize = true;
		enabledCheckBox.BackColor = global::System.Drawing.Color.Transparent;
		enabledCheckBox.Location = new global::System.Drawing.Point(15, 33);
		enabledCheckBox.Margin = new global::System.Windows.Forms.Padding(0);
		enabledCheckBox.Name = ResourceStrings.GetString(130640);
		enabledCheckBox.Size = new global::System.Drawing.Size(170, 20);
		enabledCheckBox.TabIndex = 72;
		enabledCheckBox.Text = ResourceStrings.GetString(130591);
		enabledCheckBox.UseVisualStyleBackColor = true;
		dateModeEditor.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
		dateModeEditor.Font = new global::System.Drawing.Font(ResourceStrings.GetString(130663), 9.75f);
		dateModeEditor.Location = new global::System.Drawing.Point(12, 58);
		dateModeEditor.Margin = new global::System.Windows.Forms.Padding(4);
		dateModeEditor.Name = ResourceStrings.GetString(130677);
		dateModeEditor.Size = new global::System.Drawing.Size(591, 59);
		dateModeEditor.TabIndex = 73;
		base.AutoScaleDimensions = new global::System.Drawing.SizeF(96f, 96f);
		base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
		Controls.Add(groupBox);
		Font = new global::System.Drawing.Font(ResourceStrings.GetString(130663), 9.75f);
		Margin = new global::System.Windows.Forms.Padding(4);
		Name = ResourceStrings.GetString(130617);
		Size = new global::System.Drawing.Size(611, 122);
		groupBox.ResumeLayout(performLayout: false);
		groupBox.PerformLayout();
		ResumeLayout(performLayout: false);
	}

	private void OnCheckBoxCheckedChanged(object a, EventArgs b)
	{
		ApplyCheckedState();
	}

	private void OnEditorKeyPress(object a, KeyPressEventArgs b)
	{
		if (KeyPressCallback != null)
		{
			// Passes on the editor's sender, not this control.
			KeyPressCallback(a, b);
		}
	}
}
