/*
 * Defines a slider whose static constructor builds gradient brushes and installs them as per-type
 * defaults for inherited track, glare and thumb properties. Every instance that sets none of its
 * own shares those same brush objects. OnPropertyChanged clamps tooltip precision before the base
 * handler runs. After the base handler it swaps between horizontal and vertical templates by key,
 * re-places the thumb when IsDirectionReversed flips, copies Ticks into both tick bars and sizes
 * the tick rows or columns to match TickPlacement. Each call that reaches the end forces a
 * synchronous layout pass. The hidden RangeBase and Slider members exist to carry designer
 * attributes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;
using ZalveFen.Common.Primitives;

namespace ZalveFen.Sliders
{
    public class SphericalSlider : SliderBase
    {
        /// <summary>
        /// Stroke width for the thumb outline, defaulting to 1.0. It is registered without
        /// validation or coercion, so any double is accepted, including negatives and NaN.
        /// </summary>
        public static readonly DependencyProperty ThumbStrokeThicknessProperty = DependencyProperty.Register("ThumbStrokeThickness", typeof(double), typeof(SphericalSlider), new PropertyMetadata(1.0));

        /// <summary>
        /// Passes the base the same template key that OnPropertyChanged loads for Vertical
        /// orientation.
        /// </summary>
        public SphericalSlider()
            : base("ZalveFen.Sliders.SphericalSlider") { }

        /// <summary>
        /// Runs once for the type before the first instance is created. The brushes built here
        /// become metadata defaults, so one set of objects serves every instance.
        /// </summary>
        static SphericalSlider()
        {
            // Each stop is named by its color and offset. Some stops are added to several brushes,
            // so one stop object can sit in more than one gradient collection.
            var blackStop1 = new GradientStop(Colors.Black, 1);
            var whiteStop2 = new GradientStop(Colors.White, 1);
            var blackStop2 = new GradientStop(Colors.Black, 0);
            var whiteStop3 = new GradientStop(Colors.White, 0);
            var grayStop = new GradientStop(Colors.Gray, 0);
            var darkGrayStop = new GradientStop(Colors.DarkGray, 0.4);
            var blackStop5 = new GradientStop(Colors.Black, 0.6);
            var silverStop = new GradientStop(Colors.Silver, 0);


            // With the default start (0,0) and end (1,1), this runs diagonally from black at the
            // top-left to white at the bottom-right. It becomes the InnerBorderBrush default.
            var innerBorderBrush = new LinearGradientBrush();
            innerBorderBrush.GradientStops.Add(whiteStop2);
            innerBorderBrush.GradientStops.Add(blackStop2);

            // Gray at offset 0 fades to black at offset 1 along the same diagonal, and serves as
            // the default track fill.
            var trackBackground = new LinearGradientBrush();
            trackBackground.GradientStops.Add(blackStop1);
            trackBackground.GradientStops.Add(grayStop);

            // White at the top-left to black at the bottom-right, the opposite direction to the
            // inner border brush.
            var trackBorderBrush = new LinearGradientBrush();
            trackBorderBrush.GradientStops.Add(whiteStop3);
            trackBorderBrush.GradientStops.Add(blackStop1);

            // A tall ellipse (radius 0.5 across, 1.5 down) centered near the top-left, fading from
            // white to black. At 20% opacity it tints rather than covers what lies beneath.
            var glareBrush = new RadialGradientBrush()
            {
                Opacity = 0.2,
                Center = new Point(0.1, 0.1),
                RadiusX = 0.5,
                RadiusY = 1.5,
                GradientOrigin = new Point(0.2, 0.2),
            };
            glareBrush.GradientStops.Add(whiteStop3);
            glareBrush.GradientStops.Add(blackStop1);

            var thumbBackground = new RadialGradientBrush()
            {
                Center = new Point(0.5, 0.5),
                RadiusX = 0.6,
                RadiusY = 0.6,
                GradientOrigin = new Point(0.6, 0.3),
            };
            thumbBackground.GradientStops.Add(silverStop);
            thumbBackground.GradientStops.Add(blackStop1);

            thumbBackground.Center = new Point(1, 0.5);
            thumbBackground.RadiusX = 0.9;
            thumbBackground.RadiusY = 0.7;
            thumbBackground.GradientOrigin = new Point(1, 0.2);
            thumbBackground.GradientStops.Add(whiteStop3);
            thumbBackground.GradientStops.Add(blackStop1);

            // Dark gray holds out to offset 0.4, then blends to black by 0.6 around an origin
            // shifted up and left to (0.3,0.3).
            var thumbBorderBrush = new RadialGradientBrush()
            {
                RadiusX = 1,
                RadiusY = 1,
                GradientOrigin = new Point(0.3, 0.3),
            };

            thumbBorderBrush.GradientStops.Add(darkGrayStop);
            thumbBorderBrush.GradientStops.Add(blackStop5);


            // These overrides change the defaults only for this type and its subclasses; other
            // SliderBase types keep theirs.
            InnerBorderBrushProperty.OverrideMetadata(typeof(SphericalSlider), new PropertyMetadata(innerBorderBrush));
            TrackBackgroundProperty.OverrideMetadata(typeof(SphericalSlider), new PropertyMetadata(trackBackground));
            TrackBorderBrushProperty.OverrideMetadata(typeof(SphericalSlider), new PropertyMetadata(trackBorderBrush));
            // Square track corners by default.
            TrackCornerRadiusProperty.OverrideMetadata(typeof(SphericalSlider), new PropertyMetadata(new CornerRadius(0)));
            // FrameworkPropertyMetadata is required here because Padding was registered with that
            // metadata type, and an override must match it. The new default is 10 on every side
            // instead of the Control default of 0.
            Control.PaddingProperty.OverrideMetadata(typeof(SphericalSlider),new FrameworkPropertyMetadata(new Thickness(10)));
            ThumbBorderBrushProperty.OverrideMetadata(typeof(SphericalSlider), new PropertyMetadata(thumbBorderBrush));
            ThumbBackgroundProperty.OverrideMetadata(typeof(SphericalSlider), new PropertyMetadata(thumbBackground));
            GlareBrushProperty.OverrideMetadata(typeof(SphericalSlider), new PropertyMetadata(glareBrush));
        }

        /// <summary>
        /// The getter reports NaN instead of failing the unboxing cast if the stored value were
        /// ever null.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the thumb stroke thickness.")]
        public double ThumbStrokeThickness
        {
            get
            {

                if (this.GetValue(ThumbStrokeThicknessProperty) != null)
                    return ((double)this.GetValue(ThumbStrokeThicknessProperty));
                else
                    return double.NaN;
            }
            set { this.SetValue(ThumbStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// The precision clamp runs before the base call. Everything else runs after it, so the
        /// base Slider has already processed the new value.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Values of 100 or more are replaced by 99 and the rest of the handler is skipped, and
            // that assignment re-enters this method. For example, setting 150 gives one call that
            // writes 99 and returns, then a second call with 99 that reaches the base.
            if (e.Property == Slider.AutoToolTipPrecisionProperty)
            {
                if ((int)e.NewValue >= 100)
                {
                    AutoToolTipPrecision = 99;
                    return;
                }
            }

            base.OnPropertyChanged(e);

            // The check matches by property name, and the enum's text form selects the template
            // key.
            if (e.Property.Name == "Orientation")
            {
                if (e.NewValue.ToString() == "Horizontal")
                {
                    LoadControlTemplate("ZalveFen.Sliders.SphericalHorizontal");
                }
                else if (e.NewValue.ToString() == "Vertical")
                {
                    LoadControlTemplate("ZalveFen.Sliders.SphericalSlider");
                }
            }

            // The track part arranges again, so the thumb is re-placed under the new direction.
            // Writing 0 and then the saved value as current values produces two real changes on
            // the slider and keeps a binding on Value. When the value is already 0, neither write
            // changes anything.
            if (e.Property.Name == "IsDirectionReversed")
            {
                var track = Template.FindName("PART_Track", this) as Track;
                // The value is read before the writes so it survives the temporary 0.
                var value = GetValue(RangeBase.ValueProperty);
                if (track != null)
                {
                    track.InvalidateArrange();
                }
                this.SetCurrentValue(RangeBase.ValueProperty, (double)0);
                this.SetCurrentValue(RangeBase.ValueProperty, value);
            }

            // Pushes the text form of the new tick collection into each tick bar the current
            // template has.
            if (e.Property.Name == "Ticks")
            {
                var topTick = Template.FindName("TopTick", this) as VPTickBar;
                var bottomTick = Template.FindName("BottomTick", this) as VPTickBar;
                if (bottomTick != null || topTick != null)
                {
                    if (topTick != null) topTick.Ticks = e.NewValue.ToString();
                    if (bottomTick != null) bottomTick.Ticks = e.NewValue.ToString();
                }
            }

            // gridRoot must have tick bars in rows 0 and 2 (horizontal) or columns 0 and 2
            // (vertical). A grid with fewer than three such definitions makes the indexers throw.
            if (e.Property.Name == "TickPlacement")
            {
                // Returning here also skips the closing UpdateLayout call.
                if (Template == null) return;
                var Container = Template.FindName("gridRoot", this) as Grid;

                if (Container == null) return;

                // Star sizing gives a tick row its share of leftover space, and a fixed 0 hides
                // it. For example, TopLeft on a horizontal slider gives row 0 a star height and
                // row 2 zero, so only the upper bar shows. The Orientation at the time of the
                // change decides whether rows or columns are resized.
                if (e.NewValue.ToString() == "Both")
                {
                    if (Orientation == Orientation.Horizontal)
                    {
                        Container.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                        Container.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
                    }
                    else
                    {
                        Container.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                        Container.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                    }
                }
                else if (e.NewValue.ToString() == "TopLeft")
                {
                    if (Orientation == Orientation.Horizontal)
                    {
                        Container.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                        Container.RowDefinitions[2].Height = new GridLength(0);
                    }
                    else
                    {
                        Container.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                        Container.ColumnDefinitions[2].Width = new GridLength(0);
                    }
                }
                else if (e.NewValue.ToString() == "BottomRight")
                {
                    if (Orientation == Orientation.Horizontal)
                    {
                        Container.RowDefinitions[0].Height = new GridLength(0);
                        Container.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
                    }
                    else
                    {
                        Container.ColumnDefinitions[0].Width = new GridLength(0);
                        Container.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                    }

                }

                // None zeroes both tick rows or columns.
                if (e.NewValue.ToString() == "None")
                {
                    if (Orientation == Orientation.Horizontal)
                    {
                        Container.RowDefinitions[0].Height = new GridLength(0);
                        Container.RowDefinitions[2].Height = new GridLength(0);
                    }
                    else
                    {
                        Container.ColumnDefinitions[0].Width = new GridLength(0);
                        Container.ColumnDefinitions[2].Width = new GridLength(0);
                    }
                }
            }

            // Forces a synchronous measure and arrange, so swapped templates and resized rows take
            // effect before this method returns.
            UpdateLayout();
        }

        /// <summary>
        /// new hides the inherited member only so designer attributes can be attached. Reads and
        /// writes still go through RangeBase.Value, which is coerced between Minimum and Maximum.
        /// </summary>
        [Category("Value")]
        [Description("Get or set the value property.")]
        [Browsable(true)]
        public new double Value
        {
            get { return base.Value; }
            set { base.Value = value; }
        }

        /// <summary>
        /// Reads the effective value straight from the dependency property, which RangeBase coerces
        /// to be no less than Minimum.
        /// </summary>
        [Description("Get or set the maximum property.")]
        [Browsable(true)]
        [Category("Value")]
        public new double Maximum
        {
            get
            {
                if (this.GetValue(RangeBase.MaximumProperty) != null)
                    return ((double)this.GetValue(RangeBase.MaximumProperty));
                else
                    return double.NaN;
            }
            set { this.SetValue(RangeBase.MaximumProperty, value); }
        }


        /// <summary>
        /// Setting a Minimum above the current Maximum does not fail; RangeBase coercion raises the
        /// effective Maximum instead.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the minimum property.")]
        [Category("Value")]
        public new double Minimum
        {
            get
            {
                if (this.GetValue(RangeBase.MinimumProperty) != null)
                    return ((double)this.GetValue(RangeBase.MinimumProperty));
                else
                    return double.NaN;
            }
            set { this.SetValue(RangeBase.MinimumProperty, value); }
        }

        /// <summary>
        /// Forwards to Slider.TickFrequency and lists it under the Ticks category.
        /// </summary>
        [Description("Get or set the TickFrequencyProperty.")]
        [Browsable(true)]
        [Category("Ticks")]
        public new double TickFrequency
        {
            get { return base.TickFrequency; }
            set { base.TickFrequency = value; }
        }

        /// <summary>
        /// Reads and writes Slider.SelectionStartProperty directly, so Slider's own coercion keeps
        /// the effective value within Minimum and Maximum.
        /// </summary>
        [Browsable(true)]
        [Category("Ticks")]
        [Description("Get or set the corner radius for the selection start property.")]
        public new double SelectionStart
        {
            get
            {
                if (this.GetValue(Slider.SelectionStartProperty) != null)
                    return ((double)this.GetValue(Slider.SelectionStartProperty));
                else
                    return double.NaN;
            }
            set { this.SetValue(Slider.SelectionStartProperty, value); }
        }

        /// <summary>
        /// Slider coerces the effective end to lie between SelectionStart and Maximum, so a smaller
        /// value read back may differ from the one written.
        /// </summary>
        [Description("Get or set the selection end property.")]
        [Browsable(true)]
        [Category("Ticks")]
        public new double SelectionEnd
        {
            get
            {
                if (this.GetValue(Slider.SelectionEndProperty) != null)
                    return ((double)this.GetValue(Slider.SelectionEndProperty));
                else
                    return double.NaN;
            }
            set { this.SetValue(Slider.SelectionEndProperty, value); }
        }
    }
}
