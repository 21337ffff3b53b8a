using System;
using System.Drawing;
using System.Windows.Forms;

sealed class ThemedProgressBar : ProgressBar
{
    private Timer marqueeTimer; // to control marquee progress

    private int marqueePosition;

    private bool showBorder = true;

    public bool ShowBorder
    {
        get { return showBorder; }
        set { showBorder = value; }
    }

    /// <summary>
    /// gets or sets the bar style
    /// </summary>
    public ProgressBarStyle BarStyle
    {
        get { return Style; }

        set {
            Style = value;

            if (BarStyle == ProgressBarStyle.Marquee) {
                StartMarquee();
            } else {
                StopMarquee();
            }
        }
    }

    /// <summary>
    /// constructor
    /// </summary>
    public ThemedProgressBar() {
        ConfigureControlStyles();
    }

    /// <summary>
    /// enables/disables custom painting and refreshes the control
    /// </summary>
    public void ConfigureControlStyles()
    {
        SetStyle(ControlStyles.UserPaint |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, AppSettings.Instance.UsesDarkTheme);
        Invalidate();
        UpdateStyles();
    }

    /// <summary>
    /// paints the bar
    /// </summary>
    /// <param name="a">the paint args</param>
    protected override void OnPaint(PaintEventArgs a) {
        if (AppSettings.Instance.UsesDarkTheme == false) {
            // draw normal
            base.OnPaint(a);
            return;
        }

        Rectangle rect = this.ClientRectangle;

        using (var brush = new SolidBrush(ThemeColors.u))
            a.Graphics.FillRectangle(brush, rect);


        var current = this.BarStyle == ProgressBarStyle.Marquee ? marqueePosition : Value;
        rect.Width = (int)(rect.Width * (current / (double)Maximum));

        using (var brush = new SolidBrush(ThemeColors.v))
            a.Graphics.FillRectangle(brush, rect);


        if (this.ShowBorder)
        {
            rect = this.ClientRectangle;

            using (var Pen1 = new Pen(ThemeColors.BorderColor))
                a.Graphics.DrawRectangle(Pen1, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

    }


    /// <summary>
    /// starts marquee
    /// </summary>
    private void StartMarquee() {
        if (marqueeTimer == null) {
            // Create the timer to control animation
            marqueeTimer = new Timer { Interval = MarqueeAnimationSpeed };
            marqueeTimer.Tick += OnTimerTick;
        }

        marqueeTimer.Start();
    }

    /// <summary>
    /// stops marquee
    /// </summary>
    private void StopMarquee() {
        var timer = marqueeTimer;

        if (timer == null) {
            return;
        }

        timer.Stop();
    }

    /// <summary>
    /// dispose
    /// </summary>
    /// <param name="disposing">is this disposing</param>
    protected override void Dispose(bool disposing) {
        if (disposing) {
            var timer = marqueeTimer; // to control marquee progress

            if (timer != null) {
                timer.Dispose();
            }

            marqueeTimer = null;
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// marquee timer tick
    /// </summary>
    /// <param name="sender">tick sender</param>
    /// <param name="args">tick args</param>
    private void OnTimerTick(object sender, EventArgs args)
    {
        this.marqueePosition += Step;
        if (this.marqueePosition > Maximum)
        {
            this.marqueePosition = Minimum;
        }
        Invalidate();
    }
}
