partial class InfoPanel
{
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
        this.vbDownload = new TextLabel();
        this.SuspendLayout();
        // 
        // vbDownload
        // 
        this.vbDownload.AutoSize = true;
        this.vbDownload.Location = new System.Drawing.Point(39, 71);
        this.vbDownload.Name = "vbDownload";
        this.vbDownload.Size = new System.Drawing.Size(708, 16);
        this.vbDownload.TabIndex = 0;
        this.vbDownload.Text = "%1 %";
        this.vbDownload.Enabled = false;
        this.vbDownload.Visible = false;
        // 
        // ToolStripCreateFile
        // 
        this.Controls.Add(this.vbDownload);
        this.Name = "ToolStripCreateFile";
        this.Size = new System.Drawing.Size(794, 156);
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.Enabled = false;
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.Margin = new System.Windows.Forms.Padding(4);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private TextLabel vbDownload;

}
