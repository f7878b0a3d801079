/*
 * Cylinder-shaped tank that redraws its level through the inherited ChangeValue when Value,
 * Minimum or Maximum changes, and after every resize. StrokeThickness is applied to the left and
 * right edges of two template borders. It is applied on each property change and on each resize,
 * and this class has no Loaded handler, so the first layout pass sets the initial thickness.
 */
using System.Windows;
using System.Windows.Controls;
using ZalveFen.Common.BaseClasses;

namespace ZalveFen.Tanks
{
  public class CylinderTank : TankBase
  {
    #region Constructor

    public CylinderTank() : base("ZalveFen.Tanks.CylinderTank")
    {      
    }
    static CylinderTank()
    {            
      // The default background is a radial gradient from white at the centre to dim gray at the
      // edge.
      BackgroundProperty.OverrideMetadata(typeof(CylinderTank), new FrameworkPropertyMetadata(new System.Windows.Media.RadialGradientBrush(System.Windows.Media.Colors.White, System.Windows.Media.Colors.DimGray)));
      HorizontalContentAlignmentProperty.OverrideMetadata(typeof(CylinderTank), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
      VerticalContentAlignmentProperty.OverrideMetadata(typeof(CylinderTank), new FrameworkPropertyMetadata(VerticalAlignment.Center));
      BorderBrushProperty.OverrideMetadata(typeof(CylinderTank), new FrameworkPropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black)));
      FontSizeProperty.OverrideMetadata(typeof(CylinderTank), new FrameworkPropertyMetadata((double)25));
    }

    #endregion

    /// <summary>
    /// On property changed.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      if (e.Property == TankBase.ValueProperty)
        ChangeValue((double)e.NewValue);
      else if (e.Property == TankBase.MinimumProperty || e.Property == TankBase.MaximumProperty)
        ChangeValue(Value);
      else if (e.Property == TankBase.StrokeThicknessProperty)
        ChangeStrokeThickness();

      base.OnPropertyChanged(e);
    }

    /// <summary>
    /// On render size changed
    /// </summary>
    /// <param name="sizeInfo"></param>
    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
      base.OnRenderSizeChanged(sizeInfo);
      ChangeValue(Value);
      // Re-applying the thickness here covers the default StrokeThickness, which never raises a
      // property change.
      ChangeStrokeThickness();
    }

    /// <summary>
    /// Change thickness
    /// </summary>
    private void ChangeStrokeThickness()
    {
      // Before a template is applied there are no parts to update, so the call does nothing.
      if (Template == null)
        return;

      Border mainBorder = Template.FindName("PART_MainBorder", this) as Border;
      Border minorBorder = Template.FindName("PART_MinorBorder", this) as Border;

      if (mainBorder != null)
      {
        // Only the side edges are stroked, and there is no upper limit as in the cutaway tank;
        // StrokeThickness 2 gives Thickness(2,0,2,0).
        mainBorder.BorderThickness = new Thickness(StrokeThickness, 0, StrokeThickness, 0);
        minorBorder.BorderThickness = new Thickness(StrokeThickness, 0, StrokeThickness, 0);
      }
    }

  }
}
