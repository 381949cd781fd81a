/*
 * Maps emoticon text to an EmoticonCategory, and a category to a WPF Image, through one shared
 * instance that is created when the type is first used. The constructor parses a built-in XML
 * string into an XmlDocument and walks its elements to fill a Hashtable keyed by the exact text,
 * with the category as the value. FindEmoticon looks text up in that table. GetEmoticonImage turns
 * a category into a newly built Image whose BitmapImage points at a packed application resource.
 * Nothing is read from disk, and reloading rebuilds the table from the same string.
 */
using System;
using System.Windows.Controls;
using System.Xml;
using System.Collections;
using System.Linq;
using Intel.Wireless.ComputeContinuum.Dashboard.Model;


namespace Intel.Wireless.ComputeContinuum.Dashboard.Database
{
    /// <summary>
    /// Singleton class to load, maintain and access emoticons
    /// </summary>
    class EmoticonDB : IDisposable
    {
        #region Singleton Object
        /// <summary>
        /// Built by the static initializer, so LoadDB has already run before Singleton returns it.
        /// The constructor is still public, so other instances can be made, each with its own
        /// table.
        /// </summary>
        private static readonly EmoticonDB _instance = new EmoticonDB ();
        #endregion

        #region Member data
        /// <summary>
        /// Text-to-category table. String keys compare case-sensitively, so ":p" and ":P" are
        /// separate entries. The whole table is replaced on every PopulateHashTable call.
        /// </summary>
        private Hashtable _hashTable;
        private XmlDocument _xmlDoc;
        /// <summary>
        /// Each Emoticon element gives one key in its inner text and its category as the number in
        /// its first attribute. Several texts may share one category.
        /// </summary>
        private string _defaultXml = "<Emoticons><Emoticon enumVal=\"1\">:-)</Emoticon><Emoticon enumVal=\"1\">:)</Emoticon><Emoticon enumVal=\"1\">:]</Emoticon><Emoticon enumVal=\"1\">=)</Emoticon><Emoticon enumVal=\"2\">:-(</Emoticon><Emoticon enumVal=\"2\">:(</Emoticon><Emoticon enumVal=\"2\">:[</Emoticon><Emoticon enumVal=\"2\">=(</Emoticon><Emoticon enumVal=\"3\">;-)</Emoticon><Emoticon enumVal=\"3\">;)</Emoticon><Emoticon enumVal=\"4\">:-D</Emoticon><Emoticon enumVal=\"4\">:D</Emoticon><Emoticon enumVal=\"5\">:-P</Emoticon><Emoticon enumVal=\"5\">:P</Emoticon><Emoticon enumVal=\"5\">:-p</Emoticon><Emoticon enumVal=\"5\">:p</Emoticon><Emoticon enumVal=\"5\">=p</Emoticon><Emoticon enumVal=\"6\">:-O</Emoticon><Emoticon enumVal=\"6\">:-o</Emoticon><Emoticon enumVal=\"6\">:O</Emoticon><Emoticon enumVal=\"6\">:o</Emoticon><Emoticon enumVal=\"7\">:@</Emoticon><Emoticon enumVal=\"7\">:-@</Emoticon></Emoticons>";
        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public EmoticonDB ()
        {
            // The document must exist before LoadDB, which loads into it.
            _xmlDoc = new XmlDocument ();
            LoadDB ();
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Destructor
        /// </summary>
        ~EmoticonDB ()
        {
            // Dispose releases nothing, so finalization has no further effect.
            Dispose ();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Dispose of the Class
        /// </summary>
        public void Dispose ()
        {
        }
        #endregion

        #region Public Properties
        public static EmoticonDB Singleton
        {
            get { return _instance; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// loads the Emotion text into the data structure
        /// </summary>
        public void LoadDB ()
        {
            // LoadXml replaces whatever the document held, so calling LoadDB again rebuilds the
            // same table rather than adding to it.
            _xmlDoc.LoadXml (_defaultXml);
            PopulateHashTable ();
        }

        /// <summary>
        /// Parses XML to populate hashtable
        /// </summary>
        private void PopulateHashTable ()
        {
            // Using a new table drops entries from an earlier load, so they are not added twice.
            _hashTable = new Hashtable ();
            // FirstChild is the root element only while the string has no XML declaration or
            // comment before the root.
            XmlNode node = _xmlDoc.FirstChild;

            if (node.HasChildNodes)
            {
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {

                    // The attribute is taken by position, not by name, so enumVal must stay the
                    // first attribute. A value that is not a number makes Convert.ToUInt32 throw,
                    // which ends the load.
                    EmoticonCategory categoryVal = (EmoticonCategory)Convert.ToUInt32(node.ChildNodes[i].Attributes[0].Value);
                    string smileyText = node.ChildNodes[i].InnerText;
                    // Empty texts and entries whose category is Nothing are skipped, so
                    // FindEmoticon can never return either of them from the table.
                    if (smileyText.Count<char>() > 0 && categoryVal != EmoticonCategory.Nothing)
                    {
                        // Hashtable.Add throws ArgumentException on a key that is already present,
                        // so each text may appear only once in the XML.
                        _hashTable.Add(smileyText, categoryVal);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the associated emoticon based on the text
        /// </summary>
        /// <param name="inEmoticonText">emoticon text</param>
        /// <returns></returns>
        public EmoticonCategory FindEmoticon (string inEmoticonText)
        {
            // Any text not in the table, including other spellings or text with surrounding
            // spaces, yields Nothing. A null argument makes ContainsKey throw
            // ArgumentNullException.
            if (_hashTable.ContainsKey (inEmoticonText))
            {
                return (EmoticonCategory)_hashTable[inEmoticonText];
            }

            return EmoticonCategory.Nothing;
        }

        /// <summary>
        /// Returns the associated emoticon based on the category
        /// </summary>
        /// <param name="inIconType"></param>
        /// <returns></returns>
        public Image GetEmoticonImage (EmoticonCategory inIconType)
        {
            // Nothing has no picture, so callers get null instead of an Image and must check for
            // it.
            if (inIconType == EmoticonCategory.Nothing) return null;

            System.Windows.Media.Imaging.BitmapImage img = new System.Windows.Media.Imaging.BitmapImage ();
            // UriSource must be set between BeginInit and EndInit, and the switch below does that.
            img.BeginInit ();

            switch (inIconType)
            {
                case EmoticonCategory.SmileyFace:
                    // Each pack URI names a resource compiled into the assembly given in the URI,
                    // under Images/Emoticons.
                    img.UriSource = new Uri ("pack://application:,,,/CCDash;component/Images/Emoticons/Emoticon_Happy.png", UriKind.Absolute);
                    break;
                case EmoticonCategory.FrownyFace:
                    img.UriSource = new Uri ("pack://application:,,,/CCDash;component/Images/Emoticons/Emoticon_Sad.png", UriKind.RelativeOrAbsolute);
                    break;
                case EmoticonCategory.LaughingFace:
                    img.UriSource = new Uri ("pack://application:,,,/CCDash;component/Images/Emoticons/Emoticon_BigSmile.png", UriKind.RelativeOrAbsolute);
                    break;
                case EmoticonCategory.SurpisedFace:
                    img.UriSource = new Uri ("pack://application:,,,/CCDash;component/Images/Emoticons/Emoticon_Surprised.png", UriKind.RelativeOrAbsolute);
                    break;
                case EmoticonCategory.WinkyFace:
                    img.UriSource = new Uri ("pack://application:,,,/CCDash;component/Images/Emoticons/Emoticon_Wink.png", UriKind.RelativeOrAbsolute);
                    break;
                case EmoticonCategory.TongueFace:
                    img.UriSource = new Uri ("pack://application:,,,/CCDash;component/Images/Emoticons/Emoticon_Tongue.png", UriKind.RelativeOrAbsolute);
                    break;
                case EmoticonCategory.AngryFace:
                    img.UriSource = new Uri ("pack://application:,,,/CCDash;component/Images/Emoticons/Emoticon_Angry.png", UriKind.RelativeOrAbsolute);
                    break;
                // Categories not listed in the switch reach EndInit with UriSource unset.
                default:
                    break;
            }

            img.EndInit ();
            // A new Image is built on every call, so each result can be placed in its own parent
            // element. Nothing is cached here.
            Image retVal = new Image () { Source = img };
           
            return retVal;
        }

        #endregion
    }
}
