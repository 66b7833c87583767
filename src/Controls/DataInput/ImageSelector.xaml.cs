/*
 * Edits an image stored as a base64 string in Value. Choosing a png, jpg or gif file stores the
 * file's raw bytes as base64, and the reset button sets Value to null. Each change of Value
 * rebuilds Image from that string and shows or hides the preview through PreviewVisibility.
 */
using System;
using System.IO;
using Microsoft.Win32;

using System.Windows;
using System.Windows.Media.Imaging;

namespace ThemeGenerator.Controls.DataInput
{
	/// <summary>
	/// Interaction logic for ImageSelector.xaml
	/// </summary>
	public partial class ImageSelector
	{
		#region Static Constructor

		/// <summary>
		/// The properties are registered once, before any instance exists, and only Value has a
		/// change callback. PreviewVisibility and Image have no metadata, so they start as Visible
		/// and null until Value first changes.
		/// </summary>
		static ImageSelector()
		{
			ValueProperty = DependencyProperty.Register("Value",
				typeof(string),
				typeof(ImageSelector),
				new PropertyMetadata(null, new PropertyChangedCallback(valueChanged)));

			PreviewVisibilityProperty = DependencyProperty.Register("PreviewVisibility",
				typeof(Visibility),
				typeof(ImageSelector));

			ImageProperty = DependencyProperty.Register("Image",
				typeof(BitmapImage),
				typeof(ImageSelector));

			ResetButtonVisibilityProperty = DependencyProperty.Register("ResetButtonVisibility",
				typeof(Visibility),
				typeof(ImageSelector),
				new PropertyMetadata(Visibility.Visible));

		}

		/// <summary>
		/// WPF calls this only when Value really changes, so choosing the same file again does not
		/// rebuild the image.
		/// </summary>
		private static void valueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			ImageSelector currControl = obj as ImageSelector;
			string newValue = e.NewValue as string;

			// Covers both a reset, which sets null, and an empty string. The preview is hidden and
			// the image is dropped.
			if (String.IsNullOrEmpty(newValue))
			{
				currControl.PreviewVisibility = Visibility.Collapsed;
				currControl.Image = null;
			}
			else
			{
				BitmapImage image = new BitmapImage();
				image.BeginInit();
				// The bytes are decoded as stored, so the preview shows the chosen file in its own
				// format.
				image.StreamSource = new MemoryStream(Convert.FromBase64String(newValue));
				image.EndInit();
				
				currControl.Image = image;
				currControl.PreviewVisibility = Visibility.Visible;
			}
		}

		public static DependencyProperty ValueProperty;
		public static DependencyProperty PreviewVisibilityProperty;
		public static DependencyProperty ImageProperty;
		public static DependencyProperty ResetButtonVisibilityProperty;

		#endregion

		#region Constructor
		
		public ImageSelector()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Properties

		public string Value
		{
			get { return (string)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		public Visibility PreviewVisibility
		{
			get { return (Visibility)GetValue(PreviewVisibilityProperty); }
			set { SetValue(PreviewVisibilityProperty, value); }
		}

		public BitmapImage Image
		{
			get { return (BitmapImage)GetValue(ImageProperty); }
			set { SetValue(ImageProperty, value); }
		}

		public Visibility ResetButtonVisibility
		{
			get { return (Visibility)GetValue(ResetButtonVisibilityProperty); }
			set { SetValue(ResetButtonVisibilityProperty, value); }
		}

		#endregion

		#region Private Methods

		private void btnChooseImage_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog newImageDialog = new OpenFileDialog();
			newImageDialog.AddExtension = true;
			newImageDialog.DefaultExt = ".jpg";
			newImageDialog.DereferenceLinks = true;
			newImageDialog.ValidateNames = true;
			newImageDialog.Filter = "Image Files(*.png;*.jpg;*.gif)|*.png;*.jpg;*.gif";
			newImageDialog.CheckFileExists = true;
			newImageDialog.CheckPathExists = true;
			newImageDialog.Multiselect = false;

			// The dialog is owned by the first open window of the application.
			bool? showDialogResult = newImageDialog.ShowDialog(Application.Current.Windows[0]);
			if (showDialogResult.HasValue && showDialogResult.Value)
			{
				// The whole file is read and encoded. Setting Value then triggers valueChanged,
				// which refreshes the preview.
				Value = Convert.ToBase64String(File.ReadAllBytes(newImageDialog.FileName));
			}
		}

		private void btnResetImage_Click(object sender, RoutedEventArgs e)
		{
			Value = null;
		}

		#endregion
	}
}
