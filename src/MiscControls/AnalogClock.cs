/*
 * Draws an analog clock whose hands are animated, not redrawn on a timer. When the control loads,
 * ChangeDisplay finds the three hand parts in the applied template. It gives each hand a
 * RotateTransform and one shared storyboard that turns it once per minute, hour or twelve hours,
 * forever. It then seeks that storyboard to the current time of day so the hands start in the
 * right place, and the animation clock keeps them moving with no further code. Changing HourOffset
 * runs the same setup again, which restarts every hand from the newly computed time. The other
 * dependency properties only carry text and brushes for the template to bind.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace ZalveFen.MiscControls {
    public class AnalogClock : ZalveFen.Common.BaseClasses.MiscControlBase {
        #region Fields
        /// <summary>
        /// Whole hours added to the 12-hour clock value before the hands are positioned; its
        /// default is 0.
        /// </summary>
        public static readonly DependencyProperty HourOffsetProperty;
        public static readonly DependencyProperty CaptionProperty;
        public static readonly DependencyProperty TickBorderBrushProperty;
        public static readonly DependencyProperty CenterCapBorderBrushProperty;
        public static readonly DependencyProperty NeedleBrushProperty;
        public static readonly DependencyProperty SecondsNeedleBrushProperty;
        public static readonly DependencyProperty CenterCapBrushProperty;
        public static readonly DependencyProperty GlareBrushProperty;
        public static readonly DependencyProperty TickBrushProperty;
        public static readonly DependencyProperty CaptionBrushProperty;
        #endregion

        #region Constructors
        /// <summary>
        /// Setup waits for Loaded because the hand parts exist only once the template has been
        /// applied; called from here, ChangeDisplay would find no template.
        /// </summary>
        public AnalogClock()
            : base("ZalveFen.MiscControls.AnalogClock") {
            this.Loaded += new RoutedEventHandler(AnalogClock_Loaded);
        }

        /// <summary>
        /// Registers the dependency properties and overrides inherited Control defaults for this
        /// type only. Metadata defaults are single instances, so every clock that does not set its
        /// own brush shares the brush objects created here.
        /// </summary>
        static AnalogClock() {
            HourOffsetProperty = DependencyProperty.Register("HourOffset", typeof(int), typeof(AnalogClock), new PropertyMetadata(0));
            CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(AnalogClock), new PropertyMetadata(null));
            TickBorderBrushProperty = DependencyProperty.Register("TickBorderBrush", typeof(Brush), typeof(AnalogClock), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
            CenterCapBorderBrushProperty = DependencyProperty.Register("CenterCapBorderBrush", typeof(Brush), typeof(AnalogClock), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
            NeedleBrushProperty = DependencyProperty.Register("NeedleBrush", typeof(Brush), typeof(AnalogClock), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
            SecondsNeedleBrushProperty = DependencyProperty.Register("SecondsNeedleBrush", typeof(Brush), typeof(AnalogClock), new PropertyMetadata(new SolidColorBrush(Colors.Crimson)));
            CenterCapBrushProperty = DependencyProperty.Register("CenterCapBrush", typeof(Brush), typeof(AnalogClock), new PropertyMetadata(new SolidColorBrush(Colors.DimGray)));
            GlareBrushProperty = DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(AnalogClock), new PropertyMetadata(null));
            TickBrushProperty = DependencyProperty.Register("TickBrush", typeof(Brush), typeof(AnalogClock), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
            CaptionBrushProperty = DependencyProperty.Register("CaptionBrush", typeof(Brush), typeof(AnalogClock), new PropertyMetadata(Brushes.Black));

            // Default BorderBrush: a radial gradient that stays black out to 0.89 of the radius,
            // rises to white at 0.92 and falls back to black at the edge, giving a thin light ring
            // near the rim.
            RadialGradientBrush glareBrush = new RadialGradientBrush();
            GradientStop blackGradientStop = new GradientStop(Colors.Black, 1.0);
            GradientStop black = new GradientStop(Colors.Black, 0.89);
            GradientStop white = new GradientStop(Colors.White, 0.92);
            glareBrush.GradientStops.Add(blackGradientStop);
            glareBrush.GradientStops.Add(black);
            glareBrush.GradientStops.Add(white);

            Control.BackgroundProperty.OverrideMetadata(typeof(AnalogClock), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Gold)));
            Control.BorderBrushProperty.OverrideMetadata(typeof(AnalogClock), new FrameworkPropertyMetadata(glareBrush));
            Control.BorderThicknessProperty.OverrideMetadata(typeof(AnalogClock), new FrameworkPropertyMetadata(new Thickness(20.0)));
            Control.PaddingProperty.OverrideMetadata(typeof(AnalogClock), new FrameworkPropertyMetadata(new Thickness(-50.0)));
            Control.FontFamilyProperty.OverrideMetadata(typeof(AnalogClock), new FrameworkPropertyMetadata(new FontFamily("Arial")));
            Control.FontSizeProperty.OverrideMetadata(typeof(AnalogClock), new FrameworkPropertyMetadata(25.0));
            Control.VerticalContentAlignmentProperty.OverrideMetadata(typeof(AnalogClock), new FrameworkPropertyMetadata(VerticalAlignment.Bottom));
            Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(AnalogClock), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Loaded fires again whenever the control re-enters a loaded tree, and each time the
        /// storyboard is rebuilt and sought to the current time.
        /// </summary>
        private void AnalogClock_Loaded(object sender, RoutedEventArgs e) {
            ChangeDisplay();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Rebuilds and restarts all three hand animations from the current time plus HourOffset.
        /// It is called from the Loaded handler, the HourOffset setter and OnPropertyChanged.
        /// </summary>
        private void ChangeDisplay() {
            try {
                Storyboard storyboard = new Storyboard();

                DateTime now = DateTime.Now;
                // Hours are folded to 0 through 11 before the offset is added, so the offset can
                // push the value past 11. The 12-hour repeat of the hour animation folds it back:
                // at 11 o'clock with HourOffset 2 the value is 13, which seeks one hour into the
                // second cycle, so the hour hand shows 1.
                int hours = ((now.Hour % 12) + this.HourOffset);
                int minutes = (now.Minute);
                int seconds = (now.Second);

                // The template must name its parts SecondHand, MinuteHand and HourHand. A missing
                // part, or a missing template, ends in a null dereference that the empty catch
                // absorbs, and the hands then stay still until the next call.
                FrameworkElement secHand = Template.FindName("SecondHand", this) as FrameworkElement;
                FrameworkElement minHand = Template.FindName("MinuteHand", this) as FrameworkElement;
                FrameworkElement hourHand = Template.FindName("HourHand", this) as FrameworkElement;

                // Each hand rotates about the point (400, 400) in its own coordinates, so the
                // template must place each hand's pivot there. The fresh RotateTransform gives the
                // property path below an Angle to animate.
                secHand.RenderTransform = new RotateTransform(0, 400.0, 400.0);
                // The angle runs linearly from 0 to 359 degrees over 60 seconds and repeats. The
                // minute and hour animations below do the same over 60 minutes and 12 hours.
                DoubleAnimation secondsAnimation = new DoubleAnimation(0.0, 359.0, new Duration(TimeSpan.FromSeconds(60)));
                secondsAnimation.RepeatBehavior = RepeatBehavior.Forever;
                Storyboard.SetTargetName(secondsAnimation, secHand.Name);
                // (0) and (1) index the two properties passed after the string, so the path reads
                // as RenderTransform, then that transform's Angle.
                Storyboard.SetTargetProperty(secondsAnimation, new PropertyPath("(0).(1)", FrameworkElement.RenderTransformProperty, RotateTransform.AngleProperty));
                storyboard.Children.Add(secondsAnimation);

                minHand.RenderTransform = new RotateTransform(0, 400.0, 400.0);
                DoubleAnimation minutesAnimation = new DoubleAnimation(0.0, 359.0, new Duration(TimeSpan.FromMinutes(60)));
                minutesAnimation.RepeatBehavior = RepeatBehavior.Forever;
                Storyboard.SetTargetName(minutesAnimation, minHand.Name);
                Storyboard.SetTargetProperty(minutesAnimation, new PropertyPath("(0).(1)", FrameworkElement.RenderTransformProperty, RotateTransform.AngleProperty));
                storyboard.Children.Add(minutesAnimation);

                hourHand.RenderTransform = new RotateTransform(0, 400.0, 400.0);
                DoubleAnimation hoursAnimation = new DoubleAnimation(0.0, 359.0, new Duration(TimeSpan.FromHours(12)));
                hoursAnimation.RepeatBehavior = RepeatBehavior.Forever;
                Storyboard.SetTargetName(hoursAnimation, hourHand.Name);
                Storyboard.SetTargetProperty(hoursAnimation, new PropertyPath("(0).(1)", FrameworkElement.RenderTransformProperty, RotateTransform.AngleProperty));
                storyboard.Children.Add(hoursAnimation);

                // Each hand begins the same storyboard as its own controllable instance.
                // isControllable true is required for the Seek calls below, and SnapshotAndReplace
                // replaces any animation left on the hand by an earlier call.
                secHand.BeginStoryboard(storyboard, HandoffBehavior.SnapshotAndReplace, true);
                minHand.BeginStoryboard(storyboard, HandoffBehavior.SnapshotAndReplace, true);
                hourHand.BeginStoryboard(storyboard, HandoffBehavior.SnapshotAndReplace, true);

                // Seconds since the start of the 12-hour cycle; since all three animations repeat,
                // each lands at its own remainder. At 3:15:30 the total is (3*60+15)*60+30 =
                // 11730. The second hand is 30 s into its minute (179.5 degrees), the minute hand
                // 930 s into its hour (about 92.7) and the hour hand 11730 of 43200 s (about
                // 97.5).
                double totalSeconds = ((hours * 60) + minutes) * 60 + seconds;
                // Seek acts on the instance begun with the element passed, so each hand is sought
                // through its own element; the three calls may come in any order.
                storyboard.Seek(secHand, TimeSpan.FromSeconds(totalSeconds), TimeSeekOrigin.BeginTime);
                storyboard.Seek(hourHand, TimeSpan.FromSeconds(totalSeconds), TimeSeekOrigin.BeginTime);
                storyboard.Seek(minHand, TimeSpan.FromSeconds(totalSeconds), TimeSeekOrigin.BeginTime);

            } catch (Exception) {
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// A change made through this setter reaches ChangeDisplay both here and through
        /// OnPropertyChanged. XAML, bindings and animations skip this CLR setter and rely on
        /// OnPropertyChanged alone.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the Hour Offset.")]
        [Category("Miscellaneous")]
        public int HourOffset {
            get {
                return (int)GetValue(HourOffsetProperty);
            }
            set {
                SetValue(HourOffsetProperty, value);
                ChangeDisplay();//Offset has changed!
            }
        }

        /// <summary>
        /// Caption is only stored for the template to bind, and nothing in this class reads it. The
        /// getter returns null while it is unset, which is the registered default.
        /// </summary>
        [Browsable(true)]
        [Category("Text")]
        [Description("Get or set the Caption.")]
        public string Caption {
            get {
                return GetValue(CaptionProperty) as string;
            }
            set {
                SetValue(CaptionProperty, value);
            }
        }

        /// <summary>
        /// This and the other brush properties below are read only by the template. Their getters
        /// return null when the value is cleared to a null default or set to null.
        /// </summary>
        [Description("Get or set the Tick Border Brush.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush TickBorderBrush {
            get {
                return GetValue(TickBorderBrushProperty) as Brush;
            }
            set {
                SetValue(TickBorderBrushProperty, value);
            }
        }

        [Category("Brush")]
        [Browsable(true)]
        [Description("Get or set the Center Cap Border Brush.")]
        public Brush CenterCapBorderBrush {
            get {
                return GetValue(CenterCapBorderBrushProperty) as Brush;
            }
            set {
                SetValue(CenterCapBorderBrushProperty, value);
            }
        }

        [Description("Get or set the Tick Brush.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush TickBrush {
            get {
                return GetValue(TickBrushProperty) as Brush;
            }
            set {
                SetValue(TickBrushProperty, value);
            }
        }

        [Browsable(true)]
        [Description("Get or set the Caption Brush.")]
        [Category("Brushes")]
        public Brush CaptionBrush {
            get {
                return GetValue(CaptionBrushProperty) as Brush;
            }
            set {
                SetValue(CaptionBrushProperty, value);
            }
        }

        [Browsable(true)]
        [Description("Get or set the Needle Brush.")]
        [Category("Needle")]
        public Brush NeedleBrush {
            get {
                return GetValue(NeedleBrushProperty) as Brush;
            }
            set {
                SetValue(NeedleBrushProperty, value);
            }
        }

        [Description("Get or set the Seconds Needle Brush.")]
        [Browsable(true)]
        [Category("Needle")]
        public Brush SecondsNeedleBrush {
            get {
                return GetValue(SecondsNeedleBrushProperty) as Brush;
            }
            set {
                SetValue(SecondsNeedleBrushProperty, value);
            }
        }

        [Browsable(true)]
        [Description("Get or set the Center Cap Brush.")]
        [Category("Brushes")]
        public Brush CenterCapBrush {
            get {
                return GetValue(CenterCapBrushProperty) as Brush;
            }
            set {
                SetValue(CenterCapBrushProperty, value);
            }
        }

        /// <summary>
        /// Unlike the other brushes, GlareBrush has no default and stays null until it is set.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the Glare Brush effect.")]
        [Browsable(true)]
        public Brush GlareBrush {
            get {
                return GetValue(GlareBrushProperty) as Brush;
            }
            set {
                SetValue(GlareBrushProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Runs for every dependency property change on the control, so the check limits the
        /// animation rebuild to HourOffset changes. The base call goes first so the inherited
        /// change handling still runs.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);
            if (e.Property == HourOffsetProperty)
                ChangeDisplay();
        }
    }
}
