/*
 * Spins a blade element from the control's template at a rate set by MotorSpeed. The constructor
 * hooks Loaded, and both the Loaded handler and every change to MotorSpeed call AnimateSpeed.
 * AnimateSpeed looks up the template part PART_Blades, builds an endless 0 to 360 degree animation
 * on a new RotateTransform, and sets that transform as the part's render transform. The remaining
 * properties only hold brushes, a stroke thickness and a caption for a template to use. The static
 * constructor sets this type's defaults for several inherited properties.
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
    using System.Windows.Threading;

    using ZalveFen.Common;

    /// <summary>
    /// Fan base class used by FanBase derived motors.
    /// </summary>
    ///
    [DefaultProperty("MotorSpeed")]
    public class FanBase : ControlBase
    {
        #region Dependency Properties

        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(FanBase), new PropertyMetadata(8.0));
      
        /// <summary>
        /// Each registered default brush is one object shared by every instance that does not set
        /// its own value; the third argument is the gradient angle in degrees.
        /// </summary>
        public static readonly DependencyProperty Background1Property = DependencyProperty.Register("Background1", typeof(Brush), typeof(FanBase), new PropertyMetadata(new LinearGradientBrush(Colors.White, Colors.Black, 45)));
        public static readonly DependencyProperty BorderBrush1Property = DependencyProperty.Register("BorderBrush1", typeof(Brush), typeof(FanBase), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
        public static readonly DependencyProperty BladeBrushProperty = DependencyProperty.Register("BladeBrush", typeof(Brush), typeof(FanBase), new PropertyMetadata(new LinearGradientBrush(Colors.Gainsboro, Colors.Black, 45)));
        /// <summary>
        /// A full turn takes 100000 divided by this value, in milliseconds, and only values above
        /// zero animate.
        /// </summary>
        public static readonly DependencyProperty MotorSpeedProperty = DependencyProperty.Register("MotorSpeed", typeof(double), typeof(FanBase), new PropertyMetadata(0.0));
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(FanBase), new PropertyMetadata(""));
   
               
        #endregion

        #region Constructors 

        /// <summary>
        /// Create an instance of the class.
        /// </summary>
        public FanBase(string StyleName)
            : base(StyleName)
        {
            // Loaded fires after the template has been applied, so AnimateSpeed can find
            // PART_Blades here even if an earlier call from OnPropertyChanged found nothing.
            Loaded += new RoutedEventHandler(FanBase_Loaded);
        }

        #endregion

        #region Static Constructor 
        /// <summary>
        /// Initialize the class.
        /// </summary>
        static FanBase()
        {
            // OverrideMetadata changes the defaults only for FanBase and the types deriving from
            // it, and the static constructor runs it once before any instance exists.
            BorderBrushProperty.OverrideMetadata(typeof(FanBase), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
            FontFamilyProperty.OverrideMetadata(typeof(FanBase), new FrameworkPropertyMetadata(new FontFamily("Arial")));
            FontSizeProperty.OverrideMetadata(typeof(FanBase), new FrameworkPropertyMetadata(25.0));
            FontWeightProperty.OverrideMetadata(typeof(FanBase), new FrameworkPropertyMetadata(FontWeights.ExtraBold));
            
        }
        #endregion

        #region Private Methods 

        /// <summary>
        /// Occurs when the control is loaded.
        /// </summary>
        ///
        private void FanBase_Loaded(object sender, RoutedEventArgs e)
        {
            AnimateSpeed();
        }
        /// <summary>
        /// Animate accoring to the speed.
        /// </summary>
        ///
        private void AnimateSpeed()
        {
            // Any exception from the template lookup or the animation setup is caught and
            // discarded, and the blade transform stays as it was.
            try
            {
                // A new animation and a new transform are built on every call, so each speed
                // change restarts the rotation at 0 degrees rather than continuing from the
                // current angle.
                DoubleAnimation dblanimate = new DoubleAnimation();
                dblanimate.From = 0;
                dblanimate.To = 360;
                dblanimate.RepeatBehavior = RepeatBehavior.Forever;
                 // FindName resolves the named element inside the applied template; if it yields
                 // nothing that is a FrameworkElement, the method changes nothing.
                 FrameworkElement bladesElem=Template.FindName("PART_Blades", this) as FrameworkElement;

                 if (bladesElem != null)
                 {
                     // Zero and negative speeds take the else branch and stop the rotation.
                     if (MotorSpeed != double.NaN && MotorSpeed > 0)
                     {
                         // Milliseconds per full turn are 100000 / speed, so speed 100 gives 1000
                         // ms, speed 1000 gives 100 ms and speed 250000 gives 0.4 ms.
                         double durationTime = (1 / (Math.Abs(MotorSpeed)) * 100000);

                         // Periods below half a millisecond, which come from speeds above 200000,
                         // are set to zero.
                         if (durationTime < 0.5)
                             durationTime = 0;
                         dblanimate.Duration = new Duration(TimeSpan.FromMilliseconds(durationTime));
                         // The pivot is the centre of the blade element's rendered size as it is
                         // at the moment of this call.
                         RotateTransform rotateTransform = new RotateTransform(0, (bladesElem.ActualWidth / 2), (bladesElem.ActualHeight / 2));
                         // The animation starts on the transform before the transform is attached,
                         // and it repeats until the transform is replaced.
                         rotateTransform.BeginAnimation(RotateTransform.AngleProperty, dblanimate);
                         bladesElem.RenderTransform = rotateTransform;
                     }
                     else
                     {
                         // Setting Identity removes the rotation, and the previous transform goes
                         // away together with its running animation.
                         bladesElem.RenderTransform = Transform.Identity;
                     }
                    
                 }
            }

            catch (Exception)
            {
            }
        }
        #endregion
        
        #region Instance Properties 

        [Description("Get or set the stroke thickness.")]
        [Category("Appearance")]
        [Browsable(true)]
        public double StrokeThickness
        {
            get 
            {
                // A null stored value reads as NaN; otherwise the boxed double is unboxed.
                if (GetValue(StrokeThicknessProperty) == null) 
                    return double.NaN;
                else
                  return  (double)GetValue(StrokeThicknessProperty); 
            }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        [Description("Get or set The background 1 brush.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush Background1
        {
            get { return GetValue(Background1Property) as Brush; }
            set { SetValue(Background1Property, value); }
        }

        [Description("Get or set the border brush 1.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush BorderBrush1
        {
            get { return GetValue(BorderBrush1Property) as Brush; }
            set { SetValue(BorderBrush1Property, value); }
        }
        /// <summary>
        /// Get or set The Blade Brush is color of the fan blades.
        /// </summary>
        ///
        [Description("Get or set The Blade Brush is color of the fan blades.")]
        [Category("Brushes")]
        [Browsable(true)]
        public Brush BladeBrush
        {
            get { return GetValue(BladeBrushProperty) as Brush; }
            set { SetValue(BladeBrushProperty, value); }
        }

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

        [Description("Get or set the caption.")]
        [Category("Text")]
        [Browsable(true)]
        public string Caption
        {
            get { return GetValue(CaptionProperty) as string; }
            set { SetValue(CaptionProperty, value); }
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

            // Every dependency property change passes through here, but only MotorSpeed restarts
            // the animation, so other changes leave the running transform as it is.
            if (e.Property == MotorSpeedProperty)
            {
                AnimateSpeed();
            }
        }
        #endregion
        

    }
}
