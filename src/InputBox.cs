/*
 * Three WinForms pieces live here. InputBox is a text field that trims its input and fills itself
 * with a generated id when empty. It checks the text against length and pattern rules, switches
 * between a hint and an error label, and raises events on change and on a valid Enter. OptionRow
 * is a checkbox with a hint whose background is set as one. Recents is a static, file-backed list
 * of string keys that builds menu items to remember or forget a key, reopen stored entries and
 * open the backing file, and it raises GlobalClick whenever the list changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed class InputBox : DpiScalingUserControl, IRunnable
{
    private EventHandler valueChangedHandler;
    private EventHandler enterPressedHandler;
    private System.ComponentModel.IContainer components;

    public string Value
    {
        get { return this.textBox.Text.Trim(); }
        // Null, empty or whitespace-only input is replaced by a fresh id. Other input is stored
        // untrimmed and only the getter trims, so " ab " is kept as typed but Value returns "ab".
        set { this.textBox.Text = string.IsNullOrEmpty(value != null ? value.Trim() : null) ? IdGenerator.Instance.NextId() : value; }
    }
    
    public event EventHandler ValueChanged
    {
        add
        {
            EventHandler initialValue = this.valueChangedHandler;
            EventHandler referenceAssumedByCompareExchange;
            
            // Lock-free subscribe: CompareExchange writes the combined delegate only if the field
            // still holds the snapshot, and returns what the field really held, so a change by
            // another thread in between makes the loop retry with the newer value.
            do
            {
                referenceAssumedByCompareExchange = initialValue;
                initialValue = System.Threading.Interlocked.CompareExchange(ref this.valueChangedHandler, referenceAssumedByCompareExchange + value, referenceAssumedByCompareExchange);
            } while (initialValue != referenceAssumedByCompareExchange);
        }
        remove
        {
            EventHandler initialValue = this.valueChangedHandler;
            EventHandler referenceAssumedByCompareExchange;
            
            // Same retry loop as add, but it writes the delegate with value removed; removing a
            // handler that was never added leaves the list as it was.
            do
            {
                referenceAssumedByCompareExchange = initialValue;
                initialValue = System.Threading.Interlocked.CompareExchange(ref this.valueChangedHandler, referenceAssumedByCompareExchange - value, referenceAssumedByCompareExchange);
            } while (initialValue != referenceAssumedByCompareExchange);
        }
    }
    
    public event EventHandler EnterPressed
    {
        add
        {
            EventHandler initialValue = this.enterPressedHandler;
            EventHandler referenceAssumedByCompareExchange;
            
            // Same compare-and-swap pattern as ValueChanged, applied to the EnterPressed field.
            do
            {
                referenceAssumedByCompareExchange = initialValue;
                initialValue = System.Threading.Interlocked.CompareExchange(ref this.enterPressedHandler, referenceAssumedByCompareExchange + value, referenceAssumedByCompareExchange);
            } while (initialValue != referenceAssumedByCompareExchange);
        }
        remove
        {
            EventHandler initialValue = this.enterPressedHandler;
            EventHandler referenceAssumedByCompareExchange;
            
            do
            {
                referenceAssumedByCompareExchange = initialValue;
                initialValue = System.Threading.Interlocked.CompareExchange(ref this.enterPressedHandler, referenceAssumedByCompareExchange - value, referenceAssumedByCompareExchange);
            } while (initialValue != referenceAssumedByCompareExchange);
        }
    }
    
    public bool IsValid
    {
        get
        {
            // Works on the trimmed Value: "a" fails the 2-character minimum and 65 characters fail
            // the maximum. Regex.IsMatch succeeds if the resource pattern matches anywhere in the
            // value, unless the pattern itself is anchored.
            return !string.IsNullOrWhiteSpace(this.Value) && this.Value.Length >= 2 && this.Value.Length <= 64 && System.Text.RegularExpressions.Regex.IsMatch(this.Value, ResourceStrings.GetString(29820));
        }
    }
    
    public InputBox()
    {
        this.InitializeComponent();
        // Start fills in an id before Stop attaches the TextChanged and KeyPress handlers, so that
        // first assignment raises no ValueChanged and leaves errorLabel hidden as the designer set
        // it. CaptureInitialLayout runs last, after every control exists, with 96, the same DPI as
        // AutoScaleDimensions.
        this.Start();
        this.Stop();
        this.CaptureInitialLayout(96);
    }
    
    public void Start()
    {
        this.textBox.Text = IdGenerator.Instance.NextId();
    }
    
    public void Stop()
    {
        // Handlers are added, not replaced, so each call subscribes them once more.
        this.textBox.KeyPress += new KeyPressEventHandler(this.TextBox_KeyPress);
        this.textBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
    }
    
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        
        base.Dispose(disposing);
    }
    
    #region Windows.Forms Designer generated code
    
    private void InitializeComponent()
    {
        this.hintLabel = new HintLabel();
        this.textBox = new TextBox();
        this.titleLabel = new TextLabel();
        this.errorLabel = new TextLabel();
        
        SuspendLayout();
        // 
        // hintLabel
        // 
        this.hintLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
        this.hintLabel.AutoSize = true;
        this.hintLabel.BackColor = Color.Transparent;
        this.hintLabel.ForeColor = SystemColors.ControlDarkDark;
        this.hintLabel.Location = new Point(20, 56);
        this.hintLabel.Name = ResourceStrings.GetString(31578);
        this.hintLabel.Size = new Size(253, 16);
        this.hintLabel.TabIndex = 134;
        this.hintLabel.Text = ResourceStrings.GetString(31165);
        // 
        // textBox
        // 
        this.textBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
        this.textBox.Location = new Point(20, 26);
        this.textBox.Margin = new Padding(5);
        this.textBox.Name = ResourceStrings.GetString(31511);
        this.textBox.Size = new Size(569, 22);
        this.textBox.TabIndex = 133;
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Location = new Point(0, 0);
        this.titleLabel.Margin = new Padding(5, 0, 5, 0);
        this.titleLabel.Name = ResourceStrings.GetString(31118);
        this.titleLabel.Size = new Size(96, 16);
        this.titleLabel.TabIndex = 135;
        this.titleLabel.Text = ResourceStrings.GetString(31528);
        // 
        // errorLabel
        // 
        this.errorLabel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));
        this.errorLabel.AutoSize = true;
        this.errorLabel.BackColor = Color.Transparent;
        this.errorLabel.ForeColor = Color.Red;
        this.errorLabel.Location = new Point(20, 56);
        this.errorLabel.Name = ResourceStrings.GetString(31716);
        this.errorLabel.Size = new Size(443, 16);
        this.errorLabel.TabIndex = 136;
        this.errorLabel.Highlighted = true;
        this.errorLabel.Text = ResourceStrings.GetString(31372);
        this.errorLabel.Visible = false;
        // 
        // InputBox
        // 
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.None;
        this.Controls.Add(this.errorLabel);
        this.Controls.Add(this.hintLabel);
        this.Controls.Add(this.textBox);
        this.Controls.Add(this.titleLabel);
        this.Font = new Font(ResourceStrings.GetString(30994), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
        this.Margin = new Padding(4);
        this.Name = ResourceStrings.GetString(31605);
        this.Size = new Size(594, 90);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    
    #endregion
    
    private HintLabel hintLabel;
    
    private TextBox textBox;
    
    private TextLabel titleLabel;
    
    private TextLabel errorLabel;
    
    private void TextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        // Enter, seen as '\r', raises EnterPressed only while the text is valid; on invalid text
        // it is ignored. The handler is copied to a local so an unsubscribe between the null check
        // and the call cannot null it.
        if (this.IsValid && '\r' == e.KeyChar)
        {
            var eventHandler = this.enterPressedHandler;
            if (eventHandler == null) return;
            eventHandler(this, new System.EventArgs());
        }
    }

    private void TextBox_TextChanged(object sender, System.EventArgs e)
    {
        // Both labels sit at (20, 56), so exactly one of them is shown at a time, chosen from the
        // same validity check.
        this.errorLabel.Visible = !this.IsValid;
        this.hintLabel.Visible = this.IsValid;
        var eventHandler = this.valueChangedHandler;
        if (eventHandler == null) return;
        eventHandler(this, new System.EventArgs());
    }
}

internal sealed class OptionRow : DpiScalingUserControl
{
    private System.ComponentModel.IContainer components;

    private HintLabel hintLabel;
    
    private CheckBox checkBox;
    
    public Color HighlightColor
    {
        set
        {
            // Write-only; the row and both children take the same color so none of them keeps the
            // old background.
            this.BackColor = value;
            this.hintLabel.BackColor = value;
            this.checkBox.BackColor = value;
        }
    }
    
    public bool IsChecked
    {
        get { return this.checkBox.Checked; }
        set { this.checkBox.Checked = value; }
    }
    
    public OptionRow()
    {
        this.InitializeComponent();
        this.CaptureInitialLayout(96);
    }
    
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.hintLabel = new HintLabel();
        this.checkBox = new CheckBox();
        this.SuspendLayout();
        // 
        this.hintLabel.AutoSize = true;
        this.hintLabel.ForeColor = SystemColors.ControlDarkDark;
        this.hintLabel.Location = new Point(14, 24);
        this.hintLabel.Name = ResourceStrings.GetString(32528);
        this.hintLabel.Size = new Size(472, 16);
        this.hintLabel.TabIndex = 47;
        this.hintLabel.Text = ResourceStrings.GetString(32344);
        // 
        this.checkBox.AutoSize = true;
        this.checkBox.Checked = true;
        this.checkBox.CheckState = CheckState.Checked;
        this.checkBox.Location = new Point(0, 0);
        this.checkBox.Margin = new Padding(0);
        this.checkBox.Name = ResourceStrings.GetString(32611);
        this.checkBox.Size = new Size(213, 20);
        this.checkBox.TabIndex = 46;
        this.checkBox.Text = ResourceStrings.GetString(32169);
        this.checkBox.BackColor = Color.Transparent;
        this.checkBox.UseVisualStyleBackColor = true;
        // 
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.None;
        this.Controls.Add(this.hintLabel);
        this.Controls.Add(this.checkBox);
        this.Font = new Font(ResourceStrings.GetString(32547), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(204)));
        this.Margin = new Padding(4);
        this.Name = ResourceStrings.GetString(32658);
        this.Size = new Size(485, 45);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

internal static class Recents
{
    public static System.EventHandler<ItemEventArgs> ItemRequested;
    
    public static System.EventHandler GlobalClick;

    private static Recents.StringSetting items;
    
    static Recents()
    {
        // Each change to the stored list is forwarded to GlobalClick with the list's own sender
        // and arguments.
        Recents.items = new Recents.StringSetting
        {
            Changed = (sender, e) =>
            {
                var handler = Recents.GlobalClick;
                if (handler == null) return;
                handler(sender, e);
            }
        };
    }
    
    public static bool Contains(string key)
    {
        return Recents.items.Contains(key);
    }
    
    public static void Remember(string key)
    {
        Recents.items.Add(key);
    }
    
    public static void Forget(string key)
    {
        Recents.items.Remove(key);
    }
    
    public static System.Windows.Forms.ToolStripItem[] CreateMenuItems(string key)
    {
        System.Collections.Generic.List<System.Windows.Forms.ToolStripItem> menuItems = new System.Collections.Generic.List<System.Windows.Forms.ToolStripItem>();
        
        // The first item toggles membership: Forget if the key is already stored, Remember
        // otherwise. The lambda captures key for the later click.
        if (Recents.Contains(key))
        {
            menuItems.Add(new AppMenuItem { Text = ResourceStrings.GetString(32631), Images = ImageArrayCatalog.ImageArray17, ClickHandler = (s, e) => Recents.Forget(key) });
        } else {
            menuItems.Add(new AppMenuItem { Text = ResourceStrings.GetString(32413), Images = ImageArrayCatalog.ImageArray06, ClickHandler = (s, e) => Recents.Remember(key) });
        }
        
        // An empty list yields only the toggle item. Otherwise there follow a separator, one item
        // per stored string, which raises ItemRequested with a new object as sender, then another
        // separator and an item that opens FilePath through the shell.
        if (Recents.items.HasItems())
        {
            menuItems.Add(new System.Windows.Forms.ToolStripSeparator());
            menuItems.AddRange(Recents.items.GetItems().Select(url => new AppMenuItem
            {
                Text = url,
                Images = ImageArrayCatalog.ImageArray33,
                ClickHandler = (s, e) =>
                {
                    var handler = Recents.ItemRequested;
                    if (handler == null) return;
                    handler(new object(), new ItemEventArgs { Item = new NameValueEntry(url) });
                }
            }).ToArray());
            menuItems.Add(new System.Windows.Forms.ToolStripSeparator());
            menuItems.Add(new AppMenuItem
            {
                Text = ResourceStrings.GetString(24997),
                Images = ImageArrayCatalog.ImageArray09,
                ClickHandler = (s, e) => System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Recents.items.FilePath) { UseShellExecute = true })
            });
        }
        
        return menuItems.ToArray();
    }
    
    /// <summary>
    /// Both conversions return their input, so entries are stored and read back as the same
    /// strings; the base constructor receives a resource string.
    /// </summary>
    private class StringSetting : FileBackedList<string>
    {
        protected override string String2T(string a)
        {
            return a;
        }
        
        protected override string T2String(string a)
        {
            return a;
        }
        
        internal StringSetting() : base(ResourceStrings.GetString(32396))
        {
        }
    }
}
