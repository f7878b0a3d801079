/*
 * Makes an indicator shape from the control's template pulse in opacity at a rate set by
 * MotorSpeed. The constructor hooks Loaded, and the Loaded handler and every MotorSpeed change
 * call AnimateSpeed. AnimateSpeed finds PART_Indicator in the applied template, then either starts
 * an endless fade from 0 to 1 and back or removes that animation. The other properties hold
 * brushes and a caption for a template to use, and the static constructor sets this type's
 * defaults for several inherited properties.
 */
namespace ZalveFen.Common.BaseClasses
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using System.Windows.Threading;

    using ZalveFen.Common;
    /// <summary>
    /// Base class for all motor classes.
    /// </summary>
    ///
    [DefaultProperty("MotorSpeed")]
    public class MotorBase : ControlBase
    {
        #region Dependency Properties
        /// <summary>
        /// Registered default brushes are single objects shared by every instance that does not set
        /// its own value.
        /// </summary>
        public static readonly DependencyProperty IndicatorBrushProperty = DependencyProperty.Register("IndicatorBrush", typeof(Brush), typeof(MotorBase), new PropertyMetadata(new SolidColorBrush(Colors.Firebrick)));
        public static readonly DependencyProperty Background1Property = DependencyProperty.Register("Background1", typeof(Brush),typeof(MotorBase), new PropertyMetadata(new SolidColorBrush(Colors.DimGray)));

        /// <summary>
        /// Here both positive and negative speeds animate, because the magnitude is used; zero
        /// stops the pulse.
        /// </summary>
        public static readonly DependencyProperty MotorSpeedProperty = DependencyProperty.Register("MotorSpeed", typeof(double), typeof(MotorBase), new PropertyMetadata(0.0));
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(MotorBase), new PropertyMetadata(""));
     
        #endregion
        
        #region Constructors 
        /// <summary>
        /// Create an instance of the class.
        /// </summary>
        public MotorBase(string StyleName)
            : base(StyleName)
        {
            // Loaded fires after the template has been applied, so PART_Indicator can be found
            // here even if an earlier call from OnPropertyChanged found nothing.
            Loaded += new RoutedEventHandler(MotorBase_Loaded);
        }
        #endregion

        #region Static Constructor 
        /// <summary>
        /// Initialize the class.
        /// </summary>
        static MotorBase()
        {
            // These overrides change the defaults only for MotorBase and the types deriving from
            // it, and they run once before any instance exists.
            BackgroundProperty.OverrideMetadata(typeof(MotorBase), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.DarkGray)));
            BorderBrushProperty.OverrideMetadata(typeof(MotorBase), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
            VerticalContentAlignmentProperty.OverrideMetadata(typeof(MotorBase), new FrameworkPropertyMetadata(VerticalAlignment.Bottom));
            HorizontalContentAlignmentProperty.OverrideMetadata(typeof(MotorBase), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
            FontFamilyProperty.OverrideMetadata(typeof(MotorBase), new FrameworkPropertyMetadata(new FontFamily("Arial")));
            FontSizeProperty.OverrideMetadata(typeof(MotorBase), new FrameworkPropertyMetadata(25.0));
        }
        #endregion
        
        #region Private Methods 
        /// <summary>
        /// Handles when the control is loaded.
        /// </summary>
        ///
        private void MotorBase_Loaded(object sender, RoutedEventArgs e)
        {
            AnimateSpeed();
        }
        /// <summary>
        /// Animate the speed.
        /// </summary>
        ///
        private void AnimateSpeed()
        {
            // Any exception from the lookup or the animation setup is caught and discarded, and
            // the indicator keeps its current animation.
            try
            {
                #region Indicator Opacity Animation 
                // A new animation is built on each call, and starting it replaces any running
                // opacity animation on the indicator, so the fade restarts from 0.
                DoubleAnimation opacityAnimate = new DoubleAnimation();
                opacityAnimate.From = 0;
                opacityAnimate.To = 1;
                opacityAnimate.RepeatBehavior = RepeatBehavior.Forever;
                // AutoReverse makes each cycle fade in and then back out, so one full pulse lasts
                // twice the computed duration.
                opacityAnimate.AutoReverse = true;
                
                Shape indicatorShape;
                // If the part is missing or is not a Shape, the cast yields null and the indicator
                // is left alone.
                indicatorShape = Template.FindName("PART_Indicator", this) as Shape;

                if (indicatorShape != null)
                {
                    // Zero speed takes the else branch.
                    if (MotorSpeed != double.NaN && Math.Abs(MotorSpeed) > 0)
                    {
                        // Milliseconds per fade are 100000 / |speed|, so speed 500 or -500 gives
                        // 200 ms fading in and 200 ms fading out.
                        double durationTime = (1 / (Math.Abs(MotorSpeed))) * 100000;

                        // Durations below half a millisecond, meaning magnitudes above 200000,
                        // become zero.
                        if (durationTime < 0.5)
                            durationTime = 0;
                        opacityAnimate.Duration = new Duration(TimeSpan.FromMilliseconds(durationTime));
                        indicatorShape.BeginAnimation(OpacityProperty, opacityAnimate);
                    }
                    else
                    {
                        // Passing null removes the opacity animation, so opacity falls back to its
                        // base value.
                        indicatorShape.BeginAnimation(OpacityProperty, null);
                    }
                }

                #endregion

            }

            catch (Exception)
            {
            }
        }

        #endregion
        
        #region Instance Properties 
        /// <summary>
        /// Get or set the indicators brush.
        /// </summary>
        ///
        [Description("Get or set the indicators brush.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush IndicatorBrush
        {
            get { return GetValue(IndicatorBrushProperty) as Brush; }
            set { SetValue(IndicatorBrushProperty, value); }
        }
        /// <summary>
        /// Get or set the minor background brush.
        /// </summary>
        ///
        [Description("Get or set the minor background brush.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush Background1
        {
            get { return GetValue(Background1Property) as Brush; }
            set { SetValue(Background1Property, value); }
        }
        /// <summary>
        /// Get or set the motor speed.
        /// </summary>
        ///
        [Description("Get or set the motor speed.")]
        [Category("Value")]
        [Browsable(true)]
        public double MotorSpeed
        {
            get 
            {
                // A null stored value reads as speed 0, which AnimateSpeed treats as stopped.
                if (GetValue(MotorSpeedProperty) == null) 
                    return 0;
                else
                  return (double)GetValue(MotorSpeedProperty); 
            }
            set { SetValue(MotorSpeedProperty, value); }
        }
        /// <summary>
        /// Get or set the control caption.
        /// </summary>
        ///
        [Description("Get or set the control caption.")]
        [Category("Text")]
        [Browsable(true)]
        public object Caption
        {
            // Caption accepts any object but stores its ToString text, so setting 42 stores "42"
            // and the getter returns a string; null is stored as null.
            get { return GetValue(CaptionProperty) as string; }
            set { SetValue(CaptionProperty, value == null ? null : value.ToString()); }
        }
        #endregion

        #region Overrides 
        /// <summary>
        /// Occurs when a property is changed.
        /// </summary>
        ///
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Every property change arrives here, but only MotorSpeed restarts or stops the
            // indicator animation.
            if (e.Property == MotorSpeedProperty)
            {
                AnimateSpeed();
            }


        }
        #endregion
    }
}
