/*
 * Shows the progress of one file-transfer service in the hosted progress control. SetService
 * detaches any earlier service, clears the display and subscribes to the new one. Progress events
 * arriving off the UI thread are passed to the UI thread before the control is updated. A user
 * close only hides the form, and FormClosed detaches the handler.
 */
using Intel.Wireless.ComputeContinuum.Dashboard.Service;
using System;
using System.Windows.Forms;

namespace Intel.Wireless.ComputeContinuum.Dashboard.TestForms
{
  public partial class FileTransferProgressForm : Form
  {
    private FileTransferService fileTransfer;

    public FileTransferProgressForm()
    {
      this.InitializeComponent();
    }

    public void SetService(FileTransferService fileTransferService)
    {
      // Detaching first keeps a form that is given a new service from also handling progress of
      // the old one.
      this.RemoveService();
      this.fileTransferProgress.Clear();
      this.fileTransfer = fileTransferService;
      this.fileTransfer.Progress += fileTransfer_Progress;
    }

    public void RemoveService()
    {
      if (this.fileTransfer != null)
      {
        this.fileTransfer.Progress -= fileTransfer_Progress;
        this.fileTransfer = null;
      }
    }

    private void fileTransfer_Progress(object sender, FileTransferService.ProgressEventArgs e)
    {
      if (this.InvokeRequired)
      {
        // Re-raises this handler on the UI thread with the same arguments; BeginInvoke does not
        // wait, so the raising thread is not blocked.
        this.BeginInvoke(new FileTransferService.ProgressEventHandler(fileTransfer_Progress), sender, e);
        return;
      }
      this.fileTransferProgress.Progress = e.info;
    }

    private void FileTransferProgressForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (this.fileTransfer != null)
      {
        this.fileTransfer.Progress -= fileTransfer_Progress;
      }
    }

    private void FileTransferProgressForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Only a user close becomes a hide, so the form can be shown again with its subscription
      // intact; closes for other reasons go through.
      if (e.CloseReason == CloseReason.UserClosing)
      {
        this.Hide();
        e.Cancel = true;
      }
    }
  }
}
