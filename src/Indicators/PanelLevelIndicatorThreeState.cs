/*
 * Shows a numeric Value as one of three colour bands on an LED light taken from the control
 * template. Values below State2Threshold show band 1, values from State2Threshold up to
 * State3Threshold show band 2, and State3Threshold or above shows band 3. Each band has its own
 * brush and a flag for whether the light pulses. ChangeValue picks the band, records it in the
 * LEDStateNIsOn flags and paints the light, and ChangeLEDSettings later repaints only when the
 * changed band is the recorded one. Both run from the Loaded handler and from OnPropertyChanged,
 * and both are virtual, so the five-state subclass adds bands while reusing this wiring.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace ZalveFen.Indicators
{
    #region PanelLevelIndicatorThreeState

    /// <summary>
    ///  #example=<v:PanelLevelIndicatorThreeState />
    /// </summary>
    public class PanelLevelIndicatorThreeState : PanelIndicator
    {
        #region State 1 Brush (D.P.)

        /// <summary>
        /// State1 Brush Dependency Property
        /// </summary>
        public static readonly DependencyProperty State1BrushProperty = DependencyProperty.Register("State1Brush", typeof(Brush), typeof(PanelLevelIndicatorThreeState), new PropertyMetadata(Brushes.Firebrick));

        #endregion

        #region IndicatorFlashState1 (D.P.)

        /// <summary>
        /// IndicatorFlashState1 Dependency Property
        /// </summary>
        public static readonly DependencyProperty IndicatorFlashState1Property = DependencyProperty.Register("IndicatorFlashState1", typeof(bool), typeof(PanelLevelIndicatorThreeState), new PropertyMetadata(false));

        #endregion

        #region State 2 Brush (D.P.)

        /// <summary>
        /// State2 Brush Dependency Property
        /// </summary>
        public static readonly DependencyProperty State2BrushProperty = DependencyProperty.Register("State2Brush", typeof(Brush), typeof(PanelLevelIndicatorThreeState), new PropertyMetadata(Brushes.Gold));

        #endregion

        #region State 3 Brush (D.P.)

        /// <summary>
        /// State3 Brush Dependency Property
        /// </summary>
        public static readonly DependencyProperty State3BrushProperty = DependencyProperty.Register("State3Brush", typeof(Brush), typeof(PanelLevelIndicatorThreeState), new PropertyMetadata(Brushes.YellowGreen));

        #endregion

        #region IndicatorFlashState2 (D.P.)

        /// <summary>
        /// IndicatorFlashState2 Dependency Property
        /// </summary>
        public static readonly DependencyProperty IndicatorFlashState2Property = DependencyProperty.Register("IndicatorFlashState2", typeof(bool), typeof(PanelLevelIndicatorThreeState), new PropertyMetadata(false));

        #endregion

        #region IndicatorFlashState3 (D.P.)

        /// <summary>
        /// IndicatorFlashState3 Dependency Property
        /// </summary>
        public static readonly DependencyProperty IndicatorFlashState3Property = DependencyProperty.Register("IndicatorFlashState3", typeof(bool), typeof(PanelLevelIndicatorThreeState), new PropertyMetadata(false));

        #endregion

        #region State2Threshold (D.P.)

        /// <summary>
        /// State2Threshold Dependency Property
        /// </summary>
        public static readonly DependencyProperty State2ThresholdProperty = DependencyProperty.Register("State2Threshold", typeof(double), typeof(PanelLevelIndicatorThreeState), new PropertyMetadata(30.0));

        #endregion

        #region State3Threshold (D.P.)

        /// <summary>
        /// State3Threshold Dependency Property
        /// </summary>
        public static readonly DependencyProperty State3ThresholdProperty = DependencyProperty.Register("State3Threshold", typeof(double), typeof(PanelLevelIndicatorThreeState), new PropertyMetadata(60.0));

        #endregion

        #region Value (D.P.)

        /// <summary>
        /// Value Dependency Property
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(PanelLevelIndicatorThreeState), new PropertyMetadata(0.0));

        #endregion

        /// <summary>
        /// These flags record the band ChangeValue last showed, and the five-state subclass also
        /// clears them in its own ChangeValue. They start false, so brush or flash changes before
        /// the first successful ChangeValue do not reach the light.
        /// </summary>
        protected bool LEDState1IsOn = false;
        protected bool LEDState2IsOn = false;
        protected bool LEDState3IsOn = false;
        
        #region Properties

        #region State1 (Indicator Flashing / Brush / Description) Properties

        /// <summary>
        /// Get or set the indicator flash state 1.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the indicator flash state 1.")]
        public bool IndicatorFlashState1
        {
            get { return (bool)GetValue(IndicatorFlashState1Property); }
            // Setting this raises OnPropertyChanged, which reapplies band 1's pulse only if band 1
            // is currently shown.
            set { SetValue(IndicatorFlashState1Property, value); }
        }

        /// <summary>
        /// Get or set the first state brush.
        /// </summary>
        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the first state brush.")]
        public Brush State1Brush
        {
            get { return GetValue(State1BrushProperty) as Brush; }
            set { SetValue(State1BrushProperty, value); }
        }
        #endregion

        #region State2 (Indicator Flashing / Brush / Description) Properties

        /// <summary>
        /// Get or set the indicator flash state 2.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the indicator flash state 2.")]
        public bool IndicatorFlashState2
        {
            get { return (Boolean)GetValue(IndicatorFlashState2Property); }
            set { SetValue(IndicatorFlashState2Property, value); }
        }

        /// <summary>
        /// Get or set the second state brush.
        /// </summary>
        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the second state brush.")]
        public Brush State2Brush
        {
            get { return GetValue(State2BrushProperty) as Brush; }
            set { SetValue(State2BrushProperty, value); }
        }
        #endregion

        #region State3 (Indicator Flash / Brush / Description) Properties
        /// <summary>
        /// Get or set the indicator flash state 3.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the indicator flash state 3.")]
        public bool IndicatorFlashState3
        {
            get { return (Boolean)GetValue(IndicatorFlashState3Property); }
            set { SetValue(IndicatorFlashState3Property, value); }
        }

        /// <summary>
        /// Get or set the third state brush.
        /// </summary>
        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the third state brush.")]
        public Brush State3Brush
        {
            get { return GetValue(State3BrushProperty) as Brush; }
            set { SetValue(State3BrushProperty, value); }
        }
        #endregion

        #region State2 & State3 Thresholds

        /// <summary>
        /// Get or set the second state threshold.
        /// </summary>
        [Category("Value")]
        [Browsable(true)]
        [Description("Get or set the second state threshold.")]
        public double State2Threshold
        {
            // This returns NaN rather than unboxing a null. With a NaN threshold the >= test in
            // ChangeValue is false, so band 2 can never be chosen and values below State3Threshold
            // show band 1.
            get
            {    if (GetValue(State2ThresholdProperty) == null)
                     return double.NaN;    
                else 
			         return (double)GetValue(State2ThresholdProperty); 
            }

            set 
            { 
                SetValue(State2ThresholdProperty, value); 
                // This repaints at once. The SetValue above also raises OnPropertyChanged, which
                // calls ChangeValue too, so a set through this wrapper runs it twice, each time
                // from the current properties. Bindings and styles write the dependency property
                // directly and reach only the OnPropertyChanged path.
                ChangeValue(Value);
            }
        }

        /// <summary>
        /// Get or set the third state threshold.
        /// </summary>
        [Category("Value")]
        [Browsable(true)]
        [Description("Get or set the third state threshold.")]
        public double State3Threshold
        {
            get
            {    if (GetValue(State3ThresholdProperty) == null)
                     return double.NaN;    
                else 
			         return (double)GetValue(State3ThresholdProperty); 
            }

            set 
            { 
                SetValue(State3ThresholdProperty, value); 
                // For example, raising this from 60 to 70 while Value is 65 moves the light from
                // band 3 to band 2.
                ChangeValue(Value);
            }
        }
        #endregion

        #region Value Property

        /// <summary>
        /// Get or set the value of the threshold.
        /// </summary>
        [Browsable(true)]
        [Category("Value")]
        [Description("Get or set the value of the threshold.")]
        public double Value
        {
            // This uses the same null-to-NaN fallback as the thresholds. A NaN Value fails every
            // >= test in ChangeValue and shows band 1.
            get
            {    if (GetValue(ValueProperty) == null)
                     return double.NaN;    
                else 
			         return (double)GetValue(ValueProperty); 
            }

            set 
            { 
                SetValue(ValueProperty, value); 
               // ChangeValue receives the value just stored, read back through the getter.
               ChangeValue(Value);
            }
        }
        #endregion
        #endregion

        #region Ctor
        /// <summary>
        /// Painting is deferred to Loaded, by which time the template holding PART_LED is normally
        /// applied; FindName needs that template.
        /// </summary>
        public PanelLevelIndicatorThreeState()
        {
            Loaded += new RoutedEventHandler(PanelLevelIndicatorThreeState_Loaded);
        }

        private void PanelLevelIndicatorThreeState_Loaded(object sender, RoutedEventArgs e)
        {
            // ChangeValue must run first. It sets the flag for the current band, and the
            // ChangeLEDSettings calls below act only on a band whose flag is set.
            ChangeValue(Value);

            // This is the same call OnPropertyChanged makes for IndicatorFlashDelayProperty, so
            // the initial delay is handled as well as later changes.
            ChangeFlashDelay();
            
            // Of these three calls, only the one for the band ChangeValue selected changes the
            // light. In the five-state subclass, the selected band may be none of them.
            ChangeLEDSettings(StateIndicator.State1);
            ChangeLEDSettings(StateIndicator.State2);
            ChangeLEDSettings(StateIndicator.State3);
        }
        #endregion
        #region OnPropertyChanged Override

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The branches form one else-if chain, so each change triggers at most one of
            // ChangeLEDSettings, ChangeFlashDelay or ChangeValue. The calls go through virtual
            // methods, so a subclass override receives them.
            base.OnPropertyChanged(e);
            
            if (e.Property.Equals(State1BrushProperty) || e.Property.Equals(IndicatorFlashState1Property))
                ChangeLEDSettings(StateIndicator.State1);

            else if (e.Property.Equals(State2BrushProperty) || e.Property.Equals(IndicatorFlashState2Property))
                ChangeLEDSettings(StateIndicator.State2);

            else if (e.Property.Equals(State3BrushProperty) || e.Property.Equals(IndicatorFlashState3Property))
                ChangeLEDSettings(StateIndicator.State3);

            else if (e.Property.Equals(IndicatorFlashDelayProperty))
                ChangeFlashDelay();

            else if (e.Property.Equals(ValueProperty) || e.Property.Equals(State2ThresholdProperty) || e.Property.Equals(State3ThresholdProperty))
                ChangeValue(Value);

        }
        #endregion

        #region LED Settings

        /// <summary>
        /// This takes an object and casts it to StateIndicator. A failed cast, an unapplied
        /// template or a null light throws inside the try and is ignored, leaving the light
        /// unchanged. With Value 45 and defaults, changing State3Brush does nothing visible, while
        /// changing State2Brush repaints at once.
        /// </summary>
        protected override void ChangeLEDSettings(object newStateValue)
        {
            try 
            {
                // Cast to correct object. Might fail
                var state = (StateIndicator)newStateValue;

                // Find parts
                var light = Template.FindName("PART_LED", this) as LEDDisplays.LEDLight;

                // Determine which state
                switch (state)
                {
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
                }
            }

            catch (Exception) { }
        }
        #endregion

        #region Value Changed

        protected override void ChangeValue(double newValue)
        {
            try
            {
                // FindName searches the applied template. Before the template is applied, Template
                // is null and the call throws, which the catch below ignores.
                var light = Template.FindName("PART_LED", this) as LEDDisplays.LEDLight;
                // When the light is missing, the flags stay as they were, so they still describe
                // the last band actually painted.
                if (light != null)
                {
                    // Reset State LEDs status
                    LEDState1IsOn = false;
                    // Clearing all flags first leaves only one set after the branch below. A stale
                    // flag would let a later brush change for the previous band repaint the light.
                    LEDState2IsOn = false;
                    LEDState3IsOn = false;

                    // Normally it's ON
                    light.LEDIsOn = true;

                    // The highest threshold is tested first and the comparisons are inclusive.
                    // With defaults 30 and 60, Value 60 gives band 3, 59.9 gives band 2, 30 gives
                    // band 2 and 29 gives band 1. If State2Threshold is set above State3Threshold,
                    // band 2 can never be chosen, because every value reaching it also reaches
                    // State3Threshold.
                    if (newValue >= State3Threshold)
                    {
                        // Set LED State 3 is on
                        LEDState3IsOn = true;

                        // The pulse is assigned on every branch because the previous band may have
                        // left the light pulsing.
                        if (IndicatorFlashState3)
                            light.LEDPulse = true;
                        else
                            light.LEDPulse = false;

                        light.LEDBrush = State3Brush;
                    }

                    else if (newValue >= State2Threshold)
                    {
                        // Set LED State 2 is on
                        LEDState2IsOn = true;

                        // Here the band's flash flag alone decides the pulse, just as
                        // ChangeLEDSettings assigns it directly.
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

                        // Band 1 covers everything below State2Threshold, including negative
                        // values and NaN.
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
