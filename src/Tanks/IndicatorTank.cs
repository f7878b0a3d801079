/*
 * Tank with a scale that redraws its level through the inherited ChangeValue on Value, Minimum or
 * Maximum changes, on resize and on Loaded. TickBarDisplay switches between two scale styles in
 * the template: a tick bar part, or three separate rectangles named for the quarter, half and
 * three-quarter marks. Loaded applies both the level and the scale choice because the defaults
 * never raise property changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using ZalveFen.Common.BaseClasses;

namespace ZalveFen.Tanks
{
  public class IndicatorTank : TankBase
  {
    #region Dependency Properties

    /// <summary>
    /// Defaults to true, which shows the tick bar and hides the three quarter lines.
    /// </summary>
    public static readonly DependencyProperty TickBarDisplayProperty =
      DependencyProperty.Register("TickBarDisplay", typeof(bool), typeof(IndicatorTank), new PropertyMetadata(true));
    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public IndicatorTank() : base("ZalveFen.Tanks.IndicatorTank")
    {
      // Loaded is the first point where the template parts are reliably available for the default
      // settings.
      Loaded += new RoutedEventHandler(IndicatorTank_Loaded);      
    }
    static IndicatorTank()
    {
      BackgroundProperty.OverrideMetadata(typeof(IndicatorTank), new FrameworkPropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));
      HorizontalContentAlignmentProperty.OverrideMetadata(typeof(IndicatorTank), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
      VerticalContentAlignmentProperty.OverrideMetadata(typeof(IndicatorTank), new FrameworkPropertyMetadata(VerticalAlignment.Center));
      BorderBrushProperty.OverrideMetadata(typeof(IndicatorTank), new FrameworkPropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black)));
      FontSizeProperty.OverrideMetadata(typeof(IndicatorTank), new FrameworkPropertyMetadata((double)25));
    }

    private void IndicatorTank_Loaded(object sender, RoutedEventArgs e)
    {
      ChangeValue(Value);
      ChangeTickBarSetting(TickBarDisplay);
    }

    #endregion

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      // A TickBarDisplay change re-applies the scale choice; this tank does not handle
      // StrokeThickness in code.
      if (e.Property == TankBase.ValueProperty)
        ChangeValue((double)e.NewValue);
      else if (e.Property == TankBase.MinimumProperty || e.Property == TankBase.MaximumProperty)
        ChangeValue(Value);
      else if (e.Property == TickBarDisplayProperty)
        ChangeTickBarSetting(TickBarDisplay);
      base.OnPropertyChanged(e);
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
      base.OnRenderSizeChanged(sizeInfo);
      // The level is recomputed against the new layout size.
      ChangeValue(Value);
    }

    #region Properties 

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.Description("Get or set the tick bar display.")]
    public bool TickBarDisplay
    {
      get
      {
        return (bool)GetValue(TickBarDisplayProperty);
      }
      set
      {
        SetValue(TickBarDisplayProperty, value);
      }
    }
    #endregion

    /// <summary>
    /// The parameter decides the state, and the property is read only by the callers.
    /// </summary>
    private void ChangeTickBarSetting(bool blnValue)
    {
      // Without a template there are no parts, so the call does nothing until Loaded runs it
      // again.
      if (Template == null)
        return;

      Rectangle quarterRectangle = Template.FindName("PART_QuarterLine", this) as Rectangle;
      Rectangle quarterHalfLine = Template.FindName("PART_HalfLine", this) as Rectangle;
      Rectangle quarterThreeQuarterLine = Template.FindName("PART_ThreeQuarterLine", this) as Rectangle;

      FrameworkElement partTickBar = Template.FindName("PART_TickBar", this) as FrameworkElement;

      // Only the tick bar part is checked for presence before the three rectangles are changed.
      if (partTickBar != null)
      {
        if (blnValue == true)
        {
          // Hidden rather than Collapsed keeps the marks' layout space, so switching styles does
          // not shift the rest of the template.
          quarterHalfLine.Visibility = Visibility.Hidden;
          quarterRectangle.Visibility = Visibility.Hidden;
          quarterThreeQuarterLine.Visibility = Visibility.Hidden;
          partTickBar.Visibility = Visibility.Visible;
        }      
        else
        {
          // With TickBarDisplay false the three quarter marks replace the tick bar, which is
          // hidden but keeps its space.
          quarterHalfLine.Visibility = Visibility.Visible;
          quarterRectangle.Visibility = Visibility.Visible;
          quarterThreeQuarterLine.Visibility = Visibility.Visible;
          partTickBar.Visibility = Visibility.Hidden;
        }
      }
    }
  }
}
