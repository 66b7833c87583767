/*
 * Wraps one XML button element so UI code can bind to its attributes. Name and CssClassName are
 * read straight from the node. Value is read and written through the node, so the owning document
 * sees edits at once. Setting Value raises ModificationOccurred only when the stored text changes,
 * and raises PropertyChanged on every set. Type is fixed.
 */
namespace ThemeGenerator.Code
{
  using System;
  using System.ComponentModel;
  using System.Xml;

  public class Button : INotifyPropertyChanged, IEditable, IModificationTracker
  {
    #region Private member vars...

    /// <summary>
    /// Source and sink for every property. Each read looks up an attribute, and a missing attribute
    /// throws when .Value is taken.
    /// </summary>
    private XmlNode _buttonNode;

    #endregion Private member vars...

    #region Public ctors...

    public Button(XmlNode buttonNode)
    {
      _buttonNode = buttonNode;
    }

    #endregion Public ctors...

    #region Event handlers...

    public event EventHandler ModificationOccurred;
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion Event handlers...

    #region Public properties...

    public string Name
    {
      get
      {
        return _buttonNode.Attributes["name"].Value;
      }
    }

    public string CssClassName
    {
      get
      {
        return _buttonNode.Attributes["cssclassname"].Value;
      }
    }

    public string Value
    {
      get
      {
        return _buttonNode.Attributes["value"].Value;
      }
      set
      {
        // Compares before writing so ModificationOccurred fires only on a real change. For
        // example, setting "a" over "a" raises nothing here, though PropertyChanged still fires
        // below.
        if (ModificationOccurred != null && _buttonNode.Attributes["value"].Value != value)
          ModificationOccurred(this, new EventArgs());
        _buttonNode.Attributes["value"].Value = value;
        notifyPropertyChanged("Value");
      }
    }

    #endregion Public properties...

    #region Private methods...

    private void notifyPropertyChanged(string propName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propName));
      }
    }

    #endregion Private methods...

    #region Public properties...

    public string Type
    {
      get
      {
        // Constant whatever the node contains.
        return "image";
      }
    }

    #endregion Public properties...
  }
}
