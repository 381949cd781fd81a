using Intel.Wireless.ComputeContinuum.Dashboard.Service;
using System.Drawing;
using System.Windows.Forms;

namespace Intel.Wireless.ComputeContinuum.Dashboard.TestForms
{
  /// <summary>
  /// Shows a transfer's progress: state, files, bytes, current folder and file, and elapsed time.
  /// </summary>
  public class FileTransferProgress : UserControl
  {
    private static readonly string[] captions = { "State", "Files", "Bytes", "File bytes", "Folder", "File", "Elapsed" };
    private readonly Label[] values = new Label[captions.Length];

    /// <summary>
    /// Creates the control with one caption and one value label per line.
    /// </summary>
    public FileTransferProgress()
    {
      for (int i = 0; i < captions.Length; i++)
      {
        this.Controls.Add(new Label { Text = captions[i], Location = new Point(0, i * 24), AutoSize = true });
        this.values[i] = new Label { Location = new Point(70, i * 24), Size = new Size(225, 20), AutoEllipsis = true };
        this.Controls.Add(this.values[i]);
      }
    }

    /// <summary>
    /// Empties every value.
    /// </summary>
    public void Clear()
    {
      foreach (Label value in this.values)
      {
        value.Text = string.Empty;
      }
    }

    /// <summary>
    /// Shows the given progress.
    /// </summary>
    public FileTransferProgressInfo Progress
    {
      set
      {
        this.values[0].Text = value.Current.ToString();
        this.values[1].Text = string.Format("{0} of {1}", value.IncrementalFilesInPackage, value.TotalFilesInPackage);
        this.values[2].Text = string.Format("{0} of {1}", value.IncrementalBytesInPackage, value.TotalBytesInPackage);
        this.values[3].Text = string.Format("{0} of {1}", value.IncrementalBytesInCurrentFile, value.TotalBytesInCurrentFile);
        this.values[4].Text = value.CurrentFolder;
        this.values[5].Text = value.CurrentFilename;
        this.values[6].Text = value.Elapsed.ToString(@"hh\:mm\:ss");
      }
    }
  }
}
