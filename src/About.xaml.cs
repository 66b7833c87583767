using System.Reflection;
using System.Windows;

namespace ThemeGenerator
{
	/// <summary>
	/// Interaction logic for About.xaml
	/// </summary>
	public partial class About : Window
	{
		public About()
		{
			InitializeComponent();

			txtVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}
	}
}
