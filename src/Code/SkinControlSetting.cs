/*
 * Wraps one XML node and exposes its name, type, value and readonly attributes as properties,
 * writing each edit straight back into the node. Every setter raises PropertyChanged so bound
 * views refresh. The Value setter also raises ModificationOccurred, but only when the new text is
 * non-null and differs from the stored one. LocalizedName reads the name through a resource table
 * and falls back to the raw name.
 */
using System;
using System.Text;
using System.Xml;
using System.ComponentModel;

namespace ThemeGenerator.Code {
    public class SkinControlSetting : INotifyPropertyChanged, IEditable, IModificationTracker {
        /// <summary>
        /// The node is the only state. The name, type and value getters read attributes directly,
        /// so the node must carry all three, or the attribute lookup yields null and reading it
        /// throws.
        /// </summary>
        private XmlNode _skinControlSettingNode = null;

        public event EventHandler ModificationOccurred;
        public event PropertyChangedEventHandler PropertyChanged;

        public SkinControlSetting(XmlNode skinControlSettingNode) {
            _skinControlSettingNode = skinControlSettingNode;
        }




        public string Name {
            get { return _skinControlSettingNode.Attributes["name"].Value; }
            set {
                _skinControlSettingNode.Attributes["name"].Value = value;
                notifyChange("Name");
            }
        }

        public string LocalizedName {
            get {
                // The raw Name is the resource key. A null or empty lookup result returns Name
                // unchanged.
                string value = Resources.SkinSettings.ResourceManager.GetString(this.Name);
                if (!string.IsNullOrEmpty(value)) {
                    return value;
                }
                else {
                    return this.Name;
                }
            }
        }

        public string Type {
            get { return _skinControlSettingNode.Attributes["type"].Value; }
            set {
                _skinControlSettingNode.Attributes["type"].Value = value;
                notifyChange("Type");
            }
        }

        public string Value {
            get { return _skinControlSettingNode.Attributes["value"].Value; }
            set {
                // This check runs before the write, so it compares against the old value. Writing
                // "red" over "red" raises PropertyChanged but not ModificationOccurred.
                if (ModificationOccurred != null && value != null && _skinControlSettingNode.Attributes["value"].Value != value) {
                    ModificationOccurred(this, new EventArgs());
                }

                _skinControlSettingNode.Attributes["value"].Value = value;
                notifyChange("Value");
            }
        }

        public bool IsEditable {
            get {
                // Only the exact text "true" makes a setting read-only. A missing attribute, or
                // "True", leaves it editable.
                if (_skinControlSettingNode.Attributes["readonly"] != null && _skinControlSettingNode.Attributes["readonly"].Value == "true") {
                    return false;
                }
                else {
                    return true;
                }
            }
        }

        private void notifyChange(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
