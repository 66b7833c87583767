/*
 * Connects the shared project, the settings area and a browser showing a preview site served
 * locally. The loading message stays up until the first page load completes. Project edits enable
 * the refresh button; a refresh, requested by the settings area or caused by switching projects,
 * regenerates the preview files and reloads the page.
 */
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace ThemeGenerator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            previewWebsite.Source = new Uri( "http://localhost:" + ConfigurationManager.AppSettings["previewWebserverPort"] + "/Default.aspx" );
            previewWebsite.LoadCompleted += new LoadCompletedEventHandler( previewWebsite_LoadCompleted );
            areaSettings.ContentRefreshIssued += new EventHandler ( areaSettings_ContentRefreshIssued );
            this.Closing += new System.ComponentModel.CancelEventHandler( MainWindow_Closing );

            Code.GeneratorProject project = (Code.GeneratorProject)FindResource( "dataModel" );
            project.ModificationOccurred += new EventHandler ( projectModificationOccurred );
            project.ProjectChanged += new EventHandler ( projectChanged );

            txtLoading.Visibility = Visibility.Visible;
            previewWebsite.Visibility = Visibility.Collapsed;
        }

        void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is cancelled when the user cancels the save prompt or the Save As dialog it
            // may open.
            if (mainMenu.modificationSaveCheck())
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void projectModificationOccurred( object sender, EventArgs e )
        {
            areaSettings.RefreshButtonEnabled = true;
        }

        void previewWebsite_LoadCompleted( object sender, NavigationEventArgs e )
        {
            txtLoading.Visibility = Visibility.Collapsed;
            previewWebsite.Visibility = Visibility.Visible;
            // Any finished load, including a refresh, shows the current output, so the button is
            // switched off.
            areaSettings.RefreshButtonEnabled = false;
        }

        private void projectChanged( object sender, EventArgs e )
        {
            areaDisplay.SelectedArea = string.Empty;
            refreshPreview();
        }

        private void refreshPreview()
        {
            ((Code.GeneratorProject)FindResource( "dataModel" )).GeneratePreviewFiles();
            // Files are written before the reload, and true asks for a reload that skips the
            // cache, so the browser fetches the new output.
            previewWebsite.Refresh( true );
            areaSettings.RefreshButtonEnabled = false;
        }

        private void areaSettings_ContentRefreshIssued( object sender, EventArgs e )
        {
            refreshPreview();
        }
    }
}
