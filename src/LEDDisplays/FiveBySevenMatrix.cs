/*
 * Draws one character on a five-column by seven-row grid of template elements named Led00 through
 * Led46, where the first digit is the column and the second the row counted from the top (the T
 * and L patterns show this). Lit cells get the LEDBrightness opacity and all other cells get
 * LEDOffOpacity. A change to the value, brightness or off opacity, whether it comes through the
 * property setter, a binding or the Loaded event, ends in ChangeValue. ChangeValue dims all 35
 * cells in ClearLED, asks GetFrameworkCollection for the cells of the character and lights them.
 * When LEDPulse is set, ChangeValue then removes every running opacity animation and starts a new
 * one on the lit cells; pulse property changes go straight to AnimateBrightness. Every step looks
 * the cells up again by name in the applied template, so no element references are kept between
 * calls.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

#endregion

namespace ZalveFen.LEDDisplays
{
    /// <summary>
    /// Drawing works only through named parts of the applied template. The class holds no instance
    /// fields of its own, so every redraw depends on those 35 named parts being present at the
    /// moment it runs.
    /// </summary>
    public class FiveBySevenMatrix : Common.BaseClasses.LEDDisplayBase
    {
        #region Dependency Properties

        /// <summary>
        /// Holds the text to show and defaults to an empty string. The empty default matches no
        /// case in GetFrameworkCollection, so a control that was never given a value shows all 35
        /// cells at off opacity. Changes reach OnPropertyChanged whether they come from the setter,
        /// a binding or a style.
        /// </summary>
        public static readonly DependencyProperty LEDDisplayValueProperty = DependencyProperty.Register("LEDDisplayValue", typeof(string), typeof(FiveBySevenMatrix), new PropertyMetadata(""));

        #endregion

        #region Constants

        /// <summary>
        /// Sentinel that GetFrameworkCollection compares with ordinal equality before any
        /// upper-casing, so only the exact text ALL selects every cell. For example, all in
        /// lowercase becomes ALL in the switch, matches no case and draws a blank grid.
        /// StopAnimation uses the sentinel to reach the whole grid, and a displayed value of ALL
        /// lights every cell.
        /// </summary>
        private const string _AllSegments = "ALL";

        #endregion

        #region Constructors

        /// <summary>
        /// The string passed to the base constructor is this type's namespace-qualified name.
        /// </summary>
        public FiveBySevenMatrix()
            : base("ZalveFen.LEDDisplays.FiveBySevenMatrix")
        {
            // Added because a value is not set after the template is loaded.
            Loaded += new RoutedEventHandler(FiveBySevenMatrix_Loaded);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Added because a value is not set after the template is loaded.
        /// </summary>
        void FiveBySevenMatrix_Loaded(object sender, RoutedEventArgs e)
        {
            // Replays whatever value the property holds now, so the cells reflect it even if an
            // earlier ChangeValue ran before they could be found and ended in a logged exception.
            ChangeValue(LEDDisplayValue);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Category, Description and Browsable only shape how designer property grids list this
        /// property; they do not change runtime behaviour.
        /// </summary>
        [Category("Value")]
        [Description("Get or set the LED display value.")]
        [Browsable(true)]
        public string LEDDisplayValue
        {
            get
            {
                // The as cast yields null instead of throwing if the stored value is not a string.
                // The property is registered as string, so stored values are strings or null.
                return this.GetValue(LEDDisplayValueProperty) as string;
            }
            set
            {
                // SetValue raises OnPropertyChanged only when the value differs, and that handler
                // already calls ChangeValue. So a new value is drawn twice, while re-assigning the
                // same value is drawn only by the explicit call below.
                this.SetValue(LEDDisplayValueProperty, value);
                // The value has already been stored, so the LEDDisplayValue that AnimateBrightness
                // reads later matches the argument passed here.
                ChangeValue(value);
            }
        }

        /// <summary>
        /// Central redraw hook for dependency property changes. It is the only path that sees
        /// values set by bindings, styles or XAML, because those bypass the LEDDisplayValue CLR
        /// setter.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handling runs first so inherited property logic completes before the grid
            // is redrawn.
            base.OnPropertyChanged(e);

            // Value, brightness and off opacity all feed the opacities that ChangeValue writes, so
            // any of them triggers a full clear and relight. For example, raising LEDBrightness
            // from 0.8 to 1 re-lights the same cells at 1 and dims the rest to the current
            // LEDOffOpacity.
            if ((e.Property == LEDDisplayValueProperty) ||
                (e.Property == Common.BaseClasses.LEDDisplayBase.LEDBrightnessProperty) ||
                (e.Property == Common.BaseClasses.LEDDisplayBase.LEDOffOpacityProperty))
            {
                ChangeValue(LEDDisplayValue);
            }

            // Pulse and pulse delay only affect the animation, so they restart or remove it
            // without rewriting the base opacities. A changed delay takes effect because a fresh
            // animation replaces the running one on each lit cell.
            if ((e.Property == Common.BaseClasses.LEDDisplayBase.LEDPulseProperty) ||
                (e.Property == Common.BaseClasses.LEDDisplayBase.LEDPulseDelayProperty))
            {
                // When LEDPulse has just become false, this passes false, which removes animations
                // only from the cells of the current value.
                AnimateBrightness(LEDPulse);
            }
        }

        /// <summary>
        /// Starts or removes a looping opacity pulse on the cells of the current value. With blnOn
        /// true, each lit cell fades between LEDOffOpacity and LEDBrightness. With false, the
        /// animations are removed and each cell falls back to the opacity that ChangeValue last
        /// assigned.
        /// </summary>
        private void AnimateBrightness(bool blnOn)
        {
            try
            {

                // One animation object is handed to every lit cell in a single loop, so all of
                // them start their cycle together.
                DoubleAnimation animation = new DoubleAnimation();
                animation.From = LEDOffOpacity;
                animation.To = LEDBrightness;
                // Forever together with AutoReverse makes each cell run from off to bright and
                // back without end, until the animation is removed.
                animation.RepeatBehavior = RepeatBehavior.Forever;
                animation.AutoReverse = true;

                // The lookup uses the current property value, not an argument, so only the cells
                // now shown pulse. A null result means the lookup threw, and the loop is skipped.
                ArrayList colLEDs = GetFrameworkCollection(LEDDisplayValue);

                if (colLEDs != null)
                {
                    // TimeSpan(days, hours, minutes, seconds, milliseconds) makes LEDPulseDelay a
                    // count of milliseconds for one direction of the fade. With AutoReverse, a
                    // delay of 500 gives 500 ms rising and 500 ms falling, one full pulse per
                    // second.
                    animation.Duration = new Duration(new TimeSpan(0, 0, 0, 0, LEDPulseDelay));

                    foreach (FrameworkElement element in colLEDs)
                    {
                        if (blnOn)
                        {
                            // OpacityProperty here is the inherited UIElement property, so this
                            // animates each cell's own opacity. While the animation runs, its
                            // value overrides the locally set opacity.
                            element.BeginAnimation(FiveBySevenMatrix.OpacityProperty, animation);
                        }
                        else
                        {
                            // Passing null removes the opacity animation, so the local opacity set
                            // by ChangeValue shows again.
                            element.BeginAnimation(FiveBySevenMatrix.OpacityProperty, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null cell from the lookup, is only written to debug
                // output, and the cells after it in the loop are left as they were.
                System.Diagnostics.Debug.WriteLine("Exception in FiveBySevenMatrix.cs -> AnimateBrightness()");
            }
        }

        /// <summary>
        /// Removes opacity animations from all 35 cells through the ALL set, including cells that
        /// only the previous character lit. ChangeValue calls this before restarting the pulse on
        /// the new cells.
        /// </summary>
        private void StopAnimation()
        {
            try
            {
                ArrayList colLEDs = GetFrameworkCollection(_AllSegments);

                if (colLEDs != null)
                {
                    foreach (FrameworkElement element in colLEDs)
                    {
                        // Removing the animation reveals whatever local opacity ClearLED and
                        // ChangeValue have just set.
                        element.BeginAnimation(FiveBySevenMatrix.OpacityProperty, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only logged; cells before the failing one have already lost their animation and
                // the rest keep theirs.
                System.Diagnostics.Debug.WriteLine("Exception in FiveBySevenMatrix.cs -> StopAnimation()");
            }
        }

        /// <summary>
        /// Maps one display value to the template cells that must be lit and returns them in an
        /// ArrayList. ALL returns all 35 cells. Any other value is upper-cased and matched against
        /// single-character cases, so lowercase letters draw as capitals. Unmatched text, such as a
        /// space, an empty string or a two-character string, returns an empty list. A cell missing
        /// from the template is added as null. If anything throws, including ToUpper on a null
        /// value, the method returns null instead.
        /// </summary>
        protected ArrayList GetFrameworkCollection(string newValue)
        {
            // Created before the try so that an empty list, not null, comes back when no case
            // matches.
            ArrayList collection = new ArrayList();

            try
            {
                // All 35 cells are fetched on every call, even when only a few are used, so each
                // case can refer to them by local name. Template.FindName resolves names inside
                // this control's applied template, and the as cast gives null for a part that is
                // not a FrameworkElement.
                FrameworkElement led00 = Template.FindName("Led00", this) as FrameworkElement;
                FrameworkElement led10 = Template.FindName("Led10", this) as FrameworkElement;
                FrameworkElement led20 = Template.FindName("Led20", this) as FrameworkElement;
                FrameworkElement led30 = Template.FindName("Led30", this) as FrameworkElement;
                FrameworkElement led40 = Template.FindName("Led40", this) as FrameworkElement;
                FrameworkElement led01 = Template.FindName("Led01", this) as FrameworkElement;
                FrameworkElement led11 = Template.FindName("Led11", this) as FrameworkElement;
                FrameworkElement led21 = Template.FindName("Led21", this) as FrameworkElement;
                FrameworkElement led31 = Template.FindName("Led31", this) as FrameworkElement;
                FrameworkElement led41 = Template.FindName("Led41", this) as FrameworkElement;
                FrameworkElement led02 = Template.FindName("Led02", this) as FrameworkElement;
                FrameworkElement led12 = Template.FindName("Led12", this) as FrameworkElement;
                FrameworkElement led22 = Template.FindName("Led22", this) as FrameworkElement;
                FrameworkElement led32 = Template.FindName("Led32", this) as FrameworkElement;
                FrameworkElement led42 = Template.FindName("Led42", this) as FrameworkElement;
                FrameworkElement led03 = Template.FindName("Led03", this) as FrameworkElement;
                FrameworkElement led13 = Template.FindName("Led13", this) as FrameworkElement;
                FrameworkElement led23 = Template.FindName("Led23", this) as FrameworkElement;
                FrameworkElement led33 = Template.FindName("Led33", this) as FrameworkElement;
                FrameworkElement led43 = Template.FindName("Led43", this) as FrameworkElement;
                FrameworkElement led04 = Template.FindName("Led04", this) as FrameworkElement;
                FrameworkElement led14 = Template.FindName("Led14", this) as FrameworkElement;
                FrameworkElement led24 = Template.FindName("Led24", this) as FrameworkElement;
                FrameworkElement led34 = Template.FindName("Led34", this) as FrameworkElement;
                FrameworkElement led44 = Template.FindName("Led44", this) as FrameworkElement;
                FrameworkElement led05 = Template.FindName("Led05", this) as FrameworkElement;
                FrameworkElement led15 = Template.FindName("Led15", this) as FrameworkElement;
                FrameworkElement led25 = Template.FindName("Led25", this) as FrameworkElement;
                FrameworkElement led35 = Template.FindName("Led35", this) as FrameworkElement;
                FrameworkElement led45 = Template.FindName("Led45", this) as FrameworkElement;
                FrameworkElement led06 = Template.FindName("Led06", this) as FrameworkElement;
                FrameworkElement led16 = Template.FindName("Led16", this) as FrameworkElement;
                FrameworkElement led26 = Template.FindName("Led26", this) as FrameworkElement;
                FrameworkElement led36 = Template.FindName("Led36", this) as FrameworkElement;
                FrameworkElement led46 = Template.FindName("Led46", this) as FrameworkElement;

                // Checked with == before ToUpper runs, so it needs the exact upper-case text. ALL
                // is longer than one character and has no case in the switch, so this test is the
                // only way to get the full grid.
                if (newValue == _AllSegments)
                {
                    // Cells are added row by row from the top and left to right within each row.
                    // Callers only iterate over the list, so the order has no visual effect.
                    collection.Add(led00);
                    collection.Add(led10);
                    collection.Add(led20);
                    collection.Add(led30);
                    collection.Add(led40);
                    collection.Add(led01);
                    collection.Add(led11);
                    collection.Add(led21);
                    collection.Add(led31);
                    collection.Add(led41);
                    collection.Add(led02);
                    collection.Add(led12);
                    collection.Add(led22);
                    collection.Add(led32);
                    collection.Add(led42);
                    collection.Add(led03);
                    collection.Add(led13);
                    collection.Add(led23);
                    collection.Add(led33);
                    collection.Add(led43);
                    collection.Add(led04);
                    collection.Add(led14);
                    collection.Add(led24);
                    collection.Add(led34);
                    collection.Add(led44);
                    collection.Add(led05);
                    collection.Add(led15);
                    collection.Add(led25);
                    collection.Add(led35);
                    collection.Add(led45);
                    collection.Add(led06);
                    collection.Add(led16);
                    collection.Add(led26);
                    collection.Add(led36);
                    collection.Add(led46);
                    // Returns early so the switch below never sees the sentinel.
                    return collection;
                }

                // A null value throws here and is caught below, which turns the result into null.
                // Example: the input a becomes A and lights the A pattern; the input ab becomes
                // AB, matches nothing and leaves the list empty.
                switch (newValue.ToUpper())
                {
                    // Slashed zero: top row columns 1 to 3, left and right columns rows 1 to 5,
                    // bottom row columns 1 to 3, and a diagonal 32, 23, 14 running from upper
                    // right to lower left inside the oval, 19 cells in all.
                    case "0":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led45);
                        collection.Add(led44);
                        collection.Add(led43);
                        collection.Add(led42);
                        collection.Add(led41);
                        collection.Add(led32);
                        collection.Add(led23);
                        collection.Add(led14);
                        break;
                    // Column 2 is lit from row 0 to row 6, with a flag at 11 and a base formed by
                    // 16 and 36 on either side of the stem's foot, 10 cells.
                    case "1":
                        collection.Add(led11);
                        collection.Add(led20);
                        collection.Add(led21);
                        collection.Add(led22);
                        collection.Add(led23);
                        collection.Add(led24);
                        collection.Add(led25);
                        collection.Add(led26);
                        collection.Add(led16);
                        collection.Add(led36);
                        break;
                    // Hook 01, top 10 to 30, right side 41 and 42, then a diagonal 33, 24, 15 down
                    // to the full bottom row 06 to 46, 14 cells.
                    case "2":
                        collection.Add(led01);
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led41);
                        collection.Add(led42);
                        collection.Add(led33);
                        collection.Add(led24);
                        collection.Add(led15);
                        collection.Add(led06);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led46);
                        break;
                    // Full top row, a stroke 31 and 22 back toward the centre, then 33, 44, 45
                    // down the right side, bottom 36 to 16 and a tail at 05, 14 cells.
                    case "3":
                        collection.Add(led00);
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led40);
                        collection.Add(led31);
                        collection.Add(led22);
                        collection.Add(led33);
                        collection.Add(led44);
                        collection.Add(led45);
                        collection.Add(led36);
                        collection.Add(led26);
                        collection.Add(led16);
                        collection.Add(led05);
                        break;
                    // Column 3 is lit top to bottom. Row 4 crosses it through 04, 14, 24 and 44,
                    // and the diagonal 21, 12, 03 runs from the stem's top down to just above the
                    // bar's left end, 14 cells.
                    case "4":
                        collection.Add(led30);
                        collection.Add(led31);
                        collection.Add(led32);
                        collection.Add(led33);
                        collection.Add(led34);
                        collection.Add(led35);
                        collection.Add(led36);
                        collection.Add(led44);
                        collection.Add(led24);
                        collection.Add(led14);
                        collection.Add(led04);
                        collection.Add(led03);
                        collection.Add(led12);
                        collection.Add(led21);
                        break;
                    // Full top row, left side 01 and 02, a row 2 stroke 12 to 32, right side 43 to
                    // 45, bottom 36 to 16 and a tail at 05, 17 cells.
                    case "5":
                        collection.Add(led00);
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led40);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led12);
                        collection.Add(led22);
                        collection.Add(led32);
                        collection.Add(led43);
                        collection.Add(led44);
                        collection.Add(led45);
                        collection.Add(led36);
                        collection.Add(led26);
                        collection.Add(led16);
                        collection.Add(led05);
                        break;
                    // Curve from 30 through 20, 11 and 02, left column rows 3 to 5, bottom 16 to
                    // 36, 45 and 44 up the right, closed by the row 3 bar 33, 23, 13, 15 cells.
                    case "6":
                        collection.Add(led30);
                        collection.Add(led20);
                        collection.Add(led11);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led45);
                        collection.Add(led44);
                        collection.Add(led33);
                        collection.Add(led23);
                        collection.Add(led13);
                        break;
                    // Full top row, then the diagonal 41, 32, 23, 14 and column 1 straight down
                    // through 15 and 16, 11 cells.
                    case "7":
                        collection.Add(led00);
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led40);
                        collection.Add(led41);
                        collection.Add(led32);
                        collection.Add(led23);
                        collection.Add(led14);
                        collection.Add(led15);
                        collection.Add(led16);
                        break;
                    // Two stacked loops share the row 3 bar 13, 23, 33. The outer columns are lit
                    // in rows 1–2 and 4–5 but not in row 3, which pinches the waist, 17 cells.
                    case "8":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led45);
                        collection.Add(led44);
                        collection.Add(led42);
                        collection.Add(led41);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led33);
                        break;
                    // Upper loop from top row 10 to 30, left side 01 and 02, right column rows 1
                    // to 4 and the bar 13 to 33. The lower part runs through 35, 26 and 16, 15
                    // cells.
                    case "9":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led35);
                        collection.Add(led42);
                        collection.Add(led43);
                        collection.Add(led44);
                        collection.Add(led41);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led33);
                        break;
                    // A 2 by 2 block in columns 1 and 2, rows 5 and 6.
                    case ".":
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led15);
                        collection.Add(led25);
                        break;
                    // Arch: top row columns 1 to 3 and both outer columns rows 1 to 6, with the
                    // crossbar 14, 24, 34 on row 4, one row lower than the bar used by H.
                    case "A":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led41);
                        collection.Add(led42);
                        collection.Add(led43);
                        collection.Add(led44);
                        collection.Add(led45);
                        collection.Add(led46);
                        collection.Add(led20);
                        collection.Add(led14);
                        collection.Add(led24);
                        collection.Add(led34);
                        break;
                    // Full left column, top 10 to 30, right side 41, 42 and 44, 45, bottom 36 to
                    // 16, and the middle bar 13 to 33. The corners 40, 43 and 46 stay dark, which
                    // rounds both bowls, 20 cells.
                    case "B":
                        collection.Add(led00);
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led41);
                        collection.Add(led42);
                        collection.Add(led44);
                        collection.Add(led45);
                        collection.Add(led36);
                        collection.Add(led26);
                        collection.Add(led16);
                        collection.Add(led06);
                        collection.Add(led05);
                        collection.Add(led04);
                        collection.Add(led03);
                        collection.Add(led02);
                        collection.Add(led01);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led33);
                        break;
                    // Open on the right: 41 and 45 are the only right-column cells, with top row
                    // columns 1 to 3, left column rows 1 to 5 and bottom row columns 1 to 3, 13
                    // cells.
                    case "C":
                        collection.Add(led41);
                        collection.Add(led30);
                        collection.Add(led20);
                        collection.Add(led10);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led45);
                        break;
                    // Full left column, top 10 and 20, then 31 stepping in to right column rows 2
                    // to 4 and 35 back out to the bottom 26 and 16, 16 cells.
                    case "D":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led35);
                        collection.Add(led44);
                        collection.Add(led43);
                        collection.Add(led42);
                        collection.Add(led31);
                        collection.Add(led20);
                        collection.Add(led10);
                        break;
                    // Full top, left and bottom edges plus the middle bar 13, 23, 33, which stops
                    // short of the right column, 18 cells.
                    case "E":
                        collection.Add(led40);
                        collection.Add(led30);
                        collection.Add(led20);
                        collection.Add(led10);
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led46);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led33);
                        break;
                    // Same as E without the bottom row beyond 06, 14 cells.
                    case "F":
                        collection.Add(led40);
                        collection.Add(led30);
                        collection.Add(led20);
                        collection.Add(led10);
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led33);
                        break;
                    // C shape with the bottom carried on to 46, right column lit on rows 1 and 3
                    // to 6, and an inward bar 33 and 23 on row 3, 18 cells.
                    case "G":
                        collection.Add(led41);
                        collection.Add(led30);
                        collection.Add(led20);
                        collection.Add(led10);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led46);
                        collection.Add(led45);
                        collection.Add(led44);
                        collection.Add(led43);
                        collection.Add(led33);
                        collection.Add(led23);
                        break;
                    // Both outer columns in full, joined by the row 3 bar 13, 23, 33, 17 cells.
                    case "H":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led33);
                        collection.Add(led40);
                        collection.Add(led41);
                        collection.Add(led42);
                        collection.Add(led43);
                        collection.Add(led44);
                        collection.Add(led45);
                        collection.Add(led46);
                        break;
                    // Top 10 to 30, column 2 rows 1 to 6, and the foot 16 and 36, 11 cells.
                    case "I":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led21);
                        collection.Add(led22);
                        collection.Add(led23);
                        collection.Add(led24);
                        collection.Add(led25);
                        collection.Add(led26);
                        collection.Add(led16);
                        collection.Add(led36);
                        break;
                    // Top 20 to 40, column 3 rows 1 to 5, and the hook 26, 16, 05, 11 cells.
                    case "J":
                        collection.Add(led40);
                        collection.Add(led30);
                        collection.Add(led20);
                        collection.Add(led31);
                        collection.Add(led32);
                        collection.Add(led33);
                        collection.Add(led34);
                        collection.Add(led35);
                        collection.Add(led26);
                        collection.Add(led16);
                        collection.Add(led05);
                        break;
                    // Full left column, upper arm 40, 31, 22 meeting 13 beside the column on row
                    // 3, and lower arm 24, 35, 46, 14 cells.
                    case "K":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led40);
                        collection.Add(led31);
                        collection.Add(led22);
                        collection.Add(led13);
                        collection.Add(led24);
                        collection.Add(led35);
                        collection.Add(led46);
                        break;
                    // Full left column plus the bottom row, 11 cells.
                    case "L":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led46);
                        break;
                    // Both outer columns in full with an inner V of 11, 22, 31 and 23 below the
                    // centre, 18 cells.
                    case "M":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led11);
                        collection.Add(led22);
                        collection.Add(led23);
                        collection.Add(led31);
                        collection.Add(led40);
                        collection.Add(led41);
                        collection.Add(led42);
                        collection.Add(led43);
                        collection.Add(led44);
                        collection.Add(led45);
                        collection.Add(led46);
                        break;
                    // Both outer columns in full, joined by the diagonal 12, 23, 34, 17 cells.
                    case "N":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led12);
                        collection.Add(led23);
                        collection.Add(led34);
                        collection.Add(led40);
                        collection.Add(led41);
                        collection.Add(led42);
                        collection.Add(led43);
                        collection.Add(led44);
                        collection.Add(led45);
                        collection.Add(led46);
                        break;
                    // The same oval as the zero pattern without its diagonal, 16 cells.
                    case "O":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led45);
                        collection.Add(led44);
                        collection.Add(led43);
                        collection.Add(led42);
                        collection.Add(led41);
                        break;
                    // Top row 00 to 30, full left column, right side 41 and 42, and the bowl
                    // closed by the row 3 bar 13 to 33, 15 cells.
                    case "P":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led00);
                        collection.Add(led41);
                        collection.Add(led42);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led33);
                        break;
                    // Oval like O but with the bottom-right corner cut by 35, plus 24 inside and a
                    // tail at 46, 17 cells.
                    case "Q":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led35);
                        collection.Add(led44);
                        collection.Add(led43);
                        collection.Add(led42);
                        collection.Add(led41);
                        collection.Add(led24);
                        collection.Add(led46);
                        break;
                    // The P cells plus the leg 24, 35, 46, 18 cells.
                    case "R":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led00);
                        collection.Add(led41);
                        collection.Add(led42);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led33);
                        collection.Add(led24);
                        collection.Add(led35);
                        collection.Add(led46);
                        break;
                    // Top 40 to 10, left side 01 and 02, middle bar 13 to 33, right side 44 and
                    // 45, and bottom 36 to 06. The corners 00 and 46 stay dark, 15 cells.
                    case "S":
                        collection.Add(led40);
                        collection.Add(led30);
                        collection.Add(led20);
                        collection.Add(led10);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led33);
                        collection.Add(led44);
                        collection.Add(led45);
                        collection.Add(led36);
                        collection.Add(led26);
                        collection.Add(led16);
                        collection.Add(led06);
                        break;
                    // Full top row plus column 2 rows 1 to 6, 11 cells.
                    case "T":
                        collection.Add(led00);
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led40);
                        collection.Add(led21);
                        collection.Add(led22);
                        collection.Add(led23);
                        collection.Add(led24);
                        collection.Add(led25);
                        collection.Add(led26);
                        break;
                    // Outer columns rows 0 to 5 with the bottom 16 to 36, 15 cells.
                    case "U":
                        collection.Add(led00);
                        collection.Add(led40);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led45);
                        collection.Add(led44);
                        collection.Add(led43);
                        collection.Add(led42);
                        collection.Add(led41);
                        break;
                    // Outer columns rows 0 to 4 converging through 15, 26 and 35 to a point at the
                    // bottom centre, 13 cells.
                    case "V":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led15);
                        collection.Add(led26);
                        collection.Add(led35);
                        collection.Add(led44);
                        collection.Add(led43);
                        collection.Add(led42);
                        collection.Add(led41);
                        collection.Add(led40);
                        break;
                    // Outer columns rows 0 to 5, bottom cells 16 and 36, and a centre stroke 23 to
                    // 25 rising from the bottom, 17 cells.
                    case "W":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led02);
                        collection.Add(led03);
                        collection.Add(led04);
                        collection.Add(led05);
                        collection.Add(led16);
                        collection.Add(led25);
                        collection.Add(led24);
                        collection.Add(led23);
                        collection.Add(led36);
                        collection.Add(led45);
                        collection.Add(led44);
                        collection.Add(led43);
                        collection.Add(led42);
                        collection.Add(led41);
                        collection.Add(led40);
                        break;
                    // Two diagonals cross at 23: 00, 01, 12, 23, 34, 45, 46 and 40, 41, 32, 23,
                    // 14, 05, 06. The shared cell is listed once, so 13 cells.
                    case "X":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led12);
                        collection.Add(led23);
                        collection.Add(led34);
                        collection.Add(led14);
                        collection.Add(led32);
                        collection.Add(led46);
                        collection.Add(led45);
                        collection.Add(led41);
                        collection.Add(led40);
                        collection.Add(led05);
                        collection.Add(led06);
                        break;
                    // Arms 00, 01, 12 and 40, 41, 32 meet at 23 above the stem 24 to 26, 10 cells.
                    case "Y":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led12);
                        collection.Add(led23);
                        collection.Add(led32);
                        collection.Add(led24);
                        collection.Add(led25);
                        collection.Add(led26);
                        collection.Add(led41);
                        collection.Add(led40);
                        break;
                    // Full top and bottom rows joined by the diagonal 41, 32, 23, 14, 05, 15
                    // cells.
                    case "Z":
                        collection.Add(led00);
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led40);
                        collection.Add(led41);
                        collection.Add(led32);
                        collection.Add(led23);
                        collection.Add(led14);
                        collection.Add(led05);
                        collection.Add(led06);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led46);
                        break;
                    // Wave on rows 2 and 3: 03, 33 and 43 sit on row 3 while 12 and 22 are raised
                    // to row 2.
                    case "~":
                        collection.Add(led03);
                        collection.Add(led12);
                        collection.Add(led22);
                        collection.Add(led33);
                        collection.Add(led43);
                        break;
                    // Columns 1 and 3 in full, crossed by full-width bars on rows 2 and 4, 20
                    // cells.
                    case "#":
                        collection.Add(led10);
                        collection.Add(led30);
                        collection.Add(led11);
                        collection.Add(led31);
                        collection.Add(led12);
                        collection.Add(led32);
                        collection.Add(led13);
                        collection.Add(led33);
                        collection.Add(led14);
                        collection.Add(led34);
                        collection.Add(led15);
                        collection.Add(led35);
                        collection.Add(led16);
                        collection.Add(led36);
                        collection.Add(led02);
                        collection.Add(led22);
                        collection.Add(led42);
                        collection.Add(led04);
                        collection.Add(led24);
                        collection.Add(led44);
                        break;
                    // Chevron with its apex at 20: 02 and 11 rising on the left, 31 and 42 falling
                    // on the right.
                    case "^":
                        collection.Add(led02);
                        collection.Add(led11);
                        collection.Add(led20);
                        collection.Add(led31);
                        collection.Add(led42);
                        break;
                    // Column 2 rows 1 to 5 crossed by row 3 from 03 to 43, 9 cells.
                    case "+":
                        collection.Add(led21);
                        collection.Add(led22);
                        collection.Add(led23);
                        collection.Add(led24);
                        collection.Add(led25);
                        collection.Add(led03);
                        collection.Add(led13);
                        collection.Add(led33);
                        collection.Add(led43);
                        break;
                    // Row 3 across all five columns.
                    case "-":
                        collection.Add(led03);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led33);
                        collection.Add(led43);
                        break;
                    // Vertical stroke in column 2 rows 1 to 5, 13 and 33 beside its centre, and
                    // the corners 02, 04, 42, 44 for the diagonals, 11 cells.
                    case "*":
                        collection.Add(led21);
                        collection.Add(led22);
                        collection.Add(led23);
                        collection.Add(led24);
                        collection.Add(led25);
                        collection.Add(led13);
                        collection.Add(led33);
                        collection.Add(led02);
                        collection.Add(led04);
                        collection.Add(led42);
                        collection.Add(led44);
                        break;
                    // Full-width bars on rows 2 and 4, 10 cells.
                    case "=":
                        collection.Add(led02);
                        collection.Add(led12);
                        collection.Add(led22);
                        collection.Add(led32);
                        collection.Add(led42);
                        collection.Add(led04);
                        collection.Add(led14);
                        collection.Add(led24);
                        collection.Add(led34);
                        collection.Add(led44);
                        break;
                    // Same opening strokes as the digit 2 down to 24, then row 5 left dark and 26
                    // lit as the dot, 9 cells.
                    case "?":
                        collection.Add(led01);
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led41);
                        collection.Add(led42);
                        collection.Add(led33);
                        collection.Add(led24);
                        collection.Add(led26);
                        break;
                    // Diagonal from 41 at upper right down to 05 at lower left.
                    case "/":
                        collection.Add(led41);
                        collection.Add(led32);
                        collection.Add(led23);
                        collection.Add(led14);
                        collection.Add(led05);
                        break;
                    // The C# literal is a single backslash: a diagonal from 01 at upper left down
                    // to 45 at lower right.
                    case "\\":
                        collection.Add(led01);
                        collection.Add(led12);
                        collection.Add(led23);
                        collection.Add(led34);
                        collection.Add(led45);
                        break;
                    // Column 1 in full, with the top and bottom extended right to column 3.
                    case "[":
                        collection.Add(led30);
                        collection.Add(led20);
                        collection.Add(led10);
                        collection.Add(led11);
                        collection.Add(led12);
                        collection.Add(led13);
                        collection.Add(led14);
                        collection.Add(led15);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        break;
                    // Mirror of the opening bracket: column 3 in full, with the top and bottom
                    // extended left to column 1.
                    case "]":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led31);
                        collection.Add(led32);
                        collection.Add(led33);
                        collection.Add(led34);
                        collection.Add(led35);
                        collection.Add(led36);
                        collection.Add(led26);
                        collection.Add(led16);
                        break;
                    // Top 30 and 20, down through 11 and 12 to a point at 03 on the left edge,
                    // then back through 14, 15 to the bottom 26 and 36.
                    case "{":
                        collection.Add(led30);
                        collection.Add(led20);
                        collection.Add(led11);
                        collection.Add(led12);
                        collection.Add(led03);
                        collection.Add(led14);
                        collection.Add(led15);
                        collection.Add(led26);
                        collection.Add(led36);
                        break;
                    // Mirror of the opening brace, with its point at 43 on the right edge.
                    case "}":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led31);
                        collection.Add(led32);
                        collection.Add(led43);
                        collection.Add(led34);
                        collection.Add(led35);
                        collection.Add(led26);
                        collection.Add(led16);
                        break;
                    // Curve from 30 through 21, the flat side 12 to 14 in column 1, and back
                    // through 25 to 36.
                    case "(":
                        collection.Add(led30);
                        collection.Add(led21);
                        collection.Add(led12);
                        collection.Add(led13);
                        collection.Add(led14);
                        collection.Add(led25);
                        collection.Add(led36);
                        break;
                    // Same end cells as the opening parenthesis, but the row 3 cell is 03, which
                    // turns the curve into a sharp point.
                    case "<":
                        collection.Add(led30);
                        collection.Add(led21);
                        collection.Add(led12);
                        collection.Add(led03);
                        collection.Add(led14);
                        collection.Add(led25);
                        collection.Add(led36);
                        break;
                    // Mirror of the opening parenthesis, with the flat side 32 to 34 in column 3.
                    case ")":
                        collection.Add(led10);
                        collection.Add(led21);
                        collection.Add(led32);
                        collection.Add(led33);
                        collection.Add(led34);
                        collection.Add(led25);
                        collection.Add(led16);
                        break;
                    // Same end cells as the closing parenthesis, but with the point at 43 on row
                    // 3.
                    case ">":
                        collection.Add(led10);
                        collection.Add(led21);
                        collection.Add(led32);
                        collection.Add(led43);
                        collection.Add(led34);
                        collection.Add(led25);
                        collection.Add(led16);
                        break;
                    // The full bottom row.
                    case "_":
                        collection.Add(led06);
                        collection.Add(led16);
                        collection.Add(led26);
                        collection.Add(led36);
                        collection.Add(led46);
                        break;
                    // Column 2 in full, with an S traced around it through 41, 31, 11, 02, 13, 33,
                    // 44, 35, 15 and 05, 17 cells.
                    case "$":
                        collection.Add(led20);
                        collection.Add(led21);
                        collection.Add(led22);
                        collection.Add(led23);
                        collection.Add(led24);
                        collection.Add(led25);
                        collection.Add(led26);
                        collection.Add(led41);
                        collection.Add(led31);
                        collection.Add(led11);
                        collection.Add(led02);
                        collection.Add(led13);
                        collection.Add(led33);
                        collection.Add(led44);
                        collection.Add(led35);
                        collection.Add(led15);
                        collection.Add(led05);
                        break;
                    // Two 2 by 2 blocks in columns 1 and 2, one on rows 1–2 and one on rows 4–5.
                    case ":":
                        collection.Add(led11);
                        collection.Add(led21);
                        collection.Add(led12);
                        collection.Add(led22);
                        collection.Add(led14);
                        collection.Add(led24);
                        collection.Add(led15);
                        collection.Add(led25);
                        break;
                    // Short diagonal 10, 21, 32 starting at the top row.
                    case "`":
                        collection.Add(led10);
                        collection.Add(led21);
                        collection.Add(led32);
                        break;
                    // Column 2 rows 0 to 2.
                    case "'":
                        collection.Add(led20);
                        collection.Add(led21);
                        collection.Add(led22);
                        break;
                    // Upper loop 01, 02, 10, 20, 31, 22 closing at 13, a lower-left curve 04, 05,
                    // 16, 26, and a diagonal 13, 24, 35, 46 with 44 as the right arm, 15 cells.
                    case "&":
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led31);
                        collection.Add(led22);
                        collection.Add(led13);
                        collection.Add(led24);
                        collection.Add(led35);
                        collection.Add(led46);
                        collection.Add(led44);
                        collection.Add(led26);
                        collection.Add(led16);
                        collection.Add(led05);
                        collection.Add(led04);
                        collection.Add(led01);
                        collection.Add(led02);
                        break;
                    // Outer ring 01, 10 to 30, right column rows 1 to 5, bottom 36 to 16, and 05,
                    // 04, left open on rows 2 and 3, plus the inner cells 13, 23, 24, 25, 18
                    // cells.
                    case "@":
                        collection.Add(led01);
                        collection.Add(led10);
                        collection.Add(led20);
                        collection.Add(led30);
                        collection.Add(led41);
                        collection.Add(led42);
                        collection.Add(led43);
                        collection.Add(led44);
                        collection.Add(led45);
                        collection.Add(led36);
                        collection.Add(led26);
                        collection.Add(led16);
                        collection.Add(led05);
                        collection.Add(led04);
                        collection.Add(led13);
                        collection.Add(led23);
                        collection.Add(led24);
                        collection.Add(led25);
                        break;
                    // The upper block of the colon, with the lower block reshaped into the comma
                    // pattern 14, 24, 25, 16.
                    case ";":
                        collection.Add(led11);
                        collection.Add(led21);
                        collection.Add(led12);
                        collection.Add(led22);
                        collection.Add(led14);
                        collection.Add(led24);
                        collection.Add(led16);
                        collection.Add(led25);
                        break;
                    // Column 2 rows 0 to 2 and rows 4 to 6, with a gap at row 3.
                    case "|":
                        collection.Add(led20);
                        collection.Add(led21);
                        collection.Add(led22);
                        collection.Add(led24);
                        collection.Add(led25);
                        collection.Add(led26);
                        break;
                    // Column 2 rows 0 to 3, a gap on rows 4 and 5, and 26 as the dot.
                    case "!":
                        collection.Add(led20);
                        collection.Add(led21);
                        collection.Add(led22);
                        collection.Add(led23);
                        collection.Add(led26);
                        break;
                    // Block 14 and 24 with 25 below, and a tail at 16.
                    case ",":
                        collection.Add(led14);
                        collection.Add(led24);
                        collection.Add(led25);
                        collection.Add(led16);
                        break;
                    // A 2 by 2 block at the top left, another at the bottom right (35, 45, 36,
                    // 46), and the diagonal 41, 32, 23, 14, 05 between them.
                    case "%":
                        collection.Add(led00);
                        collection.Add(led01);
                        collection.Add(led10);
                        collection.Add(led11);
                        collection.Add(led35);
                        collection.Add(led45);
                        collection.Add(led36);
                        collection.Add(led46);
                        collection.Add(led41);
                        collection.Add(led32);
                        collection.Add(led23);
                        collection.Add(led14);
                        collection.Add(led05);
                        break;
                    // The C# literal is a single double quote: columns 1 and 3, rows 0 to 2.
                    case "\"":
                        collection.Add(led10);
                        collection.Add(led11);
                        collection.Add(led12);
                        collection.Add(led30);
                        collection.Add(led31);
                        collection.Add(led32);
                        break;

                }
            }
            catch (Exception ex)
            {
                // Only the method name is logged, not the exception details.
                System.Diagnostics.Debug.WriteLine("Exception in FiveBySevenMatrix.cs -> GetFrameworkCollection()");
                // Null tells callers the lookup failed, unlike an empty list, which means a blank
                // display. AnimateBrightness and StopAnimation test for it; in ChangeValue the
                // foreach over null throws into that method's own catch.
                collection = null;
            }

            return collection;
        }

        /// <summary>
        /// Sets the local opacity of all 35 cells to LEDOffOpacity, giving ChangeValue a blank grid
        /// to light. A cell under a running animation keeps showing the animated value until the
        /// animation is removed.
        /// </summary>
        private void ClearLED()
        {
            try
            {
                // Looked up again rather than taken from GetFrameworkCollection, so this method
                // stands on its own; the template must contain the same 35 names.
                FrameworkElement led00 = Template.FindName("Led00", this) as FrameworkElement;
                FrameworkElement led10 = Template.FindName("Led10", this) as FrameworkElement;
                FrameworkElement led20 = Template.FindName("Led20", this) as FrameworkElement;
                FrameworkElement led30 = Template.FindName("Led30", this) as FrameworkElement;
                FrameworkElement led40 = Template.FindName("Led40", this) as FrameworkElement;
                FrameworkElement led01 = Template.FindName("Led01", this) as FrameworkElement;
                FrameworkElement led11 = Template.FindName("Led11", this) as FrameworkElement;
                FrameworkElement led21 = Template.FindName("Led21", this) as FrameworkElement;
                FrameworkElement led31 = Template.FindName("Led31", this) as FrameworkElement;
                FrameworkElement led41 = Template.FindName("Led41", this) as FrameworkElement;
                FrameworkElement led02 = Template.FindName("Led02", this) as FrameworkElement;
                FrameworkElement led12 = Template.FindName("Led12", this) as FrameworkElement;
                FrameworkElement led22 = Template.FindName("Led22", this) as FrameworkElement;
                FrameworkElement led32 = Template.FindName("Led32", this) as FrameworkElement;
                FrameworkElement led42 = Template.FindName("Led42", this) as FrameworkElement;
                FrameworkElement led03 = Template.FindName("Led03", this) as FrameworkElement;
                FrameworkElement led13 = Template.FindName("Led13", this) as FrameworkElement;
                FrameworkElement led23 = Template.FindName("Led23", this) as FrameworkElement;
                FrameworkElement led33 = Template.FindName("Led33", this) as FrameworkElement;
                FrameworkElement led43 = Template.FindName("Led43", this) as FrameworkElement;
                FrameworkElement led04 = Template.FindName("Led04", this) as FrameworkElement;
                FrameworkElement led14 = Template.FindName("Led14", this) as FrameworkElement;
                FrameworkElement led24 = Template.FindName("Led24", this) as FrameworkElement;
                FrameworkElement led34 = Template.FindName("Led34", this) as FrameworkElement;
                FrameworkElement led44 = Template.FindName("Led44", this) as FrameworkElement;
                FrameworkElement led05 = Template.FindName("Led05", this) as FrameworkElement;
                FrameworkElement led15 = Template.FindName("Led15", this) as FrameworkElement;
                FrameworkElement led25 = Template.FindName("Led25", this) as FrameworkElement;
                FrameworkElement led35 = Template.FindName("Led35", this) as FrameworkElement;
                FrameworkElement led45 = Template.FindName("Led45", this) as FrameworkElement;
                FrameworkElement led06 = Template.FindName("Led06", this) as FrameworkElement;
                FrameworkElement led16 = Template.FindName("Led16", this) as FrameworkElement;
                FrameworkElement led26 = Template.FindName("Led26", this) as FrameworkElement;
                FrameworkElement led36 = Template.FindName("Led36", this) as FrameworkElement;
                FrameworkElement led46 = Template.FindName("Led46", this) as FrameworkElement;

                // A null lookup throws at its own assignment, which stops the remaining
                // assignments and leaves those cells at their previous opacity.
                led00.Opacity = LEDOffOpacity;
                led10.Opacity = LEDOffOpacity;
                led20.Opacity = LEDOffOpacity;
                led30.Opacity = LEDOffOpacity;
                led40.Opacity = LEDOffOpacity;
                led01.Opacity = LEDOffOpacity;
                led11.Opacity = LEDOffOpacity;
                led21.Opacity = LEDOffOpacity;
                led31.Opacity = LEDOffOpacity;
                led41.Opacity = LEDOffOpacity;
                led02.Opacity = LEDOffOpacity;
                led12.Opacity = LEDOffOpacity;
                led22.Opacity = LEDOffOpacity;
                led32.Opacity = LEDOffOpacity;
                led42.Opacity = LEDOffOpacity;
                led03.Opacity = LEDOffOpacity;
                led13.Opacity = LEDOffOpacity;
                led23.Opacity = LEDOffOpacity;
                led33.Opacity = LEDOffOpacity;
                led43.Opacity = LEDOffOpacity;
                led04.Opacity = LEDOffOpacity;
                led14.Opacity = LEDOffOpacity;
                led24.Opacity = LEDOffOpacity;
                led34.Opacity = LEDOffOpacity;
                led44.Opacity = LEDOffOpacity;
                led05.Opacity = LEDOffOpacity;
                led15.Opacity = LEDOffOpacity;
                led25.Opacity = LEDOffOpacity;
                led35.Opacity = LEDOffOpacity;
                led45.Opacity = LEDOffOpacity;
                led06.Opacity = LEDOffOpacity;
                led16.Opacity = LEDOffOpacity;
                led26.Opacity = LEDOffOpacity;
                led36.Opacity = LEDOffOpacity;
                led46.Opacity = LEDOffOpacity;
            }
            catch (Exception ex)
            {
                // Only logged, so a partly cleared grid can remain.
                System.Diagnostics.Debug.WriteLine("Exception in FiveBySevenMatrix.cs -> ClearLED()");
            }
        }

        /// <summary>
        /// This method will change the value that is currently displayed in the LED control.
        /// </summary>
        protected void ChangeValue(string newValue)
        {
            // Redraws in a fixed order: dim everything, light the new cells, then rebuild the
            // pulse. Clearing comes first because cells lit by the previous character would
            // otherwise keep LEDBrightness. Example: changing from 1 to 7 dims the stem cells 21,
            // 22, 24, 25 that 7 does not use.
            try
            {
                ClearLED();

                // The argument decides the lit cells, while AnimateBrightness later reads
                // LEDDisplayValue. Every caller shown passes the stored value or stores it first,
                // so both refer to the same text.
                ArrayList collection = GetFrameworkCollection(newValue);
                // A null collection from a failed lookup throws here and is caught below, leaving
                // the grid as ClearLED left it. A null entry throws at the first Opacity write
                // that reaches it.
                foreach (FrameworkElement element in collection)
                {
                    // This sets the base opacity. While a pulse is running, the animated value
                    // overrides it until StopAnimation removes the animation.
                    element.Opacity = LEDBrightness;
                }

                // Without a pulse, no animation is restarted, and the static opacities set above
                // are final.
                if (LEDPulse) //If the pulse is triggered need to start animation and pass new collection
                {
                    // Old animations must go first: cells of the previous character would keep
                    // pulsing over the off opacity that ClearLED gave them, because an active
                    // animation hides local values.
                    StopAnimation();
                    // Restarts the pulse on the cells of the new value; LEDPulse is true inside
                    // this branch, so the animation is started rather than removed.
                    AnimateBrightness(LEDPulse);
                }
            }
            catch (Exception ex)
            {
                // Only logged; the grid keeps whatever opacities were set before the failure.
                System.Diagnostics.Debug.WriteLine("Exception in FiveBySevenMatrix.cs -> ChangeValue()");
            }
        }

        #endregion


    }
}
