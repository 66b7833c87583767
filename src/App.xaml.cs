/*
 * Sets the UI culture from settings and empties the App_Themes\Preview folder under the configured
 * preview root. It then shows NewProjectDialog. If the user confirms, it constructs
 * Cassinipp.MainForm, writes the preview theme from the shared dataModel resource and shows
 * MainWindow modally. Cancelling the dialog, closing the main window or any startup error shuts
 * the application down.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;

using ThemeGenerator.Code;

namespace ThemeGenerator
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		void ApplicationStartingUp(object sender, StartupEventArgs args)
		{
			try
			{
				// Both the formatting culture and the UI culture come from the same setting, so
				// localized area titles follow it too.
				Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(ThemeGenerator.Properties.Settings.Default.Culture);
				Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(ThemeGenerator.Properties.Settings.Default.Culture);

				string webserverRootFolder = Path.Combine(ApplicationDirectory, ConfigurationManager.AppSettings["previewWebserverRootFolder"]);

				// A recursive delete followed by a create leaves an empty preview folder on every
				// start, so no files from an earlier run remain.
				if (Directory.Exists(Path.Combine(webserverRootFolder, @"App_Themes\Preview")))
					Directory.Delete(Path.Combine(webserverRootFolder, @"App_Themes\Preview"), true);
				Directory.CreateDirectory(Path.Combine(webserverRootFolder, @"App_Themes\Preview"));

				NewProjectDialog newProjectDialog = new NewProjectDialog();
				newProjectDialog.ShowOpenButton = true;
				bool? newProjectDialogResult = newProjectDialog.ShowDialog();
				if (newProjectDialogResult.HasValue && newProjectDialogResult.Value)
				{
					new Cassinipp.MainForm(new string[] { webserverRootFolder, ConfigurationManager.AppSettings["previewWebserverPort"] });
					
					((GeneratorProject)FindResource("dataModel")).GeneratePreviewFiles();

					MainWindow mainWindow = new MainWindow();
					// The handler is attached before ShowDialog so that closing the main window
					// ends the application with code 0.
					mainWindow.Closed += mainWindow_Closed;
					mainWindow.ShowDialog();
				}
				else
				{
					Shutdown(0);
				}
			}
			catch (Exception error)
			{
				// Any startup failure is shown in full, and the application exits with code 1.
				MessageBox.Show(error.ToString());
				Shutdown(1);
			}
		}

		void mainWindow_Closed(object sender, EventArgs e)
		{
			Shutdown(0);
		}

		public static string ApplicationDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
	}
}
