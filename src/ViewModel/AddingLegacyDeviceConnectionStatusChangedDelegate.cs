using System;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// Delegate for when the status of a connect to legacy device changes.
    /// </summary>
    /// <param name="isSucceed"></param>
    /// <param name="parameters"></param>
    public delegate void AddingLegacyDeviceConnectionStatusChangedDelegate(bool isSucceed, object[] parameters);
}
