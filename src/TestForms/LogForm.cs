using System;
using System.Windows.Forms;

namespace Intel.Wireless.ComputeContinuum.Dashboard.TestForms
{
    /// <summary>
    /// A window that shows log lines, one per OnLog call.
    /// </summary>
    public class LogForm : Form
    {
        private TextBox textBoxLog;

        /// <summary>
        /// Creates the log window.
        /// </summary>
        /// <param name="title">The window title; empty gives "Log"</param>
        public LogForm(string title)
        {
            this.textBoxLog = new TextBox();
            this.textBoxLog.Dock = DockStyle.Fill;
            this.textBoxLog.Multiline = true;
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = ScrollBars.Both;
            this.textBoxLog.WordWrap = false;
            this.ClientSize = new System.Drawing.Size(600, 300);
            this.Controls.Add(this.textBoxLog);
            this.Text = string.IsNullOrEmpty(title) ? "Log" : title;
            this.FormClosing += new FormClosingEventHandler(this.LogForm_FormClosing);
        }

        /// <summary>
        /// Appends a line, with the time, to the log. May be called from any thread.
        /// </summary>
        public void OnLog(string format, params object[] args)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string, object[]>(OnLog), format, args);
                return;
            }
            this.textBoxLog.AppendText(DateTime.Now.ToString("HH:mm:ss.fff ") + string.Format(format, args) + Environment.NewLine);
        }

        private void LogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // As with the progress window, a user close only hides it so TCF can show it again.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }
    }
}
