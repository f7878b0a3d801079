/*
 * Drives a WPF control that shows one character by setting the opacity of named parts of its
 * control template to either an on level or an off level. GetFrameworkCollection is the shared
 * lookup: it maps a display string to the list of template elements to light, and ChangeValue,
 * AnimateBrightness and StopAnimation all act on the lists it returns. ChangeValue first dims
 * every part through ClearLED, then raises the chosen parts to LEDBrightness, and when pulsing is
 * on it strips running opacity animations before starting a new one on the chosen parts.
 * OnPropertyChanged and the Loaded handler re-run this whenever the value, brightness, off opacity
 * or pulse settings change. Exceptions raised while looking up or changing parts are caught and
 * dropped, so a failed update leaves the parts as far as it got.
 */
using System;
using System.Timers;
using ZalveFen.Common;
using ZalveFen.Common.BaseClasses;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Collections;
using System.Windows.Threading;

namespace ZalveFen.LEDDisplays
{
    /// <summary>
    /// Character display control: LEDDisplayValue holds the text to show, while the brightness, off
    /// opacity and pulse settings it reads are inherited properties.
    /// </summary>
    public class SixteenSegmentLEDDisplay : LEDDisplayBase
    {
        #region Dependency Properties

        /// <summary>
        /// Backing store for LEDDisplayValue; the empty default matches no character case in
        /// GetFrameworkCollection, so a new control shows every part at the off opacity.
        /// </summary>
        public static readonly DependencyProperty LEDDisplayValueProperty =
            DependencyProperty.Register("LEDDisplayValue", typeof(string), typeof(SixteenSegmentLEDDisplay)
                , new PropertyMetadata(""));

        #endregion

        #region Private Properties

        /// <summary>
        /// Sentinel for GetFrameworkCollection that returns all 17 named parts, Decimal included.
        /// The comparison is exact and case-sensitive, so "ALL" lights everything while "all" is
        /// trimmed to "a" and shows the pattern for "A".
        /// </summary>
        private const string _AllSegments = "ALL";

        #endregion

        #region Methods

        /// <summary>
        /// Passes a string naming this class to the base constructor and leaves the first paint to
        /// the Loaded event.
        /// </summary>
        public SixteenSegmentLEDDisplay(): base("ZalveFen.LEDDisplays.SixteenSegmentLEDDisplay")
        {
            this.Loaded += new RoutedEventHandler(SixteenSegmentLEDDisplay_Loaded);
        }

        /// <summary>
        /// Repaints the current value once the control has loaded; a value assigned before the
        /// template's named parts can be found makes ChangeValue fail inside its catch, so this
        /// gives that value a second chance to show.
        /// </summary>
        private void SixteenSegmentLEDDisplay_Loaded(object sender, RoutedEventArgs e)
        {
            ChangeValue(LEDDisplayValue);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Only the first character is shown, plus a decimal point when the second character is
        /// '.', so "7." lights the parts for 7 and Decimal, and "12" shows only "1".
        /// </summary>
        [Browsable(true), Description("Get or set the LED display level."), Category("Value")]
        public string LEDDisplayValue
        {
            // The 'as string' cast yields null for a null stored value, and GetFrameworkCollection
            // turns a null string into a null result.
            get { return GetValue(LEDDisplayValueProperty) as string; }
            // Bindings, styles and XAML set the dependency property through SetValue without this
            // accessor, so OnPropertyChanged is the repaint path they rely on.
            set { SetValue(LEDDisplayValueProperty, value); ChangeValue(value); }
        }

        #endregion

        /// <summary>
        /// Re-renders on each property that affects how parts look. A new value, brightness or off
        /// opacity repaints through ChangeValue, which also rebuilds the pulse when it is on. A
        /// change to pulse on/off or pulse delay rebuilds the animation on the lit parts of the
        /// current value; turning the pulse off removes the animation only from those parts.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Handle LED Display value change
            if (e.Property == LEDDisplayValueProperty)
                this.ChangeValue(this.LEDDisplayValue);
            else
                if ((e.Property == LEDBrightnessProperty) || (e.Property == LEDOffOpacityProperty))
                    this.ChangeValue(this.LEDDisplayValue);

            // Hand LED pulse and delay
            if ((e.Property == LEDPulseProperty) || (e.Property == LEDPulseDelayProperty))
                this.AnimateBrightness(this.LEDPulse);
        }





