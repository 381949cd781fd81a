namespace Intel.Wireless.ComputeContinuum.Dashboard.TestForms
{
    partial class TCF
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonLog = new System.Windows.Forms.Button();
            this.buttonFileTransferProgress = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonLog
            // 
            this.buttonLog.Location = new System.Drawing.Point(12, 14);
            this.buttonLog.Name = "buttonLog";
            this.buttonLog.Size = new System.Drawing.Size(147, 29);
            this.buttonLog.TabIndex = 0;
            this.buttonLog.Text = "Log";
            this.buttonLog.UseVisualStyleBackColor = true;
            this.buttonLog.Click += new System.EventHandler(this.buttonLog_Click);
            // 
            // buttonFileTransferProgress
            // 
            this.buttonFileTransferProgress.Location = new System.Drawing.Point(12, 49);
            this.buttonFileTransferProgress.Name = "buttonFileTransferProgress";
            this.buttonFileTransferProgress.Size = new System.Drawing.Size(147, 29);
            this.buttonFileTransferProgress.TabIndex = 1;
            this.buttonFileTransferProgress.Text = "File Transfer Progress";
            this.buttonFileTransferProgress.UseVisualStyleBackColor = true;
            this.buttonFileTransferProgress.Click += new System.EventHandler(this.buttonFileTransferProgress_Click);
            // 
            // TCF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(170, 90);
            this.ControlBox = false;
            this.Controls.Add(this.buttonFileTransferProgress);
            this.Controls.Add(this.buttonLog);
            this.MaximumSize = new System.Drawing.Size(186, 128);
            this.MinimumSize = new System.Drawing.Size(186, 128);
            this.Name = "TCF";
            this.Text = "TestControlForm";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonLog;
        private System.Windows.Forms.Button buttonFileTransferProgress;
    }
}
