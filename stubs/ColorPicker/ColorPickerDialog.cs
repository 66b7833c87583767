// Stand-in for the colour picker dialog of the WPF samples' custom controls, which ColorSelector
// opens: red, green and blue sliders with a swatch, OK and Cancel.
namespace Microsoft.Samples.CustomControls
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;

  public class ColorPickerDialog : Window
  {
    private Slider _red;
    private Slider _green;
    private Slider _blue;
    private Border _swatch;

    public ColorPickerDialog()
    {
      Title = "Color";
      SizeToContent = SizeToContent.WidthAndHeight;
      ResizeMode = ResizeMode.NoResize;
      WindowStartupLocation = WindowStartupLocation.CenterOwner;

      StackPanel panel = new StackPanel();
      panel.Margin = new Thickness(10);
      _swatch = new Border();
      _swatch.Height = 40;
      _swatch.BorderBrush = Brushes.Black;
      _swatch.BorderThickness = new Thickness(1);
      panel.Children.Add(_swatch);
      _red = addSlider(panel);
      _green = addSlider(panel);
      _blue = addSlider(panel);

      Button ok = new Button();
      ok.Content = "OK";
      ok.IsDefault = true;
      ok.Click += (sender, e) => DialogResult = true;
      Button cancel = new Button();
      cancel.Content = "Cancel";
      cancel.IsCancel = true;
      StackPanel buttons = new StackPanel();
      buttons.Orientation = Orientation.Horizontal;
      buttons.HorizontalAlignment = HorizontalAlignment.Right;
      buttons.Children.Add(ok);
      buttons.Children.Add(cancel);
      panel.Children.Add(buttons);

      Content = panel;
      updateSwatch();
    }

    public Color StartingColor
    {
      set
      {
        _red.Value = value.R;
        _green.Value = value.G;
        _blue.Value = value.B;
      }
    }

    /// <summary>
    /// Always opaque.
    /// </summary>
    public Color SelectedColor
    {
      get { return Color.FromRgb((byte)_red.Value, (byte)_green.Value, (byte)_blue.Value); }
    }

    private Slider addSlider(StackPanel panel)
    {
      Slider slider = new Slider();
      slider.Minimum = 0;
      slider.Maximum = 255;
      slider.Width = 256;
      slider.IsSnapToTickEnabled = true;
      slider.TickFrequency = 1;
      slider.Margin = new Thickness(0, 5, 0, 0);
      slider.ValueChanged += (sender, e) => updateSwatch();
      panel.Children.Add(slider);
      return slider;
    }

    private void updateSwatch()
    {
      if (_blue != null)
        _swatch.Background = new SolidColorBrush(SelectedColor);
    }
  }
}
