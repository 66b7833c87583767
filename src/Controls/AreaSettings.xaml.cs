/*
 * Shows the settings of one area. Setting SelectedArea to an area name looks that area up in the
 * shared dataModel and makes it the DataContext, while an empty name gives a blank Area. The
 * refresh button raises ContentRefreshIssued for the host to handle.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using ThemeGenerator.Code;

namespace ThemeGenerator.Controls
{
	/// <summary>
	/// Interaction logic for AreaSettings.xaml
	/// </summary>
	public partial class AreaSettings : UserControl
	{
		#region Dependency Properties

		/// <summary>
		/// Off by default, so the refresh button stays disabled unless the host enables it.
		/// </summary>
		public static readonly DependencyProperty RefreshButtonEnabledProperty =
			DependencyProperty.Register("RefreshButtonEnabled", typeof(bool), typeof(AreaSettings), new PropertyMetadata(false));
		public bool RefreshButtonEnabled
		{
			get { return (bool)GetValue(RefreshButtonEnabledProperty); }
			set { SetValue(RefreshButtonEnabledProperty, value); }
		}

		public static readonly DependencyProperty SelectedAreaProperty =
			DependencyProperty.Register("SelectedArea", typeof(string), typeof(AreaSettings), new PropertyMetadata(null, new PropertyChangedCallback(areaChanged)));
		public string SelectedArea
		{
			get { return GetValue(SelectedAreaProperty) as string; }
			set { SetValue(SelectedAreaProperty, value); }
		}

		private static void areaChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			AreaSettings settingsControl = o as AreaSettings;
			if (e.NewValue.ToString() != String.Empty)
			{
				GeneratorProject dataModel = settingsControl.FindResource("dataModel") as GeneratorProject;
				Area area = dataModel.GetArea(e.NewValue.ToString());
				settingsControl.DataContext = area;

				// With skinTab collapsed, tabControl goes back to its first tab instead of keeping
				// its earlier selection.
				if (settingsControl.skinTab.Visibility == Visibility.Collapsed)
				{
					settingsControl.tabControl.SelectedIndex = 0;
				}
			}
			else
			{
				settingsControl.DataContext = new Area();
			}
		}

		#endregion

		#region Events

		private EventHandler _onContentRefresh;
		public event EventHandler ContentRefreshIssued
		{
			add { _onContentRefresh += value; }
			remove { _onContentRefresh -= value; }
		}
		
		#endregion

		#region Constructor

		public AreaSettings()
		{
			InitializeComponent();

			btnRefresh.Click += btnRefresh_Click;
		}

		#endregion

		#region Private Methods

		private void btnRefresh_Click(object sender, RoutedEventArgs e)
		{
			// Handlers receive this control as the sender.
			_onContentRefresh(this, new EventArgs());
		}

		#endregion
	}
}
