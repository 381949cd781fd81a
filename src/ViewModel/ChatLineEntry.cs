/*
 * Holds one chat transcript line: sender, text, creation time and a brush picked from the entry
 * type, so a view can colour local, remote and system lines differently.
 */
using System;
using System.Windows.Media;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    public class ChatLineEntry
    {
        public string UserName
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public DateTime TimeStamp
        {
            get;
            set;
        }

        public Brush TextColor 
        { 
            get; 
            set; 
        }

        public bool IsSystem 
        {
            get;
            set;
        }

        /// <summary>
        /// Shared by every entry: local lines are opaque black, remote lines opaque blue.
        /// </summary>
        private static Color mLocalUserColor = Color.FromArgb(0xFF, 0x00, 0x00, 0x00);
        private static Color mRemoteUserColor = Color.FromArgb(0xFF, 0x00, 0x00, 0xFF);
        private static Color mSystemMessageColor = Colors.LightCoral;

        /// <summary>
        /// The time is local and taken at construction. Only System sets IsSystem, and a type
        /// outside the three cases leaves TextColor null. Each entry gets its own new brush.
        /// </summary>
        public ChatLineEntry(String user, String message, ChatEntryType type)
        {
            this.UserName = user;
            this.Message = message;
            this.TimeStamp = DateTime.Now;
            this.IsSystem = false;
            switch(type)
            {
                case ChatEntryType.Local:
                    this.TextColor = new SolidColorBrush(mLocalUserColor);
                    break;
                case ChatEntryType.Remote:
                    this.TextColor = new SolidColorBrush(mRemoteUserColor);
                    break;
                case ChatEntryType.System:
                    this.IsSystem = true;
                    this.TextColor = new SolidColorBrush(mSystemMessageColor);
                    break;
            }
        }
    }
}
