// MainForm6: the DPI-aware, themed base form of the program's windows and dialogs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal class MainForm6 : Form
{
    private static readonly List<MainForm6> openForms = new List<MainForm6>();
    private static readonly Dictionary<Type, Rectangle> savedBounds = new Dictionary<Type, Rectangle>();
    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Control, object> themedColors = new System.Runtime.CompilerServices.ConditionalWeakTable<Control, object>();
    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Control, object> darkenedControls = new System.Runtime.CompilerServices.ConditionalWeakTable<Control, object>();

    private readonly Size baseSize;

    public MainForm6() : this(Size.Empty)
    {
    }

    public MainForm6(Size aBaseSize)
    {
        baseSize = aBaseSize;
        StartPosition = FormStartPosition.Manual;
        HookDpiChanged();
    }

    #region Members the forms override
    /// <summary>The picture box showing the form's icon in its header.</summary>
    protected virtual PictureBox LogoBox
    {
        get { return null; }
    }

    /// <summary>The form's icon in the sizes available (shown in LogoBox).</summary>
    protected virtual Image[] ButtonImages
    {
        get { return null; }
    }

    /// <summary>The picture box that shows the busy animation.</summary>
    protected virtual PictureBox FooterLogo
    {
        get { return null; }
    }

    /// <summary>The status text of the form.</summary>
    protected virtual ToolStripStatusLabel StatusLabel
    {
        get { return null; }
    }

    /// <summary>The minimum client size at 96 dpi.</summary>
    protected virtual Size BaseMinimumSize
    {
        get { return baseSize; }
    }

    /// <summary>The button Enter clicks.</summary>
    protected virtual Button DefaultButton
    {
        get { return null; }
    }

    /// <summary>Whether the form reopens where it was last closed.</summary>
    protected virtual bool RestoresPosition
    {
        get { return true; }
    }

    /// <summary>Called when the input of a hooked control changes (to update the buttons).</summary>
    protected virtual void OnInputChanged()
    {
    }

    /// <summary>Clicks the default button when it is enabled.</summary>
    protected virtual void ClickDefaultButton()
    {
        Button button = DefaultButton;
        if (button != null && button.Enabled && button.Visible)
        {
            button.PerformClick();
        }
    }

    /// <summary>Called once the form is loaded, scaled and themed.</summary>
    protected virtual void OnFormLoaded()
    {
    }

    /// <summary>Applies the current theme and images again (after a theme or layout change).</summary>
    protected virtual void RefreshDisplay()
    {
        ApplyThemeToForm(this);
        ApplyDarkModeIfActive(this);
        ApplyDpiScaling(ControlDpi.Of(this));
        Invalidate(true);
    }

    /// <summary>Scales sizes and images to the given DPI.</summary>
    protected virtual void ApplyDpiScaling(int aDpi)
    {
        Size minimum = BaseMinimumSize;
        if (!minimum.IsEmpty)
        {
            MinimumSize = new Size(DpiScaling.ScaleValue(minimum.Width, aDpi), DpiScaling.ScaleValue(minimum.Height, aDpi));
        }
        Image[] images = ButtonImages;
        if (LogoBox != null && images != null && images.Length != 0)
        {
            DpiScaling.SetPictureBoxImage(LogoBox, 48, aDpi, images);
        }
        if (FooterLogo != null)
        {
            DpiScaling.ResizePictureBoxFixed(FooterLogo, 16, aDpi);
        }
    }
    #endregion

    #region Helpers for the forms
    /// <summary>Sets the dialog result and closes the form.</summary>
    protected void CloseWithResult(DialogResult aResult)
    {
        DialogResult = aResult;
        Close();
    }

    /// <summary>Opens a help topic in the browser.</summary>
    protected void ShowHelpTopic(string aTopic)
    {
        HelpLinkLabel.OpenTopic(aTopic);
    }

    /// <summary>Calls OnInputChanged whenever the input of a control inside aControl changes.</summary>
    protected void HookTextBoxes(Control aControl)
    {
        foreach (Control child in aControl.Controls)
        {
            if (child is TextBoxBase || child is ComboBox || child is NumericUpDown || child is DateTimePicker)
            {
                child.TextChanged -= OnHookedInputChanged;
                child.TextChanged += OnHookedInputChanged;
            }
            if (child is CheckBox checkBox)
            {
                checkBox.CheckedChanged -= OnHookedInputChanged;
                checkBox.CheckedChanged += OnHookedInputChanged;
            }
            else if (child is RadioButton radioButton)
            {
                radioButton.CheckedChanged -= OnHookedInputChanged;
                radioButton.CheckedChanged += OnHookedInputChanged;
            }
            if (child is ComboBox comboBox)
            {
                comboBox.SelectedIndexChanged -= OnHookedInputChanged;
                comboBox.SelectedIndexChanged += OnHookedInputChanged;
            }
            HookTextBoxes(child);
        }
    }

    /// <summary>Makes Enter click the default button inside aControl (except in multi-line text boxes).</summary>
    protected void HookKeyDown(Control aControl)
    {
        foreach (Control child in aControl.Controls)
        {
            child.KeyDown -= OnHookedKeyDown;
            child.KeyDown += OnHookedKeyDown;
            HookKeyDown(child);
        }
    }

    private void OnHookedInputChanged(object a, EventArgs b)
    {
        OnInputChanged();
    }

    private void OnHookedKeyDown(object a, KeyEventArgs b)
    {
        if (b.KeyCode != Keys.Enter || b.Modifiers != Keys.None)
        {
            return;
        }
        if (a is TextBoxBase textBox && textBox.Multiline)
        {
            return;
        }
        if (a is ButtonBase)
        {
            return;
        }
        b.Handled = true;
        b.SuppressKeyPress = true;
        ClickDefaultButton();
    }

    /// <summary>Shows the form, or brings an already open form of the same type to the front instead.</summary>
    public void ShowExistingForm()
    {
        MainForm6 existing = openForms.FirstOrDefault(aForm => aForm != this && aForm.GetType() == GetType() && !aForm.IsDisposed);
        if (existing != null)
        {
            if (existing.WindowState == FormWindowState.Minimized)
            {
                existing.WindowState = FormWindowState.Normal;
            }
            existing.Activate();
            Dispose();
            return;
        }
        Show();
    }
    #endregion

    #region Themes
    private static bool IsDark
    {
        get { return AppSettings.Instance.UsesDarkTheme; }
    }

    /// <summary>Applies the colors of the current theme to a control and its children: dark colors while the dark theme is on, the controls' own colors otherwise.</summary>
    public static void ApplyThemeToForm(Control aControl)
    {
        if (aControl == null)
        {
            return;
        }
        if (IsDark)
        {
            Color back;
            Color fore;
            if (GetDarkColors(aControl, out back, out fore))
            {
                object saved;
                if (!themedColors.TryGetValue(aControl, out saved))
                {
                    themedColors.Add(aControl, new[] { aControl.BackColor, aControl.ForeColor });
                }
                aControl.BackColor = back;
                if (!(aControl is TextLabel label && label.Highlighted) && !(aControl is ScaledListView listView && listView.KeepItemForeColor))
                {
                    aControl.ForeColor = fore;
                }
            }
        }
        else
        {
            object saved;
            if (themedColors.TryGetValue(aControl, out saved))
            {
                var colors = (Color[])saved;
                aControl.BackColor = colors[0];
                aControl.ForeColor = colors[1];
                themedColors.Remove(aControl);
            }
        }
        if (aControl is ToolStrip toolStrip)
        {
            foreach (ToolStripItem item in toolStrip.Items)
            {
                if (item is ToolStripDropDownItem dropDownItem && dropDownItem.HasDropDownItems)
                {
                    ApplyThemeToForm(dropDownItem.DropDown);
                }
            }
        }
        if (aControl.ContextMenuStrip != null)
        {
            ApplyThemeToForm(aControl.ContextMenuStrip);
        }
        foreach (Control child in aControl.Controls)
        {
            ApplyThemeToForm(child);
        }
    }

    /// <summary>The dark theme's colors for a control; false for controls that keep their colors.</summary>
    private static bool GetDarkColors(Control aControl, out Color back, out Color fore)
    {
        back = ThemeColors.DarkBackground;
        fore = ThemeColors.TextColor;
        if (aControl is TextBoxBase || aControl is ListBox || aControl is ComboBox || aControl is ListView || aControl is TreeView || aControl is UpDownBase)
        {
            back = ThemeColors.Input;
            return true;
        }
        if (aControl is ButtonBase && !(aControl is CheckBox) && !(aControl is RadioButton))
        {
            back = ThemeColors.HeaderBackColor;
            return true;
        }
        if (aControl is HintLabel)
        {
            fore = ThemeColors.Muted;
        }
        if (aControl is PictureBox || aControl is DataGridView)
        {
            return false;
        }
        if (aControl is Label && aControl.BackColor == Color.Transparent)
        {
            back = Color.Transparent;
        }
        return true;
    }

    /// <summary>When the dark theme is on, draws the control's tool strips and buttons dark as well (and undoes that when it is off).</summary>
    public static void ApplyDarkModeIfActive(Control aControl)
    {
        if (aControl == null)
        {
            return;
        }
        bool dark = IsDark;
        object marker;
        bool darkened = darkenedControls.TryGetValue(aControl, out marker);
        if (aControl is ToolStrip toolStrip && !(toolStrip is DpiAwareToolStrip))
        {
            if (dark && !darkened)
            {
                darkenedControls.Add(aControl, toolStrip.RenderMode);
                toolStrip.Renderer = new ToolStripProfessionalRenderer(new DarkColorTable());
            }
            else if (!dark && darkened)
            {
                toolStrip.RenderMode = (ToolStripRenderMode)marker;
                darkenedControls.Remove(aControl);
            }
        }
        else if (aControl is ButtonBase button && !(aControl is CheckBox) && !(aControl is RadioButton))
        {
            if (dark && !darkened)
            {
                darkenedControls.Add(aControl, button.FlatStyle);
                button.FlatStyle = FlatStyle.Flat;
                button.FlatAppearance.BorderColor = ThemeColors.BorderColor;
            }
            else if (!dark && darkened)
            {
                button.FlatStyle = (FlatStyle)marker;
                darkenedControls.Remove(aControl);
            }
        }
        if (aControl.ContextMenuStrip != null)
        {
            ApplyDarkModeIfActive(aControl.ContextMenuStrip);
        }
        foreach (Control child in aControl.Controls)
        {
            ApplyDarkModeIfActive(child);
        }
    }

    /// <summary>Applies the current theme and scaling to every open form again.</summary>
    public static void RefreshAllForms()
    {
        foreach (MainForm6 form in openForms.ToArray())
        {
            if (!form.IsDisposed && form.IsHandleCreated)
            {
                form.RefreshDisplay();
            }
        }
    }

    private sealed class DarkColorTable : ProfessionalColorTable
    {
        public override Color ToolStripDropDownBackground { get { return ThemeColors.DarkBackground; } }
        public override Color MenuItemSelected { get { return ThemeColors.SelectionBackColor; } }
        public override Color MenuItemBorder { get { return ThemeColors.BorderColor; } }
        public override Color MenuBorder { get { return ThemeColors.BorderColor; } }
        public override Color ImageMarginGradientBegin { get { return ThemeColors.DarkBackground; } }
        public override Color ImageMarginGradientMiddle { get { return ThemeColors.DarkBackground; } }
        public override Color ImageMarginGradientEnd { get { return ThemeColors.DarkBackground; } }
        public override Color ToolStripGradientBegin { get { return ThemeColors.DarkBackground; } }
        public override Color ToolStripGradientMiddle { get { return ThemeColors.DarkBackground; } }
        public override Color ToolStripGradientEnd { get { return ThemeColors.DarkBackground; } }
        public override Color ButtonSelectedHighlight { get { return ThemeColors.SelectionBackColor; } }
        public override Color ButtonSelectedGradientBegin { get { return ThemeColors.SelectionBackColor; } }
        public override Color ButtonSelectedGradientMiddle { get { return ThemeColors.SelectionBackColor; } }
        public override Color ButtonSelectedGradientEnd { get { return ThemeColors.SelectionBackColor; } }
        public override Color SeparatorDark { get { return ThemeColors.BorderColor; } }
        public override Color SeparatorLight { get { return ThemeColors.DarkBackground; } }
    }
    #endregion

    #region Form events
    protected override void OnLoad(EventArgs e)
    {
        openForms.Add(this);
        PlaceForm();
        ApplyDpiScaling(ControlDpi.Of(this));
        ApplyThemeToForm(this);
        ApplyDarkModeIfActive(this);
        HookTextBoxes(this);
        HookKeyDown(this);
        base.OnLoad(e);
        OnInputChanged();
        OnFormLoaded();
    }

    private void OnDpiChangedEvent(object sender, EventArgs e)
    {
        ApplyDpiScaling(ControlDpi.Of(this));
    }

    /// <summary>Follows Form.DpiChanged where the runtime has it (.NET 4.7+; Mono has no per-monitor DPI).</summary>
    private void HookDpiChanged()
    {
        System.Reflection.EventInfo dpiChanged = typeof(Form).GetEvent("DpiChanged");
        if (dpiChanged != null)
        {
            dpiChanged.AddEventHandler(this, Delegate.CreateDelegate(dpiChanged.EventHandlerType, this, nameof(OnDpiChangedEvent)));
        }
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        if (RestoresPosition && WindowState == FormWindowState.Normal)
        {
            savedBounds[GetType()] = Bounds;
        }
        openForms.Remove(this);
        base.OnFormClosed(e);
    }

    private void PlaceForm()
    {
        if (StartPosition != FormStartPosition.Manual)
        {
            return;
        }
        Rectangle bounds;
        if (RestoresPosition && savedBounds.TryGetValue(GetType(), out bounds))
        {
            Bounds = bounds;
            return;
        }
        Form owner = Owner ?? (Modal ? ActiveForm : null);
        Rectangle area = owner != null && owner != this && owner.Visible ? owner.Bounds : Screen.FromPoint(Cursor.Position).WorkingArea;
        Location = new Point(area.Left + Math.Max(0, (area.Width - Width) / 2), area.Top + Math.Max(0, (area.Height - Height) / 2));
    }
    #endregion
}
