/*
 * Builds a read-only view of one CSS class from a theme XML node: its name, a list of CssStyle
 * objects made from its styles/style children, and a title and description chosen for the current
 * UI language. Each style's ModificationOccurred goes to one private handler that re-raises it
 * from this object, so one subscription here hears edits to any style in the class.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace ThemeGenerator.Code
{
    public class CssClass : IModificationTracker
    {
        public event EventHandler ModificationOccurred;
        #region Data
        private string _name;
        private string _localizedTitle;
        private string _localizedDescription;
        private List<CssStyle> _cssStyles;
        #endregion

        #region Interface
        public CssClass( XmlNode cssClassNode )
        {
            // The node must carry a name attribute; without one the indexer returns null and
            // reading Value throws.
            _name = cssClassNode.Attributes["name"].Value;
            _cssStyles = new List<CssStyle>();

            CssStyle newStyle;
            foreach( XmlNode styleNode in cssClassNode.SelectNodes( "styles/style" ) )
            {
                newStyle = new CssStyle( styleNode );
                newStyle.ModificationOccurred += new EventHandler ( modificationOccurred );
                _cssStyles.Add( newStyle );
            }

            // A lower-cased two-letter code, for example "de", compared below against lower-cased
            // lang attributes, so "DE" and "de" both match.
            string uiCulture = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower();

            _localizedTitle = _name;
            _localizedDescription = string.Empty;

            // The first node whose lang matches and whose text is not blank wins, untrimmed, and
            // ends the loop; untagged non-blank nodes are trimmed and each overwrites the one
            // before. Example with nodes untagged "A", lang="de" "B", untagged "C": UI language en
            // gives "C", UI language de stops at "B". The title loop below follows the same rule.
            foreach( XmlNode descriptionNode in cssClassNode.SelectNodes( "text/description" ) )
            {
                if( descriptionNode.Attributes["lang"] != null )
                {
                    if( descriptionNode.Attributes["lang"].Value.ToLower() == uiCulture && descriptionNode.InnerText.Trim() != string.Empty )
                    {
                        _localizedDescription = descriptionNode.InnerText;
                        break;
                    }
                }
                else if( descriptionNode.InnerText.Trim() != string.Empty )
                {
                    _localizedDescription = descriptionNode.InnerText.Trim();
                }
            }

            foreach( XmlNode titleNode in cssClassNode.SelectNodes( "text/title" ) )
            {
                if( titleNode.Attributes["lang"] != null )
                {
                    if( titleNode.Attributes["lang"].Value.ToLower() == uiCulture && titleNode.InnerText.Trim() != string.Empty )
                    {
                        _localizedTitle = titleNode.InnerText;
                        break;
                    }
                }
                else if( titleNode.InnerText.Trim() != string.Empty )
                {
                    _localizedTitle = titleNode.InnerText.Trim();
                }
            }
        }

        /// <summary>
        /// Passes on the original sender, so subscribers receive the CssStyle that changed rather
        /// than this class.
        /// </summary>
        private void modificationOccurred( object sender, EventArgs e )
        {
            if( ModificationOccurred != null )
            {
                ModificationOccurred( sender, e );
            }
        }

        public List<CssStyle> CssStyles
        {
            get
            {
                // Returns the stored list itself, so changes a caller makes to it are seen here.
                return _cssStyles;
            }
        }
        
        public string Name
        {
            get 
            { 
                return _name; 
            
            }
        } 
        
        public string LocalizedTitle
        {
            get 
            { 
                return _localizedTitle; 
            
            }
        }
        
        public string LocalizedDescription
        {
            get 
            { 
                return _localizedDescription;
            
            }
        }
        #endregion
    }
}
