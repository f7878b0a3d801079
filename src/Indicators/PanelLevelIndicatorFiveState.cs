/*
 * Extends the three-state level indicator to five bands by adding a brush, a pulse flag and a
 * threshold for each of two bands above State3Threshold. ChangeValue maps Value to one band by
 * testing thresholds from highest to lowest, then pushes that band's brush and pulse flag onto the
 * PART_LED light found in the control template. The LEDStateNIsOn flags, shared with the base
 * class, record which band is shown, so a later brush or flash change repaints the light only when
 * it belongs to that band. Because ChangeValue and ChangeLEDSettings are virtual, the base class's
 * Loaded handler and property-change dispatch already reach the five-state versions here.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace ZalveFen.Indicators
{
    #region PanelLevelIndicatorFiveState

    /// <summary>
    ///  #example=<v:PanelLevelIndicatorFiveState />
    /// </summary>
    public class PanelLevelIndicatorFiveState : PanelLevelIndicatorThreeState
    {
        #region State 4 Brush (D.P.)

        /// <summary>
        /// State4 Brush Dependency Property
        /// </summary>
        public static readonly DependencyProperty State4BrushProperty = DependencyProperty.Register("State4Brush", typeof(Brush), typeof(PanelLevelIndicatorFiveState), new PropertyMetadata(Brushes.DodgerBlue));

        #endregion

        #region IndicatorFlashState4 (D.P.)

        /// <summary>
        /// IndicatorFlashState4 Dependency Property
        /// </summary>
        public static readonly DependencyProperty IndicatorFlashState4Property = DependencyProperty.Register("IndicatorFlashState4", typeof(bool), typeof(PanelLevelIndicatorFiveState), new PropertyMetadata(false));
        #endregion

        #region State 5 Brush (D.P.)

        /// <summary>
        /// State5 Brush Dependency Property
        /// </summary>
        public static readonly DependencyProperty State5BrushProperty = DependencyProperty.Register("State5Brush", typeof(Brush), typeof(PanelLevelIndicatorFiveState), new PropertyMetadata(Brushes.WhiteSmoke));

        #endregion

        #region IndicatorFlashState5 (D.P.)

        /// <summary>
        /// IndicatorFlashState5 Dependency Property
        /// </summary>
        public static readonly DependencyProperty IndicatorFlashState5Property = DependencyProperty.Register("IndicatorFlashState5", typeof(bool), typeof(PanelLevelIndicatorFiveState), new PropertyMetadata(false));

        #endregion

        #region State4Threshold (D.P.)

        /// <summary>
        /// State4Threshold Dependency Property
        /// </summary>
        public static readonly DependencyProperty State4ThresholdProperty = DependencyProperty.Register("State4Threshold", typeof(double), typeof(PanelLevelIndicatorFiveState), new PropertyMetadata(80.0));

        #endregion

        #region State5Threshold (D.P.)

        /// <summary>
        /// State5Threshold Dependency Property
        /// </summary>
        public static readonly DependencyProperty State5ThresholdProperty = DependencyProperty.Register("State5Threshold", typeof(double), typeof(PanelLevelIndicatorFiveState), new PropertyMetadata(90.0));

        #endregion

        // New States
        protected bool LEDState4IsOn = false;
        /// <summary>
        /// Only ChangeValue sets these, when Value lands in band 4 or 5, and ChangeLEDSettings
        /// reads them. Both start false, so no State4 or State5 brush or flash change reaches the
        /// light before the first successful ChangeValue.
        /// </summary>
        protected bool LEDState5IsOn = false;

        #region Properties

        #region State4 (Indicator Flashing / Brush / Description) Properties

        /// <summary>
        /// Get or set the indicator flash state 4.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the indicator flash state 4.")]
        public bool IndicatorFlashState4
        {
            get { return (bool)GetValue(IndicatorFlashState4Property); }
            // Setting this raises OnPropertyChanged, which reapplies band 4's pulse only if band 4
            // is the one shown.
            set { SetValue(IndicatorFlashState4Property, value); }
        }

        /// <summary>
        /// Get or set the fourth state brush.
        /// </summary>
        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the fourth state brush.")]
        public Brush State4Brush
        {
            get { return GetValue(State4BrushProperty) as Brush; }
            set { SetValue(State4BrushProperty, value); }
        }
        #endregion

        #region State5 (Indicator Flash / Brush / Description) Properties

        /// <summary>
        /// Get or set the indicator flash state 5.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the indicator flash state 5.")]
        public bool IndicatorFlashState5
        {
            get { return (bool)GetValue(IndicatorFlashState5Property); }
            set { SetValue(IndicatorFlashState5Property, value); }
        }

        /// <summary>
        /// Get or set the fifth state brush.
        /// </summary>
        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the fifth state brush.")]
        public Brush State5Brush
        {
            get { return GetValue(State5BrushProperty) as Brush; }
            set { SetValue(State5BrushProperty, value); }
        }
        #endregion


        #region State4 & State5 Thresholds
        /// <summary>
        /// Get or set the fourth state threshold.
        /// </summary>
        [Browsable(true)]
        [Category("Value")]
        [Description("Get or set the fourth state threshold.")]
        public double State4Threshold
        {
            get
            {
                // The null test returns NaN instead of letting the unboxing cast throw. A NaN
                // threshold makes the >= test in ChangeValue false, so band 4 can then never be
                // chosen.
                if (GetValue(State4ThresholdProperty) == null)
                    return double.NaN;
                else
                    return (double)GetValue(State4ThresholdProperty);
            }

            set
            {
                SetValue(State4ThresholdProperty, value);
                // This re-evaluates the band at once. The SetValue above also raises
                // OnPropertyChanged, which calls ChangeValue again, and each run recomputes from
                // the current properties. Bindings and styles write the dependency property
                // directly and skip this setter, so they reach only the OnPropertyChanged path.
                ChangeValue(Value);
            }
        }

        /// <summary>
        /// Get or set the fifth state threshold.
        /// </summary>
        [Browsable(true)]
        [Category("Value")]
        [Description("Get or set the fifth state threshold.")]
        public double State5Threshold
        {
            get
            {
                // This uses the same NaN fallback as State4Threshold. With NaN here the first test
                // in ChangeValue fails and every value falls through to the lower bands.
                if (GetValue(State5ThresholdProperty) == null)
                    return double.NaN;
                else
                    return (double)GetValue(State5ThresholdProperty);
            }

            set
            {
                SetValue(State5ThresholdProperty, value);
                // For example, with Value 75 and the other defaults, lowering this from 90 to 70
                // moves the light from band 3 to band 5.
                ChangeValue(Value);
            }
        }
        #endregion
        #endregion

        #region Ctor
        /// <summary>
        /// The base constructor runs first and subscribes its own Loaded handler, so that handler
        /// runs before this one. It computes the band through the overridden ChangeValue and
        /// applies states 1–3, and the handler added here then applies states 4 and 5.
        /// </summary>
        public PanelLevelIndicatorFiveState()
        {
            Loaded += new RoutedEventHandler(PanelLevelIndicatorFiveState_Loaded);
        }

        private void PanelLevelIndicatorFiveState_Loaded(object sender, RoutedEventArgs e)
        {
            // When the band shown is 4 or 5, this reasserts its brush and pulse. For any other
            // band, both calls leave the light untouched.
            ChangeLEDSettings(StateIndicator.State4);
            ChangeLEDSettings(StateIndicator.State5);
        }
        #endregion

        #region OnPropertyChanged Override

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base override already dispatches states 1–3, IndicatorFlashDelay, Value and the
            // State2/State3 thresholds through the same virtual methods, which resolve to this
            // class's overrides. The matching branches below therefore handle those changes a
            // second time. Only the State4/State5 brush, flash and threshold branches are new
            // here.
            base.OnPropertyChanged(e);

            if (e.Property.Equals(State1BrushProperty) || e.Property.Equals(IndicatorFlashState1Property))
                ChangeLEDSettings(StateIndicator.State1);

            else if (e.Property.Equals(State2BrushProperty) || e.Property.Equals(IndicatorFlashState2Property))
                ChangeLEDSettings(StateIndicator.State2);

            else if (e.Property.Equals(State3BrushProperty) || e.Property.Equals(IndicatorFlashState3Property))
                ChangeLEDSettings(StateIndicator.State3);

            else if (e.Property.Equals(State4BrushProperty) || e.Property.Equals(IndicatorFlashState4Property))
                ChangeLEDSettings(StateIndicator.State4);

            else if (e.Property.Equals(State5BrushProperty) || e.Property.Equals(IndicatorFlashState5Property))
                ChangeLEDSettings(StateIndicator.State5);

            else if (e.Property.Equals(IndicatorFlashDelayProperty))
                ChangeFlashDelay();

            else if (e.Property.Equals(ValueProperty) || e.Property.Equals(State2ThresholdProperty) || e.Property.Equals(State3ThresholdProperty) || e.Property.Equals(State4ThresholdProperty) || e.Property.Equals(State5ThresholdProperty))
                ChangeValue(Value);

        }
        #endregion

        #region LED Settings

        /// <summary>
        /// This reapplies one band's brush and pulse flag to the light, but only when that band is
        /// the one ChangeValue last selected; it never changes which band is shown. For example,
        /// with Value 45 and default thresholds (band 2), changing State4Brush leaves the light
        /// Gold.
        /// </summary>
        protected override void ChangeLEDSettings(object newStateValue)
        {
            // Any failure is swallowed and the light keeps its look. A non-StateIndicator argument
            // fails the cast, an unapplied template makes Template null, and a template without an
            // LEDLight named PART_LED leaves light null, so the first assignment would throw.
            try
            {
                // Cast to correct object. Might fail
                var state = (StateIndicator)newStateValue;

                // Find parts
                var light = Template.FindName("PART_LED", this) as LEDDisplays.LEDLight;

                // Determine which state
                switch (state)
                {
                    // States 1–3 are handled here again, so this override alone covers all five
                    // bands without calling the base version.
                    case StateIndicator.State1:
                        {
                            // Apply only if this state is currently shown. Otherwise skip
                            if (LEDState1IsOn)
                            {
                                light.LEDPulse = IndicatorFlashState1;
                                light.LEDBrush = State1Brush;
                            }
                            break;
                        }

                    case StateIndicator.State2:
                        {
                            // Apply only if this state is currently shown. Otherwise skip
                            if (LEDState2IsOn)
                            {
                                light.LEDPulse = IndicatorFlashState2;
                                light.LEDBrush = State2Brush;
                            }
                            break;
                        }

                    case StateIndicator.State3:
                        {
                            // Apply only if this state is currently shown. Otherwise skip
                            if (LEDState3IsOn)
                            {
                                light.LEDPulse = IndicatorFlashState3;
                                light.LEDBrush = State3Brush;
                            }
                            break;
                        }

                    case StateIndicator.State4:
                        {
                            // Apply only if this state is currently shown. Otherwise skip
                            if (LEDState4IsOn)
                            {
                                light.LEDPulse = IndicatorFlashState4;
                                light.LEDBrush = State4Brush;
                            }
                            break;
                        }

                    case StateIndicator.State5:
                        {
                            // Apply only if this state is currently shown. Otherwise skip
                            if (LEDState5IsOn)
                            {
                                light.LEDPulse = IndicatorFlashState5;
                                light.LEDBrush = State5Brush;
                            }
                            break;
                        }
                }
            }

            catch (Exception) { }
        }
        #endregion

        #region Value Changed

        /// <summary>
        /// The first threshold that newValue reaches wins, so the thresholds are expected to rise
        /// from State2 to State5. With defaults 30/60/80/90: 95 gives band 5, 85 band 4, 60 band 3
        /// (the test is inclusive) and 10 band 1. If State4Threshold were 50 against a
        /// State3Threshold of 60, band 3 could never be chosen, because band 4 is tested first.
        /// </summary>
        protected override void ChangeValue(double newValue)
        {
            try
            {
                var light = Template.FindName("PART_LED", this) as LEDDisplays.LEDLight;
                // Without the templated light nothing changes, the flags included, so they still
                // describe the last band actually painted.
                if (light != null)
                {
                    // Reset State LEDs Status
                    LEDState1IsOn = false;
                    // Clearing every flag first leaves exactly one set after the branch below.
                    // Otherwise a stale flag would let a later brush change for the previous band
                    // repaint the light in the wrong colour.
                    LEDState2IsOn = false;
                    LEDState3IsOn = false;
                    LEDState4IsOn = false;
                    LEDState5IsOn = false;

                    // Normally it's on
                    light.LEDIsOn = true;

                    // A NaN newValue makes every comparison false and falls to the else branch,
                    // showing band 1.
                    if (newValue >= State5Threshold)
                    {
                        // Set LED State 5 is on
                        LEDState5IsOn = true;

                        // The pulse is assigned on every branch because the previous band may have
                        // left the light pulsing.
                        if (IndicatorFlashState5)
                            light.LEDPulse = true;
                        else
                            light.LEDPulse = false;

                        light.LEDBrush = State5Brush;
                    }

                    else if (newValue >= State4Threshold)
                    {
                        // Set LED State 4 is on
                        LEDState4IsOn = true;

                        if (IndicatorFlashState4)
                            light.LEDPulse = true;
                        else
                            light.LEDPulse = false;

                        light.LEDBrush = State4Brush;
                    }

                    else if (newValue >= State3Threshold)
                    {
                        LEDState3IsOn = true;

                        if (IndicatorFlashState3)
                            light.LEDPulse = true;
                        else
                            light.LEDPulse = false;

                        light.LEDBrush = State3Brush;
                    }

                    else if (newValue >= State2Threshold)
                    {
                        LEDState2IsOn = true;

                        if (IndicatorFlashState2)
                            light.LEDPulse = true;
                        else
                            light.LEDPulse = false;

                        light.LEDBrush = State2Brush;
                    }

                    else
                    {
                        // Set LED State 1 is on
                        LEDState1IsOn = true;

                        if (IndicatorFlashState1)
                            light.LEDPulse = true;
                        else
                            light.LEDPulse = false;

                        // Band 1 catches everything below State2Threshold, including negative
                        // values.
                        light.LEDBrush = State1Brush;
                    }
                }
            }

            catch (Exception) { }
        }
        #endregion
    }
    #endregion
}
