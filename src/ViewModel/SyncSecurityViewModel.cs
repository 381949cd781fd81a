using System;
using Intel.FileSync;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>
    /// The sync security: the user name and password another PC must give to sync with this one.
    /// Passwords come from the views' password boxes, so they are passed in rather than bound.
    /// </summary>
    public class SyncSecurityViewModel : ViewModelBase
    {
        private SyncManager syncManager;
        private string errorMessage;

        /// <summary>
        /// The user name starts as the one already set, if any.
        /// </summary>
        public SyncSecurityViewModel(SyncManager syncManager)
        {
            this.syncManager = syncManager;
            this.UserName = syncManager.SyncUserName;
        }

        /// <summary>
        /// The user name typed.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Why the last save or login failed.
        /// </summary>
        public string ErrorMessage
        {
            get { return this.errorMessage; }
            set
            {
                this.errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Sets the user name and password when both are given and the password is typed the same
        /// twice; otherwise sets ErrorMessage and returns false.
        /// </summary>
        public bool SaveCredentials(string password, string confirmPassword)
        {
            if (String.IsNullOrWhiteSpace(this.UserName) || String.IsNullOrEmpty(password))
            {
                ErrorMessage = "Enter a user name and a password";
                return false;
            }
            if (password != confirmPassword)
            {
                ErrorMessage = "The passwords do not match";
                return false;
            }
            this.syncManager.SetCredentials(this.UserName, password);
            return true;
        }

        /// <summary>
        /// True when the user name and password are those of the sync security; otherwise sets
        /// ErrorMessage and returns false.
        /// </summary>
        public bool Login(string password)
        {
            if (!this.syncManager.CheckCredentials(this.UserName, password))
            {
                ErrorMessage = "The user name or password is not correct";
                return false;
            }
            return true;
        }
    }
}
