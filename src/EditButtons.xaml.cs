/*
 * Window whose code-behind builds its components and closes the window when the close button is
 * clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Media;
using ThemeGenerator.Code;
using ThemeGenerator.Controls;
using Cassinipp;

namespace ThemeGenerator
{
  /// <summary>
  /// Interaction logic for EditButtons.xaml
  /// </summary>
  public partial class EditButtons : Window
  {
    public EditButtons()
    {
      InitializeComponent();

      // Subscribed after InitializeComponent, which creates btnClose.
      btnClose.Click += new RoutedEventHandler(btnClose_Click);
    }

    private void btnClose_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }
  }
}
