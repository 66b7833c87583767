/*
 * Handles the main menu's routed commands against the GeneratorProject found under the "dataModel"
 * resource key, and every CanExecute handler here enables its command. New and Open first run
 * modificationSaveCheck, which MainWindow also calls when closing. Saving goes through
 * saveProject, which falls back to the Save As dialog while the project has no path. Export hands
 * the WPF window's handle to a Windows Forms folder dialog through a small wrapper class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows.Interop;
using ThemeGenerator.Resources;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;

namespace ThemeGenerator.Controls
{
    /// <summary>
    /// Interaction logic for mainmenu.xaml
    /// </summary>
    public partial class MainMenu : System.Windows.Controls.UserControl
    {
        public static RoutedCommand ExitCommand;
        public static RoutedCommand ExportCommand;
        public static RoutedCommand EditButtonsCommand;
        public static RoutedCommand AboutCommand;

        private Code.GeneratorProject _project;

        /// <summary>
        /// Creates the four custom commands once for the type; only Exit gets a key gesture,
        /// Alt+F4.
        /// </summary>
        static MainMenu()
        {
            ExitCommand = new RoutedCommand( "Exit", typeof( MainMenu ) );
            ExportCommand = new RoutedCommand( "Export", typeof( MainMenu ) );
            EditButtonsCommand = new RoutedCommand( "Edit Buttons", typeof( MainMenu ) );
            AboutCommand = new RoutedCommand( "About", typeof( MainMenu ) );

            ExitCommand.InputGestures.Add( new KeyGesture( Key.F4, ModifierKeys.Alt ) );
        }

        public MainMenu()
        {
            InitializeComponent();
            // Looks up the project by resource key after InitializeComponent; a resource of
            // another type leaves _project null.
            _project = FindResource ( "dataModel" ) as Code.GeneratorProject;
        }

        private void CanExecuteSave( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        private void DoSave( object sender, ExecutedRoutedEventArgs e )
        {
            saveProject();
        }

        /* Begin SaveAs Command */
        private void CanExecuteSaveAs( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        private void DoSaveAs( object sender, ExecutedRoutedEventArgs e )
        {            
            showSaveDialog();
        }

        private void showSaveDialog()
        {
            // Appends .mwpsk when the user types no extension, and saves only when the dialog
            // returns true, since ShowDialog returns a nullable bool.
            SaveFileDialog filebrowser = new SaveFileDialog();
            filebrowser.AddExtension = true;
            filebrowser.DefaultExt = ".mwpsk";
            filebrowser.DereferenceLinks = true;
            filebrowser.ValidateNames = true;
            filebrowser.Filter = "MWPSK Themes|*.mwpsk;";
            
            // The first entry in the application's window collection serves as owner here and for
            // the other dialogs.
            if( filebrowser.ShowDialog( Application.Current.Windows[0] ) == true )
            {
                _project.Save( filebrowser.FileName );
            }
        }
        /* End SaveAs Command */

        private void CanExecuteOpen( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        private void DoOpen( object sender, ExecutedRoutedEventArgs e )
        {
            // A false result means the user cancelled, so the open is skipped and the current
            // project stays loaded.
            if( modificationSaveCheck() )
            {
                _project.OpenProject();
            }
        }

        /* Begin New Command */
        private void CanExecuteNew( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        private void DoNew( object sender, ExecutedRoutedEventArgs e )
        {
            if( modificationSaveCheck() )
            {
                // Shown modally, so this handler returns only after the dialog closes.
                NewProjectDialog dialog = new NewProjectDialog();
                dialog.Owner = Application.Current.Windows[0];
                dialog.ShowDialog();
            }
        }
        /* End New Command */

        /* Begin Exit Command */
        private void CanExecuteExitCommand( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        private void DoExitCommand( object sender, ExecutedRoutedEventArgs e )
        {
            // Shuts the application down directly, without calling modificationSaveCheck itself.
            Application.Current.Shutdown();
        }
        /* End Exit Command */

        /* Begin Export Command */
        private void CanExecuteExportCommand( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        private void DoExportCommand( object sender, ExecutedRoutedEventArgs e )
        {
            // FolderBrowserDialog is a Windows Forms dialog that takes an IWin32Window owner, so
            // the WPF window's handle is obtained through WindowInteropHelper and wrapped.
            FolderBrowserDialog exportDialog = new FolderBrowserDialog();
            var windowInterop = new WindowInteropHelper( Application.Current.Windows[0] );
            exportDialog.Description = Text.Export_SelectFolder;
            
            DialogResult result = exportDialog.ShowDialog( new WindowWrapper( windowInterop.Handle ) );

            // A cancelled dialog or an empty path does nothing; otherwise preview files are
            // generated first, then the export files, and the success message appears only after
            // both calls return.
            if( result == DialogResult.OK && !String.IsNullOrEmpty( exportDialog.SelectedPath ) )
            {
                _project.GeneratePreviewFiles();
                _project.GenerateFiles( exportDialog.SelectedPath );
                MessageBox.Show( Text.Export_SuccessDialogText, Text.Export_SuccessDialogTitle, MessageBoxButton.OK, MessageBoxImage.Information );
            }
        }
        /* End Export Command */

        /* Begin EditButtons Command */
        private void CanExecuteEditButtonsCommand( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        private void DoEditButtonsCommand( object sender, ExecutedRoutedEventArgs e )
        {
            EditButtons buttonDialog = new EditButtons();
            buttonDialog.Owner = Application.Current.Windows[0];
            buttonDialog.ShowDialog();
        }
        /* End EditButtons Command */

        /* Begin About Command */
        private void CanExecuteAboutCommand( object sender, CanExecuteRoutedEventArgs e )
        {
            e.CanExecute = true;
        }

        private void DoAboutCommand( object sender, ExecutedRoutedEventArgs e )
        {
            About aboutDialog = new About();
            aboutDialog.Owner = Application.Current.Windows[0];
            aboutDialog.ShowDialog();
        }
        /* End About Command */

        private void saveProject()
        {
            // An empty path marks a project that was never saved, so Save acts as Save As; if that
            // dialog is cancelled nothing is written.
            if( _project.ProjectPath == String.Empty )
            {
                showSaveDialog();
                return;
            }
            _project.Save( _project.ProjectPath );
        }

        /// <summary>
        /// Returns true when the caller may go on (no unsaved changes, saved, or discarded) and
        /// false when the user cancels, here or in Save As.
        /// </summary>
        public bool modificationSaveCheck()
        {
            if( _project.IsModified )
            {
                MessageBoxResult modificationSaveResult = MessageBox.Show( Text.SaveChangesDialog_Text, Text.SaveChangesDialog_Title, MessageBoxButton.YesNoCancel );

                switch( modificationSaveResult )
                {
                    case MessageBoxResult.Cancel:
                        return false;
                    case MessageBoxResult.No:
                        return true;
                    case MessageBoxResult.Yes:
                        // Saving here follows the same path logic, so a never-saved project opens
                        // Save As first; cancelling that dialog leaves the project modified.
                        saveProject();
                        return !_project.IsModified;
                    // Treats any result a YesNoCancel box does not produce as a cancel.
                    default:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Minimal IWin32Window that holds a raw window handle; here it only gives the folder
        /// dialog an owner.
        /// </summary>
        private class WindowWrapper : System.Windows.Forms.IWin32Window
        {
            private IntPtr _handle;

            public WindowWrapper( IntPtr handle )
            {
                _handle = handle;
            }

            #region IWin32Window Members
            public IntPtr Handle
            {
                get { return _handle; }
            }
            #endregion
        }
    }
}
