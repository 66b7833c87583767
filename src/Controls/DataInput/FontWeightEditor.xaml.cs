/*
 * Check box editor for a font weight string. A Value of "bold", in any letter case, checks the
 * box, and anything else unchecks it. Clicking the box writes "bold" or "normal" back to Value,
 * which runs the same callback as a binding change.
 */
namespace ThemeGenerator.Controls.DataInput
{
  using System;
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for FontWeightEditor.xaml
  /// </summary>
  public partial class FontWeightEditor : UserControl
  {
    #region Public const deps

    public static readonly DependencyProperty ValueProperty =
      DependencyProperty.Register("Value", typeof(string), typeof(FontWeightEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(valueChanged)));

    #endregion Public const deps

    #region Static event handlers...

    private static void valueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      FontWeightEditor t = o as FontWeightEditor;
      // Case-insensitive: "Bold" checks the box, while "600" or the empty default unchecks it.
      t.chkBold.IsChecked = e.NewValue.ToString().ToLower() == "bold";
    }

    #endregion Static event handlers...

    #region Public properties...

    public string Value
    {
      get
      {
        return GetValue(ValueProperty) as string;
      }
      set
      {
        SetValue(ValueProperty, value);
      }
    }
    #endregion Public properties...

    #region Public ctors...

    public FontWeightEditor()
    {
      InitializeComponent();
      chkBold.Click += new RoutedEventHandler(chkBold_Click);
    }

    #endregion Public ctors...

    #region Event handlers...

    private void chkBold_Click(object sender, RoutedEventArgs e)
    {
      if (chkBold != null)
      {
        if (chkBold.IsChecked.Value)
        {
          Value = "bold";
          return;
        }
      }
      // Reached whenever the box is not checked, so a click only ever produces "bold" or "normal".
      Value = "normal";
    }
   
    #endregion Event handlers...
  }
}
