/*
 * XAML markup extension that looks up a key through the Text resources' ResourceManager, which
 * uses the current UI culture. When the key has no entry or an empty one, it returns a visible
 * placeholder message instead.
 */
namespace ThemeGenerator.Code
{
  using System;
  using System.Linq;
  using System.Windows.Markup;

  /// <summary>
  /// Lookup a string in Text.resx for the current UI culture
  /// </summary>
  [MarkupExtensionReturnType(typeof(string))]
  public class LocalizedTextExtension : MarkupExtension
  {
    string _key;

    public LocalizedTextExtension(string key)
    {
      _key = key;
    }

    public override object  ProvideValue(IServiceProvider serviceProvider)
    {
      string retval = Resources.Text.ResourceManager.GetString(_key);
      if (string.IsNullOrEmpty(retval))
        return string.Format("No string for key '{0}' in Text.resx found!", this._key);

      return retval;
    }
  }
}
