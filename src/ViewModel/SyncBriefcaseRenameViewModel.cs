/*
 * Holds the proposed new name for a briefcase, starting from its current name, and applies it in
 * Save. A name clash is reported through ErrorMessage for binding.
 */
using System;
using System.Windows.Controls;
using Intel.FileSync;
using System.Windows;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    /// <summary>;
    /// Rename briefcase view model.
    /// </summary>
    public class SyncBriefcaseRenameViewModel : ViewModelBase
    {
        SyncBriefcaseViewModel briefcase;
        string newName;
        string errorMessage;

        public SyncBriefcaseRenameViewModel(SyncBriefcaseViewModel briefcase)
        {
            this.briefcase = briefcase;
            this.newName = briefcase.Name;
        }

        public SyncBriefcaseViewModel Briefcase
        {
            get
            {
                return briefcase;
            }
        }

        public string NewName
        {
            get
            {
                return newName;
            }

            set
            {
                newName = value;
                OnPropertyChanged("NewName");
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Renames the underlying briefcase, then refreshes the wrapper's name. An
        /// InvalidOperationException from Rename is reported as an existing name and returns false,
        /// and the wrapper's name is not refreshed. Other exceptions reach the caller.
        /// </summary>
        public bool Save()
        {
            try
            {
                briefcase.Briefcase.Rename(NewName);
                briefcase.UpdateName();
                return true;
            }
            catch (InvalidOperationException)
            {
                ErrorMessage = "A briefcase with that name already exists";
                return false;
            }
        }
        }
}
