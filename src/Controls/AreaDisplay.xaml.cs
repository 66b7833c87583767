/*
 * User control that shows page areas as clickable buttons. Hovering runs mouse-over and mouse-out
 * storyboards on the innermost button under the pointer, skipping the selected one. Clicking gives
 * the clicked button the selected style and publishes its Tag text as SelectedArea. Setting
 * SelectedArea, by click or binding, updates IsAreaSelected and raises SelectedAreaChanged. The
 * two fields remember the last hovered and last selected buttons between events.
 */
namespace ThemeGenerator.Controls
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;
  using System.Windows.Media.Animation;

  /// <summary>
  /// Interaction logic for AreaDisplay.xaml
  /// </summary>
  public partial class AreaDisplay : UserControl
  {
    #region Private member vars...

    //----- Private member variables ---------------------------------------------------------------------------

    private Button _selectedArea = null;
    /// <summary>
    /// Last button given the mouse-over storyboard, so it can be animated back out.
    /// </summary>
    private Button _hoveredArea = null;

    #endregion Private member vars...

    #region Public const deps

    /// <summary>
    /// String key of the selected area, empty by default. Every change runs selectedAreaChanged.
    /// </summary>
    public static readonly DependencyProperty SelectedAreaProperty =
      DependencyProperty.Register("SelectedArea", typeof(string), typeof(AreaDisplay), new PropertyMetadata(string.Empty, new PropertyChangedCallback(selectedAreaChanged)));

    public static readonly DependencyProperty IsAreaSelectedProperty =
      DependencyProperty.Register("IsAreaSelected", typeof(bool), typeof(AreaDisplay), new PropertyMetadata(false));


    #endregion Public const deps

    #region Static event handlers...


    //----- Static event handlers ---------------------------------------------------------------------------

    private static void selectedAreaChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
      AreaDisplay t = o as AreaDisplay;
      // Any non-null, non-empty value counts as a selection.
      t.IsAreaSelected = !string.IsNullOrEmpty(e.NewValue as string);
      if (t.SelectedAreaChanged != null)
        t.SelectedAreaChanged(o, new EventArgs());
    }

    #endregion Static event handlers...

    #region Public events

    public event EventHandler SelectedAreaChanged;

    #endregion Public events

    #region Public properties...


    //----- Public properties ---------------------------------------------------------------------------

    public string SelectedArea
    {
      get
      {
        return GetValue(SelectedAreaProperty) as string;
      }
      set
      {
        SetValue(SelectedAreaProperty, value);
      }
    }

    public bool IsAreaSelected
    {
      get
      {
        return (bool)GetValue(IsAreaSelectedProperty);
      }
      set
      {
        SetValue(IsAreaSelectedProperty, value);
      }
    }

    #endregion Public properties...

    #region Public ctors...

    public AreaDisplay()
    {
      InitializeComponent();
    }

    #endregion Public ctors...

    #region Event handlers...

    //----- Event handlers ---------------------------------------------------------------------------

    private void areaHoverChange(object sender, RoutedEventArgs e)
    {
      // Animates the previous hover target out before finding the new one. The selected button
      // keeps its selected look and is never animated.
      if (_hoveredArea != null && _hoveredArea != _selectedArea)
        _hoveredArea.BeginStoryboard(FindResource("AreaMouseOutStoryboard") as Storyboard);

      _hoveredArea = scanForHover(AreaPlaceholder);
      if (_hoveredArea != null && _hoveredArea != _selectedArea)
        _hoveredArea.BeginStoryboard(FindResource("AreaMouseOverStoryboard") as Storyboard);
    }

    /// <summary>
    /// Depth-first search of the visual tree along elements reporting IsMouseOver. Returns the
    /// deepest Button found, or null when the pointer is outside element.
    /// </summary>
    private Button scanForHover(UIElement element)
    {
      if (element.IsMouseOver)
      {
        int nCount = VisualTreeHelper.GetChildrenCount(element);
        for (int i = 0; i < nCount; i++)
        {
          DependencyObject child = VisualTreeHelper.GetChild(element, i);
          if (child is UIElement)
          {
            Button result = scanForHover(child as UIElement);
            if (result != null)
              return result;
          }
        }
        // if control template of button is changed so the root widget is no longer a button this check must be disabled...
        if (element is Button)
          return element as Button;
        else
          return null;
      }
      return null;
    }

    private void areaClicked(object sender, RoutedEventArgs e)
    {
      // Clicking the already selected button changes nothing, but the event is still marked
      // handled.
      if (e.OriginalSource != _selectedArea)
      {
        // Restores the normal style on the previous selection before styling the new one.
        if (_selectedArea != null)
          _selectedArea.Style = FindResource("areaStyle") as Style;

        _selectedArea = sender as Button;
        _selectedArea.Style = FindResource("areaStyleSelected") as Style;
        // Each area button needs a Tag. Its text becomes SelectedArea and triggers the change
        // callback.
        SelectedArea = _selectedArea.Tag.ToString();
      }

      e.Handled = true;
    }

    #endregion Event handlers...
  }
}
