/*
 * A single debug control window that, when enabled, holds a file transfer progress form and a log
 * form, each created once and kept hidden until toggled. The static constructor reads the
 * Debug/TCF setting and calls Create only for a nonzero value. The public static methods all go
 * through ThisForm and do nothing (SetService and RemoveService return false) while the singleton
 * does not exist. That lets callers log and attach services without checking whether debugging is
 * on.
 */
using System;
using System.Windows.Forms;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using Intel.Wireless.ComputeContinuum.Dashboard.Service;

namespace Intel.Wireless.ComputeContinuum.Dashboard.TestForms
{
    /// <summary>
    /// TestControlForm. This is intended to be used for testing purpose helping displaying debug imformation and not intended to be included in the release build.
    /// </summary>
    public partial class TCF : Form
    {
        /// <summary>
        /// Stays null unless Create has run, and every static entry point checks it before use.
        /// </summary>
        private static TCF testControlForm = null;
        private FileTransferProgressForm fileTransferProgressForm = null;
        private LogForm logForm = null;

        //
        // Constructor
        //
        static TCF()
        {
            // A static constructor runs once, before the first use of any static member, so the
            // first TCF.Log call already triggers the config check.
            IniFile config = new IniFile();
            // Only a nonzero value creates and shows the form; zero leaves every static call a
            // no-op.
            int value = config.Read("Debug", "TCF", 0);
            if (value != 0)
            {
                Create();
            }
        }

        private TCF()
        {
            InitializeComponent();
        }

        //
        // static members
        //
        private static TCF ThisForm { get { return testControlForm; } }
        
        public static void Create()
        {
            // Repeated calls do nothing; in particular, they do not show the form again if it was
            // hidden.
            if (testControlForm == null)
            {
                testControlForm = new TCF();
                // The child forms are built and hidden up front so the buttons only ever toggle
                // visibility and never construct.
                testControlForm.fileTransferProgressForm = new FileTransferProgressForm();
                testControlForm.fileTransferProgressForm.Hide();

                testControlForm.logForm = new LogForm( string.Empty );
                testControlForm.logForm.Hide();

                // Display only works once testControlForm is assigned, which is why it is called
                // last.
                Display(true);
            }
        }

        public static bool IsVisible()
        {
            bool isVisible = false;
            if (ThisForm != null)
            {
                isVisible = ThisForm.Visible;
            }
            return isVisible;
        }

        public static void Display( bool show )
        {
            if (ThisForm != null)
            {
                if (show == true)
                {
                    ThisForm.Show();
                }
                else
                {
                    ThisForm.Hide();
                }
            }
        }

        /// <summary>
        /// Returns true only when the call was forwarded; false means the service was not attached
        /// anywhere.
        /// </summary>
        public static bool SetService(FileTransferService fileTransferService)
        {
            bool flag = false;
            if (ThisForm != null && ThisForm.fileTransferProgressForm != null)
            {
                ThisForm.fileTransferProgressForm.SetService(fileTransferService);
                flag = true;
            }
            return flag;
        }

        public static bool RemoveService()
        {
            bool flag = false;
            if (ThisForm != null && ThisForm.fileTransferProgressForm != null)
            {
                ThisForm.fileTransferProgressForm.RemoveService();
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Messages are silently dropped while the form does not exist.
        /// </summary>
        public static void Log( string format, params object[] parameters )
        {
            if (ThisForm != null && ThisForm.logForm != null )
            {
                ThisForm.logForm.OnLog( format, parameters );
            }
        }

        //
        // Member functions
        //

        private void buttonLog_Click(object sender, EventArgs e)
        {
            // Uses logForm without a null check; Create assigns it before the form is shown, so
            // the button cannot be clicked earlier.
            if (logForm.Visible == true)
            {
                logForm.Hide();
            }
            else
            {
                logForm.Show();
            }
        }

        private void buttonFileTransferProgress_Click(object sender, EventArgs e)
        {
            if (fileTransferProgressForm.Visible == true)
            {
                fileTransferProgressForm.Hide();
            }
            else
            {
                fileTransferProgressForm.Show();
            }
        }
    }
}
