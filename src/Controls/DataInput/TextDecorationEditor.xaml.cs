/*
 * Check box editor for a text decoration string. A Value of "underline", in any letter case,
 * checks the box, and any other value unchecks it. Clicking writes "underline" or "none" back to
 * Value. The click handler is wired in the constructor, after InitializeComponent has created
 * chkUnderline.
 */
namespace ThemeGenerator.Controls.DataInput
{
  using System;
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for TextDecorationEditor.xaml
  /// </summary>
  public partial class TextDecorationEditor : UserControl
  {
    #region Public const deps

    public static readonly DependencyProperty ValueProperty =
      DependencyProperty.Register("Value", typeof(string), typeof(TextDecorationEditor), new PropertyMetadata(string.Empty, new PropertyChangedCallback(valueChanged)));

    #endregion Public const deps
    
    #region Static event handlers...

    private static void valueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      TextDecorationEditor t = o as TextDecorationEditor;
      // "Underline" checks the box; "none" or "line-through" unchecks it.
      t.chkUnderline.IsChecked = e.NewValue.ToString().ToLower() == "underline";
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

    public TextDecorationEditor()
    {
      InitializeComponent();
      chkUnderline.Click += new RoutedEventHandler(chkUnderline_Click);
    }

    #endregion Public ctors...

    #region Event handlers...

    private void chkUnderline_Click(object sender, RoutedEventArgs e)
    {
      if (chkUnderline != null)
      {
        if (chkUnderline.IsChecked.Value)
        {
          Value = "underline";
          return;
        }
      }
      // The unchecked state writes "none", not the empty default.
      Value = "none";
    }
    
    #endregion Event handlers...
  }
}
