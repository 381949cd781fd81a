namespace Intel.Wireless.ComputeContinuum.Dashboard.TestForms
{
  partial class FileTransferProgressForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.fileTransferProgress = new FileTransferProgress();
      this.SuspendLayout();
      // 
      // fileTransferProgress
      // 
      this.fileTransferProgress.Location = new System.Drawing.Point(12, 12);
      this.fileTransferProgress.MaximumSize = new System.Drawing.Size(0, 277);
      this.fileTransferProgress.MinimumSize = new System.Drawing.Size(298, 277);
      this.fileTransferProgress.Name = "fileTransferProgress";
      this.fileTransferProgress.Size = new System.Drawing.Size(298, 277);
      this.fileTransferProgress.TabIndex = 0;
      this.fileTransferProgress.TabStop = false;
      // 
      // FileTransferProgressForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(322, 300);
      this.Controls.Add(this.fileTransferProgress);
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(338, 338);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(338, 338);
      this.Name = "FileTransferProgressForm";
      this.Text = "File Transfer Progress";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileTransferProgressForm_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FileTransferProgressForm_FormClosed);
      this.ResumeLayout(false);
    }

    private FileTransferProgress fileTransferProgress;
  }
}
