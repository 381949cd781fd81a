namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Widgets
{
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;

/// <summary>
/// The file transfer progress animation.
/// </summary>
public partial class FileTransferProgressAnimation
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FileTransferProgressAnimation"/> class.
    /// </summary>
    public FileTransferProgressAnimation()
    {
        // Loads the XAML that defines the progress animation; this control has no code of its own
        // beyond that.
        this.InitializeComponent();
    }
}
}
