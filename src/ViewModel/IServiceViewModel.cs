using System;
using System.Windows;
using System.Windows.Threading;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.Interface;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using Microsoft.Win32;
using MiniDashboardLib;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// Defines the interface view model objects that are backed by a service must implement.
    /// </summary>
    internal interface IServiceViewModel
    {
        /// <summary>
        /// Gets or sets the Remote DVM.
        /// </summary>
        /// <value>The REMOTE dvm.</value>
        NodeViewModel RemoteDVM { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance initiated a connection.
        /// </summary>
        /// <value><c>true</c> if this instance is invitor; otherwise, <c>false</c>.</value>
        bool IsInvitor { get; set; }

        /// <summary>
        /// Servics are disconnected.
        /// </summary>
        /// <param name="disconnectedDevice">The DVM.</param>
        void ServiceDisconnected(NodeViewModel disconnectedDevice);
        
        /// <summary>
        /// Occurs when a handshake has completed on the service, eg. ChatViewModel.HandShakeComplete(), or FileTransfer.HandShakeComplete() 
        /// </summary>
        event Action HandshakeCompleteEvent;
    }
}
