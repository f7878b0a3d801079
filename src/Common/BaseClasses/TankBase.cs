/*
 * Base WPF tank gauge that shows a numeric Value between Minimum and Maximum as a fluid level,
 * with brushes for the fluid and the glare and a stroke thickness that derived tanks apply.
 * ChangeValue finds named parts in the applied template, gets a height from
 * GenericHelperClass.GetFillRatio, sizes the fluid region with it and writes the value, rounded,
 * into the content part. Derived tanks call ChangeValue from their property-change and resize
 * overrides, because the parts only exist once a template is applied. IsEnabled changes swap the
 * glare part's background, and OnApplyTemplate replays a disabled state that was set before the
 * template existed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Common.HelperClasses;

namespace ZalveFen.Common.BaseClasses
{
  [System.ComponentModel.DefaultProperty("Value")]
  public class TankBase : ControlBase
  {
    #region DependencyProperties

    public static readonly DependencyProperty FluidBrushProperty =
      DependencyProperty.Register("FluidBrush", typeof(Brush), typeof(TankBase), new PropertyMetadata(Brushes.DodgerBlue));
    /// <summary>
    /// No coercion is registered, so out-of-range values are stored as given; ChangeValue then
    /// ignores them and leaves the drawn level unchanged.
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
      DependencyProperty.Register("Value", typeof(double), typeof(TankBase), new PropertyMetadata(0.0));        
    /// <summary>
    /// Maximum defaults to 100 and Minimum to 0; nothing here checks that Minimum stays below
    /// Maximum.
    /// </summary>
    public static readonly DependencyProperty MaximumProperty =
      DependencyProperty.Register("Maximum", typeof(double), typeof(TankBase), new PropertyMetadata(100.0));
    public static readonly DependencyProperty MinimumProperty =
      DependencyProperty.Register("Minimum", typeof(double), typeof(TankBase), new PropertyMetadata(0.0));
    public static readonly DependencyProperty StrokeThicknessProperty =
      DependencyProperty.Register("StrokeThickness", typeof(double), typeof(TankBase), new PropertyMetadata(2.0));
    /// <summary>
    /// Defaults to null, so an enabled tank gets no glare background unless a brush is set.
    /// </summary>
    public static readonly DependencyProperty GlareBrushProperty =
      DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(TankBase), new PropertyMetadata(null));

    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="StyleName"></param>
    public TankBase(string StyleName) : base(StyleName) { }
    static TankBase()
    {      
      // Overriding the metadata on TankBase makes Arial the default font for every tank deriving
      // from it, unless a derived type overrides it again.
      FontFamilyProperty.OverrideMetadata(typeof(TankBase), new FrameworkPropertyMetadata(new FontFamily("Arial")));
    }
    #endregion

    #region Properties

    [System.ComponentModel.Category("Brushes")]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Get or set the fluid brush.")]
    public Brush FluidBrush
    {
      get
      {
        return GetValue(FluidBrushProperty) as Brush;
      }
      set
      {
        SetValue(FluidBrushProperty, value);
      }
    }

    [System.ComponentModel.Category("Value")]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Description("Get or set the value property.")]
    public double Value
    {
      get
      {
        return (double)GetValue(ValueProperty);
      }
      set
      {
        // Bindings and styles set the property through the property system without running this
        // setter, so derived tanks also call ChangeValue from OnPropertyChanged; a set through
        // this wrapper can therefore run ChangeValue twice.
        SetValue(ValueProperty, value);
        ChangeValue(value);
      }
    }

    [System.ComponentModel.Category("Value")]
    [System.ComponentModel.Description("Get or set the maximum poperty.")]
    [System.ComponentModel.Browsable(true)]
    public double Maximum
    {
      get
      {
        return (double)GetValue(MaximumProperty);
      }
      set
      {
        SetValue(MaximumProperty, value);
      }
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.Category("Value")]
    [System.ComponentModel.Description("Get or set the minimum property.")]
    public double Minimum
    {
      get
      {
        return (double)GetValue(MinimumProperty);
      }
      set
      {
        SetValue(MinimumProperty, value);
      }
    }

    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.Description("Get or set the stroke thickness property.")]
    [System.ComponentModel.Browsable(true)]
    public double StrokeThickness
    {
      get
      {
        return (double)GetValue(StrokeThicknessProperty);
      }
      set
      {
        SetValue(StrokeThicknessProperty, value);
      }
    }

    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.Description("Get or set the glare brush property.")]
    [System.ComponentModel.Browsable(true)]
    public Brush GlareBrush
    {
      get
      {
        return GetValue(GlareBrushProperty) as Brush;
      }
      set
      {
        SetValue(GlareBrushProperty, value);
      }
    }

    #endregion



    /// <summary>
    /// Change value
    /// </summary>
    /// <param name="newValue"></param>
    protected virtual void ChangeValue(double newValue)
    {
      // Before a template is applied, Template is null and FindName throws; the empty catch turns
      // such early calls, and any failure in the fill calculation, into a silent no-op.
      try
      {
        //Reference tank control child parts
        //======================================
        FrameworkElement fluidRegion = Template.FindName("PART_FluidRegion", this) as FrameworkElement;
        FrameworkElement fillRegion = Template.FindName("PART_FillRegion", this) as FrameworkElement;
        ContentPresenter contentPresenter = Template.FindName("PART_Content", this) as ContentPresenter;
        //======================================

        //Manage tank control level
        //======================================
        if (fillRegion != null && fluidRegion != null)
        {
          // An out-of-range value returns early, keeping the previous level and label; with
          // Minimum 0 and Maximum 100, a value of 120 leaves the last drawn level in place.
          if (newValue > Maximum || newValue < Minimum)
          {
            return;
          }
          else
          {
            // The helper's result is assigned straight to the fluid region's Height, so it is a
            // height in layout units measured against the fill region, not a 0–1 fraction.
            double fillRatio = GenericHelperClass.GetFillRatio(fillRegion, Maximum, Minimum, newValue);
            fluidRegion.Height = fillRatio;
            // The label is rounded to two decimals, so 42.567 displays as 42.57.
            if (contentPresenter != null)
              contentPresenter.Content = Math.Round(newValue, 2);
          }
        }
        //======================================
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Handle get notified when the any UIElemnt's property value is changed. 
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);

      //Reference tank control child parts
      if (e.Property == IsEnabledProperty)
      {
        // IsEnabled can change before the template exists; OnApplyTemplate replays the disabled
        // case once the parts are available.
        if (Template == null)
          return;
        Border glareBorder = Template.FindName("PART_Glare", this) as Border;
        if (glareBorder == null)
          return;
        // When enabled, the glare part takes GlareBrush, which may be null and so clear the
        // background.
        if (e.NewValue != null && (bool)e.NewValue == true)
        {
          glareBorder.Background = GlareBrush;
        }
        else
        {
          // When disabled, the glare part is covered with black at alpha 149 of 255, about 58%
          // opaque, which darkens the whole tank.
          glareBorder.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(149, 0, 0, 0));
        }
      }
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // Only the disabled state is replayed, as a synthetic true-to-false change; an enabled tank
      // keeps whatever background the template gives PART_Glare until IsEnabled changes.
      if (!IsEnabled)
        OnPropertyChanged(new DependencyPropertyChangedEventArgs(IsEnabledProperty, true, false));
    }
  }
}
