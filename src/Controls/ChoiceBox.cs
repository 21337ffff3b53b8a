// ChoiceBox: the program's drop-down list: holds the choices and the selected one, drawn in the current theme.
using System;
using System.Drawing;
using System.Windows.Forms;

internal class ChoiceBox : ComboBox
{
    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        if (AppSettings.Instance.UsesDarkTheme)
        {
            BackColor = ThemeColors.Input;
            ForeColor = ThemeColors.TextColor;
        }
    }
}
