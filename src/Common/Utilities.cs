using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using MiniDashboardLib;


namespace Intel.Wireless.ComputeContinuum.Dashboard.Common
{
    /// <summary>
    /// Contains various utility and helper functions.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Finds the resource file using fallback.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>the full path of the file name, or null if not found anywhere</returns>
        public static string FindResourceFileUsingFallback(string fileName)
        {
            // Each candidate path is the assembly folder, then a culture-named subfolder, then
            // fileName. The walk runs from the UI culture through its parents, e.g. sv-SE, then
            // sv, then the invariant culture.
            string fullPath;

            // First try to find it using user UI culture (e.g. sw-SE)
            CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;

            string assemblyDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            do
            {
                // The invariant culture has an empty name, so its candidate is fileName directly
                // in the assembly folder.
                fullPath = Path.Combine(assemblyDir, cultureInfo.Name, fileName);
                // The invariant culture is its own parent. Breaking here ends the walk, which
                // would otherwise never leave that culture.
                if (String.IsNullOrEmpty(cultureInfo.Name))
                    break;
                cultureInfo = cultureInfo.Parent;
            } while (!File.Exists(fullPath));


            // Then try to find it using ultimate fallback culture (e.g. en-US)
            if (!File.Exists(fullPath))
            {
                // Reached only when no folder on the parent chain holds the file, including the
                // assembly folder itself.
                cultureInfo = (new IntelResourceManager()).GetUltimateFallbackCulture(); 
                fullPath = Path.Combine(assemblyDir, cultureInfo.Name, fileName);
            }
            
            // Callers must handle null, which means the file exists in none of the folders tried.
            if (!File.Exists(fullPath))
                return null;

            return fullPath;
        }


        /// <summary>
        /// Gets language code for lang actually in use.
        /// </summary>
        /// <returns>ISO 639 2-letter lang code</returns>
        public static string GetCurrentLanguageCode()
        {
            CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;
            string assemblyDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string fullPath;

            // Stops at the first culture on the parent chain whose folder holds
            // CCDash.resources.dll. It also stops at the invariant culture, whose folder is the
            // assembly folder.
            do
            {
                fullPath = Path.Combine(assemblyDir, cultureInfo.Name);
                if (String.IsNullOrEmpty(cultureInfo.Name))
                    break;
                if (Directory.Exists(fullPath) && File.Exists(Path.Combine(fullPath, "CCDash.resources.dll")))
                    break;
                cultureInfo = cultureInfo.Parent;
            } while (true);


            // Checked again because the walk also ends at the invariant culture without a match.
            // If the assembly folder itself holds CCDash.resources.dll, the empty invariant name
            // is returned.
            fullPath = Path.Combine(assemblyDir, cultureInfo.Name);
            // The full culture name is returned in lower case, e.g. "sv-SE" becomes "sv-se", not
            // only a two-letter code.
            if (Directory.Exists(fullPath) && File.Exists(Path.Combine(fullPath, "CCDash.resources.dll")))
                return cultureInfo.Name.ToLower();


            // Not found, use ultimate fallback
            cultureInfo = (new IntelResourceManager()).GetUltimateFallbackCulture(); 
            fullPath = Path.Combine(assemblyDir, cultureInfo.Name);

            if (Directory.Exists(fullPath) && File.Exists(Path.Combine(fullPath, "CCDash.resources.dll")))
                return cultureInfo.Name.ToLower();


            // Should never happen
            return "en";
        }
        