        /// <summary>
        /// Starts or removes a looping opacity animation on the parts lit by the current
        /// LEDDisplayValue. With blnOn true each part fades from LEDOffOpacity to LEDBrightness and
        /// back, forever; with blnOn false each of those parts has its opacity animation removed so
        /// its local opacity shows again. Any exception is dropped.
        /// </summary>
        private void AnimateBrightness(bool blnOn)
        {
            try
            {
                DoubleAnimation animation = new DoubleAnimation();
                // From and To are read once here, so a later brightness or off-opacity change
                // reaches the pulse only when the animation is rebuilt, as ChangeValue does while
                // pulsing.
                animation.From = this.LEDOffOpacity;
                animation.To = this.LEDBrightness;
                animation.RepeatBehavior = RepeatBehavior.Forever;
                // AutoReverse doubles each cycle: with LEDPulseDelay 500, a part brightens over
                // 500 ms and dims over the next 500 ms, so one full pulse takes 1000 ms.
                animation.AutoReverse = true;

                // A null list means the lookup threw, for example on a null value or a missing
                // template; then no part is touched.
                ArrayList ar = this.GetFrameworkCollection(this.LEDDisplayValue);
                if (ar != null)
                {
                    // This TimeSpan overload takes days, hours, minutes, seconds and milliseconds,
                    // so LEDPulseDelay is read as milliseconds.
                    animation.Duration = new Duration(new TimeSpan(0, 0, 0, 0, this.LEDPulseDelay));

                    // Every lit part is started here with the same animation settings at the same
                    // moment, so they pulse together.
                    foreach (FrameworkElement displayItem in ar)
                        if (blnOn)
                            displayItem.BeginAnimation(FrameworkElement.OpacityProperty, animation);
                        else
                            displayItem.BeginAnimation(FrameworkElement.OpacityProperty, null);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Removes opacity animations from every named part, not only the current character's, so
        /// parts lit by an earlier value stop pulsing and fall back to the opacity last set on them
        /// locally.
        /// </summary>
        private void StopAnimation()
        {
            try
            {
                // The sentinel returns all parts, which is what lets this reach parts the current
                // value does not light.
                ArrayList ar = this.GetFrameworkCollection(_AllSegments);
                if (ar != null)
                {
                    foreach (FrameworkElement displayItem in ar)
                        displayItem.BeginAnimation(FrameworkElement.OpacityProperty, null);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Maps a display string to the template elements to light. "ALL" returns all 17 parts;
        /// otherwise only the first character picks the pattern, with Decimal added first when the
        /// string is exactly two characters ending in '.'. An empty string or a character with no
        /// case returns an empty list, which leaves the display blank. Any exception, including one
        /// from a null string or a missing template, makes the result null, so callers must test
        /// for null as AnimateBrightness and StopAnimation do.
        /// </summary>
        protected ArrayList GetFrameworkCollection(string newValue)
        {
            ArrayList ar = new ArrayList();

            try
            {
                // Get LED display framework element collection
                FrameworkElement LT = base.Template.FindName("LT", this) as FrameworkElement;
                // Each part is looked up by name in this control's applied template; a name the
                // template lacks, or an element that isn't a FrameworkElement, leaves its variable
                // null, and that null is added to the list like any other part.
                FrameworkElement RT = base.Template.FindName("RT", this) as FrameworkElement;
                FrameworkElement RU = base.Template.FindName("RU", this) as FrameworkElement;
                FrameworkElement RL = base.Template.FindName("RL", this) as FrameworkElement;
                FrameworkElement LB = base.Template.FindName("LB", this) as FrameworkElement;
                FrameworkElement RB = base.Template.FindName("RB", this) as FrameworkElement;
                FrameworkElement LL = base.Template.FindName("LL", this) as FrameworkElement;
                FrameworkElement LU = base.Template.FindName("LU", this) as FrameworkElement;
                FrameworkElement X1 = base.Template.FindName("X1", this) as FrameworkElement;
                FrameworkElement X2 = base.Template.FindName("X2", this) as FrameworkElement;
                FrameworkElement Y1 = base.Template.FindName("Y1", this) as FrameworkElement;
                FrameworkElement Y2 = base.Template.FindName("Y2", this) as FrameworkElement;
                FrameworkElement LUD = base.Template.FindName("LUD", this) as FrameworkElement;
                FrameworkElement RUD = base.Template.FindName("RUD", this) as FrameworkElement;
                FrameworkElement RLD = base.Template.FindName("RLD", this) as FrameworkElement;
                FrameworkElement LLD = base.Template.FindName("LLD", this) as FrameworkElement;
                FrameworkElement Decimal = base.Template.FindName("Decimal", this) as FrameworkElement;

                // Checked before trimming, because "ALL" is longer than one character and would
                // otherwise be cut to "A".
                if (newValue == _AllSegments)
                {
                    ar.Add(LT);
                    ar.Add(RT);
                    ar.Add(RU);
                    ar.Add(RL);
                    ar.Add(LB);
                    ar.Add(RB);
                    ar.Add(LL);
                    ar.Add(LU);
                    ar.Add(X1);
                    ar.Add(X2);
                    ar.Add(Y1);
                    ar.Add(Y2);
                    ar.Add(LUD);
                    ar.Add(RUD);
                    ar.Add(RLD);
                    ar.Add(LLD);
                    ar.Add(Decimal);
                    // Returns at once so the single-character switch below never sees the
                    // sentinel.
                    return ar;
                }

                // Trims to one character: "5." adds Decimal and keeps "5"; "5x" keeps "5"; "5.."
                // keeps "5" with no decimal because its tail is "..", not ".".
                if (newValue.Length > 1)
                {
                    if (newValue.Substring(1) == ".")
                        ar.Add(Decimal);

                    newValue = newValue.Substring(0, 1);
                }

                // ToUpper lets lowercase letters share the uppercase patterns, so "b" lights the
                // same parts as "B". A case lists only the parts to turn on; every part not listed
                // stays at the off opacity ClearLED set.
                switch (newValue.ToUpper())
                {
                    // Zero adds LUD and RLD to the eight parts that "O" uses, which is what sets
                    // the two characters apart.
                    case "0":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(LB);
                        ar.Add(RB);
                        ar.Add(RL);
                        ar.Add(RU);
                        ar.Add(LUD);
                        ar.Add(RLD);
                        break;
                    case "1":
                        ar.Add(RU);
                        ar.Add(RL);
                        break;
                    case "2":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(RU);
                        ar.Add(X2);
                        ar.Add(X1);
                        ar.Add(LL);
                        ar.Add(RB);
                        ar.Add(LB);
                        break;
                    case "3":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(RU);
                        ar.Add(X2);
                        ar.Add(RL);
                        ar.Add(LB);
                        ar.Add(RB);
                        break;
                    case "4":
                        ar.Add(LU);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(RU);
                        ar.Add(RL);
                        break;
                    case "5":
                        ar.Add(LT);
                        ar.Add(RT);
                        ar.Add(LU);
                        ar.Add(X1);
                        ar.Add(RLD);
                        ar.Add(LB);
                        ar.Add(RB);
                        break;
                    case "6":
                        ar.Add(LT);
                        ar.Add(RT);
                        ar.Add(LU);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(LL);
                        ar.Add(LB);
                        ar.Add(RB);
                        ar.Add(RL);
                        break;
                    case "7":
                        ar.Add(LT);
                        ar.Add(RT);
                        ar.Add(RU);
                        ar.Add(RL);
                        break;
                    // Eight is the eight parts of "O" plus X1 and X2.
                    case "8":
                        ar.Add(LT);
                        ar.Add(RT);
                        ar.Add(RU);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(LL);
                        ar.Add(LB);
                        ar.Add(RB);
                        ar.Add(RL);
                        ar.Add(LU);
                        break;
                    case "9":
                        ar.Add(LT);
                        ar.Add(RT);
                        ar.Add(RU);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(RL);
                        ar.Add(LB);
                        ar.Add(RB);
                        ar.Add(LU);
                        break;
                    // A lone '.' lights only Decimal; ".." also reaches this case after the length
                    // check has added Decimal, so that part is listed twice and simply gets the
                    // same opacity twice.
                    case ".":
                        ar.Add(Decimal);
                        break;
                    case "A":
                        ar.Add(LT);
                        ar.Add(RT);
                        ar.Add(RU);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(LL);
                        ar.Add(RL);
                        ar.Add(LU);
                        break;
                    case "B":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(RU);
                        ar.Add(RL);
                        ar.Add(LB);
                        ar.Add(RB);
                        ar.Add(LB);
                        ar.Add(Y1);
                        ar.Add(Y2);
                        ar.Add(X2);
                        break;
                    case "C":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(RB);
                        ar.Add(LB);
                        break;
                    case "D":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(RU);
                        ar.Add(RL);
                        ar.Add(RB);
                        ar.Add(LB);
                        ar.Add(Y1);
                        ar.Add(Y2);
                        break;
                    case "E":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(RB);
                        ar.Add(LB);
                        ar.Add(X1);
                        break;
                    case "F":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(X1);
                        break;
                    case "G":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(RB);
                        ar.Add(LB);
                        ar.Add(RL);
                        ar.Add(X2);
                        break;
                    case "H":
                        ar.Add(RU);
                        ar.Add(RL);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(LU);
                        ar.Add(LL);
                        break;
                    case "I":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(Y1);
                        ar.Add(Y2);
                        ar.Add(RB);
                        ar.Add(LB);
                        break;
                    case "J":
                        ar.Add(RU);
                        ar.Add(RL);
                        ar.Add(LB);
                        ar.Add(RB);
                        ar.Add(LL);
                        break;
                    case "K":
                        ar.Add(LU);
                        ar.Add(X1);
                        ar.Add(LL);
                        ar.Add(RUD);
                        ar.Add(RLD);
                        break;
                    case "L":
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(RB);
                        ar.Add(LB);
                        break;
                    case "M":
                        ar.Add(RL);
                        ar.Add(RU);
                        ar.Add(RUD);
                        ar.Add(LUD);
                        ar.Add(LU);
                        ar.Add(LL);
                        break;
                    case "N":
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(LUD);
                        ar.Add(RLD);
                        ar.Add(RL);
                        ar.Add(RU);
                        break;
                    case "O":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(LB);
                        ar.Add(RB);
                        ar.Add(RL);
                        ar.Add(RU);
                        break;
                    case "P":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(LU);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(RU);
                        ar.Add(LL);
                        break;
                    case "Q":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(LB);
                        ar.Add(RB);
                        ar.Add(RL);
                        ar.Add(RU);
                        ar.Add(RLD);
                        break;
                    case "R":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(RU);
                        ar.Add(LL);
                        ar.Add(RLD);
                        ar.Add(LU);
                        break;
                    case "S":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(LU);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(RL);
                        ar.Add(LB);
                        ar.Add(RB);
                        break;
                    case "T":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(Y1);
                        ar.Add(Y2);
                        break;
                    case "U":
                        ar.Add(RU);
                        ar.Add(RL);
                        ar.Add(RB);
                        ar.Add(LB);
                        ar.Add(LL);
                        ar.Add(LU);
                        break;
                    case "V":
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(LLD);
                        ar.Add(RUD);
                        break;
                    case "W":
                        ar.Add(RU);
                        ar.Add(RL);
                        ar.Add(RLD);
                        ar.Add(LLD);
                        ar.Add(LL);
                        ar.Add(LU);
                        break;
                    case "X":
                        ar.Add(RUD);
                        ar.Add(LUD);
                        ar.Add(RLD);
                        ar.Add(LLD);
                        break;
                    case "Y":
                        ar.Add(RUD);
                        ar.Add(LUD);
                        ar.Add(Y2);
                        break;
                    case "Z":
                        ar.Add(LT);
                        ar.Add(RT);
                        ar.Add(RUD);
                        ar.Add(LLD);
                        ar.Add(RB);
                        ar.Add(LB);
                        break;
                    // '*' further down lights these four parts of '+' plus RUD, LUD, RLD and LLD.
                    case "+":
                        ar.Add(Y1);
                        ar.Add(Y2);
                        ar.Add(X1);
                        ar.Add(X2);
                        break;
                    case "-":
                        ar.Add(X1);
                        ar.Add(X2);
                        break;
                    case "*":
                        ar.Add(Y1);
                        ar.Add(Y2);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(RUD);
                        ar.Add(LUD);
                        ar.Add(RLD);
                        ar.Add(LLD);
                        break;
                    case "=":
                        ar.Add(RB);
                        ar.Add(LB);
                        ar.Add(X1);
                        ar.Add(X2);
                        break;
                    case "?":
                        ar.Add(RT);
                        ar.Add(LT);
                        ar.Add(RU);
                        ar.Add(X2);
                        ar.Add(Y2);
                        break;
                    case "/":
                        ar.Add(RUD);
                        ar.Add(LLD);
                        break;
                    case "\\":
                        ar.Add(LUD);
                        ar.Add(RLD);
                        break;
                    case "[":
                        ar.Add(LT);
                        ar.Add(LU);
                        ar.Add(LL);
                        ar.Add(LB);
                        break;
                    case "]":
                        ar.Add(RT);
                        ar.Add(RU);
                        ar.Add(RL);
                        ar.Add(RB);
                        break;
                    case "{":
                        ar.Add(RT);
                        ar.Add(Y1);
                        ar.Add(X1);
                        ar.Add(Y2);
                        ar.Add(RB);
                        break;
                    case "}":
                        ar.Add(LT);
                        ar.Add(Y1);
                        ar.Add(X2);
                        ar.Add(Y2);
                        ar.Add(LB);
                        break;
                    // '(' and '<' light the same two parts, as do ')' and '>', so each of these
                    // pairs looks identical.
                    case "(":
                        ar.Add(RUD);
                        ar.Add(RLD);
                        break;
                    case "<":
                        ar.Add(RUD);
                        ar.Add(RLD);
                        break;
                    case ")":
                        ar.Add(LUD);
                        ar.Add(LLD);
                        break;
                    case ">":
                        ar.Add(LUD);
                        ar.Add(LLD);
                        break;
                    case "_":
                        ar.Add(RB);
                        ar.Add(LB);
                        break;
                    case "$":
                        ar.Add(LT);
                        ar.Add(RT);
                        ar.Add(LU);
                        ar.Add(X1);
                        ar.Add(X2);
                        ar.Add(RL);
                        ar.Add(LB);
                        ar.Add(RB);
                        ar.Add(Y1);
                        ar.Add(Y2);
                        break;
                    // ':' lights the same Y1 and Y2 pair as '|', so the two display alike.
                    case ":":
                        ar.Add(Y1);
                        ar.Add(Y2);
                        break;
                    case "`":
                        ar.Add(RUD);
                        break;
                    case "&":
                        ar.Add(RT);
                        ar.Add(Y1);
                        ar.Add(Y2);
                        ar.Add(RUD);
                        ar.Add(LLD);
                        ar.Add(LB);
                        ar.Add(RB);
                        ar.Add(RL);
                        break;
                    case "%":
                        ar.Add(LT);
                        ar.Add(Y1);
                        ar.Add(X1);
                        ar.Add(LU);
                        ar.Add(LLD);
                        ar.Add(RUD);
                        ar.Add(Y2);
                        ar.Add(RB);
                        ar.Add(RL);
                        ar.Add(X2);
                        break;
                    case "|":
                        ar.Add(Y1);
                        ar.Add(Y2);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A null result, rather than the partly filled list, tells callers the lookup
                // failed.
                ar = null;
            }

            // A returned list may hold null entries for parts the template lacks; callers cast
            // each entry and use it, so such a null throws there and ends in their catch.
            return ar;
        }

        /// <summary>
        /// Sets each of the 17 named parts to LEDOffOpacity as a local value. There is no catch
        /// here: a missing template or part throws to the caller, which for ChangeValue means the
        /// rest of that update is skipped. While an opacity animation runs on a part, the animated
        /// value still wins over this local value.
        /// </summary>
        private void ClearLED()
        {
                // Get LED display framework element collection
                FrameworkElement LT = base.Template.FindName("LT", this) as FrameworkElement;
                FrameworkElement RT = base.Template.FindName("RT", this) as FrameworkElement;
                FrameworkElement RU = base.Template.FindName("RU", this) as FrameworkElement;
                FrameworkElement RL = base.Template.FindName("RL", this) as FrameworkElement;
                FrameworkElement LB = base.Template.FindName("LB", this) as FrameworkElement;
                FrameworkElement RB = base.Template.FindName("RB", this) as FrameworkElement;
                FrameworkElement LL = base.Template.FindName("LL", this) as FrameworkElement;
                FrameworkElement LU = base.Template.FindName("LU", this) as FrameworkElement;
                FrameworkElement X1 = base.Template.FindName("X1", this) as FrameworkElement;
                FrameworkElement X2 = base.Template.FindName("X2", this) as FrameworkElement;
                FrameworkElement Y1 = base.Template.FindName("Y1", this) as FrameworkElement;
                FrameworkElement Y2 = base.Template.FindName("Y2", this) as FrameworkElement;
                FrameworkElement LUD = base.Template.FindName("LUD", this) as FrameworkElement;
                FrameworkElement RUD = base.Template.FindName("RUD", this) as FrameworkElement;
                FrameworkElement RLD = base.Template.FindName("RLD", this) as FrameworkElement;
                FrameworkElement LLD = base.Template.FindName("LLD", this) as FrameworkElement;
                FrameworkElement Decimal = base.Template.FindName("Decimal", this) as FrameworkElement;

                // Clear LCD display
                LT.Opacity = LEDOffOpacity;
                RT.Opacity = LEDOffOpacity;
                RU.Opacity = LEDOffOpacity;
                RL.Opacity = LEDOffOpacity;
                LB.Opacity = LEDOffOpacity;
                RB.Opacity = LEDOffOpacity;
                LL.Opacity = LEDOffOpacity;
                LU.Opacity = LEDOffOpacity;
                X1.Opacity = LEDOffOpacity;
                X2.Opacity = LEDOffOpacity;
                Y1.Opacity = LEDOffOpacity;
                Y2.Opacity = LEDOffOpacity;
                LUD.Opacity = LEDOffOpacity;
                RUD.Opacity = LEDOffOpacity;
                RLD.Opacity = LEDOffOpacity;
                LLD.Opacity = LEDOffOpacity;
                Decimal.Opacity = LEDOffOpacity;
        }

        /// <summary>
        /// Repaints the display for newValue in steps whose order matters: dim all parts, raise the
        /// parts for newValue to LEDBrightness, then rebuild the pulse if LEDPulse is on. Dimming
        /// first is what turns off parts lit by the previous character, since
        /// GetFrameworkCollection returns only parts to switch on.
        /// </summary>
        protected void ChangeValue(string newValue)
        {
            // ClearLED runs inside this try, so its exceptions are dropped along with those of the
            // later steps.
            try
            {
                // Clear LED display
                ClearLED();

                    // Turn on LED based off character
                    ArrayList ar = this.GetFrameworkCollection(newValue);

                    // A null list from a failed lookup throws here and the catch below drops it,
                    // leaving all parts dimmed and the pulse not rebuilt.
                    foreach (FrameworkElement displayItem in ar)
                        displayItem.Opacity = this.LEDBrightness;

                    // Start pulse if in pulse mode
                    if (this.LEDPulse == true)
                    {
                        // Old animations would keep overriding the opacities just set, so they are
                        // removed from all parts first; going from "7" to "1" while pulsing, LT
                        // and RT lose their animation and show the off opacity from ClearLED, and
                        // then RU and RL get a fresh one.
                        this.StopAnimation();
                        // AnimateBrightness reads LEDDisplayValue, not newValue, so the pulse
                        // follows the stored property; every caller in this class passes the
                        // current value, so the two match.
                        this.AnimateBrightness(this.LEDPulse);
                    }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
