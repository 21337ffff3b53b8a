/*
 * Defines PathPicker subclasses that each open a BrowserForm2 seeded with InitialDirectory and, on
 * OK, write back a different part of the chosen location: the key and value into two text boxes,
 * the raw value, the value, or the full text. On cancel each returns false without writing the
 * result. Two of them fill autocomplete from the handler keys for the current entry's title, only
 * when a current entry exists. A themed two-pixel separator control follows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

public class AutoCompletePathSelector : PathPicker
{
    TextBox tb;
    public TextBox PathBox
    {
        get { return tb; }
        set
        {
            tb = value;
            if (tb != null && EntryStore.HasCurrent)
            {
                tb.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                tb.AutoCompleteSource = AutoCompleteSource.CustomSource;
                tb.AutoCompleteCustomSource.AddRange(HandlerRegistry2.GetHandlers(EntryStore.Current.Title).Select(p => p.Key).ToArray());
            }
        }
    }
    public TextBox NameBox;
    protected override bool SelectPath()
    {
        // Asterisks are stripped from both ends, so "**abc*" seeds the dialog with "abc". The
        // stripped value stays even if the dialog is cancelled.
        InitialDirectory = InitialDirectory.Trim('*');
        BrowserForm2 fso = new BrowserForm2(new NameValueEntry(InitialDirectory), true);
        if (DialogResult.OK != fso.ShowDialog())
            return false;
        // InitialDirectory is updated so the next call reopens at the chosen location. Either box
        // may be null and is then skipped.
        InitialDirectory = fso.SelectedLocation.FullText;
        if(PathBox != null)
            PathBox.Text = fso.SelectedLocation.Key;
        if (NameBox != null)
            NameBox.Text = fso.SelectedLocation.Value;
        return true;
    }
}

public class SimplePathSelector : PathPicker
{
    protected override bool SelectPath()
    {
        // The dialog opens in folder-picking mode with creation allowed, and the raw value is
        // taken instead of the display text.
        BrowserForm2 fso = new BrowserForm2(new NameValueEntry(InitialDirectory), false)
        {
            isFolderPicker = true,
            allowCreate = true
        };
        if (DialogResult.OK != fso.ShowDialog())
            return false;
        Text = fso.SelectedLocation.RawValue;
        return true;
    }
}

public class OptionalPathSelector : PathPicker
{
    /// <summary>
    /// When false, the dialog opens with deletion disabled.
    /// </summary>
    public bool AllowEdit = true;
    protected override bool SelectPath()
    {
        BrowserForm2 fso = new BrowserForm2(new NameValueEntry(InitialDirectory), false)
        {
            allowDelete = AllowEdit
        };
        if (DialogResult.OK != fso.ShowDialog())
            return false;
        Text = fso.SelectedLocation.Value;
        return true;
    }
}

public class PathSelector : PathPicker
{
    public PathSelector()
    {
        if (EntryStore.HasCurrent)
        {
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            AutoCompleteSource = AutoCompleteSource.CustomSource;
            AutoCompleteCustomSource.AddRange(HandlerRegistry2.GetHandlers(EntryStore.Current.Title).Select(p => p.Key).ToArray());
        }
    }
    protected override bool SelectPath()
    {
        BrowserForm2 fso = new BrowserForm2(new NameValueEntry(InitialDirectory), true);
        try
        {
            if (DialogResult.OK != fso.ShowDialog())
                return false;
            Text = fso.SelectedLocation.FullText;
            return true;
        }
        finally
        {
            // The dialog is disposed on both the OK path and the cancel path.
            if (fso != null)
                fso.Dispose();
        }
    }
}

public class SeparatorLine : UserControl
{
    public SeparatorLine()
    {
        // With Selectable and TabStop turned off, the control is kept out of focus. ResizeRedraw
        // repaints the full line when the width changes.
        ResizeRedraw = true;
        TabStop = false;
        SetStyle(ControlStyles.Selectable, false);
        Height = 2;
    }

    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
    protected override void WndProc(ref Message m)
    {
        if (m.Msg == 33 && !DesignMode)
            m.Result = new IntPtr(4);
        else
            base.WndProc(ref m);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        // Colours are read on every paint, so a theme switch shows at the next repaint.
        Color clrEnhancedLight = AppSettings.Instance.UsesDarkTheme
            ? ThemeColors.o : SystemColors.ControlLightLight;
        Color clrEnhancedDark = AppSettings.Instance.UsesDarkTheme
            ? ThemeColors.BorderColor : SystemColors.ControlDark;
        using (Pen penLightLight = new Pen(clrEnhancedLight))
        using (Pen penDark = new Pen(clrEnhancedDark))
        {
            // The dark line goes on row 0 and the light line on row Height - 1. At the default
            // Height of 2 this gives one dark row above one light row.
            e.Graphics.DrawLine(penDark, 0, 0, Width, 0);
            e.Graphics.DrawLine(penLightLight, 0, Height - 1, Width, Height - 1);
        }
    }
}