        /// <summary>
        /// Finds a Child of a given item in the visual tree. 
        /// </summary>
        /// <param name="parent">A direct parent of the queried item.</param>
        /// <typeparam name="T">The type of the queried item.</typeparam>
        /// <param name="childName">x:Name or Name of child. </param>
        /// <returns>The first parent item that matches the submitted type parameter. 
        /// If not matching item can be found, 
        /// a null parent is being returned.</returns>
        public static T FindChildByTypeAndName<T>(DependencyObject parent, string childName)
           where T : DependencyObject
        {
            // The search is depth first, in child order, and returns the first match. A child of
            // type T whose name differs is not searched below. With a null or empty childName no
            // element can match, so the result is null.
            if (parent == null) return null;

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                T childType = child as T;
                if (childType == null)
                {
                    // recursively drill down the tree
                    foundChild = FindChildByTypeAndName<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child. 
                    if (foundChild != null)
                        break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    // If the child's name is set for search
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        break;
                    }
                }
            }

            return foundChild;
        }


        /// <summary>
        /// Does a depth first search of the visual tree.
        /// Use this to find a child in the visual tree. 
        /// If only a direct parent is needed, use VisualTreeHelper.
        /// </summary>
        /// <param name="parent">A direct parent of the queried item.</param>
        /// <typeparam name="T">The type of the queried item.</typeparam>
        /// <returns>The first parent item that matches the submitted type parameter. 
        /// If not matching item can be found, 
        /// a null parent is being returned.</returns>
        public static T FindChildByType<T>(DependencyObject parent)
            where T : DependencyObject
        {
            // Preorder depth first: a match deep under child 0 wins over a direct child at index
            // 1.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child != null && child is T)
                {
                    return (T)child;
                }

                T childOfChild = FindChildByType<T>(child);
                if (childOfChild != null)
                    return childOfChild;
            }

            return null;
        }


        /// <summary>
        /// Given a dependency object, return its top dependency object/control in the object tree.
        /// </summary>
        /// <param name="control">Dependency object.</param>
        /// <returns>Its top dependency object.</returns>
        public static DependencyObject GetTopControl(DependencyObject control)
        {
            // Returns the root of the visual tree. Returns null, not the control, when the control
            // has no visual parent.
            DependencyObject tmp = control;
            DependencyObject topControl = null;

            while ((tmp = VisualTreeHelper.GetParent(tmp)) != null)
            {
                topControl = tmp;
            }

            return topControl;
        }


        /// <summary>
        /// Close the service window
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <param name="wnd">The reference to the window.</param>
        public static void CloseServiceDialog(Enum_ServiceType serviceType, Window wnd)
        {
            // The controller is told first, so it runs before the window starts to close.
            App.ServiceController.ServiceWindowClosed(wnd);

            // In a different thread, call Close() on wnd Dispatcher.  Needed because we are
            // on a different thread.  Sleep to leave time for ServiceWindowClosed() to finish.
            System.Windows.Forms.MethodInvoker closeAfterDelay = new System.Windows.Forms.MethodInvoker(delegate()
            {
                Thread.Sleep(50);
                wnd.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() => wnd.Close()));
            });
            // BeginInvoke runs the delegate on a thread-pool thread, so this method returns
            // without waiting for the window to close.
            closeAfterDelay.BeginInvoke(null, null);
        }

        /// <summary>
        /// Enum used in IsDownloadFolderValid
        /// </summary>
        public enum FolderStatusEnum
        {
            /// <summary>
            /// The folder is write-able
            /// </summary>
            Ok,
            /// <summary>
            /// Folder does not exist
            /// </summary>
            DoesNotExist,
            /// <summary>
            /// Folder is not write-able
            /// </summary>
            NotWriteable,
            /// <summary>
            /// No folder value supplied
            /// </summary>
            NotSpecified
        }

        /// <summary>
        /// Checks a WPS PIN: 4 digits, or 8 digits whose last digit is the checksum of the first seven.
        /// </summary>
        /// <param name="pin">The PIN the user typed.</param>
        /// <returns>true if the PIN is valid.</returns>
        public static bool IsValidWpsPin(string pin)
        {
            if (pin == null || !(pin.Length == 4 || pin.Length == 8) || !pin.All(c => c >= '0' && c <= '9'))
            {
                return false;
            }
            if (pin.Length == 4)
            {
                return true;
            }
            int sum = 0;
            for (int i = 0; i < 7; i++)
            {
                sum += (pin[i] - '0') * (i % 2 == 0 ? 3 : 1);
            }
            return (10 - sum % 10) % 10 == pin[7] - '0';
        }

        /// <summary>
        /// Checks if download folder is valid.
        /// This method performs the following checks:
        /// 1. Check is folder path exists
        /// 2. Check is folder is writeable
        /// </summary>
        /// <param name="folderPath">Fully qualified folder path</param>
        /// <returns>One of the FolderStatusEnum values</returns>
        public static FolderStatusEnum IsDownloadFolderValid(string folderPath)
        {
            // The checks run in this order, so an empty path gives NotSpecified and a missing
            // folder gives DoesNotExist before any rights are read.
            FolderStatusEnum retVal = FolderStatusEnum.Ok;

            if (string.IsNullOrEmpty(folderPath))
            {
                return FolderStatusEnum.NotSpecified;
            }

            if (!Directory.Exists(folderPath))
            {
                return FolderStatusEnum.DoesNotExist;
            }

            // Any exception while reading access rights maps to NotWriteable instead of reaching
            // the caller.
            try
            {
                UserFileAccessRights fileAccessRights = new UserFileAccessRights(folderPath);

                if (!fileAccessRights.canWrite())
                {
                    return FolderStatusEnum.NotWriteable;
                }
            }
            catch (Exception)
            {
                retVal = FolderStatusEnum.NotWriteable;
            }

            return retVal;
        }
        
        /// <summary>
        /// Check for Ctrl being pressed to support Drag&Drop between drives
        /// </summary>
        /// <param name="keyStates">The states of the keys</param>
        /// <returns>True if it's pressed</returns>
        public static bool IsCtrlKeyPressed(DragDropKeyStates keyStates)
        {
            // Convert the key states into a simple bool:
            if ((((int)keyStates) & (int)(DragDropKeyStates.ControlKey)) > 0)
            {
                // The bit test holds even when other key or mouse flags are set in keyStates.
                return true;
            }

            return false;
        }


        /// <summary>
        /// Determines the length of the byte array representation of a part
        /// of the given string and the return substring matching it.
        /// </summary>
        /// <param name="numBytes">The max number of bytes that the resulting substring must have</param>
        /// <param name="str">The string to search through</param>
        /// <returns>Character substring string whose represantation as a byte array
        /// is most numBytes bytes long.</returns>
        public static string GetTheFirstXNumberOfBytesFromString(int numBytes, string str)
        {
            // str must not be null, because foreach over it would throw. Counts are UTF-8 bytes,
            // with one byte kept free for a terminator, so numBytes of 1 or less gives "". Example
            // with numBytes 5 and "héllo": h needs 1+0+1, é needs 2+1+1, l needs 1+3+1=5, all
            // appended. The next l needs 1+4+1=6 > 5, so the result is "hél".
            StringBuilder sb = new StringBuilder();

            foreach (char currentChar in str)
            {
                // Add the next character, and then determine the byte array length
                Encoding utf8 = Encoding.UTF8;

                // Using 1 as the length of \0 seems to add an additional \0 at the end 
                // if there is an extra space left after the normal characters. 
                // Its thus not great but better than truncating filenames based
                // on bytes rather than characters.
                if (utf8.GetByteCount(Convert.ToString(currentChar)) + utf8.GetByteCount(sb.ToString()) + 1 > numBytes)
                {
                    // Return same string as either destination or source file name length 
                    // is greater than the max limit. A high surrogate whose low half did not fit
                    // is dropped, so the result stays a valid string.
                    if (sb.Length > 0 && char.IsHighSurrogate(sb[sb.Length - 1]))
                    {
                        sb.Length--;
                    }
                    return sb.ToString();
                }
                else
                {
                    // Note that its a redundant append when we reach the max size.
                    sb.Append(currentChar);
                }
            }

            // Return the new destination string.
            return sb.ToString();
        }
    }
}
