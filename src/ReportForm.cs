/*
 * A user control that shows two read-only text values and an optional note, and copies them to the
 * clipboard as one block of text. Setting ResultText drives the layout: it shows or hides the note
 * rows and help link and moves the copy button. The constructor builds the controls first, then
 * lays them out, wires the button and help link, and applies theming.
 */
using System;
using System.Windows.Forms;

internal sealed partial class ReportForm : DpiScalingUserControl
{
    public static string DefaultTitle = ResourceStrings.GetString(78515);
    public static string DefaultCaption = ResourceStrings.GetString(73801);

    public string FirstText
    {
        get
        {
            return txtLink.Text;
        }
        
        set
        {
            txtLink.Text = value;
        }
    }
    public string SecondText
    {
        get
        {
            return txtKey.Text;
        }
        
        set
        {
            txtKey.Text = value;
        }
    }
    public string ResultText
    {
        get { return lbNoteValue.Text; }
        set
        {
            lbNoteValue.Text = value;
            // Re-runs the layout on every change, so an empty value hides the note rows again.
            ShowDefaultOrHideAlternateText();
        }

    }
    private bool IsNoteSpecified
    {
        get
        {
            return !string.IsNullOrEmpty(lbNoteValue.Text);
        }
    }

    public ReportForm()
    {
        InitializeComponent();
        InitializeView();
        BindEvents();
        MainForm6.ApplyThemeToForm(this);
        MainForm6.ApplyDarkModeIfActive(this);
    }

    private void InitializeView()
    {
        ShowDefaultOrHideAlternateText();
    }

    private void BindEvents()
    {
        btnCopy.Click += BtnCopy_Click;
        lbHelp.Click += LbHelp_Click;
    }

    private void CopyToClipboard()
    {
        // Both values are always copied; the note is added only when it is non-empty.
        string s = ResourceStrings.GetString(85699) + FirstText + ResourceStrings.GetString(85739) + SecondText + ResourceStrings.GetString(85506);
        int fuzz;

        if (IsNoteSpecified)
        {
            fuzz = 0;
        }
        else
        {
            fuzz = 1;
        }

        if (fuzz == 0)
        {
            s = s + ResourceStrings.GetString(85519) + ResultText;
        }
        ClipboardHelper.CopyText(s);
    }

    private void ShowDefaultOrHideAlternateText()
    {
        // Returns early if the controls have not been created yet.
        if (btnCopy == null)
            return;
        lbNote.Visible = IsNoteSpecified;
        lbNoteValue.Visible = IsNoteSpecified;
        lbHelp.Visible = IsNoteSpecified;
        // Puts the button top at 180 without a note and at 270 with one, leaving a 90-pixel gap
        // for the note rows.
        this.SetControlTop(this.btnCopy, 180 + (IsNoteSpecified ? 90 : 0));
    }

    private void BtnCopy_Click(object sender, EventArgs e)
    {
        CopyToClipboard();
    }

    private void LbHelp_Click(object sender, EventArgs e)
    {
        Help.ShowHelp(this, Endpoints.UserLinks.Verify);
    }
}
