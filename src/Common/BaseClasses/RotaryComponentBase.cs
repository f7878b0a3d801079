/*
 * Base class for spinning controls. It finds the template part PART_Blades and gives it a
 * RotateTransform whose Angle loops from 0 to 360 forever. One turn lasts 100000 / RotationSpeed
 * milliseconds. The animation is built when Loaded fires and rebuilt on each RotationSpeed change.
 * Each rebuild replaces the part's RenderTransform, so a new speed restarts the turn at 0 degrees.
 * The class also registers the stroke, brush and caption dependency properties that derived
 * controls use.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace ZalveFen.Common.BaseClasses
{
    [DefaultProperty("RotationSpeed")]
    public class RotaryComponentBase : ControlBase
    {
        public RotaryComponentBase(string StyleName)
            : base(StyleName)
        {
            // By Loaded the template is normally applied and laid out, so the blades part and its
            // size can be found; a speed set earlier takes effect here.
            this.Loaded += new RoutedEventHandler(RotaryComponentBase_Loaded);
        }

        private void RotaryComponentBase_Loaded(object sender, RoutedEventArgs e)
        {
            AnimateSpeed();
        }

        /// <summary>
        /// Rebuilds the blade animation from the current RotationSpeed. A speed of 0 or below sets
        /// the identity transform, which stops the spin. Without a PART_Blades part nothing
        /// changes. Any exception, such as one from a null Template, is caught and ignored, and the
        /// previous transform stays in place.
        /// </summary>
        private void AnimateSpeed()
        {
            try
            {
                System.Windows.Media.Animation.DoubleAnimation doubleAnimation = new System.Windows.Media.Animation.DoubleAnimation();
                doubleAnimation.From = 0;
                doubleAnimation.To = 360;
                doubleAnimation.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
                FrameworkElement bladesElem = this.Template.FindName("PART_Blades", this) as FrameworkElement;

                if (bladesElem != null)
                {
                    if (this.RotationSpeed != double.NaN && this.RotationSpeed > 0)
                    {
                        // Milliseconds per full turn equal 100000 / speed. Example: speed 50 gives
                        // 2000 ms per 360 degrees, and speed 400 gives 250 ms.
                        double duration = (1 / (Math.Abs(this.RotationSpeed))) * 100000;

                        // Speeds above 200000 give less than 0.5 ms, and those are set to a zero
                        // duration.
                        if (duration < 0.5)
                            duration = 0.0;
                        doubleAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(duration));
                        // The pivot is the part's centre, measured from ActualWidth and
                        // ActualHeight at the moment of this call; it only moves when this method
                        // runs again, not when the part is resized.
                        System.Windows.Media.RotateTransform rt = new System.Windows.Media.RotateTransform(0.0, bladesElem.ActualWidth / 2, bladesElem.ActualHeight / 2);
                        // A fresh transform is started and attached on every call, so the previous
                        // transform and its animation are replaced rather than adjusted.
                        rt.BeginAnimation(System.Windows.Media.RotateTransform.AngleProperty, doubleAnimation);
                        bladesElem.RenderTransform = rt;
                    }
                    else
                        bladesElem.RenderTransform = System.Windows.Media.Transform.Identity;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Base runs first; a RotationSpeed change then rebuilds the animation, and every other
        /// property passes through unchanged.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == RotaryComponentBase.RotationSpeedProperty)
            {
                AnimateSpeed();
            }
        }

        /// <summary>
        /// Default is 8, with no range check, unlike PipeBase's StrokeThickness.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(RotaryComponentBase),
            new PropertyMetadata(8D));

        [Description("Get or set the stroke thickness.")]
        [Browsable(true)]
        [Category("Appearance")]
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        public static readonly DependencyProperty Background1Property =
            DependencyProperty.Register("Background1", typeof(System.Windows.Media.Brush), typeof(RotaryComponentBase),
            new PropertyMetadata(new System.Windows.Media.LinearGradientBrush(System.Windows.Media.Colors.White, System.Windows.Media.Colors.Black, 45D)));

        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the background 1.")]
        public System.Windows.Media.Brush Background1
        {
            get { return GetValue(Background1Property) as System.Windows.Media.Brush; }
            set { SetValue(Background1Property, value); }
        }

        public static readonly DependencyProperty BorderBrush1Property =
            DependencyProperty.Register("BorderBrush1", typeof(System.Windows.Media.Brush), typeof(RotaryComponentBase),
            new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DimGray)));

        [Description("Get or set the border brush 1.")]
        [Browsable(true)]
        [Category("Brushes")]
        public System.Windows.Media.Brush BorderBrush1
        {
            get { return GetValue(BorderBrush1Property) as System.Windows.Media.Brush; }
            set { SetValue(BorderBrush1Property, value); }
        }


        public static readonly DependencyProperty BladeBrushProperty =
             DependencyProperty.Register("BladeBrush", typeof(System.Windows.Media.Brush), typeof(RotaryComponentBase),
            new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DimGray)));

        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the blade brush.")]
        public System.Windows.Media.Brush BladeBrush
        {
            get { return GetValue(BladeBrushProperty) as System.Windows.Media.Brush; }
            set { SetValue(BladeBrushProperty, value); }
        }

        /// <summary>
        /// The default of 0 leaves the blades still; any positive value starts them.
        /// </summary>
        public static readonly DependencyProperty RotationSpeedProperty =
            DependencyProperty.Register("RotationSpeed", typeof(double), typeof(RotaryComponentBase),
            new PropertyMetadata(0D));

        [Browsable(true)]
        [Category("Value")]
        [Description("Get or set the rotation speed.")]
        public double RotationSpeed
        {
            // Returns 0 when the stored value is null; otherwise unboxes it to a double.
            get {
                if (GetValue(RotationSpeedProperty) == null)
                    return 0;
                return (double)GetValue(RotationSpeedProperty);
            }
            set { SetValue(RotationSpeedProperty, value); }
        }

        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(RotaryComponentBase),
            new PropertyMetadata(""));

        [Category("Text")]
        [Browsable(true)]
        [Description("Get or set the caption of the control.")]
        public object Caption
        {
            get
            {
                return GetValue(CaptionProperty); 
            }
            set { 
                SetValue(CaptionProperty, value);
            }
        }
    }
}
