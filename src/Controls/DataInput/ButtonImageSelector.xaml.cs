/*
 * Image picker control whose Value holds an image file's bytes as Base64 text. Choosing a file in
 * the open dialog encodes it into Value. Any change to Value, from the dialog or a binding,
 * decodes it into a BitmapImage for Image and shows the preview through PreviewVisibility. A null
 * or empty Value clears the image and collapses the preview.
 */
namespace ThemeGenerator.Controls.DataInput
{
  using System;
  using System.IO;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media.Imaging;

  using Microsoft.Win32;

  /// <summary>
  /// Interaction logic for ButtonImageSelector.xaml
  /// </summary>
  public partial class ButtonImageSelector : UserControl
  {
    #region Public const deps

    /// <summary>
    /// The default is null, so the callback runs on the first non-null assignment.
    /// </summary>
    public static DependencyProperty ValueProperty =
      DependencyProperty.Register("Value", typeof(string), typeof(ButtonImageSelector), new PropertyMetadata(null, new PropertyChangedCallback(valueChanged)));

    public static DependencyProperty PreviewVisibilityProperty =
      DependencyProperty.Register("PreviewVisibility", typeof(Visibility), typeof(ButtonImageSelector));

    public static DependencyProperty ImageProperty =
      DependencyProperty.Register("Image", typeof(BitmapImage), typeof(ButtonImageSelector));

    #endregion Public const deps

    #region Static event handlers...

    //----- Static Event Handlers ------------------------------------------------------------------------------

    private static void valueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      ButtonImageSelector bis = (ButtonImageSelector)obj;

      string value = e.NewValue as string;
      if (string.IsNullOrEmpty(value))
      {
        bis.PreviewVisibility = Visibility.Collapsed;
        bis.Image = null;
        return;
      }
      // Value must be valid Base64 holding an image BitmapImage can decode, otherwise decoding
      // throws.
      Byte[] imageData = Convert.FromBase64String(value);
      MemoryStream ms = new MemoryStream(imageData);
      BitmapImage bi = new BitmapImage();
      bi.BeginInit();
      // The stream is attached as the bitmap source before EndInit decodes it.
      bi.StreamSource = ms;
      bi.EndInit();
      bis.Image = bi;
      bis.PreviewVisibility = Visibility.Visible;
    }

    #endregion Static event handlers...

    #region Public properties...

    public string Value
    {
      get
      {
        return (string)GetValue(ValueProperty);
      }
      set
      {
        SetValue(ValueProperty, value);
      }
    }

    public Visibility PreviewVisibility
    {
      get
      {
        return (Visibility)GetValue(PreviewVisibilityProperty);
      }
      set
      {
        SetValue(PreviewVisibilityProperty, value);
      }
    }

    public BitmapImage Image
    {
      get
      {
        return (BitmapImage)GetValue(ImageProperty);
      }
      set
      {
        SetValue(ImageProperty, value);
      }
    }

    #endregion Public properties...

    #region Public ctors...

    public ButtonImageSelector()
    {
      InitializeComponent();
    }

    #endregion Public ctors...

    #region Event handlers...

    private void btnChooseImage_Click(object sender, RoutedEventArgs e)
    {
      OpenFileDialog dlg = new OpenFileDialog();
      dlg.AddExtension = true;
      dlg.DefaultExt = ".jpg";
      dlg.DereferenceLinks = true;
      dlg.ValidateNames = true;
      dlg.Filter = "Image Files(*.png;*.jpg;*.gif)|*.png;*.jpg;*.gif";
      dlg.CheckFileExists = true;
      dlg.CheckPathExists = true;
      dlg.Multiselect = false;
      // The dialog is owned by the application's first window; only a true result updates Value.
      bool? ok = dlg.ShowDialog(App.Current.Windows[0]);
      if (ok == true)
      {
        // The whole file is read and encoded, and the change callback then rebuilds the preview.
        Value = Convert.ToBase64String(File.ReadAllBytes(dlg.FileName));
      }
    }
  
    #endregion Event handlers...
  }
}
