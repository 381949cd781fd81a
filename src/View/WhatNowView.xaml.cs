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
            // InitializeComponent must run first, because the named elements declared in the XAML
            // stay null until it loads the markup.
            InitializeComponent();
        }
    }
}
