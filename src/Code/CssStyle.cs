/*
 * Wraps one style XML node and reads and writes its name, type and value attributes directly on
 * that node, so edits change the node's document rather than a copy. The setters raise
 * PropertyChanged for data binding, while only a real change of Value raises ModificationOccurred,
 * which CssClass forwards to its own subscribers.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace ThemeGenerator.Code
{
    public class CssStyle : INotifyPropertyChanged, IEditable, IModificationTracker
    {
        public event EventHandler ModificationOccurred;
        public event PropertyChangedEventHandler PropertyChanged;
        
        #region Data
        private XmlNode _cssStyleNode;
        #endregion

        #region Interface
        public CssStyle( XmlNode cssStyleNode )
        {
            _cssStyleNode = cssStyleNode;
        }

        public string Name
        {
            get
            {
                return _cssStyleNode.Attributes["name"].Value;
            }
            set
            {
                _cssStyleNode.Attributes["name"].Value = value;
                notifyChange( "Name" );
            }
        }

        public string LocalizedName
        {
            get
            {
                // Looks up a resource string keyed by the raw name and falls back to the name
                // itself when the lookup finds none.
                string localizedName = Resources.Styles.ResourceManager.GetString( this.Name );
                if( localizedName != null )
                {
                    return localizedName;
                }
                else
                {
                    return this.Name;
                }
            }
        }

        public string Type
        {
            get
            {
                return _cssStyleNode.Attributes["type"].Value;
            }
            set
            {
                _cssStyleNode.Attributes["type"].Value = value;
                notifyChange( "Type" );
            }
        }

        public string Value
        {
            get
            {
                return _cssStyleNode.Attributes["value"].Value;
            }
            set
            {
                // Compares with the stored text before writing, so assigning the same value raises
                // no ModificationOccurred; the event fires before the write, so a handler that
                // reads Value still sees the old text. PropertyChanged below is raised in both
                // cases.
                if( ModificationOccurred != null && _cssStyleNode.Attributes["value"].Value != value )
                {
                    ModificationOccurred( this, new EventArgs() );
                }
                _cssStyleNode.Attributes["value"].Value = value;
                notifyChange( "Value" );
            }
        }

        public bool IsEditable
        {
            get
            {
                // Only the exact lower-case text "true" makes the style read-only; a missing
                // attribute, "True" or "1" leave it editable.
                if( _cssStyleNode.Attributes["readonly"] != null && _cssStyleNode.Attributes["readonly"].Value == "true" )
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        #region Methods
        private void notifyChange( string propertyName )
        {
            if( PropertyChanged != null )
            {
                PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
            }
        }
        #endregion
    }
}
