/*
 * Expands or collapses a separately supplied panel when the link is clicked. The link text is held
 * directly in a TextBlock, while the panel is held in a dependency property. Each control creates
 * its own view model, and that view model's SubPanelExpanded flag tracks the panel's state. A
 * click flips the flag and animates the panel's vertical scale between 0 and 1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Widgets
{
    public partial class LinkExpander : UserControl
    {
        private static readonly DependencyProperty mSubPanelProperty = DependencyProperty.Register("SubPanel", typeof(Panel), typeof(LinkExpander));

        public LinkExpander()
        {
            InitializeComponent();

            LinkExpanderViewModel lvm = new LinkExpanderViewModel();
            this.DataContext = lvm;
		}

        public string LinkText
        {
            get
            {
                return LinkTextBlock.Text;
            }
            set
            {
                LinkTextBlock.Text = value;
            }
        }

        public Panel SubPanel
        {
            get
            {
                return (Panel)GetValue(mSubPanelProperty);
            }
            set
            {
                SetValue(mSubPanelProperty, value);
            }
        }

        private void OnLinkClicked(object sender, RoutedEventArgs e)
        {
            LinkExpanderViewModel viewModel = DataContext as LinkExpanderViewModel;

            // The state before toggling picks the direction: true means the panel was open and now
            // shrinks from scale 1 to 0.
            bool pastState = viewModel.SubPanelExpanded;
            viewModel.SubPanelExpanded = !viewModel.SubPanelExpanded;

            ObjectAnimationUsingKeyFrames animation = new ObjectAnimationUsingKeyFrames();

            // Decimal keeps the 0.01 steps exact, so the last frame lands on exactly 0 or 1.
            decimal scaleOffset = 0;
            if (pastState)
            {
                scaleOffset = 1.0M;
            }

            double timeInMS = 0;

            // 101 keyframes spaced 4 ms apart: i = 0 at 0 ms holds the start scale, and i = 100 at
            // 400 ms holds the end scale.
            for (int i = 0; i <= 100; i++)
            {
                ScaleTransform transform = new ScaleTransform();
                transform.ScaleY = System.Convert.ToDouble(scaleOffset);
                DiscreteObjectKeyFrame keyframe = new DiscreteObjectKeyFrame(transform, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, (int)timeInMS)));
                animation.KeyFrames.Add(keyframe);
                timeInMS += 4.0;

                if (pastState)
                {
                    scaleOffset -= 0.01M;
                }
                else
                {
                    scaleOffset += 0.01M;
                }
            }

            // SubPanel must be set before a click, because the cast value is used directly.
            Panel sp = (Panel)GetValue(mSubPanelProperty);
            sp.BeginAnimation(FrameworkElement.LayoutTransformProperty, animation);
        }
    }
}
