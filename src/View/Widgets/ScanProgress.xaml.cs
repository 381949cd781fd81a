/*
 * Makes a spinner pulse while the HomeViewModel in the DataContext has IsScanning set. Each
 * DataContext change moves the PropertyChanged subscription to the new view model and
 * re-evaluates. After that, only IsScanning changes call UpdateSpinner.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View.Widgets
{
    public partial class ScanProgress : UserControl
    {
        /// <summary>
        /// The spinner pulses while the HomeViewModel in the DataContext scans.
        /// </summary>
        public ScanProgress()
        {
            InitializeComponent();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing stops a replaced view model from driving this spinner and from keeping
            // the control referenced through its event.
            if (e.OldValue is HomeViewModel)
            {
                ((HomeViewModel)e.OldValue).PropertyChanged -= OnHomeViewModelPropertyChanged;
            }
            if (e.NewValue is HomeViewModel)
            {
                ((HomeViewModel)e.NewValue).PropertyChanged += OnHomeViewModelPropertyChanged;
            }
            // Applies the current state at once, which also stops the pulse when the new context
            // is null or not a HomeViewModel.
            UpdateSpinner();
        }

        private void OnHomeViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsScanning")
            {
                UpdateSpinner();
            }
        }

        /// <summary>
        /// Starts the pulse of the spinner while a scan runs and stops it otherwise.
        /// </summary>
        private void UpdateSpinner()
        {
            HomeViewModel viewModel = DataContext as HomeViewModel;
            // Passing null to BeginAnimation removes the running animation, so leaving pulse null
            // stops it.
            DoubleAnimation pulse = null;
            if (viewModel != null && viewModel.IsScanning)
            {
                // Goes from 1 to 0.4 in 0.5 s and back, so each full pulse takes one second.
                pulse = new DoubleAnimation(1, 0.4, TimeSpan.FromSeconds(0.5)) { AutoReverse = true, RepeatBehavior = RepeatBehavior.Forever };
            }
            SpinnerScale.BeginAnimation(ScaleTransform.ScaleXProperty, pulse);
            SpinnerScale.BeginAnimation(ScaleTransform.ScaleYProperty, pulse);
        }
    }
}
