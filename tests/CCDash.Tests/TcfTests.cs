/*
 * Tests the TCF test window end to end. Field reads a private field by reflection; when given a
 * Type it reads a static field. PumpUntil processes window messages until a condition holds or 10
 * seconds pass, and it returns quietly on timeout, so the assertion after each call does the
 * checking. The test writes P2P.ini, shows the log and progress forms with their buttons, logs a
 * line, then runs a real transfer through FileTransferServiceTests.Pair and waits for the progress
 * view to show Completed and the file name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Intel.Wireless.ComputeContinuum.Dashboard.Service;
using Intel.Wireless.ComputeContinuum.Dashboard.TestForms;
using Xunit;

namespace CCDash.Tests
{
    public class TcfTests
    {
        private static T Field<T>(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(owner is Type ? null : owner);
        }

        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
            }
        }

        [Fact]
        public void TcfStartsFromP2PIni_ShowsTheLogAndTheTransferOfAService()
        {
            // TCF reads P2P.ini once, in its static constructor, so the file comes first.
            string settings = Path.Combine(Environment.GetEnvironmentVariable("PROGRAMDATA"), "Intel", "Wireless", "Settings");
            // The settings folder is created under the ProgramData folder read from the
            // PROGRAMDATA environment variable.
            Directory.CreateDirectory(settings);
            File.WriteAllText(Path.Combine(settings, "P2P.ini"), "[Debug]\nTCF=1\n");

            // TCF=1 in the ini file is what makes the window visible here.
            Assert.True(TCF.IsVisible());
            TCF tcf = Field<TCF>(typeof(TCF), "testControlForm");
            LogForm log = Field<LogForm>(tcf, "logForm");
            FileTransferProgressForm progress = Field<FileTransferProgressForm>(tcf, "fileTransferProgressForm");
            Assert.False(log.Visible || progress.Visible);

            Application.DoEvents();
            ((Button)tcf.Controls["buttonLog"]).PerformClick();
            ((Button)tcf.Controls["buttonFileTransferProgress"]).PerformClick();
            // Clicking each button shows its form, so both hidden forms are now visible.
            Assert.True(log.Visible && progress.Visible);

            TCF.Log("line {0}", 42);
            TextBox text = log.Controls.OfType<TextBox>().Single();
            // The log text box may update only while messages are pumped, so the test waits for
            // the line to appear.
            PumpUntil(() => text.Text.Contains("line 42"));
            Assert.Contains("line 42", text.Text);

            var (sender, receiver) = FileTransferServiceTests.Pair();
            // Connects the progress form to the sending side, so its labels follow that transfer.
            Assert.True(TCF.SetService(sender.Transfer));
            string folder = Path.Combine(Path.GetTempPath(), "tcf" + Guid.NewGuid().ToString("N"));
            string file = Path.GetTempFileName();
            receiver.Transfer.Receive(folder);
            sender.Transfer.SendItems(new[] { file });
            FileTransferProgress view = progress.Controls.OfType<FileTransferProgress>().Single();
            PumpUntil(() => view.Controls.OfType<Label>().Any(l => l.Text == "Completed"));
            Assert.Contains(view.Controls.OfType<Label>(), l => l.Text == "Completed");
            Assert.Contains(view.Controls.OfType<Label>(), l => l.Text == Path.GetFileName(file));

            // Detaches the service, hides both forms and the window, then removes the received
            // folder and the sent file.
            Assert.True(TCF.RemoveService());
            log.Hide();
            progress.Hide();
            TCF.Display(false);
            Directory.Delete(folder, true);
            File.Delete(file);
        }
    }
}
