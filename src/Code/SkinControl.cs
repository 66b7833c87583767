/*
 * Builds a model of one skin control from its XML element. It reads the control name and optional
 * skin id, and wraps each groups/group child in a SkinControlSettingsGroup. It also picks a title
 * and description for the current UI language. Changes in any group bubble up through this
 * object's ModificationOccurred, so a listener only needs to subscribe here. Name, id and texts
 * are fixed at construction; the group list is handed out by reference.
 */
namespace ThemeGenerator.Code
{
  using System;
  using System.Collections.Generic;
  using System.Threading;
  using System.Xml;

  public class SkinControl : IModificationTracker
  {
    #region Private member vars...

    private string _controlname;
    private string _localizedTitle;
    private string _localizedDescription;
    private string _skinID;
    private List<SkinControlSettingsGroup> _skinControlSettingsGroups;

    #endregion Private member vars...

    #region Public ctors...

    public SkinControl(XmlNode skinControlNode)
    {
      // Required attribute; a missing controlname throws here.
      _controlname = skinControlNode.Attributes["controlname"].Value;

      // Typically not defined
      if (skinControlNode.Attributes["skinid"] != null)
        _skinID = skinControlNode.Attributes["skinid"].Value;
      else
        _skinID = string.Empty;

      _skinControlSettingsGroups = new List<SkinControlSettingsGroup>();

      XmlNodeList groups = skinControlNode.SelectNodes("groups/group");
      foreach (XmlNode node in groups)
      {
        SkinControlSettingsGroup newGroup = new SkinControlSettingsGroup(node);
        // Forwards each group's change events and keeps the group as sender.
        newGroup.ModificationOccurred +=new EventHandler(modificationOccurred);
        _skinControlSettingsGroups.Add(newGroup);
      }

      {
        // Lowercased two-letter code, compared with lowercased lang attributes below, so "DE" and
        // "de" match.
        string language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower();

        // titles and descriptions are optional, so have to provide an acceptable default..
        _localizedTitle = _controlname;
        _localizedDescription = String.Empty;

        // check for multiple descriptions, picking the appropriate one
        XmlNodeList descriptions = skinControlNode.SelectNodes("text/description");
        // Each non-empty language-neutral description overwrites the last, so the last one wins. A
        // non-empty match for the current language stops the loop and beats anything before or
        // after it. Neutral text is trimmed; language-matched text is kept untrimmed.
        foreach (XmlNode desc in descriptions)
        {
          // description without language specifier
          if (desc.Attributes["lang"] == null)
          {
            if (desc.InnerText.Trim() != String.Empty)
              _localizedDescription = desc.InnerText.Trim();
          }
          // description in current language
          else if (desc.Attributes["lang"].Value.ToLower() == language)
          {
            if (desc.InnerText.Trim() != String.Empty)
            {
              _localizedDescription = desc.InnerText;
              break;
            }
          }
        }
        
        // Investigate all titles, picking appropriate one
        XmlNodeList titles = skinControlNode.SelectNodes("text/title");
        // Same selection as for descriptions. For example, titles [neutral "A", fr "B", neutral
        // "C"] give "B" under a French UI and "C" under an English one.
        foreach (XmlNode title in titles)
        {
          // Title without language specifier
          if (title.Attributes["lang"] == null)
          {
            if (title.InnerText.Trim() != String.Empty)
              _localizedTitle = title.InnerText.Trim();
          }
          // Title in current language
          else if (title.Attributes["lang"].Value.ToLower() == language)
          {
            if (title.InnerText.Trim() != String.Empty)
            {
              _localizedTitle = title.InnerText;
              break;
            }
          }
        }
      }
    }

    #endregion Public ctors...

    #region Event handlers...

    public event EventHandler ModificationOccurred;

    #endregion Event handlers...

    #region Private methods...

    private void modificationOccurred(object sender, EventArgs e)
    {
      if (ModificationOccurred != null)
        ModificationOccurred(sender, e);
    }

    #endregion Private methods...

    #region Public properties...

    public List<SkinControlSettingsGroup> SkinControlSettingsGroups
    {
      get
      {
        return _skinControlSettingsGroups;
      }
    }

    public string SkinID
    {
      get
      {
        return _skinID;
      }
    }

    public string ControlName
    {
      get
      {
        return _controlname;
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

    /// <summary>
    /// Returns <see langword="true"/> if more than one <see cref="SkinControlSettingsGroup"/>
    /// is editable.
    /// </summary>
    public bool HasMoreThanOneGroup
    {
      get
      {
        // Counts only groups whose IsEditable is true; at least two are needed.
        return _skinControlSettingsGroups.FindAll(group => group.IsEditable).Count > 1;
      }
    }

    #endregion Public properties...
  }
}
