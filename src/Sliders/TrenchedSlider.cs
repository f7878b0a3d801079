/*
 * Defines a slider with a recessed trench. Six added dependency properties describe the trench and
 * thumb chrome, and a static constructor installs per-type default brushes for the inherited
 * track, thumb and glare properties. OnPropertyChanged clamps tooltip precision before the base
 * handler runs. After it, the handler chooses the horizontal or vertical template by key, copies
 * Ticks into both tick bars, sizes the gridRoot tick rows or columns from TickPlacement and
 * re-places the thumb when IsDirectionReversed flips. Unlike the spherical slider, this handler
 * makes no explicit layout call. The hidden RangeBase and Slider members exist to carry designer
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
    public class TrenchedSlider : SliderBase
    {
        /// <summary>
        /// The default is one LightGray brush instance. Like every reference-type default
        /// registered here, it is shared by all instances that set no value of their own.
        /// </summary>
        public static readonly DependencyProperty ThumbInnerBackgroundProperty = DependencyProperty.Register("ThumbInnerBackground", typeof(Brush), typeof(TrenchedSlider), new PropertyMetadata(new SolidColorBrush(Colors.LightGray)));
        /// <summary>
        /// Uses the angle constructor: black shading to dim gray along a 125-degree direction.
        /// </summary>
        public static readonly DependencyProperty TrenchBackgroundProperty = DependencyProperty.Register("TrenchBackground", typeof(Brush), typeof(TrenchedSlider), new PropertyMetadata(new LinearGradientBrush(Colors.Black, Colors.DimGray, 125)));
        public static readonly DependencyProperty TrenchBorderBrushProperty = DependencyProperty.Register("TrenchBorderBrush", typeof(Brush), typeof(TrenchedSlider), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
        /// <summary>
        /// A radius of 20 on every corner gives the trench its rounded ends.
        /// </summary>
        public static readonly DependencyProperty TrenchCornerRadiusProperty = DependencyProperty.Register("TrenchCornerRadius", typeof(CornerRadius), typeof(TrenchedSlider), new PropertyMetadata(new CornerRadius(20, 20, 20, 20)));
        public static readonly DependencyProperty TrenchBorderThicknessProperty = DependencyProperty.Register("TrenchBorderThickness", typeof(Thickness), typeof(TrenchedSlider), new PropertyMetadata(new Thickness(1)));
        /// <summary>
        /// A 3-unit frame on every side of the thumb, compared with the 1-unit trench border.
        /// </summary>
        public static readonly DependencyProperty ThumbBorderThicknessProperty = DependencyProperty.Register("ThumbBorderThickness", typeof(Thickness), typeof(TrenchedSlider), new PropertyMetadata(new Thickness(3, 3, 3, 3)));

        /// <summary>
        /// Passes the base the same key that the handler loads when Orientation becomes Vertical.
        /// </summary>
        public TrenchedSlider()
            : base("ZalveFen.Sliders.TrenchedSlider") { }

        /// <summary>
        /// Runs once before the first TrenchedSlider exists. Brushes built here are shared through
        /// metadata defaults rather than created per instance.
        /// </summary>
        static TrenchedSlider()
        {
            var blackStop2 = new GradientStop(Colors.Black, 1);
            var whiteStop1 = new GradientStop(Colors.White, 0);
            var grayStop = new GradientStop(Colors.LightGray, 0);


            // StartPoint (1,0) to EndPoint (0,0) runs horizontally from right to left. Offset 0
            // (light gray) lands on the right edge and offset 1 (black) on the left.
            var trackBackground = new LinearGradientBrush()
            {
                StartPoint = new Point(1, 0),
                EndPoint = new Point(0, 0)
            };
            trackBackground.GradientStops.Add(blackStop2);
            trackBackground.GradientStops.Add(grayStop);

            // Diagonal from the bottom-right at offset 0 (white) to the top-left at offset 1
            // (black).
            var trackBorderBrush = new LinearGradientBrush() { StartPoint = new Point(1, 1), EndPoint = new Point(0, 0) };
            trackBorderBrush.GradientStops.Add(blackStop2);
            trackBorderBrush.GradientStops.Add(whiteStop1);

            // Same faint top-left highlight geometry as the spherical slider's glare: tall
            // ellipse, 20% opacity.
            var glareBrush = new RadialGradientBrush()
            {
                Opacity = 0.2,
                Center = new Point(0.1, 0.1),
                RadiusX = 0.5,
                RadiusY = 1.5,
                GradientOrigin = new Point(0.2, 0.2),
            };
            glareBrush.GradientStops.Add(whiteStop1);
            glareBrush.GradientStops.Add(blackStop2);

            // Default diagonal from white at the top-left to black at the bottom-right.
            var thumbBackground = new LinearGradientBrush();
            thumbBackground.GradientStops.Add(whiteStop1);
            thumbBackground.GradientStops.Add(blackStop2);

            // Each override replaces the inherited default only for TrenchedSlider and types
            // derived from it.
            TrackBackgroundProperty.OverrideMetadata(typeof(TrenchedSlider), new PropertyMetadata(trackBackground));
            TrackBorderBrushProperty.OverrideMetadata(typeof(TrenchedSlider), new PropertyMetadata(trackBorderBrush));
            // Sets a 1-unit track border, matching the trench border default.
            TrackBorderThicknessProperty.OverrideMetadata(typeof(TrenchedSlider), new PropertyMetadata(new Thickness(1)));
            ThumbBackgroundProperty.OverrideMetadata(typeof(TrenchedSlider), new PropertyMetadata(thumbBackground));
            GlareBrushProperty.OverrideMetadata(typeof(TrenchedSlider), new PropertyMetadata(glareBrush));
        }

        /// <summary>
        /// The precision check happens before the base handler. Template, tick and direction
        /// handling happen after it, once Slider has taken the new value.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // A precision of 100 or more is rewritten to 99 and this call stops early. The rewrite
            // raises a fresh change with 99 that flows through the whole handler. For example, 250
            // becomes 99 after two passes.
            if (e.Property == Slider.AutoToolTipPrecisionProperty)
            {
                if ((int)e.NewValue >= 100)
                {
                    AutoToolTipPrecision = 99;
                    return;
                }
            }

            base.OnPropertyChanged(e);

            // The new Orientation is compared by its text to pick which template key to load.
            if (e.Property.Name == "Orientation")
            {
                if (e.NewValue.ToString() == "Horizontal")
                {
                    LoadControlTemplate("ZalveFen.Sliders.TrenchedHorizontal");
                }
                else if (e.NewValue.ToString() == "Vertical")
                {
                    LoadControlTemplate("ZalveFen.Sliders.TrenchedSlider");
                }
            }

            // Gives each tick bar found the new tick collection in its string form.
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

            // Expects gridRoot to hold the tick bars in rows 0 and 2 when horizontal and in
            // columns 0 and 2 when vertical. Fewer definitions make the indexers throw.
            if (e.Property.Name == "TickPlacement")
            {
                // With no template applied there is nothing to resize, and the later
                // IsDirectionReversed block is skipped for this call too.
                if (Template == null) return;
                var Container = Template.FindName("gridRoot", this) as Grid;

                if (Container == null) return;

                // Star sizing shows a tick bar and a 0 size hides it. For example, BottomRight on
                // a vertical slider zeroes column 0 and stars column 2, leaving only the
                // right-hand bar visible. Which axis changes depends on Orientation at the moment
                // of the change.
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

                // None sets both tick rows or columns to zero.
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

            // The track part arranges again, so the thumb is repositioned for the reversed
            // direction. Writes 0 and then the saved value to the slider as current values,
            // producing two real changes and keeping a binding on Value. If the value is already
            // 0, the writes change nothing.
            if (e.Property.Name == "IsDirectionReversed")
            {
                var track = Template.FindName("PART_Track", this) as Track;
                // Captured first so the real value is restored after the temporary 0.
                var value = GetValue(RangeBase.ValueProperty);
                if (track != null)
                {
                    track.InvalidateArrange();
                }
                this.SetCurrentValue(RangeBase.ValueProperty, (double)0);
                this.SetCurrentValue(RangeBase.ValueProperty, value);
            }
        }

        [Description("Get or set the thumb inner background.")]
        [Browsable(true)]
        [Category("Brush")]
        public Brush ThumbInnerBackground
        {
            // as Brush returns null when nothing brush-typed is stored, instead of throwing.
            get { return GetValue(ThumbInnerBackgroundProperty) as Brush; }
            set { SetValue(ThumbInnerBackgroundProperty, value); }
        }

        [Browsable(true)]
        [Category("Brush")]
        [Description("Get or set the trench background.")]
        public Brush TrenchBackground
        {
            get { return GetValue(TrenchBackgroundProperty) as Brush; }
            set { SetValue(TrenchBackgroundProperty, value); }
        }

        [Description("Get or set the trench border brush.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush TrenchBorderBrush
        {
            get { return GetValue(TrenchBorderBrushProperty) as Brush; }
            set { SetValue(TrenchBorderBrushProperty, value); }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the trench corner radius.")]
        public CornerRadius TrenchCornerRadius
        {
            // The property type is CornerRadius, so the unboxing cast always receives one.
            get { return (CornerRadius)GetValue(TrenchCornerRadiusProperty); }
            set { SetValue(TrenchCornerRadiusProperty, value); }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the trench border thickness.")]
        public Thickness TrenchBorderThickness
        {
            // Unboxes the stored Thickness, which defaults to 1 on every side.
            get { return (Thickness)GetValue(TrenchBorderThicknessProperty); }
            set { SetValue(TrenchBorderThicknessProperty, value); }
        }
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the thumb border thickness.")]
        public Thickness ThumbBorderThickness
        {
            // Unboxes the stored Thickness, which defaults to 3 on every side.
            get { return (Thickness)GetValue(ThumbBorderThicknessProperty); }
            set { SetValue(ThumbBorderThicknessProperty, value); }
        }

        [Browsable(true)]
        [Description("Get or set the value property.")]
        [Category("Value")]
        public new double Value
        {
            get { return base.Value; }
            set { base.Value = value; }
        }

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

        [Category("Value")]
        [Browsable(true)]
        [Description("Get or set the minimum property.")]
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

        [Browsable(true)]
        [Category("Ticks")]
        [Description("Get or set the TickFrequencyProperty.")]
        public new double TickFrequency
        {
            get { return base.TickFrequency; }
            set { base.TickFrequency = value; }
        }

        [Category("Ticks")]
        [Browsable(true)]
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

        [Category("Ticks")]
        [Browsable(true)]
        [Description("Get or set the selection end property.")]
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
