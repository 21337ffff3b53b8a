/*
 * Keeps a ToolStrip's item fonts in step with DPI changes and switches its renderer and colors
 * with the dark-theme setting. The DPI seen at construction is stored in lastDpi. Each time a
 * handle is created or the DPI changes after the parent, ScaleDpi scales the fonts by the ratio of
 * the new DPI to that stored value, then stores the new DPI.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

// ToolStrip that respects DPI scaling and uses proper rendering
class DpiAwareToolStrip : ToolStrip
{
    int lastDpi;
    public AccessFlags Extras;

    public DpiAwareToolStrip()
    {
        lastDpi = ControlDpi.Of(this);
        ApplyDefaultRenderer();
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        ScaleDpi();
    }

    protected override void OnDpiChangedAfterParent(EventArgs e)
    {
        base.OnDpiChangedAfterParent(e);
        ScaleDpi();
    }

    private void ScaleDpi()
    {
        PropertyDescriptor prop = TypeDescriptor.GetProperties(typeof(ToolStripItem))[ResourceStrings.GetString(25258)];

        // The cast makes this a float division: going from 96 to 144 yields 1.5, where integer
        // division would give 1.
        float scaleFactor = (float)ControlDpi.Of(this) / lastDpi;
        lastDpi = ControlDpi.Of(this);
        foreach (ToolStripItem p in this.Items)
        {
            // Only items whose looked-up property holds a non-default value are rescaled.
            if (prop.ShouldSerializeValue(p))
            {
                p.Font = DpiScaling.ScaleFont(p.Font, scaleFactor);
            }
        }
    }

    public void ApplyDefaultRenderer()
    {
        if (AppSettings.Instance.UsesDarkTheme)
        {
            RenderMode = ToolStripRenderMode.Professional;
            Renderer = new CustomRenderer();
        }
        else
        {
            if (Renderer is CustomRenderer)
                Renderer = new ToolStripSystemRenderer();

            // Colors are reset only while they still match the dark theme, so other explicitly set
            // colors are kept.
            if (ThemeColors.DarkBackground == BackColor) 
                BackColor = SystemColors.Control;
            
            if (ThemeColors.TextColor == ForeColor || ThemeColors.Muted == ForeColor) 
                ForeColor = SystemColors.ControlText;
        }
        
        this.Invalidate(true);
    }
}
