using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using ZalveFen.Common.BaseClasses;

namespace ZalveFen.LEDDisplays
{
    /// <summary>
    /// LED light for displaying on and off states.
    /// </summary>
    public class LEDLight : LEDDisplayBase
    {
        public static readonly DependencyProperty LEDIsOnProperty;

        /// <summary>
        /// Constructor for the LED light.
        /// </summary>
        public LEDLight()
            : base("ZalveFen.LEDDisplays.LEDLight")
        {
            Loaded += new RoutedEventHandler(LEDLight_Loaded);
        }

        /// <summary>
        /// Method that runs when the control is loaded.
        /// </summary>
        /// <param name="sender">Object that contains the event.</param>
        /// <param name="e">Event args that contain data related to the event.</param>
        private void LEDLight_Loaded(object sender, RoutedEventArgs e)
        {
            ChangeValue(LEDIsOn);
        }

        /// <summary>
        /// Static constructor for the LED light.
        /// </summary>
        static LEDLight()
        {
            LEDIsOnProperty = DependencyProperty.Register("LEDIsOn", typeof(bool), typeof(LEDLight), new PropertyMetadata(false));
             
            // Add outside border brush theme to light
            LinearGradientBrush brush = new LinearGradientBrush();
            GradientStop gs1 = new GradientStop(Colors.LightGray, 0);
            GradientStop gs2 = new GradientStop(Colors.Black, 1);
            brush.GradientStops.Add(gs1);
            brush.GradientStops.Add(gs2);

            // Add inside border brush theme to light
            LinearGradientBrush brush1 = new LinearGradientBrush();
            GradientStop gs3 = new GradientStop(Colors.White, 1);
            GradientStop gs4 = new GradientStop(Colors.Black, 0);
            brush1.GradientStops.Add(gs3);
            brush1.GradientStops.Add(gs4);

            // Add glare theme to light
            RadialGradientBrush brush2 = new RadialGradientBrush();
            brush2.Opacity = 0.6;
            brush2.RadiusX = 1;
            brush2.RadiusY = 1;
            brush2.Center = new Point(0, 0);
            brush2.GradientOrigin = new Point(0.3, 0.3);
            GradientStop gs5 = new GradientStop(Colors.White, 0);
            GradientStop gs6 = new GradientStop(Colors.Transparent, 0.9);
            brush2.GradientStops.Add(gs5);
            brush2.GradientStops.Add(gs6);

            // Override default styling on the light.
            BorderBrushProperty.OverrideMetadata(typeof(LEDLight), new FrameworkPropertyMetadata(brush));
            BorderThicknessProperty.OverrideMetadata(typeof(LEDLight), new FrameworkPropertyMetadata(new Thickness(5)));
            BorderBrush1Property.OverrideMetadata(typeof(LEDLight), new PropertyMetadata(brush1));
            GlareBrushProperty.OverrideMetadata(typeof(LEDLight), new PropertyMetadata(brush2));
            CornerRadius1Property.OverrideMetadata(typeof(LEDLight), new PropertyMetadata(new CornerRadius(300)));
            CornerRadiusProperty.OverrideMetadata(typeof(LEDLight), new PropertyMetadata(new CornerRadius(300)));
        }
       
        /// <summary>
        /// Get or set the LED on value.
        /// </summary>
        [Browsable(true)]
        [Category("Value")]
        [Description("Get or set the LED on value.")]
        public bool LEDIsOn
        {
            get { return (bool)GetValue(LEDIsOnProperty); }
            set { SetValue(LEDIsOnProperty, value); ChangeValue(value); }
        }

        /// <summary>
        /// Method that executes when a property on the control is changed.
        /// </summary>
        /// <param name="e">Dependency property change event args containing information on what property was changed and what the new value is.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == LEDIsOnProperty || e.Property == LEDBrightnessProperty || e.Property == LEDOffOpacityProperty ||
                e.Property == LEDPulseProperty || e.Property == LEDPulseDelayProperty) ChangeValue(LEDIsOn);
        }
        
        /// <summary>
        /// Method that changes the on/ff value of the light and easthetics that go with it.
        /// </summary>
        /// <param name="newValue">New value received.</param>
        protected void ChangeValue(bool newValue)
        {
            try
            {
                FrameworkElement LEDElement = Template.FindName("PART_LED", this) as FrameworkElement;
                if (LEDElement != null)
                {
                    if (newValue) LEDElement.Opacity = LEDBrightness;
                    else LEDElement.Opacity = LEDOffOpacity;
                    if (LEDIsOn) AnimateBrightness(LEDPulse);
                    else AnimateBrightness(false);
                }
            }
            catch (Exception){}
        }

        /// <summary>
        /// Method that turns on or off the pusing on the LED.
        /// </summary>
        /// <param name="blnOn">boolean that determines if the LED pulsates.</param>
        private void AnimateBrightness(bool blnOn)
        {
            try
            {
             
                DoubleAnimation animation = new DoubleAnimation();
                animation.From = LEDOffOpacity;
                animation.To = LEDBrightness;
                animation.RepeatBehavior = RepeatBehavior.Forever;
                animation.AutoReverse = true;

                FrameworkElement LEDElement = Template.FindName("PART_LED", this) as FrameworkElement;
                if (LEDElement != null)
                {
                    animation.Duration = new Duration(new TimeSpan(0, 0, 0, 0, LEDPulseDelay));
                    if (blnOn) LEDElement.BeginAnimation(OpacityProperty, animation);
                    else LEDElement.BeginAnimation(OpacityProperty, null);
                }

            }
            catch (Exception){}

        }
    }
}
