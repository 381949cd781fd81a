/*
 * Tests DataStore's blocking and renaming of devices, which must carry over to later stores. Each
 * test fills a store by calling OnScanCompleted directly with made-up devices, because the
 * controller's own scan finds none. It then builds a second store from scratch to check that the
 * change persists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;
using Intel.Wireless.ComputeContinuum.Dashboard.Properties;
using Intel.Wireless.ComputeContinuum.Dashboard.ViewModel;
using MiniDashboardLib;
using Xunit;

namespace CCDash.Tests
{
    public class DataStoreTests
    {
        private static DataStore NewStore()
        {
            // A fresh controller per store, so a later store shares no controller with the first.
            var controller = new MiniDashboardController();
            return new DataStore(controller, new PanLibraryWrapper(controller));
        }

        private static Device NewDevice(string name)
        {
            // A new Guid per device keeps UIDs from clashing with devices that earlier runs
            // blocked or renamed.
            return new Device { DeviceUID = Guid.NewGuid().ToString(), Name = name };
        }

        [Fact]
        public void BlockedDevice_LeavesTheListAtOnce_AndLaterScansOfAnyStore()
        {
            // The blocked list is read first and written back at the end, so the block added here
            // does not outlast the test.
            string blocked = Settings.Default.BlockedDevices;
            DataStore store = NewStore();
            Device a = NewDevice("A"), b = NewDevice("B");
            store.OnScanCompleted(new List<Device> { a, b });
            DeviceListChangedEventArgs args = null;
            store.DeviceListChangedEvent += (s, e) => args = e;

            store.BlockDevice(a.DeviceUID);

            Assert.Equal(new[] { a.DeviceUID }, args.RemovedDeviceGUIDs);
            Assert.Equal(new[] { "B" }, store.AllDevices.Select(d => d.DisplayName));
            // A rescan that still includes A must not bring A back.
            store.OnScanCompleted(new List<Device> { a, b });
            Assert.Equal(new[] { "B" }, store.AllDevices.Select(d => d.DisplayName));
            DataStore later = NewStore();
            later.OnScanCompleted(new List<Device> { a, b });
            Assert.Equal(new[] { "B" }, later.AllDevices.Select(d => d.DisplayName));
            Settings.Default.BlockedDevices = blocked;
            Settings.Default.Save();
        }

        [Fact]
        public void RenamedDevice_KeepsItsNameInLaterStores_UntilGivenBackItsOwn()
        {
            DataStore store = NewStore();
            Device a = NewDevice("A");
            store.OnScanCompleted(new List<Device> { a });

            store.RenameDevice(a.DeviceUID, "Kitchen");

            Assert.Equal("Kitchen", store.AllDevices.Single().DisplayName);
            DataStore later = NewStore();
            later.OnScanCompleted(new List<Device> { new Device { DeviceUID = a.DeviceUID, Name = "A" } });
            Assert.Equal("Kitchen", later.AllDevices.Single().DisplayName);
            later.RenameDevice(a.DeviceUID, null);
            Assert.Equal("A", later.AllDevices.Single().DisplayName);
            // Renaming to null clears the stored name, so a new store has none for the UID.
            Assert.Null(NewStore().GetDeviceName(a.DeviceUID));
        }
    }
}
