/*
 * Color input control that keeps a web color string (WebColor) and a WPF Color (WPFColor) in step.
 * Changing WebColor converts it with ColorConverter and shows the preview. A null or empty string
 * resets the color to default and collapses the preview. The reset button clears WebColor. The
 * picker dialog starts from the text box color when it parses, and writes the chosen color back in
 * both forms.
 */
namespace ThemeGenerator.Controls.DataInput
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;

  using Microsoft.Samples.CustomControls;

  /// <summary>
  /// Interaction logic for ColorSelector.xaml
  /// </summary>
  public partial class ColorSelector : UserControl
  {
    #region Public const deps

    /// <summary>
    /// No default is given, so it is null. The callback keeps WPFColor and preview visibility in
    /// step.
    /// </summary>
    public static DependencyProperty WebColorProperty =
      DependencyProperty.Register("WebColor", typeof(string), typeof(ColorSelector), new PropertyMetadata(new PropertyChangedCallback(webColorChanged)));

    public static DependencyProperty WPFColorProperty =
      DependencyProperty.Register("WPFColor", typeof(Color), typeof(ColorSelector));

    public static DependencyProperty ColorPreviewVisibilityProperty =
      DependencyProperty.Register("ColorPreviewVisibility", typeof(Visibility), typeof(ColorSelector), new PropertyMetadata(Visibility.Collapsed));

    #endregion Public const deps

    #region Static event handlers...

    private static void webColorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      ColorSelector s = obj as ColorSelector;

      string value = e.NewValue as string;
      if (string.IsNullOrEmpty(value))
      {
        s.WPFColor = new Color();
        s.ColorPreviewVisibility = Visibility.Collapsed;
        return;
      }
      // Throws for text ColorConverter cannot parse.
      s.WPFColor = (Color)ColorConverter.ConvertFromString(value);
      s.ColorPreviewVisibility = Visibility.Visible;
    }

    #endregion Static event handlers...

    #region Public properties...

    public Visibility ColorPreviewVisibility
    {
      get
      {
        return (Visibility)GetValue(ColorPreviewVisibilityProperty);
      }
      set
      {
        SetValue(ColorPreviewVisibilityProperty, value);
      }
    }

    public string WebColor
    {
      get
      {
        return (string)GetValue(WebColorProperty);
      }
      set
      {
        SetValue(WebColorProperty, value);
      }
    }

    public Color WPFColor
    {
      get
      {
        return (Color)GetValue(WPFColorProperty);
      }
      set
      {
        SetValue(WPFColorProperty, value);
      }
    }

    #endregion Public properties...

    #region Public ctors...

    public ColorSelector()
    {
      InitializeComponent();
    }

    #endregion Public ctors...

    #region Event handlers...

    private void btnResetColor_Click(object sender, RoutedEventArgs e)
    {
      WebColor = null;
    }

    private void btnShowColorpicker_Click(object sender, RoutedEventArgs e)
    {
      ColorPickerDialog cpd = new ColorPickerDialog();
      try
      {
        // Parse failures are ignored, so the dialog keeps its own starting color.
        cpd.StartingColor = (Color)ColorConverter.ConvertFromString(txtColor.Text);
      }
      catch
      {
      }
      cpd.Owner = App.Current.Windows[0];
      bool? ok = cpd.ShowDialog();
      if (ok != null && ok.Value)
      {
        // Drops a fully opaque alpha prefix, so #FF336699 becomes #336699; other alpha values stay
        // in the string.
        string color = cpd.SelectedColor.ToString().Replace("#FF", "#");
        WebColor = color;
        // Set after WebColor, so the dialog's exact color replaces the one the callback just
        // computed.
        WPFColor = cpd.SelectedColor;
      }
    }
    
    #endregion Event handlers...
  }
}
