namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

/// <summary>
/// Interaction logic for ConnectDialogueView.xaml
/// </summary>
public partial class ConnectDialogueView
{
    /// <summary>
    /// The button's answer, kept until the hide animation ends.
    /// </summary>
    private bool? result;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConnectDialogueView"/> class.
    /// </summary>
    public ConnectDialogueView()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Handles the Loaded event of the Window control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // Start the show animation before the window is nudged; the show state defined in the
        // template drives the slide-in.
        this.ShowWindow();

        // Shift the window 30 units right of its startup position.
        this.Left += 30.0f;

        // Grid is null if the template has no part named "grid", and the visual state lookup then
        // fails.
        var animationGrid = this.ConnectDialogueWindow.Template.FindName("grid", this.ConnectDialogueWindow) as Grid;
        var VisualStateGroups = VisualStateManager.GetVisualStateGroups(animationGrid);

        foreach (VisualStateGroup item in VisualStateGroups)
        {
            foreach (VisualState visualState in item.States)
            {
                // Only HideState gets the handler, so the window closes when the hide animation
                // ends and not when the show animation ends.
                if (visualState.Name == "HideState")
                {
                    visualState.Storyboard.Completed += this.HideAnimationCompleted;
                }
            }
        }
    }


    /// <summary>
    /// Show with animation
    /// </summary>
    public void ShowWindow()
    {
        VisualStateManager.GoToState(this.ConnectDialogueWindow, "ShowState", true);
    }

    /// <summary>
    /// Hide with animation
    /// </summary>
    public void HideWindow()
    {
        VisualStateManager.GoToState(this.ConnectDialogueWindow, "HideState", true);
    }

    /// <summary>
    /// On animation complete close the window
    /// </summary>
    private void HideAnimationCompleted(object sender, EventArgs e)
    {
        // Runs when the HideState storyboard completes, so the window closes only after sliding
        // out. Setting DialogResult closes the dialog.
        this.DialogResult = this.result;
    }

    /// <summary>
    /// On ClickHere link is clicked - shows PIN info
    /// </summary>
    private void OnLinkClicked(object sender, EventArgs arg)
    {
        this.WhereCanIFindMyPINPopup.IsOpen = true;
    }

    #region Events

    /// <summary>
    /// On connect clicked
    /// </summary>
    private void OnConnectClicked(object sender, RoutedEventArgs e)
    {
        // Setting DialogResult closes a window shown with ShowDialog at once, so the answer is
        // kept and set only when the hide animation ends.
        this.result = true;
        this.HideWindow();
    }

    /// <summary>
    /// On cancel clicked
    /// </summary>
    private void OnCancelClicked(object sender, RoutedEventArgs e)
    {
        this.result = false;
        this.HideWindow();
    }
    #endregion
}
}
