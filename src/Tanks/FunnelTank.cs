/*
 * Funnel-shaped tank that redraws its level through the inherited ChangeValue when Value, Minimum
 * or Maximum changes, and after resizes. When the control's FlowDirection is right-to-left, it
 * sets the template's outline path back to left-to-right so the funnel shape is not mirrored.
 * OnApplyTemplate replays that correction for a direction set before the template existed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ZalveFen.Common.BaseClasses;

namespace ZalveFen.Tanks
{
  public class FunnelTank : TankBase
  {

    public FunnelTank(): base("ZalveFen.Tanks.FunnelTank")
    {      
    }
    static FunnelTank()
    {
      BackgroundProperty.OverrideMetadata(typeof(FunnelTank), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.White)));
      HorizontalContentAlignmentProperty.OverrideMetadata(typeof(FunnelTank), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
      VerticalContentAlignmentProperty.OverrideMetadata(typeof(FunnelTank), new FrameworkPropertyMetadata(VerticalAlignment.Center));
      BorderBrushProperty.OverrideMetadata(typeof(FunnelTank), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
      FontSizeProperty.OverrideMetadata(typeof(FunnelTank), new FrameworkPropertyMetadata((double)25));
    }

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      if (e.Property == TankBase.ValueProperty)
        ChangeValue((double)e.NewValue);
      else if (e.Property == TankBase.MinimumProperty || e.Property == TankBase.MaximumProperty)
        ChangeValue(Value);
      else if (e.Property == FrameworkElement.FlowDirectionProperty)
      {
        // Only the switch to right-to-left is handled; a later switch back leaves the path's local
        // left-to-right value in place, which already matches.
        if ((FlowDirection)e.NewValue == FlowDirection.RightToLeft && Template != null)
        {
          Path pathElement = Template.FindName("OutLine", this) as Path;
          if (pathElement != null)
            pathElement.FlowDirection = FlowDirection.LeftToRight;
        }
      }

      base.OnPropertyChanged(e);
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
      base.OnRenderSizeChanged(sizeInfo);
      // The level is recomputed against the new layout size.
      ChangeValue(Value);
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      if (FlowDirection == FlowDirection.RightToLeft)
        OnPropertyChanged(new DependencyPropertyChangedEventArgs(FlowDirectionProperty, FlowDirection.LeftToRight, FlowDirection.RightToLeft));
    }
  }
}
