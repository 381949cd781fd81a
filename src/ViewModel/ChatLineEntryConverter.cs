/*
 * Turns a ChatLineEntry into a wrapping TextBlock made of inline pieces. A system line becomes one
 * run in the entry's color. A user line gets a bold name prefix, a dark gray time, and a bold
 * separator, all from resource format strings, followed by the message split into text runs and
 * 16x16 emoticon images. The split scans each index, asking EmoticonDB first for a two-character
 * code and then for a three-character one. A match flushes the pending text and adds the image. A
 * failure while parsing is logged, and the pieces built so far are still returned.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using CCDashboard = MiniDashboardLib;
using CCLocal = Intel.Wireless.ComputeContinuum.Dashboard;
using CCDAL = Intel.Wireless.ComputeContinuum.Dashboard.Database;
using CCModels = Intel.Wireless.ComputeContinuum.Dashboard.Model;
using Intel.Wireless.ComputeContinuum.Dashboard.Common;
using DWORD_PTR = System.IntPtr;

namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
    [ValueConversion(typeof (String), typeof (TextBlock))]
    public class ChatLineEntryConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var currentLine = (ChatLineEntry) value;
            var mainTextBlock = new TextBlock();

            mainTextBlock.TextWrapping = TextWrapping.Wrap;

            if (currentLine.IsSystem)
            {
                TextBlock systemMessage = GenerateTextBlock(currentLine.TextColor);
                systemMessage.Text = currentLine.Message;
                mainTextBlock.Inlines.Add(systemMessage);
            }
            else
            {
                TextBlock prefixUserName = GenerateTextBlock(currentLine.TextColor);
                prefixUserName.FontWeight = FontWeights.Bold;
                // The resource string is used as a format with the user name as {0}.
                prefixUserName.Text = string.Format(Application.Current.FindResource("MainUI_Chat_ChatLinePrefix1") as string,
                                                    currentLine.UserName);
                prefixUserName.Foreground = currentLine.TextColor;
                mainTextBlock.Inlines.Add(prefixUserName);

                TextBlock prefixTime = GenerateTextBlock(currentLine.TextColor);
                prefixTime.Text = string.Format(Application.Current.FindResource("MainUI_Chat_ChatLinePrefix2") as string,
                                                currentLine.TimeStamp.ToString("h:mm tt"));
                // The time is always dark gray, whatever the entry's TextColor is.
                prefixTime.Foreground = new SolidColorBrush(Colors.DarkGray);
                mainTextBlock.Inlines.Add(prefixTime);

                TextBlock prefixSeperator = GenerateTextBlock(currentLine.TextColor);
                prefixSeperator.FontWeight = FontWeights.Bold;
                // string.Format with no arguments still processes the braces, so the resource must
                // not contain unescaped { or }.
                prefixSeperator.Text = string.Format(Application.Current.FindResource("MainUI_Chat_ChatLinePrefix3") as string);
                prefixSeperator.Foreground = currentLine.TextColor;
                mainTextBlock.Inlines.Add(prefixSeperator);

                String message = currentLine.Message;
                try
                {
                    var currentTextBlock = GenerateTextBlock(currentLine.TextColor);

                    // Start index of the message text that has not yet been emitted as a run.
                    int regularmessageTextPositionPtr = 0;

                    for (int i = 0; i < message.Length; ++i)
                    {
                        CCModels.EmoticonCategory currentEmoticon = CCModels.EmoticonCategory.Nothing;
                        // The length guard keeps Substring in range near the end of the message.
                        if (i + 2 <= message.Length)
                        {
                            // A two-character code wins over a three-character one at the same
                            // index. Example: in a seven-character message with a two-character
                            // code at index 3, characters 0 to 2 become a run, the pointer moves
                            // to 5, the image is added, and the scan resumes at index 5.
                            currentEmoticon = CCDAL.EmoticonDB.Singleton.FindEmoticon(message.Substring(i, 2));
                            if (currentEmoticon != CCModels.EmoticonCategory.Nothing)
                            {
                                //if it gets here, the emoticon exists
                                currentTextBlock.Text = message.Substring(regularmessageTextPositionPtr,
                                                                          i - regularmessageTextPositionPtr);
                                // Empty runs are skipped, as when a message starts with a code or
                                // two codes are adjacent.
                                if (currentTextBlock.Text.Length > 0)
                                {
                                    mainTextBlock.Inlines.Add(currentTextBlock);
                                }
                                //reset, to keep going
                                currentTextBlock = GenerateTextBlock(currentLine.TextColor);
                                regularmessageTextPositionPtr = i + 2;
                                //add in emoticon
                                //get image out

                                System.Windows.Controls.Image emoticonImage =
                                    CCDAL.EmoticonDB.Singleton.GetEmoticonImage(currentEmoticon);
                                emoticonImage.MaxHeight = 16;
                                emoticonImage.MaxWidth = 16;
                                mainTextBlock.Inlines.Add(emoticonImage);
                                // i now points at the code's last character, so the loop's ++i
                                // moves just past it before the next check.
                                i += 1;
                                continue;
                            }
                        }
                        // Reached only when no two-character code starts at i.
                        if (i + 3 <= message.Length)
                        {
                            currentEmoticon = CCDAL.EmoticonDB.Singleton.FindEmoticon(message.Substring(i, 3));
                            if (currentEmoticon != CCModels.EmoticonCategory.Nothing)
                            {
                                //if it gets here, the emoticon exists
                                currentTextBlock.Text = message.Substring(regularmessageTextPositionPtr,
                                                                          i - regularmessageTextPositionPtr);
                                if (currentTextBlock.Text.Length > 0)
                                {
                                    mainTextBlock.Inlines.Add(currentTextBlock);
                                }
                                //reset, to keep going
                                currentTextBlock = GenerateTextBlock(currentLine.TextColor);
                                regularmessageTextPositionPtr = i + 3;
                                //add in emoticon
                                //get image out

                                System.Windows.Controls.Image emoticonImage =
                                    CCDAL.EmoticonDB.Singleton.GetEmoticonImage(currentEmoticon);
                                emoticonImage.MaxHeight = 16;
                                emoticonImage.MaxWidth = 16;
                                mainTextBlock.Inlines.Add(emoticonImage);
                                // Together with the loop's ++i, this moves past all three
                                // characters; the loop body ends here, so no continue is needed.
                                i += 2;
                            }
                        }
                    }
                    // Emits the tail after the last emoticon, or the whole message when none
                    // matched.
                    currentTextBlock.Text = message.Substring(regularmessageTextPositionPtr,
                                                              message.Length - regularmessageTextPositionPtr);
                    if (currentTextBlock.Text.Length > 0)
                    {
                        mainTextBlock.Inlines.Add(currentTextBlock);
                    }
                }
                catch (Exception exception)
                {
                    // Logged at info level only; inlines added before the exception stay in the
                    // returned block, and the rest of the message is lost.
                    Log.WriteToLog(
                        string.Format("Exception thrown while parsing chat string. Exception Message: {0}",
                                      exception.Message),
                        CCDashboard.Enum_LogEntrySeverity.LogInfo);
                }
            }
            return mainTextBlock;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hands the value back unchanged instead of rebuilding an entry from the TextBlock.
            return value;
        }

        #endregion

        private TextBlock GenerateTextBlock(Brush textColor)
        {
            // Every piece is a fresh TextBlock with a white background and a 2-pixel top margin;
            // adding it to Inlines wraps it in an InlineUIContainer.
            return new TextBlock
                       {
                           TextWrapping = TextWrapping.Wrap,
                           Foreground = textColor,
                           Background = Brushes.White,
                           VerticalAlignment = VerticalAlignment.Top,
                           HorizontalAlignment = HorizontalAlignment.Left,
                           Margin = new Thickness(0, 2, 0, 0),
                       };
        }
    }
}
