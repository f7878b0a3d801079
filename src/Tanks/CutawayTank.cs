/*
 * Tank with a rounded top whose template has background and glare borders, plus three extra
 * brushes and a corner radius for the template to use. Value, Minimum and Maximum changes redraw
 * the level through the inherited ChangeValue, and stroke thickness changes go to
 * ChangeStrokeThickness. That method caps the thickness at 8 and applies it to both borders. The
 * Loaded handler and the resize override apply the thickness and the level again, so that the
 * defaults show once the template and layout exist.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;


namespace ZalveFen.Tanks
{
  public class CutawayTank : TankBase
  {
    #region Constructors

    public CutawayTank() : base("ZalveFen.Tanks.CutawayTank")
    {
      // The default StrokeThickness of 2 never raises a property change, so Loaded is where the
      // borders first get their thickness.
      Loaded += new RoutedEventHandler(CutawayTank_Loaded);      
    }
    static CutawayTank()
    {
      // The default background is a white-to-dark-gray linear gradient at a 45 degree angle.
      BackgroundProperty.OverrideMetadata(typeof(CutawayTank), new FrameworkPropertyMetadata(new LinearGradientBrush(Colors.White, Colors.DarkGray, 45)));
      HorizontalContentAlignmentProperty.OverrideMetadata(typeof(CutawayTank), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
      VerticalContentAlignmentProperty.OverrideMetadata(typeof(CutawayTank), new FrameworkPropertyMetadata(VerticalAlignment.Center));
      BorderBrushProperty.OverrideMetadata(typeof(CutawayTank), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
      FontSizeProperty.OverrideMetadata(typeof(CutawayTank), new FrameworkPropertyMetadata((double)25));
    }
    #endregion

    #region DependencyProperty

    /// <summary>
    /// Background1 defaults to null, Background2 to dim gray and Background3 to black; no code in
    /// this class reads them.
    /// </summary>
    public static readonly DependencyProperty Background1Property =
      DependencyProperty.Register("Background1", typeof(Brush), typeof(CutawayTank), new PropertyMetadata(null));

    public static readonly DependencyProperty Background2Property =
      DependencyProperty.Register("Background2", typeof(Brush), typeof(CutawayTank), new PropertyMetadata(new SolidColorBrush(Colors.DimGray)));

    public static readonly DependencyProperty Background3Property =
      DependencyProperty.Register("Background3", typeof(Brush), typeof(CutawayTank), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

    public static readonly DependencyProperty CornerRadiusProperty =
      DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(CutawayTank), new PropertyMetadata(new CornerRadius(75, 75, 0, 0)));
    #endregion

    #region Properties

    [System.ComponentModel.Category("Brushes")]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Get or set the background 1.")]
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

    [System.ComponentModel.Category("Brushes")]
    [System.ComponentModel.Description("Get or set the background 2.")]
    [System.ComponentModel.Browsable(true)]
    public Brush Background2
    {
      get
      {
        return GetValue(Background2Property) as Brush;
      }
      set
      {
        SetValue(Background2Property, value);
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Get or set the background 3.")]
    [System.ComponentModel.Category("Brushes")]
    public Brush Background3
    {
      get
      {
        return GetValue(Background3Property) as Brush;
      }
      set
      {
        SetValue(Background3Property, value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.Description("Get or set the corner radius.")]
    public CornerRadius CornerRadius
    {
      get
      {
        return (CornerRadius)GetValue(CornerRadiusProperty);
      }
      set
      {
        SetValue(CornerRadiusProperty, value);
      }
    }

    #endregion

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      // Minimum or Maximum changes re-run ChangeValue with the current Value, since both the range
      // check and the ratio depend on them: a hidden value of 120 appears once Maximum rises from
      // 100 to 150.
      if (e.Property == TankBase.ValueProperty)
        ChangeValue((double)e.NewValue);
      else if (e.Property == TankBase.MinimumProperty || e.Property == TankBase.MaximumProperty)
        ChangeValue(Value);
      else if (e.Property == TankBase.StrokeThicknessProperty)
        ChangeStrokeThickness((double)e.NewValue);

      // The base call comes after the tank's own handling, so it still runs the inherited
      // IsEnabled glare logic.
      base.OnPropertyChanged(e);
    }

    private void ChangeStrokeThickness(double newValue)
    {
      try
      {
        // Writing StrokeThickness here raises a nested change that applies 8 first; the outer call
        // then applies the capped value again. For example, a request of 12 ends up drawn as 8.
        if (newValue > 8)
          StrokeThickness = 8;

        // Template is null before the template is applied, and the catch below absorbs the
        // resulting exception.
        Border borderBackground = Template.FindName("PART_Background", this) as Border;
        Border borderGlare = Template.FindName("PART_Glare", this) as Border;
        // Thickness is applied only when both borders are found, so the background and glare
        // outlines always match.
        if (borderBackground != null && borderGlare != null)
        {
          borderBackground.BorderThickness = new Thickness(StrokeThickness);
          borderGlare.BorderThickness = new Thickness(StrokeThickness);
        }
      }
      catch (Exception)
      {      }
    }

    private void CutawayTank_Loaded(object sender, RoutedEventArgs e)
    {
      ChangeStrokeThickness(StrokeThickness);
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
      base.OnRenderSizeChanged(sizeInfo);
      // The fluid height is computed against the current layout, so a resize needs a fresh
      // ChangeValue to keep the level in proportion.
      ChangeValue(Value);
    }
  }
}
