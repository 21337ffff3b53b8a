// SyncProgressForm: shown while the main window closes; stops the task queues (saving the queue first when asked) and closes with OK.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed class SyncProgressForm : MainForm6
{
    private static readonly Size baseSize = new Size(320, 90);

    private IContainer components = null;
    private TextLabel messageLabel;
    private ProgressBar progressBar;
    private readonly CloseReason closeReason;
    private readonly bool saveQueue;

    // saveQueue: write the tasks the queue holds (running, queued, held, failed) to the queue file so that they resume at the next start.
    public SyncProgressForm(CloseReason closeReason, bool saveQueue)
        : base(baseSize)
    {
        this.closeReason = closeReason;
        this.saveQueue = saveQueue;
        this.InitializeComponent();
        this.Shown += new EventHandler(this.OnFormShown);
    }

    protected override Size BaseMinimumSize => baseSize;

    private void OnFormShown(object sender, EventArgs e)
    {
        Thread worker = new Thread(this.StopQueues) { IsBackground = true };
        worker.Start();
    }

    private void StopQueues()
    {
        try
        {
            HookRegistry.LatchAll();
            if (this.saveQueue)
            {
                new CatalogWriter(ItemListController.GetExcluding(new int[0])).Execute();
            }
            HookRegistry.StopAll();
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex.ToString());
        }
        this.BeginInvoke(new Action(() => this.CloseWithResult(DialogResult.OK)));
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.messageLabel = new TextLabel();
        this.progressBar = new ProgressBar();
        this.SuspendLayout();
        this.messageLabel.AutoSize = true;
        this.messageLabel.Location = new Point(16, 15);
        this.messageLabel.Name = "messageLabel";
        this.messageLabel.TabIndex = 0;
        this.messageLabel.Text = ResourceStrings.GetString(58895);
        this.progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.progressBar.Location = new Point(16, 45);
        this.progressBar.Name = "progressBar";
        this.progressBar.Size = new Size(288, 18);
        this.progressBar.Style = ProgressBarStyle.Marquee;
        this.progressBar.TabIndex = 1;
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = baseSize;
        this.ControlBox = false;
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.messageLabel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Name = "SyncProgressForm";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = ResourceStrings.GetString(28767);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

// Menu icons of the main window whose art exists nowhere: blank DPI variants.
internal static class Icons
{
    private static readonly Lazy<Image[]> mainIcons = new Lazy<Image[]>(() => cylelin.ui.Properties.Resources.BlankSet(16));
    private static readonly Lazy<Image[]> open = new Lazy<Image[]>(() => cylelin.ui.Properties.Resources.BlankSet(16));

    public static Image[] MainIcons => mainIcons.Value;
    public static Image[] Open => open.Value;
}
