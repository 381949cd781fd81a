/*
 * Keeps a status text block in step with a HomeViewModel's NearbyInfoMsg value. When the data
 * context changes, the handler unhooks PropertyChanged from the old HomeViewModel, hooks the new
 * one and refreshes the text at once. Later NearbyInfoMsg changes refresh it again, and
 * ShowStatusMessage maps each InfoMsgEnum value to a fixed sentence.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    /// <summary>
    /// Interaction logic for WhatNowView.xaml
    /// </summary>
    public partial class WhatNowView : UserControl
    {
        public WhatNowView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unhooking the old view model first stops it from keeping this view alive and from
        /// rewriting text for a context no longer shown; a null or non-HomeViewModel value is
        /// skipped on either side.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is HomeViewModel)
            {
                ((HomeViewModel)e.OldValue).PropertyChanged -= OnHomeViewModelPropertyChanged;
            }
            if (e.NewValue is HomeViewModel)
            {
                ((HomeViewModel)e.NewValue).PropertyChanged += OnHomeViewModelPropertyChanged;
                // The text is set right away because no PropertyChanged will fire for the value
                // the new view model already holds.
                ShowStatusMessage();
            }
        }

        private void OnHomeViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only NearbyInfoMsg triggers a refresh, so a change to NearbyNodes alone leaves the
            // count in the None sentence stale until NearbyInfoMsg is raised again.
            if (e.PropertyName == "NearbyInfoMsg")
            {
                ShowStatusMessage();
            }
        }

        /// <summary>
        /// Shows the sentence for the current NearbyInfoMsg.
        /// </summary>
        private void ShowStatusMessage()
        {
            // The direct cast relies on DataContext being a HomeViewModel, which holds when either
            // caller has just hooked or heard from one.
            HomeViewModel viewModel = (HomeViewModel)DataContext;
            switch (viewModel.NearbyInfoMsg)
            {
                case InfoMsgEnum.None:
                    // With three entries in NearbyNodes this reads "3 devices nearby. ..."
                    WCIDNStatusMessage.Text = string.Format("{0} devices nearby. Right-click a device to see what you can do with it.", viewModel.NearbyNodes.Count);
                    break;
                case InfoMsgEnum.AdapterNotAvailableMsg:
                    WCIDNStatusMessage.Text = "Wireless networking is turned off. Turn on the wireless adapter to find nearby devices.";
                    break;
                case InfoMsgEnum.HardwareRadioSwitchOffMsg:
                    WCIDNStatusMessage.Text = "The wireless radio switch is off. Turn it on to find nearby devices.";
                    break;
                case InfoMsgEnum.EmptyCategoryFolderMsg:
                    WCIDNStatusMessage.Text = "This category has no devices.";
                    break;
                case InfoMsgEnum.NoCategorySearchCriteriaMsg:
                    WCIDNStatusMessage.Text = "No category matches the search criteria.";
                    break;
                case InfoMsgEnum.NoNearbySearchCriteriaMsg:
                    WCIDNStatusMessage.Text = "No nearby device matches the search criteria.";
                    break;
                case InfoMsgEnum.NoNearbyDetectedMsgWithRefreshMsg:
                    WCIDNStatusMessage.Text = "No nearby devices detected. Click Refresh to search again.";
                    break;
                case InfoMsgEnum.NoNearbyDetectedMsgWithMyWiFiOnMsg:
                    WCIDNStatusMessage.Text = "No nearby devices detected. Turn on My WiFi to find devices.";
                    break;
                case InfoMsgEnum.SearchingForNearbyDevicesMsg:
                    WCIDNStatusMessage.Text = "Searching for nearby devices...";
                    break;
                // Any unlisted value clears the text.
                default:
                    WCIDNStatusMessage.Text = string.Empty;
                    break;
            }
        }
    }
}
