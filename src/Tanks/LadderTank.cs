/*
 * Ladder-style tank whose template has top and base sections, each with a plain and an opacity
 * border, plus its own Background1 brush. Value, Minimum and Maximum changes and resizes redraw
 * the level through the inherited ChangeValue. StrokeThickness changes, and Loaded, apply the
 * stroke to the four borders. A resize does not apply the stroke.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;

namespace ZalveFen.Tanks
{
  public class LadderTank : TankBase
  {
    #region Dependency Properties

    /// <summary>
    /// Registered with LadderTank as owner, so it is a separate property from the cutaway tank's
    /// Background1; it defaults to white.
    /// </summary>
    public static readonly DependencyProperty Background1Property =
      DependencyProperty.Register("Background1", typeof(Brush), typeof(LadderTank), new PropertyMetadata(new SolidColorBrush(Colors.White)));
    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public LadderTank() : base("ZalveFen.Tanks.LadderTank")
    {
      // Loaded applies the default level and stroke, which never raise property changes.
      Loaded += new RoutedEventHandler(LadderTank_Loaded);      
    }

    private void LadderTank_Loaded(object sender, RoutedEventArgs e)
    {
      ChangeValue(Value);
      ChangeStrokeThickness();
    }
    static LadderTank()
    {
      HorizontalContentAlignmentProperty.OverrideMetadata(typeof(LadderTank), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
      VerticalContentAlignmentProperty.OverrideMetadata(typeof(LadderTank), new FrameworkPropertyMetadata(VerticalAlignment.Center));
      BorderBrushProperty.OverrideMetadata(typeof(LadderTank), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
      FontSizeProperty.OverrideMetadata(typeof(LadderTank), new FrameworkPropertyMetadata((double)25));
    }

    /// <summary>
    /// Minimum or Maximum changes re-run ChangeValue with the current Value, since the range check
    /// and the ratio depend on them.
    /// </summary>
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

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
      base.OnRenderSizeChanged(sizeInfo);
      ChangeValue(Value);
    }

    /// <summary>
    /// The stroke is applied only when all four borders are found, so the top and base outlines
    /// never mismatch.
    /// </summary>
    private void ChangeStrokeThickness()
    {
      if (Template == null)
        return;

      Border tankTopBorder = Template.FindName("PART_TankTop", this) as Border;
      Border opacityTankTopBorder = Template.FindName("PART_OpacityTankTop", this) as Border;
      Border tankBaseBorder = Template.FindName("PART_TankBase", this) as Border;
      Border opacityTankBaseBorder = Template.FindName("PART_OpacityTankBase", this) as Border;

      if (tankTopBorder != null && opacityTankTopBorder != null && tankBaseBorder!=null && opacityTankBaseBorder!=null)
      {
        // The top borders are open at the bottom; StrokeThickness 2 gives Thickness(2,2,2,0).
        tankTopBorder.BorderThickness = new Thickness(StrokeThickness, StrokeThickness, StrokeThickness, 0);
        opacityTankTopBorder.BorderThickness = new Thickness(StrokeThickness, StrokeThickness, StrokeThickness, 0);

        // The base borders keep a fixed 1-unit top edge as the joint with the top section;
        // StrokeThickness 2 gives Thickness(2,1,2,2).
        tankBaseBorder.BorderThickness = new Thickness(StrokeThickness, 1, StrokeThickness, StrokeThickness);
        opacityTankBaseBorder.BorderThickness = new Thickness(StrokeThickness, 1, StrokeThickness, StrokeThickness);
      }
    }

    #endregion
    #region Properties 

    [System.ComponentModel.Description("Get or set the background 1.")]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Brush")]
    public Brush Background1
    {
      get
      {
        return GetValue(Background1Property) as Brush;
      }
      set
      {
        SetValue(Background1Property, value);
      }
    }
    #endregion

    
  }
}
