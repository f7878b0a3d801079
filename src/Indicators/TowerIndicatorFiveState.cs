/*
 * Drives a five-lamp tower indicator whose template must supply five LEDLight parts named
 * PART_State1 to PART_State5. Each lamp has three dependency properties: an on flag, a flash flag
 * and a brush. The flash delay inherited from IndicatorBase is shared by all five lamps. When one
 * of these properties changes, OnPropertyChanged routes the change either to ChangeLEDSettings for
 * that one lamp or, for a delay change, to ChangeFlashDelay, and both copy the values onto the
 * parts found in the applied template. Parts only exist once the template is applied, so the
 * Loaded handler pushes the full state to every lamp, and lookup failures before then are silently
 * ignored.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;
using ZalveFen.LEDDisplays;

namespace ZalveFen.Indicators
{
  /// <summary>
  /// Defines a tower indicator with 5 different conditions.  
  /// Each condition has its own LED which can be switched on, flashed and
  /// given its own brush.  All lights blink at the same delay rate.
  /// </summary>
  /// <remarks>
  /// Part Name: PART_State1, Type: LEDLight
  /// Part Name: PART_State2, Type: LEDLight
  /// Part Name: PART_State3, Type: LEDLight
  /// Part Name: PART_State4, Type: LEDLight
  /// Part Name: PART_State5, Type: LEDLight
  /// </remarks>
  public class TowerIndicatorFiveState:IndicatorBase
  {
    #region Dependency Properties

    // 1st state
    public static readonly DependencyProperty State1BrushProperty = DependencyProperty.Register(
      "State1Brush",
      typeof(Brush),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(new SolidColorBrush(Colors.White)));

    // 2nd State
    public static readonly DependencyProperty State2BrushProperty = DependencyProperty.Register(
      "State2Brush", 
      typeof(Brush), 
      typeof(TowerIndicatorFiveState), 
      new PropertyMetadata(new SolidColorBrush(Colors.DodgerBlue)));

    // 3rd state
    public static readonly DependencyProperty State3BrushProperty = DependencyProperty.Register(
      "State3Brush", 
      typeof(Brush), 
      typeof(TowerIndicatorFiveState), 
      new PropertyMetadata(new SolidColorBrush(Colors.YellowGreen)));

    // 4th state
    public static readonly DependencyProperty State4BrushProperty = DependencyProperty.Register(
      "State4Brush", 
      typeof(Brush), 
      typeof(TowerIndicatorFiveState), 
      new PropertyMetadata(new SolidColorBrush(Colors.Gold)));

    // 5th state
    public static readonly DependencyProperty State5BrushProperty = DependencyProperty.Register(
      "State5Brush", 
      typeof(Brush), 
      typeof(TowerIndicatorFiveState), 
      new PropertyMetadata(new SolidColorBrush(Colors.Firebrick)));

    // State 1 LED
    public static readonly DependencyProperty LEDState1IsOnProperty = DependencyProperty.Register(
      "LEDState1IsOn",
      typeof(bool),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(false));

    // State 2 LED
    public static readonly DependencyProperty LEDState2IsOnProperty = DependencyProperty.Register(
      "LEDState2IsOn",
      typeof(bool),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(false));

    // State 3 LED
    public static readonly DependencyProperty LEDState3IsOnProperty = DependencyProperty.Register(
      "LEDState3IsOn",
      typeof(bool),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(false));

    // State 4 LED
    public static readonly DependencyProperty LEDState4IsOnProperty = DependencyProperty.Register(
      "LEDState4IsOn",
      typeof(bool),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(false));

    // State 5 LED
    public static readonly DependencyProperty LEDState5IsOnProperty = DependencyProperty.Register(
      "LEDState5IsOn",
      typeof(bool),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(false));

    // Indicator 1
    public static readonly DependencyProperty IndicatorFlashState1Property = DependencyProperty.Register(
      "IndicatorFlashState1",
      typeof(bool),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(false));

    /// <summary>
    /// Flash flags for lamps 2 to 5 work like the first one: they are off by default, and a flag
    /// only takes effect while the matching LEDStateNIsOn is true, as ChangeLEDSettings enforces.
    /// </summary>
    public static readonly DependencyProperty IndicatorFlashState2Property = DependencyProperty.Register(
      "IndicatorFlashState2",
      typeof(bool),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(false));

    public static readonly DependencyProperty IndicatorFlashState3Property = DependencyProperty.Register(
      "IndicatorFlashState3",
      typeof(bool),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(false));

    public static readonly DependencyProperty IndicatorFlashState4Property = DependencyProperty.Register(
      "IndicatorFlashState4",
      typeof(bool),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(false));

    public static readonly DependencyProperty IndicatorFlashState5Property = DependencyProperty.Register(
      "IndicatorFlashState5",
      typeof(bool),
      typeof(TowerIndicatorFiveState),
      new PropertyMetadata(false));
    #endregion


    #region Constructors

    /// <summary>
    /// Default Constructor
    /// </summary>
    public TowerIndicatorFiveState():base("ZalveFen.Indicators.TowerIndicatorFiveState")
    {
     
      // Subscribe to the loaded event
      this.Loaded += TowerIndicatorFiveState_Loaded;
    }


    /// <summary>
    /// When the controls template is loaded (applied to control), then 
    /// this event fires.  We have to wait until the template is loaded to
    /// be able to parse the parts FindName method
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void TowerIndicatorFiveState_Loaded(object sender, RoutedEventArgs e)
    {
      // Runs after the template is in place, so the part lookups can succeed. Values set earlier,
      // for example in XAML, whose change callbacks could not reach the parts are pushed here.
      // Loaded can fire again when the control re-enters the visual tree, and these calls then
      // simply reapply the current values.
      ChangeFlashDelay();
      // Each lamp is refreshed by its own call, so a missing part leaves only that lamp
      // unconfigured and the others still get their settings.
      ChangeLEDSettings(StateIndicator.State1);
      ChangeLEDSettings(StateIndicator.State2);
      ChangeLEDSettings(StateIndicator.State3);
      ChangeLEDSettings(StateIndicator.State4);
      ChangeLEDSettings(StateIndicator.State5);
    }


    # endregion


    #region Static Constructor

    /// <summary>
    /// Static Constructor, setup DependencyProperty Overrides
    /// </summary>
    static TowerIndicatorFiveState()
    {
      //
      // Override the default GlareBrush
      //
      RadialGradientBrush glare = new RadialGradientBrush();
      // Glare default for this type only; it is half transparent overall, so the lamp colours show
      // through it.
      glare.Opacity = 0.5;
      // With the default relative mapping and centre, a horizontal radius of 0.5 reaches exactly
      // the left and right edges. A vertical radius of 2.0 reaches four half-heights away, so the
      // fade runs mostly across the width: at the top edge the gradient offset is only 0.5 / 2.0 =
      // 0.25.
      glare.RadiusX = .5;
      glare.RadiusY = 2.0;

      // Offset 0 is the centre of the ellipse and offset 1 its rim, so the glare is white in the
      // middle and fades to transparent outward.
      GradientStop topStop = new GradientStop(Colors.White, 0);
      GradientStop bottomStop = new GradientStop(Colors.Transparent, 1);
      glare.GradientStops.Add(topStop);
      glare.GradientStops.Add(bottomStop);
      // OverrideMetadata replaces only the default value for this class; a GlareBrush set on an
      // instance or by a style still takes precedence. Doing this in the static constructor makes
      // it happen before any instance exists.
      GlareBrushProperty.OverrideMetadata(typeof(TowerIndicatorFiveState), new PropertyMetadata(glare));

      //
      // Do nothing to override the other DependencyProperties
      //

    }

    #endregion


    #region CLR Properties

    //
    // LEDIsOnProperty
    //
    [Browsable(true),
    Category("Appearance"),
    Description("Get or set the LED state 1 is on.")]
    public bool LEDState1IsOn
    {
      // The property is registered as bool with a default of false, so the stored value is always
      // a bool and the unboxing cast holds.
      get { return (bool)GetValue(LEDState1IsOnProperty); }
      // SetValue goes through the dependency property system, which raises OnPropertyChanged below
      // and so refreshes PART_State1. Assigning the value it already holds raises no change.
      set { SetValue(LEDState1IsOnProperty, value); }
    }

    //
    // LEDState2IsOnProperty
    //
    [Browsable(true),
    Category("Appearance"),
    Description("Get or set the LED state 2 is on.")]
    public bool LEDState2IsOn
    {
      get { return (bool)GetValue(LEDState2IsOnProperty); }
      set { SetValue(LEDState2IsOnProperty, value); }
    }

    //
    // LEDState3IsOnProperty
    //
    [Browsable(true),
    Category("Appearance"),
    Description("Get or set the LED state 3 is on.")]
    public bool LEDState3IsOn
    {
      get { return (bool)GetValue(LEDState3IsOnProperty); }
      set { SetValue(LEDState3IsOnProperty, value); }
    }

    //
    // LEDState4IsOnProperty
    //
    [Browsable(true),
    Category("Appearance"),
    Description("Get or set the LED state 4 is on.")]
    public bool LEDState4IsOn
    {
      get { return (bool)GetValue(LEDState4IsOnProperty); }
      set { SetValue(LEDState4IsOnProperty, value); }
    }

    //
    // LEDState5IsOnProperty
    //
    [Browsable(true),
    Category("Appearance"),
    Description("Get or set the LED state 5 is on.")]
    public bool LEDState5IsOn
    {
      get { return (bool)GetValue(LEDState5IsOnProperty); }
      set { SetValue(LEDState5IsOnProperty, value); }
    }

    //
    // IndicatorFlashStateProperty
    //
    [Browsable(true),
    Category("Appearance"),
    Description("Get or set the indicator flash state 1.")]
    public bool IndicatorFlashState1
    {
      // Setting this to true while LEDState1IsOn is false is stored but has no visible effect
      // until the lamp is switched on.
      get { return (bool)GetValue(IndicatorFlashState1Property); }
      set { SetValue(IndicatorFlashState1Property, value); }
    }

    //
    // IndicatorFlashState2Property
    //
    [Browsable(true),
    Category("Appearance"),
    Description("Get or set the indicator flash state 2.")]
    public bool IndicatorFlashState2
    {
      get { return (bool)GetValue(IndicatorFlashState2Property); }
      set { SetValue(IndicatorFlashState2Property, value); }
    }

    //
    // IndicatorFlashState3Property
    //
    [Browsable(true),
    Category("Appearance"),
    Description("Get or set the indicator flash state 3.")]
    public bool IndicatorFlashState3
    {
      get { return (bool)GetValue(IndicatorFlashState3Property); }
      set { SetValue(IndicatorFlashState3Property, value); }
    }

    //
    // IndicatorFlashState4Property
    //
    [Browsable(true),
    Category("Appearance"),
    Description("Get or set the indicator flash state 4.")]
    public bool IndicatorFlashState4
    {
      get { return (bool)GetValue(IndicatorFlashState4Property); }
      set { SetValue(IndicatorFlashState4Property, value); }
    }

    //
    // IndicatorFlashState5Property
    //
    [Browsable(true),
    Category("Appearance"),
    Description("Get or set the indicator flash state 5.")]
    public bool IndicatorFlashState5
    {
      get { return (bool)GetValue(IndicatorFlashState5Property); }
      set { SetValue(IndicatorFlashState5Property, value); }
    }

    #endregion


    #region CLR Brush Properties

    /// <summary>
    /// State 1 Brush
    /// </summary>
    [Browsable(true),
    Category("Brushes"),
    Description("Get or set the state 1 brush.")]
    public Brush State1Brush
    {
      // The as cast yields null if the property holds null, and ChangeLEDSettings passes that null
      // on to the part's LEDBrush.
      get { return GetValue(State1BrushProperty) as Brush; }
      set { SetValue(State1BrushProperty, value); }
    }

    /// <summary>
    /// State 2 Brush
    /// </summary>
    [Browsable(true),
    Category("Brushes"),
    Description("Get or set the state 2 brush.")]
    public Brush State2Brush
    {
      get { return GetValue(State2BrushProperty) as Brush; }
      set { SetValue(State2BrushProperty, value); }
    }

    /// <summary>
    /// State 3 Brush
    /// </summary>
    [Browsable(true),
    Category("Brushes"),
    Description("Get or set the state 3 brush.")]
    public Brush State3Brush
    {
      get { return GetValue(State3BrushProperty) as Brush; }
      set { SetValue(State3BrushProperty, value); }
    }

    /// <summary>
    /// State 4 Brush
    /// </summary>
    [Browsable(true),
    Category("Brushes"),
    Description("Get or set the state 4 brush.")]
    public Brush State4Brush
    {
      get { return GetValue(State4BrushProperty) as Brush; }
      set { SetValue(State4BrushProperty, value); }
    }

    /// <summary>
    /// State 5 Brush
    /// </summary>
    [Browsable(true),
    Category("Brushes"),
    Description("Get or set the state 5 brush.")]
    public Brush State5Brush
    {
      get { return GetValue(State5BrushProperty) as Brush; }
      set { SetValue(State5BrushProperty, value); }
    }

    #endregion


    #region Property calbacks

    /// <summary>
    /// Watch for specific properties to use for updating LEDDisplay sections
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      // The base call lets the framework and IndicatorBase still process every change. The else-if
      // chain below relies on each watched property belonging to exactly one group, so at most one
      // refresh runs per change, and any other property falls through with nothing extra done.
      // Changes that arrive before the template is applied end in the exception swallowed inside
      // the refresh methods.
      base.OnPropertyChanged(e);

      // State 1
      if (e.Property==State1BrushProperty ||
        e.Property==IndicatorFlashState1Property ||
        e.Property==LEDState1IsOnProperty)
        ChangeLEDSettings(StateIndicator.State1);

      // State 2
      else if (e.Property == State2BrushProperty ||
        e.Property == IndicatorFlashState2Property ||
        e.Property == LEDState2IsOnProperty)
        ChangeLEDSettings(StateIndicator.State2);

      // State 3
      else if (e.Property == State3BrushProperty ||
        e.Property == IndicatorFlashState3Property ||
        e.Property == LEDState3IsOnProperty)
        ChangeLEDSettings(StateIndicator.State3);

      // State 4
      else if (e.Property == State4BrushProperty ||
        e.Property == IndicatorFlashState4Property ||
        e.Property == LEDState4IsOnProperty)
        ChangeLEDSettings(StateIndicator.State4);

      // State 5
      else if (e.Property == State5BrushProperty ||
        e.Property == IndicatorFlashState5Property ||
        e.Property == LEDState5IsOnProperty)
        ChangeLEDSettings(StateIndicator.State5);

      // If the flash delay changed, then
      // just forward the delay on to the LEDs
      else if (e.Property == IndicatorFlashDelayProperty)
        ChangeFlashDelay();
    }
    #endregion


    #region Private methods

    /// <summary>
    /// Selects which lamp ChangeLEDSettings refreshes. The values 0 to 4 only follow the lamp
    /// order, and nothing here indexes by them.
    /// </summary>
    protected enum StateIndicator:int
    {
      /// <summary>
      /// State1 maps to PART_State1, and so on up to State5 and PART_State5.
      /// </summary>
      State1=0,
      State2=1,
      State3=2,
      State4=3,
      State5=4
    }


    /// <summary>
    /// Search for the LEDDisplay reference that represents the LED
    /// indicator shape based upon the newvalue (enum value) passed into
    /// the method
    /// </summary>
    /// <param name="newValue"></param>
    protected virtual void ChangeLEDSettings(StateIndicator newValue)
    {
      // Every lookup and assignment sits inside one try whose catch ignores all exceptions, so a
      // missing template, a missing part or a part of another type leaves the lamp as it was. For
      // example, if PART_State4 is absent, FindName returns null, the as cast gives null, and
      // setting LEDIsOn throws, which ends the call quietly.
      try
      {
        // A value outside State1 to State5 matches no case, so nothing happens.
        switch (newValue)
        {
          case StateIndicator.State1:
            // The part is looked up on every call rather than cached, so the lookup always goes to
            // the currently applied Template.
            LEDLight state1LED = Template.FindName("PART_State1", this) as LEDLight;
            // Assignments happen in this order. If one of the LEDLight setters throws, the catch
            // skips the remaining ones for this lamp.
            state1LED.LEDIsOn = LEDState1IsOn;
            // Pulsing requires both flags. On=true with flash=true makes the lamp pulse, while
            // on=false with flash=true still gives LEDPulse=false, so a switched-off lamp never
            // pulses.
            if (LEDState1IsOn)
              state1LED.LEDPulse = IndicatorFlashState1;
            else
              state1LED.LEDPulse = false;
            // The brush is copied on every refresh of this lamp, even when only the on or flash
            // flag changed.
            state1LED.LEDBrush = State1Brush;
            // The delay is copied here too, so a single-lamp refresh needs no separate
            // ChangeFlashDelay call.
            state1LED.LEDPulseDelay = IndicatorFlashDelay;
            break;

          case StateIndicator.State2:
            // Same sequence as State1, using PART_State2 and the State2 properties. The five cases
            // must be kept in step whenever one of them changes.
            LEDLight state2LED = Template.FindName("PART_State2", this) as LEDLight;
            state2LED.LEDIsOn = LEDState2IsOn;
            if (LEDState2IsOn)
              state2LED.LEDPulse = IndicatorFlashState2;
            else
              state2LED.LEDPulse = false;
            state2LED.LEDBrush = State2Brush;
            state2LED.LEDPulseDelay = IndicatorFlashDelay;
            break;

          case StateIndicator.State3:
            // Same sequence for lamp 3.
            LEDLight state3LED = Template.FindName("PART_State3", this) as LEDLight;
            state3LED.LEDIsOn = LEDState3IsOn;
            if (LEDState3IsOn)
              state3LED.LEDPulse = IndicatorFlashState3;
            else
              state3LED.LEDPulse = false;
            state3LED.LEDBrush = State3Brush;
            state3LED.LEDPulseDelay = IndicatorFlashDelay;
            break;

          case StateIndicator.State4:
            // Same sequence for lamp 4.
            LEDLight state4LED = Template.FindName("PART_State4", this) as LEDLight;
            state4LED.LEDIsOn = LEDState4IsOn;
            if (LEDState4IsOn)
              state4LED.LEDPulse = IndicatorFlashState4;
            else
              state4LED.LEDPulse = false;
            state4LED.LEDBrush = State4Brush;
            state4LED.LEDPulseDelay = IndicatorFlashDelay;
            break;

          case StateIndicator.State5:
            // Same sequence for lamp 5.
            LEDLight state5LED = Template.FindName("PART_State5", this) as LEDLight;
            state5LED.LEDIsOn = LEDState5IsOn;
            if (LEDState5IsOn)
              state5LED.LEDPulse = IndicatorFlashState5;
            else
              state5LED.LEDPulse = false;
            state5LED.LEDBrush = State5Brush;
            state5LED.LEDPulseDelay = IndicatorFlashDelay;
            break;
        }
      }
      catch (Exception)
      { }
    }


    /// <summary>
    /// Search for the LEDDisplays that represent the LED
    /// indicator shape and change their iumminanace delay
    /// interval
    /// </summary>
    protected void ChangeFlashDelay()
    {
      // Used when only the shared delay changes. It sets the delay on all five lamps and leaves
      // their other settings alone.
      try
      {
        // All five lookups run first, and a missing part just yields null here without throwing.
        LEDLight state1Light = Template.FindName("PART_State1", this) as LEDLight;
        LEDLight state2Light = Template.FindName("PART_State2", this) as LEDLight;
        LEDLight state3Light = Template.FindName("PART_State3", this) as LEDLight;
        LEDLight state4Light = Template.FindName("PART_State4", this) as LEDLight;
        LEDLight state5Light = Template.FindName("PART_State5", this) as LEDLight;

        // Set the pulse delay by using the interval setting
        state1Light.LEDPulseDelay = IndicatorFlashDelay;
        // Assignments run in lamp order. If PART_State3 is missing, lamps 1 and 2 get the new
        // delay, the assignment to lamp 3 throws, the catch swallows it, and lamps 4 and 5 keep
        // their old delay.
        state2Light.LEDPulseDelay = IndicatorFlashDelay;
        state3Light.LEDPulseDelay = IndicatorFlashDelay;
        state4Light.LEDPulseDelay = IndicatorFlashDelay;
        state5Light.LEDPulseDelay = IndicatorFlashDelay;
      }
      catch(Exception)
      {}
    }
    #endregion
  }
}
