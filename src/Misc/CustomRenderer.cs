// CustomRenderer: the dark-theme renderer of DpiAwareToolStrip (used while AppSettings.UsesDarkTheme is set).
using System.Drawing;
using System.Windows.Forms;

internal sealed class CustomRenderer : ToolStripProfessionalRenderer
{
    public CustomRenderer()
        : base(new DarkColorTable())
    {
        RoundedEdges = false;
    }

    protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
    {
        using (SolidBrush brush = new SolidBrush(ThemeColors.DarkBackground))
        {
            e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }
    }

    protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
    {
    }

    protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
    {
        e.TextColor = e.Item.Enabled ? ThemeColors.TextColor : ThemeColors.Muted;
        base.OnRenderItemText(e);
    }

    protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
    {
        e.ArrowColor = e.Item == null || e.Item.Enabled ? ThemeColors.TextColor : ThemeColors.Muted;
        base.OnRenderArrow(e);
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
        public override Color ButtonSelectedBorder { get { return ThemeColors.BorderColor; } }
        public override Color ButtonPressedGradientBegin { get { return ThemeColors.HeaderBackColor; } }
        public override Color ButtonPressedGradientMiddle { get { return ThemeColors.HeaderBackColor; } }
        public override Color ButtonPressedGradientEnd { get { return ThemeColors.HeaderBackColor; } }
        public override Color ButtonCheckedGradientBegin { get { return ThemeColors.HeaderBackColor; } }
        public override Color ButtonCheckedGradientMiddle { get { return ThemeColors.HeaderBackColor; } }
        public override Color ButtonCheckedGradientEnd { get { return ThemeColors.HeaderBackColor; } }
        public override Color SeparatorDark { get { return ThemeColors.BorderColor; } }
        public override Color SeparatorLight { get { return ThemeColors.o; } }
    }
}
