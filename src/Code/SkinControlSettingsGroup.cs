/*
 * Describes one group of skin control settings from an XML node: its name, a read-only flag, a
 * list of SkinControlSetting objects made from settings/setting children, and a title and
 * description chosen for the current UI language. Each setting's ModificationOccurred is routed
 * through one private handler that re-raises it from this group with the setting as sender, so a
 * listener needs one subscription per group. The name, flag, title and description are fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace ThemeGenerator.Code
{
    public class SkinControlSettingsGroup : IModificationTracker
    {
        public event EventHandler ModificationOccurred;
        #region Data
        private string _name;
        private string _localizedTitle;
        private string _localizedDescription;
        private bool _isEditable;
        private List<SkinControlSetting> _skinControlSettings;
        #endregion

        #region Interface
        public SkinControlSettingsGroup( XmlNode skinControlSettingsGroupNode )
        {
            _name = skinControlSettingsGroupNode.Attributes["name"].Value;

            // Read once here: only the exact text "true" makes the group read-only, and later
            // changes to the attribute are not seen.
            if( skinControlSettingsGroupNode.Attributes["readonly"] != null && skinControlSettingsGroupNode.Attributes["readonly"].Value == "true" )
            {
                _isEditable = false;
            }
            else
            {
                _isEditable = true;
            }

            _skinControlSettings = new List<SkinControlSetting>();

            SkinControlSetting newSetting;
            foreach( XmlNode settingNode in skinControlSettingsGroupNode.SelectNodes( "settings/setting" ) )
            {
                newSetting = new SkinControlSetting( settingNode );
                newSetting.ModificationOccurred += new EventHandler ( modificationOccurred );
                _skinControlSettings.Add( newSetting );
            }

            // Lower-cased here and on each lang attribute, so "DE" and "de" match alike.
            string uiCulture = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower();

            _localizedTitle = _name;
            _localizedDescription = string.Empty;

            // The first lang-matching node with non-blank text wins, untrimmed, and ends the loop;
            // untagged non-blank nodes are trimmed and each replaces the one before, so the last
            // untagged node seen before a match is used. With no usable node the description stays
            // empty.
            foreach( XmlNode descriptionNode in skinControlSettingsGroupNode.SelectNodes( "text/description" ) )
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

            // Same rule as the description loop, but the fallback is the group name set above: a
            // group named "header" whose only title is blank keeps "header".
            foreach( XmlNode titleNode in skinControlSettingsGroupNode.SelectNodes( "text/title" ) )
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

        private void modificationOccurred( object sender, EventArgs e )
        {
            if( ModificationOccurred != null )
            {
                ModificationOccurred( sender, e );
            }
        }

        public List<SkinControlSetting> SkinControlSettings
        {
            get
            {
                return _skinControlSettings;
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
        
        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
        }
        #endregion
    }
}
