/*
 * Dialog that either starts a project from a chosen template or opens an existing one. Both paths
 * act on the GeneratorProject held under the resource key "dataModel". A successful action sets
 * DialogResult to true, which closes the dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using ThemeGenerator.Code;

namespace ThemeGenerator {
    public partial class NewProjectDialog : Window {
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static DependencyProperty ShowOpenButtonProperty = DependencyProperty.Register("ShowOpenButton", typeof(bool), typeof(NewProjectDialog), new PropertyMetadata(false));

        public NewProjectDialog() {

            InitializeComponent();

            // start state
            btnNewTheme.IsEnabled = false;

            // events
            templateChooser.SelectionChanged += new SelectionChangedEventHandler(templateChooser_SelectionChanged);
            btnNewTheme.Click += new RoutedEventHandler(btnNewTheme_Click);
            btnOpenTheme.Click += new RoutedEventHandler(btnOpenTheme_Click);
        }


        public bool ShowOpenButton {
            get { return (bool)GetValue(ShowOpenButtonProperty); }
            set { SetValue(ShowOpenButtonProperty, value); }
        }


        private void btnOpenTheme_Click(object sender, RoutedEventArgs e) {
            GeneratorProject project = FindResource("dataModel") as GeneratorProject;
            // DialogResult is set only when OpenProject reports success, so a failed or cancelled
            // open keeps the dialog up.
            if (project.OpenProject()) {
                this.DialogResult = true;
            }
        }

        private void btnNewTheme_Click(object sender, RoutedEventArgs e) {
            newTheme();
        }

        private void templateChooser_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Clearing the selection disables the button again.
            btnNewTheme.IsEnabled = templateChooser.SelectedItem != null;
        }

        private void newTheme() {
            GeneratorProject project = FindResource("dataModel") as GeneratorProject;
            // The selected item must be a GeneratorProjectTemplate. Its Filename is loaded into
            // the shared project.
            project.Load(((GeneratorProjectTemplate)templateChooser.SelectedItem).Filename);
            this.DialogResult = true;
        }

    }
}
