/*
 * Builds a theme area from an XML element, exposing its name, localized title and description, and
 * the CSS classes and skin controls listed under it. Each child's ModificationOccurred event is
 * re-raised by the area, so one subscription on the area sees edits to any child. Title and
 * description are fixed at construction against the current thread's UI language.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading;

namespace ThemeGenerator.Code
    {
    public class Area : IModificationTracker
        {
        #region IModificationTracker Implement

        public event EventHandler ModificationOccurred;

        #endregion

        private string _localizedTitle;
        private string _localizedDescription;
        private string _name;

        private List<CssClass> _cssClasses;

        private List<SkinControl> _skinControls;

        /// <summary>
        /// Leaves both lists and the name empty; the localized title and description stay null on
        /// this path.
        /// </summary>
        public Area()
            {
            _cssClasses = new List<CssClass>();
            _skinControls = new List<SkinControl>();
            _name = string.Empty;
            }

        public Area(XmlNode areaNode)
            : this()
            {
            // The element must carry a name attribute; it is also the fallback title.
            _name = areaNode.Attributes["name"].Value;

            CssClass cc;
            foreach (XmlNode node in areaNode.SelectNodes("css/class"))
                {
                cc = new CssClass(node);
                // Only children read here are subscribed; objects added later through the
                // CssClasses or SkinControls lists are not.
                cc.ModificationOccurred += new EventHandler(modificationOccurred);
                _cssClasses.Add(cc);
                }

            SkinControl sc;
            foreach (XmlNode node in areaNode.SelectNodes("skin/control"))
                {
                sc = new SkinControl(node);
                sc.ModificationOccurred += new EventHandler(modificationOccurred);
                _skinControls.Add(sc);
                }

            // Both sides are lowercased, so lang="DE" matches a UI culture whose code is "de".
            string cultureCode = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower();
            _localizedDescription = string.Empty;
            _localizedTitle = _name;

            // A non-blank node whose lang matches wins and ends the loop; non-blank untagged nodes
            // overwrite each other, so the last one seen before a match is kept. Under culture de,
            // untagged "Header" then lang="de" "Kopf" gives "Kopf"; under fr it gives "Header".
            // Matched text is kept untrimmed, untagged text is trimmed.
            foreach (XmlNode node in areaNode.SelectNodes("text/description"))
                {
                if (node.Attributes["lang"] != null)
                    {
                    if (node.Attributes["lang"].Value.ToLower() == cultureCode && node.InnerText.Trim() != string.Empty)
                        {
                        _localizedDescription = node.InnerText;
                        break;
                        }
                    }
                else
                    {
                    // default for no case... use whatever you find
                    if (node.InnerText.Trim() != string.Empty)
                        {
                        _localizedDescription = node.InnerText.Trim();
                        }
                    }
                }

            // Same selection as for descriptions, but starting from the area name instead of
            // empty.
            foreach (XmlNode node in areaNode.SelectNodes("text/title"))
                {
                if (node.Attributes["lang"] != null)
                    {
                    if (node.Attributes["lang"].Value.ToLower() == cultureCode && node.InnerText.Trim() != string.Empty)
                        {
                        _localizedTitle = node.InnerText;
                        break;
                        }
                    }
                else
                    {
                    // default for no case... use whatever you find
                    if (node.InnerText.Trim() != string.Empty)
                        {
                        _localizedTitle = node.InnerText.Trim();
                        }
                    }
                }
            }

        void modificationOccurred(object sender, EventArgs e)
            {
            // Null when nothing has subscribed; the child's sender is passed on unchanged.
            if (ModificationOccurred != null)
                {
                ModificationOccurred(sender, e);
                }
            }

        public string Name
            {
            get { return _name; }
            }

        public string LocalizedTitle
            {
            get { return _localizedTitle; }
            }

        public string LocalizedDescription
            {
            get { return _localizedDescription; }
            }

        public List<CssClass> CssClasses
            {
            get { return _cssClasses; }
            }

        public List<SkinControl> SkinControls
            {
            get { return _skinControls; }
            }

        /// <summary>
        /// True once at least one skin/control element has been read.
        /// </summary>
        public bool HasSkinControls
            {
            get
                {
                return _skinControls.Count > 0;
                }
            }

        }
    }
