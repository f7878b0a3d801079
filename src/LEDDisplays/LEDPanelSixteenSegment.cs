/*
 * Builds a row of sixteen-segment LED displays inside the template's StackPanel named stpDisplay,
 * splits one text value across them and copies shared LED settings onto each. LEDDisplayCount (1
 * to 20) sets how many displays there are and LEDDisplayValue sets the text; both are applied on
 * load and again whenever either changes. Rebuilding the row runs ChangeDisplay, then ChangeValue,
 * then ChangeLEDSettings, because newly created displays hold neither text nor the panel's
 * settings. Any exception inside these methods is caught and dropped, leaving the row as it was.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using ZalveFen.Common.BaseClasses;

namespace ZalveFen.LEDDisplays
{
    public class LEDPanelSixteenSegment : ZalveFen.Common.BaseClasses.LEDDisplayBase
    {
        #region Private Data Members

        public static readonly DependencyProperty LEDDisplayCountProperty;
        public static readonly DependencyProperty LEDDisplayValueProperty;

        #endregion
        #region Public Constructors

        /// <summary>
        /// The row cannot be built here because the template parts are not available yet; that
        /// waits for the Loaded handler.
        /// </summary>
        public LEDPanelSixteenSegment()
            : base("ZalveFen.LEDDisplays.LEDPanelSixteenSegment")
        {
            Loaded += new RoutedEventHandler(LEDPanelSixteenSegment_Loaded);
        }

        /// <summary>
        /// Runs once the control is loaded, when FindName can locate stpDisplay; ChangeDisplay also
        /// writes the current text and settings.
        /// </summary>
        private void LEDPanelSixteenSegment_Loaded(object sender, RoutedEventArgs e)
        {
            ChangeDisplay(this.LEDDisplayCount);
        }

        #endregion
        #region Static Constructor

        static LEDPanelSixteenSegment()
        {
            LEDDisplayCountProperty = DependencyProperty.Register("LEDDisplayCount", typeof(int),
                typeof(LEDPanelSixteenSegment), new PropertyMetadata(8));
            LEDDisplayValueProperty = DependencyProperty.Register("LEDDisplayValue", typeof(string),
                typeof(LEDPanelSixteenSegment), new PropertyMetadata("LEDPANEL"));

            //*************************
            //The following pertains to the Outer Panel
            //*************************

            //Create the brush for the main frame.
            LinearGradientBrush myBrush = new LinearGradientBrush();
            // With the default start (0,0) and end (1,1) points this gradient runs diagonally,
            // from Gainsboro at the top-left to black by 80% of the way.
            GradientStop myGrad2 = new GradientStop(Colors.Gainsboro, 0.0);
            GradientStop myGrad3 = new GradientStop(Colors.Black, 0.8);
            myBrush.GradientStops.Add(myGrad2);
            myBrush.GradientStops.Add(myGrad3);

            //Create the brush for the secondary frame.
            LinearGradientBrush myBrush1 = new LinearGradientBrush();
            // Ending at (0,1) makes this gradient vertical; stops are placed by offset, so black
            // sits at the top and white at the bottom whatever order they are added in.
            myBrush1.EndPoint = new Point(0, 1);
            GradientStop myGrad4 = new GradientStop(Colors.White, 1.0);
            GradientStop myGrad5 = new GradientStop(Colors.Black, 0.0);
            myBrush1.GradientStops.Add(myGrad4);
            myBrush1.GradientStops.Add(myGrad5);

            //Create the brush for the main frame reflection.
            RadialGradientBrush myBrush2 = new RadialGradientBrush();
            myBrush2.Opacity = .75;
            // Radius 1 wide by 0.5 tall, centred at (0.5, 0.3) with the origin on the top edge,
            // gives a flattened white highlight that fades to transparent downward, drawn at 75%
            // opacity as the glare.
            myBrush2.RadiusX = 1;
            myBrush2.RadiusY = .5;
            myBrush2.Center = new Point(.5, .3);
            myBrush2.GradientOrigin = new Point(.5, 0);
            GradientStop myGrad6 = new GradientStop(Colors.White, 0.0);
            GradientStop myGrad7 = new GradientStop(Colors.Transparent, 1.0);
            myBrush2.GradientStops.Add(myGrad6);
            myBrush2.GradientStops.Add(myGrad7);

            // OverrideMetadata only changes the defaults for this type; values set on an instance
            // or by a style still win.
            BackgroundProperty.OverrideMetadata(typeof(LEDPanelSixteenSegment),
                new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
            BorderBrushProperty.OverrideMetadata(typeof(LEDPanelSixteenSegment),
                new FrameworkPropertyMetadata(myBrush));
            BorderThicknessProperty.OverrideMetadata(typeof(LEDPanelSixteenSegment),
                new FrameworkPropertyMetadata(new Thickness(10)));

            //*************************
            //The following pertains to the Inner Panel
            //*************************

            BorderThickness1Property.OverrideMetadata(typeof(LEDPanelSixteenSegment),
                new FrameworkPropertyMetadata(new Thickness(2)));
            BorderBrush1Property.OverrideMetadata(typeof(LEDPanelSixteenSegment),
                new PropertyMetadata(myBrush1));
            GlareBrushProperty.OverrideMetadata(typeof(LEDPanelSixteenSegment),
                new PropertyMetadata(myBrush2));
            CornerRadiusProperty.OverrideMetadata(typeof(LEDPanelSixteenSegment),
                new PropertyMetadata(new CornerRadius(15)));
            CornerRadius1Property.OverrideMetadata(typeof(LEDPanelSixteenSegment),
                new PropertyMetadata(new CornerRadius(5)));
            Background1Property.OverrideMetadata(typeof(LEDPanelSixteenSegment),
                 new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));
        }

        #endregion
        #region Public Properties

        [Browsable(true), Category("Value"),
        Description("Get or set the LED display count.")]
        public int LEDDisplayCount
        {
            // If the stored value were null this returns int.MinValue, which ChangeDisplay treats
            // as out of range and ignores.
            get
            {
                //check if the value has been set and if not catch the error
                if (GetValue(LEDDisplayCountProperty) == null)
                    return int.MinValue;
                else
                    return (int)GetValue(LEDDisplayCountProperty);
            }
            set
            {
                SetValue(LEDDisplayCountProperty, value);
                // OnPropertyChanged also calls ChangeDisplay when the value actually changes, so a
                // change through this setter rebuilds the row on both paths; a value written
                // straight through SetValue, as by binding, relies on OnPropertyChanged alone.
                ChangeDisplay(value);
            }
        }

        [Browsable(true), Category("Value"),
        Description("Get or set the LED display value.")]
        public string LEDDisplayValue
        {
            get
            {
                return GetValue(LEDDisplayValueProperty) as string;
            }
            set
            {
                SetValue(LEDDisplayValueProperty, value);
                ChangeValue(value);
            }
        }

        #endregion
        #region Protected Methods

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == LEDDisplayCountProperty) ChangeDisplay(LEDDisplayCount);
            if (e.Property == LEDDisplayValueProperty) ChangeValue(LEDDisplayValue);
            // Any of these inherited appearance properties is copied to every existing display;
            // properties not listed here are not pushed to the children.
            if (e.Property == LEDDisplayBase.Background2Property ||
                e.Property == LEDDisplayBase.BorderBrush2Property ||
                e.Property == LEDDisplayBase.StrokeThicknessProperty ||
                e.Property == LEDDisplayBase.LEDBrushProperty ||
                e.Property == LEDDisplayBase.LEDPulseProperty ||
                e.Property == LEDDisplayBase.LEDPulseDelayProperty ||
                e.Property == LEDDisplayBase.LEDBrightnessProperty ||
                e.Property == LEDDisplayBase.LEDOffOpacityProperty)
                ChangeLEDSettings();
        }

        /// <summary>
        /// Background2 becomes each child's Background and BorderBrush2 its BorderBrush1, so the
        /// panel's secondary brushes style each digit's face and inner frame.
        /// </summary>
        protected void ChangeLEDSettings()
        {
            try
            {
                // Before the template is applied, either Template is null and the call throws into
                // the catch, or stpDisplay is not found and the method returns.
                StackPanel stpDisplay = this.Template.FindName("stpDisplay", this) as StackPanel;
                if (stpDisplay == null)
                    return;

                //Cycle through display panels and change the LED settings.
                for (int i = 0; i <= stpDisplay.Children.Count - 1; i++)
                {
                    // Children are created by ChangeDisplay as SixteenSegmentLEDDisplay; any other
                    // child would give null here and the exception would end the loop inside the
                    // catch.
                    SixteenSegmentLEDDisplay myDisplay = stpDisplay.Children[i] as SixteenSegmentLEDDisplay;
                    myDisplay.Background = this.Background2;
                    myDisplay.BorderBrush1 = this.BorderBrush2;
                    myDisplay.StrokeThickness = this.StrokeThickness;
                    myDisplay.LEDPulse = this.LEDPulse;
                    myDisplay.LEDBrush = this.LEDBrush;
                    myDisplay.LEDBrightness = this.LEDBrightness;
                    myDisplay.LEDOffOpacity = this.LEDOffOpacity;
                    myDisplay.LEDPulseDelay = this.LEDPulseDelay;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Change the number of LED's on the display panel.  This adds or
        /// removes LED's to the panel itself.
        /// </summary>
        /// <param name="newValue">Number of LED Displays on panel</param>
        protected void ChangeDisplay(int newValue)
        {
            try
            {
                StackPanel stpDisplay = this.Template.FindName("stpDisplay", this) as StackPanel;
                if (stpDisplay == null)
                    return;

                // Counts outside 1 to 20 leave the existing row untouched; for example 0 or 21
                // changes nothing.
                if (newValue <= 20 && newValue >= 1)
                {
                    //Clear panel
                    stpDisplay.Children.Clear();

                    //Rebuild with data from repopulated object array.
                    for (int i = 0; i < newValue; i++)
                    {
                        // Both of each display's frames are zeroed and the LED gets 25 units of
                        // padding, so only the panel's own frames surround the row.
                        SixteenSegmentLEDDisplay myDisplay = new SixteenSegmentLEDDisplay();
                        myDisplay.BorderThickness = new Thickness(0);
                        myDisplay.BorderThickness1 = new Thickness(0);
                        myDisplay.PaddingLED = new Thickness(25);
                        stpDisplay.Children.Add(myDisplay);
                    }

                    // New displays start empty and with their own defaults, so the text is
                    // rewritten and the settings re-pushed after every rebuild, in this order.
                    ChangeValue(LEDDisplayValue);
                    ChangeLEDSettings();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Change the value of the LED Display.
        /// </summary>
        /// <param name="newValue">The new value of the LED Display</param>
        protected void ChangeValue(string newValue)
        {
            try
            {
                StackPanel stpDisplay = this.Template.FindName("stpDisplay", this) as StackPanel;
                // A null value leaves the displays as they are; an empty string clears every
                // display, since the loop below never runs.
                if (stpDisplay == null || newValue == null)
                    return;

                //Clear the data on all the sixteen segment displays
                try
                {
                    // Blanks every display first so a shorter text does not leave old characters
                    // on the trailing displays.
                    for (int i = 0; i <= stpDisplay.Children.Count - 1; i++)
                    {
                        SixteenSegmentLEDDisplay myDisplay = stpDisplay.Children[i] as SixteenSegmentLEDDisplay;
                        myDisplay.LEDDisplayValue = "";
                    }
                }
                catch (Exception ex)
                {
                }

                //Write text value to each successive sixteen segment display.
                int intCount = 0;
                // Consumes the text from the front, one display per pass. Example: "12.5" becomes
                // "1", "2." and "5" on the first three displays, since a period after a character
                // shares its display. A leading period stands alone, so ".5" uses two displays.
                while (newValue.Length > 0)
                {
                    //Send two characters if the second is a period
                    string newLetter = "";
                    if (newValue.Length > 1)
                    {
                        if (newValue.Substring(1, 1) == ".")
                        {
                            newLetter = newValue.Substring(0, 2);
                            newValue = newValue.Substring(2);
                        }
                        else
                        {
                            newLetter = newValue.Substring(0, 1);
                            newValue = newValue.Substring(1);
                        }
                    }
                    else
                    {
                        newLetter = newValue;
                        newValue = "";
                    }

                    // If the text needs more displays than exist, indexing past the last child
                    // throws and the outer catch ends the write, leaving the earlier displays
                    // filled.
                    SixteenSegmentLEDDisplay myDisplay = stpDisplay.Children[intCount] as SixteenSegmentLEDDisplay;
                    myDisplay.LEDDisplayValue = newLetter;
                    intCount++;
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion
    }
}
