using System;
using System.Linq;
using System.Windows.Forms;

/// <summary>Web browser control that zooms its content by the screen DPI</summary>
internal sealed class ZoomableWebBrowser: WebBrowser
{
    private int zoomLevel;

    /// <summary>Initializes a new instance of the <see cref="ZoomableWebBrowser" /> class.</summary>
    /// <param name="html">The HTML to display</param>
    public ZoomableWebBrowser(string html)
    {
        zoomLevel = 100;
        AllowWebBrowserDrop = false;
        Dock = DockStyle.Fill;
        DocumentText = html;
        TabIndex = 0;
        WebBrowserShortcutsEnabled = false;
        DocumentCompleted += OnDocumentCompleted;
        IsWebBrowserContextMenuEnabled = false;
    }

    /// <summary>Sets the zoom level. It always uses 96 DPI as base scale</summary>
    /// <param name="dpi">Screen DPI</param>
    public void SetZoom(int dpi)
    {
        double scale = Math.Max(96, dpi) / 96.0;
        zoomLevel = Math.Min(1000, (int)Math.Round(100 * scale));
        this.ApplyZoom();
    }

    /// <summary>Sets the zoom level (works when the document has been completed)</summary>
    private void ApplyZoom()
    {
        if (!IsHandleCreated || WebBrowserReadyState.Complete != ReadyState)
        {
            return;
        }

        try
        {
            if (this.ActiveXInstance == null)
            {
                return;
            }

            this.ActiveXInstance.GetType().InvokeMember(ResourceStrings.GetString(127525), System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, this.ActiveXInstance, new object[]  {63, 2, this.zoomLevel, IntPtr.Zero});
        }
        catch (Exception ex)
        {
            Logger.LogWarning(string.Format(ResourceStrings.GetString(127603), ex));
        }
    }

    /// <summary>Sets the HTML content of an element</summary>
    /// <param name="elementId">ID of the element</param>
    /// <param name="html">New html of the element</param>
    public void SetElementInnerHtml(string elementId, string html)
    {
        var element = this.FindElement(elementId);
        if (null != element)
        {
            element.InnerHtml = html;
        }
    }

    /// <summary>Sets the visibility of an element</summary>
    /// <param name="elementId">ID of the element</param>
    /// <param name="show">if set to <c>true</c> [show].</param>
    public void SetElementVisible(string elementId, bool show)
    {
        this.SetElementStyle(elementId, show ? ResourceStrings.GetString(125482) : ResourceStrings.GetString(125459));
    }

    /// <summary>Toggles the visibility of an element</summary>
    /// <param name="elementId">ID of the element</param>
    public bool ToggleElementVisibility(string elementId)
    {
        var element = Document.GetElementById(elementId);
        if (null == element)
        {
            Logger.LogWarning(ResourceStrings.GetString(125548) + elementId);
            return false;
        }

        var show = string.Equals(ResourceStrings.GetString(125344), element.Style, StringComparison.InvariantCultureIgnoreCase);
        this.SetElementVisible(elementId, show);
        return show;
    }

    /// <summary>Sets the style attribute of an element</summary>
    /// <param name="elementId">ID of the element</param>
    /// <param name="style">Style key-value pairs separated with semicolon.</param>
    public void SetElementStyle(string elementId, string style)
    {
        var element = this.FindElement(elementId);
        if (null != element)
        {
            element.Style = style;
        }
    }

    /// <summary>Sets an attribute of an element</summary>
    /// <param name="elementId">ID of the element</param>
    /// <param name="value">Value of the attribute</param>
    public void SetElementAttribute(string elementId, string value)
    {
        var element = this.FindElement(elementId);
        if (null == element)
        {
            return;
        }

        element.SetAttribute(ResourceStrings.GetString(125394), value);
    }

    /// <summary>Gets the HTML element with the ID</summary>
    /// <param name="elementId">ID of the element</param>
    public HtmlElement FindElement(string elementId)
    {
        return Document.GetElementById(elementId);
    }

    /// <summary>Called when the document has been completed</summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The event arguments</param>
    private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
        this.ApplyZoom();
    }
}
