/*
 * Lights the segments of one seven-segment LED display for a single character, optionally followed
 * by a decimal point, by setting the opacity of eight named parts of its template. ChangeValue
 * first sets every segment to LEDOffOpacity, then maps the character to its list of segments
 * through GetFrameworkCollection and raises those to LEDBrightness. When LEDPulse is on, the lit
 * segments are instead animated back and forth between the two opacities. Changes to the value,
 * brightness, off opacity or pulse settings re-run the matching step, and exceptions raised along
 * the way are caught and dropped.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.ComponentModel;
using ZalveFen.Common.BaseClasses;

namespace ZalveFen.LEDDisplays
{
    public class SevenSegmentLEDDisplay : ZalveFen.Common.BaseClasses.LEDDisplayBase
    {
        #region Private Data Members

        /// <summary>
        /// Passing this string to GetFrameworkCollection returns all eight segments, which is how
        /// StopAnimation reaches every segment rather than only the lit ones.
        /// </summary>
        const string _AllSegments = "ALL";

        #endregion
        #region Dependency Properties

        /// <summary>
        /// Defaults to an empty string, which matches no case in the segment map, so a new display
        /// shows every segment at the off opacity.
        /// </summary>
        public static readonly DependencyProperty LEDDisplayValueProperty =
            DependencyProperty.Register("LEDDisplayValue", typeof(string),
            typeof(SevenSegmentLEDDisplay), new PropertyMetadata(""));

        #endregion
        #region Public Constructors

        public SevenSegmentLEDDisplay()
            : base("ZalveFen.LEDDisplays.SevenSegmentLEDDisplay")
        {
            Loaded += new System.Windows.RoutedEventHandler(SevenSegmentLEDDisplay_Loaded);
        }

        /// <summary>
        /// The segment parts exist only once the template is applied, so the current value is drawn
        /// again on load.
        /// </summary>
        private void SevenSegmentLEDDisplay_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ChangeValue(LEDDisplayValue);
        }

        #endregion
        #region Public Properties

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
                // OnPropertyChanged also calls ChangeValue when the stored value changes, so a
                // change through this setter draws the display twice with the same result.
                ChangeValue(value);
            }
        }

        #endregion
        #region Protected Methods

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Brightness and off opacity are written into the segments' local opacity, so a change
            // to either redraws the whole value.
            if (e.Property == LEDDisplayValueProperty ||
                e.Property == LEDDisplayBase.LEDBrightnessProperty ||
                e.Property == LEDDisplayBase.LEDOffOpacityProperty)
                ChangeValue(LEDDisplayValue);
            // Only the segments of the current value are started or stopped here; turning pulse
            // off leaves them at their local opacity, normally the LEDBrightness that ChangeValue
            // set.
            if (e.Property == LEDDisplayBase.LEDPulseProperty ||
                e.Property == LEDDisplayBase.LEDPulseDelayProperty)
                AnimateBrightness(LEDPulse);
        }

        /// <summary>
        /// Animate all or single LED on the seven segment display depending
        /// on which value is passed.
        /// </summary>
        /// <param name="blnOn">True animates the selected LEDs</param>
        private void AnimateBrightness(bool blnOn)
        {
            try
            {
                // The animation runs from the off opacity up to the brightness and back, forever;
                // with LEDPulseDelay at 500, each half takes 0.5 seconds and a full pulse 1
                // second.
                DoubleAnimation myDoubleAnimation = new DoubleAnimation();
                myDoubleAnimation.From = this.LEDOffOpacity;
                myDoubleAnimation.To = this.LEDBrightness;
                myDoubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
                myDoubleAnimation.AutoReverse = true;
                ArrayList myArray = GetFrameworkCollection(LEDDisplayValue);
                if (myArray != null)
                {
                    // LEDPulseDelay is read as milliseconds. Nothing is animated when the list is
                    // null, which means the template parts could not be resolved.
                    myDoubleAnimation.Duration = new Duration(new TimeSpan(0, 0, 0, 0,
                        this.LEDPulseDelay));
                    foreach (FrameworkElement myElement in myArray)
                    {
                        // While running, the animation overrides the local Opacity; passing null
                        // removes it and the local value shows again.
                        if (blnOn) myElement.BeginAnimation(Border.OpacityProperty, myDoubleAnimation);
                        else myElement.BeginAnimation(Border.OpacityProperty, null);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Stops animation on every LED in the panel.
        /// </summary>
        private void StopAnimation()
        {
            try
            {
                // Removing the animation from all segments, not just the lit ones, keeps segments
                // that are no longer part of the value from pulsing after it changes.
                ArrayList myArray = GetFrameworkCollection(_AllSegments);
                if (myArray != null)
                {
                    foreach (FrameworkElement myElement in myArray)
                        myElement.BeginAnimation(Border.OpacityProperty, null);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Return a collection of the FrameworkElements corresponding to the LEDs which
        /// will be displayed in combination to make the desired value.
        /// </summary>
        /// <param name="newValue">The value to be converted to LED's.</param>
        /// <returns></returns>
        protected ArrayList GetFrameworkCollection(string newValue)
        {
            // Returns the segments to light, an empty list for a character with no mapping, or
            // null if the lookup throws, for example when newValue is null or the template is not
            // yet applied.
            ArrayList myArray = new ArrayList();

            try
            {
                FrameworkElement PART_Top = this.Template.FindName("Top", this) as FrameworkElement;
                FrameworkElement PART_TopRight = this.Template.FindName("TopRight",
                    this) as FrameworkElement;
                FrameworkElement PART_BottomRight = this.Template.FindName("BottomRight",
                    this) as FrameworkElement;
                FrameworkElement PART_Bottom = this.Template.FindName("Bottom",
                    this) as FrameworkElement;
                FrameworkElement PART_BottomLeft = this.Template.FindName("BottomLeft",
                    this) as FrameworkElement;
                FrameworkElement PART_TopLeft = this.Template.FindName("TopLeft",
                    this) as FrameworkElement;
                FrameworkElement PART_Middle = this.Template.FindName("Middle",
                    this) as FrameworkElement;
                FrameworkElement PART_Decimal = this.Template.FindName("Decimal",
                    this) as FrameworkElement;

                //Return all the LED's on the seven segment display.
                if (newValue == _AllSegments)
                {
                    myArray.Add(PART_Top);
                    myArray.Add(PART_TopRight);
                    myArray.Add(PART_BottomRight);
                    myArray.Add(PART_Bottom);
                    myArray.Add(PART_BottomLeft);
                    myArray.Add(PART_TopLeft);
                    myArray.Add(PART_Middle);
                    myArray.Add(PART_Decimal);
                    return myArray;
                }

                //Add the decimal and strip it off the start.
                if (newValue.Length > 1)
                {
                    // Only a two-character value whose second character is a period adds the
                    // decimal point; any longer value keeps just its first character. Example:
                    // "5." lights the decimal plus the five segments of 5, while "12" shows only
                    // 1.
                    if (newValue.Substring(1) == ".")
                        myArray.Add(PART_Decimal);

                    // Trimming to one character lets the switch below match a single digit.
                    newValue = newValue.Substring(0, 1);
                }

                //Return a collection of frameworkelements corresponding to
                //which LEDs need to be active for a specific number.
                switch (newValue.ToUpper())
                {
                    // Only digits, the minus sign and the period are mapped; any other character
                    // matches no case and leaves the list empty apart from a decimal point, so
                    // that position shows blank.
                    case "0":
                        myArray.Add(PART_Top);
                        myArray.Add(PART_TopRight);
                        myArray.Add(PART_BottomRight);
                        myArray.Add(PART_Bottom);
                        myArray.Add(PART_BottomLeft);
                        myArray.Add(PART_TopLeft);
                        break;
                    case "1":
                        myArray.Add(PART_TopRight);
                        myArray.Add(PART_BottomRight);
                        break;
                    case "2":
                        myArray.Add(PART_Top);
                        myArray.Add(PART_TopRight);
                        myArray.Add(PART_Middle);
                        myArray.Add(PART_Bottom);
                        myArray.Add(PART_BottomLeft);
                        break;
                    case "3":
                        myArray.Add(PART_Top);
                        myArray.Add(PART_TopRight);
                        myArray.Add(PART_Middle);
                        myArray.Add(PART_BottomRight);
                        myArray.Add(PART_Bottom);
                        break;
                    case "4":
                        myArray.Add(PART_TopLeft);
                        myArray.Add(PART_TopRight);
                        myArray.Add(PART_Middle);
                        myArray.Add(PART_BottomRight);
                        break;
                    case "5":
                        myArray.Add(PART_Top);
                        myArray.Add(PART_TopLeft);
                        myArray.Add(PART_Middle);
                        myArray.Add(PART_BottomRight);
                        myArray.Add(PART_Bottom);
                        break;
                    case "6":
                        myArray.Add(PART_Top);
                        myArray.Add(PART_TopLeft);
                        myArray.Add(PART_Middle);
                        myArray.Add(PART_BottomRight);
                        myArray.Add(PART_BottomLeft);
                        myArray.Add(PART_Bottom);
                        break;
                    case "7":
                        myArray.Add(PART_Top);
                        myArray.Add(PART_TopRight);
                        myArray.Add(PART_BottomRight);
                        break;
                    case "8":
                        myArray.Add(PART_Top);
                        myArray.Add(PART_TopRight);
                        myArray.Add(PART_TopLeft);
                        myArray.Add(PART_Middle);
                        myArray.Add(PART_BottomRight);
                        myArray.Add(PART_BottomLeft);
                        myArray.Add(PART_Bottom);
                        break;
                    case "9":
                        myArray.Add(PART_Top);
                        myArray.Add(PART_TopRight);
                        myArray.Add(PART_BottomRight);
                        myArray.Add(PART_TopLeft);
                        myArray.Add(PART_Middle);
                        myArray.Add(PART_Bottom);
                        break;
                    // The minus sign lights only the middle bar.
                    case "-":
                        myArray.Add(PART_Middle);
                        break;
                    // A lone period lights only the decimal point, with no digit.
                    case ".":
                        myArray.Add(PART_Decimal);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A null result means the segments could not be resolved; ChangeValue's loop then
                // throws into its own catch, while AnimateBrightness and StopAnimation skip their
                // work.
                myArray = null;
            }

            return myArray;
        }

        /// <summary>
        /// Clears all the active LED's to the off state.
        /// </summary>
        private void ClearLED()
        {
            // Has no catch of its own and needs all eight parts to be found; it is only called
            // from inside ChangeValue's try block.
            FrameworkElement PART_Top = this.Template.FindName("Top", this) as FrameworkElement;
            FrameworkElement PART_TopRight = this.Template.FindName("TopRight",
                this) as FrameworkElement;
            FrameworkElement PART_BottomRight = this.Template.FindName("BottomRight",
                this) as FrameworkElement;
            FrameworkElement PART_Bottom = this.Template.FindName("Bottom",
                this) as FrameworkElement;
            FrameworkElement PART_BottomLeft = this.Template.FindName("BottomLeft",
                this) as FrameworkElement;
            FrameworkElement PART_TopLeft = this.Template.FindName("TopLeft",
                this) as FrameworkElement;
            FrameworkElement PART_Middle = this.Template.FindName("Middle",
                this) as FrameworkElement;
            FrameworkElement PART_Decimal = this.Template.FindName("Decimal",
                this) as FrameworkElement;

            // Every segment, including the decimal point, drops to the off opacity so that only
            // segments of the new value end up lit.
            PART_Top.Opacity = LEDOffOpacity;
            PART_TopRight.Opacity = LEDOffOpacity;
            PART_BottomRight.Opacity = LEDOffOpacity;
            PART_Bottom.Opacity = LEDOffOpacity;
            PART_BottomLeft.Opacity = LEDOffOpacity;
            PART_TopLeft.Opacity = LEDOffOpacity;
            PART_Middle.Opacity = LEDOffOpacity;
            PART_Decimal.Opacity = LEDOffOpacity;
        }

        /// <summary>
        /// Turns on the LED display lights based upon the value passed to the function.
        /// </summary>
        /// <param name="newValue">The value of the LED display needed.</param>
        protected void ChangeValue(string newValue)
        {
            try
            {
                // Clearing first means segments from the previous value go dark before the new
                // ones are lit.
                ClearLED();

                //Change the active LEDs based upon the value passed in to the function.
                //Only change the LEDs which need to be on.
                ArrayList myArray = GetFrameworkCollection(newValue);
                foreach (FrameworkElement myElement in myArray)
                {
                    myElement.Opacity = this.LEDBrightness;
                }

                //If pulse is turned on animate the LEDs.
                if (LEDPulse)
                {
                    // Stopping all animations before starting new ones keeps segments of an
                    // earlier value from pulsing; the new animation then takes over from the
                    // brightness set just above.
                    StopAnimation();
                    AnimateBrightness(LEDPulse);
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion
    }
}
