/*
 * Gives a TabControl a custom dark look when AppSettings.Instance.UsesDarkTheme is set. In that
 * mode UserPaint is turned on and OnPaint draws the whole strip itself: the background, a border
 * around the page area, and each tab's fill, edges, optional icon and centred text. While
 * UserPaint is on, a native font handle made from Font is sent to the window whenever the handle
 * is created or the font changes. The previous handle is passed to NativeMethods.ag. DPI changes
 * rescale Padding only while it still holds the default value.
 */
using System.Linq;

internal sealed class OwnerDrawTabControl : System.Windows.Forms.TabControl {
  private static readonly System.Drawing.Point DefaultPadding;
  private static readonly System.Drawing.Point BasePadding;
  private static readonly System.Windows.Forms.TextFormatFlags TextFlags;
  private nint fontHandle;

  public OwnerDrawTabControl() => this.Initialize();

  /// <summary>
  /// Returns at once in the designer. Otherwise it sets the three paint styles to match the theme
  /// setting and recreates the window only when the UserPaint state actually flips.
  /// </summary>
  public void Initialize() {
    if (this.DesignMode)
      return;
    // True when the setting and the current style disagree, e.g. the theme is dark but UserPaint
    // is still off.
    var changed = AppSettings.Instance.UsesDarkTheme != this.GetStyle(System.Windows.Forms.ControlStyles.UserPaint);
    this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, AppSettings.Instance.UsesDarkTheme);
    this.UpdateStyles();
    if (changed) {
      // Without a handle there is nothing to recreate, and the new styles take effect when the
      // handle is first created.
      if (this.IsHandleCreated)
        this.RecreateHandle();
    }
    this.Invalidate();
  }

  protected override void OnHandleCreated(System.EventArgs e) {
    base.OnHandleCreated(e);
    this.ApplyFont();
  }

  protected override void OnFontChanged(System.EventArgs e) {
    base.OnFontChanged(e);
    this.ApplyFont();
  }

  /// <summary>
  /// Does nothing until a handle exists, or when UserPaint is off or in the designer.
  /// </summary>
  private void ApplyFont() {
    if (!this.IsHandleCreated || !this.GetStyle(System.Windows.Forms.ControlStyles.UserPaint) || this.DesignMode)
      return;
    // Keeps the old handle so it is released only after the new one has been sent to the window.
    var hObject = this.fontHandle;
    this.fontHandle = this.Font.ToHfont();
    NativeMethods.SendMessage(this.Handle, (uint) 48, this.fontHandle, System.IntPtr.Zero);
    if (!(hObject != System.IntPtr.Zero))
      return;
    NativeMethods.ag(hObject);
  }

  /// <summary>
  /// Lets the base class process every message first. After message 130 it passes the stored font
  /// handle to ag and zeroes the field, so ApplyFont will not pass it to ag again.
  /// </summary>
  protected override void WndProc(ref System.Windows.Forms.Message m) {
    base.WndProc(ref m);
    if (m.Msg != 130 || !(this.fontHandle != System.IntPtr.Zero))
      return;
    NativeMethods.ag(this.fontHandle);
    this.fontHandle = System.IntPtr.Zero;
  }

  protected override void OnDpiChangedAfterParent(System.EventArgs e) {
    base.OnDpiChangedAfterParent(e);
    this.Invalidate();
    this.ScalePadding(ControlDpi.Of(this));
  }

  /// <summary>
  /// Only replaces Padding while it equals DefaultPadding (6, 3), so a value set by the user is
  /// kept. BasePadding (6, 4) is scaled to the given dpi.
  /// </summary>
  public void ScalePadding(int dpi) {
    if (!(this.Padding == OwnerDrawTabControl.DefaultPadding))
      return;
    this.Padding = new System.Drawing.Point(DpiScaling.ScaleValue(OwnerDrawTabControl.BasePadding.X, dpi), DpiScaling.ScaleValue(OwnerDrawTabControl.BasePadding.Y, dpi));
  }

  protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
    int num4;
    if (AppSettings.Instance.UsesDarkTheme && !this.DesignMode) {
      using (var solidBrush = new System.Drawing.SolidBrush(ThemeColors.DarkBackground))
        e.Graphics.FillRectangle((System.Drawing.Brush) solidBrush, e.ClipRectangle);
      if ((uint) this.TabCount > 0U) {
        // Picks the tab with the largest Y, which is the lowest row when tabs wrap, so the page
        // border starts below every tab.
        var tabPage = ((System.Collections.Generic.IEnumerable<System.Windows.Forms.TabPage>) ((System.Collections.Generic.IEnumerable<System.Windows.Forms.TabPage>) ((System.Collections.IEnumerable) this.TabPages).Cast<System.Windows.Forms.TabPage>()).OrderByDescending<System.Windows.Forms.TabPage, int>(new System.Func<System.Windows.Forms.TabPage, int>(this.GetTabTop))).First<System.Windows.Forms.TabPage>();
        var tabRect1 = this.GetTabRect(this.TabPages.IndexOf(tabPage));
        using (var pen = new System.Drawing.Pen(ThemeColors.BorderColor))
          e.Graphics.DrawRectangle(pen, tabRect1.X, tabRect1.Y + tabRect1.Height, this.Width - tabRect1.X - 2, this.Height - tabRect1.Height - tabRect1.Y - 2);
        var tabIndex = 0;
        while (tabIndex < this.TabCount) {
          var tabRect2 = this.GetTabRect(tabIndex);
          using (var solidBrush = new System.Drawing.SolidBrush(this.SelectedIndex == tabIndex ? ThemeColors.DarkBackground : ThemeColors.t))
            e.Graphics.FillRectangle((System.Drawing.Brush) solidBrush, tabRect2);
          using (var pen = new System.Drawing.Pen(ThemeColors.BorderColor))
            e.Graphics.DrawRectangle(pen, tabRect2.X, tabIndex == this.SelectedIndex ? tabRect2.Y - 1 : tabRect2.Y, tabRect2.Width, tabIndex == this.SelectedIndex ? tabRect2.Height + 1 : tabRect2.Height);
          // True only for the tab right after the selected one. It draws a single point at that
          // tab's top-left corner.
          if (this.SelectedIndex < tabIndex && tabIndex - this.SelectedIndex == 1)
            using (var pen = new System.Drawing.Pen(ThemeColors.BorderColor))
              e.Graphics.DrawLine(pen, tabRect2.X, tabRect2.Y, tabRect2.X, tabRect2.Y);
          // Repaints the selected tab's bottom edge in the page colour so the tab merges with the
          // page area.
          if (this.SelectedIndex == tabIndex)
            using (var pen = new System.Drawing.Pen(ThemeColors.DarkBackground))
              e.Graphics.DrawLine(pen, tabRect2.X + 1, tabRect2.Y + tabRect2.Height, tabRect2.X + tabRect2.Width, tabRect2.Y + tabRect2.Height);
          // The image is null when there is no ImageList, the list is empty, or ImageIndex is out
          // of range.
          var image = this.ImageList == null || this.ImageList.Images.Count <= 0 || (this.TabPages[tabIndex].ImageIndex < 0 || this.TabPages[tabIndex].ImageIndex >= this.ImageList.Images.Count) ? (System.Drawing.Image) null : this.ImageList.Images[this.TabPages[tabIndex].ImageIndex];
          var textSize = System.Windows.Forms.TextRenderer.MeasureText((System.Drawing.IDeviceContext) e.Graphics, this.TabPages[tabIndex].Text, this.Font, new System.Drawing.Size(), OwnerDrawTabControl.TextFlags);
          var num1 = image == null ? 0 : DpiScaling.ScaleValue(4, ControlDpi.Of(this));
          var num2 = textSize.Width + num1 + (image == null ? 0 : image.Width);
          // Centres icon, gap and text as one block. For example, with width 80, text 40, gap 4
          // and icon 16, the block is 60 wide, the icon sits at X+10 and the text at X+30.
          var num3 = tabRect2.X + (tabRect2.Width - num2) / 2;
          var num5 = image == null ? 0 : num3;
          var num6 = image == null ? 0 : tabRect2.Y + (tabRect2.Height - image.Height) / 2;
          if (image != null)
            e.Graphics.DrawImage(image, num5, num6);
          var color = this.SelectedIndex == tabIndex ? ThemeColors.TextColor : ThemeColors.Muted;
          num4 = image == null ? num3 : num5 + num1 + image.Width;
          System.Windows.Forms.TextRenderer.DrawText((System.Drawing.IDeviceContext) e.Graphics, this.TabPages[tabIndex].Text, this.Font, new System.Drawing.Point(num4, tabRect2.Y + (tabRect2.Height - textSize.Height) / 2), color, OwnerDrawTabControl.TextFlags);
          ++tabIndex;
        }
      }
    } else
      base.OnPaint(e);
  }

  static OwnerDrawTabControl() {
    OwnerDrawTabControl.DefaultPadding = new System.Drawing.Point(6, 3);
    OwnerDrawTabControl.BasePadding = new System.Drawing.Point(6, 4);
    OwnerDrawTabControl.TextFlags = System.Windows.Forms.TextFormatFlags.SingleLine | System.Windows.Forms.TextFormatFlags.NoPadding | System.Windows.Forms.TextFormatFlags.NoPrefix;
  }

  /// <summary>
  /// Used by the ordering above to sort tabs by the top edge of their tab rectangle.
  /// </summary>
  private int GetTabTop(System.Windows.Forms.TabPage page) => this.GetTabRect(this.TabPages.IndexOf(page)).Y;
}
