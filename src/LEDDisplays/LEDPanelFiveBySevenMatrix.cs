using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using ZalveFen.Common.BaseClasses;
using System.Windows.Controls;

namespace ZalveFen.LEDDisplays
{
    /// <summary>
    /// Component that has multiple 5x7 matrix indicators that can display characters, numbers, and letters.
    /// There are multiple properties that are available for modification.
    /// </summary>
    public class LEDPanelFiveBySevenMatrix : LEDDisplayBase
    {
        //Dependency Property
        public static readonly DependencyProperty LEDDisplayCountProperty;
        public static readonly DependencyProperty LEDDisplayValueProperty;

        /// <summary>
        /// Constructor for the LED panel.
        /// </summary>
        public LEDPanelFiveBySevenMatrix()
            : base("ZalveFen.LEDDisplays.LEDPanelFiveBySevenMatrix")
        {
            Loaded += new RoutedEventHandler(LEDPanelFiveBySevenMatrix_Loaded);
        }

        /// <summary>
        /// Method that runs the first time the control is loaded.
        /// </summary>
        /// <param name="sender">Object that contains the event.</param>
        /// <param name="e">Event args that contain data related to the event.</param>
        void LEDPanelFiveBySevenMatrix_Loaded(object sender, RoutedEventArgs e)
        {
            ChangeDisplay(LEDDisplayCount);
        }
       
        /// <summary>
        /// Static constructor for the control.
        /// </summary>
        static LEDPanelFiveBySevenMatrix()
        {
            LEDDisplayCountProperty = DependencyProperty.Register("LEDDisplayCount", typeof(int), typeof(LEDPanelFiveBySevenMatrix), new PropertyMetadata(8));
            LEDDisplayValueProperty = DependencyProperty.Register("LEDDisplayValue", typeof(string), typeof(LEDPanelFiveBySevenMatrix), new PropertyMetadata("LEDPANEL"));

            // BorderBrush for LED Panel using Linear Gradient Brush
            LinearGradientBrush brush = new LinearGradientBrush();
            GradientStop gs1 = new GradientStop(Colors.Gainsboro, 0);
            GradientStop gs2 = new GradientStop(Colors.Black, .8);
            brush.GradientStops.Add(gs1);
            brush.GradientStops.Add(gs2);

            //BorderBrush for LED not turned on inside the LED Panel using a Linear Gradient Brush
            LinearGradientBrush brush1 = new LinearGradientBrush();
            brush1.EndPoint = new Point(0, 1);
            GradientStop gs3 = new GradientStop(Colors.White,1);
            GradientStop gs4 = new GradientStop(Colors.Black, 0);
            brush1.GradientStops.Add(gs3);
            brush1.GradientStops.Add(gs4);
            
            //Glare for the LED Panel using a Radial Gradient Brush
            RadialGradientBrush brush2 = new RadialGradientBrush();
            brush2.Opacity = .75;
            brush2.RadiusX = 1;
            brush2.RadiusY = .5;
            brush2.Center = new Point(.5, .3);
            brush2.GradientOrigin = new Point(.5, 0);
            GradientStop gs5 = new GradientStop(Colors.White, 0);
            GradientStop gs6 = new GradientStop(Colors.Transparent, 1);
            brush2.GradientStops.Add(gs5);
            brush2.GradientStops.Add(gs6);

            // Override default metadata with the new metadata.
            BackgroundProperty.OverrideMetadata(typeof(LEDPanelFiveBySevenMatrix), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
            BorderBrushProperty.OverrideMetadata(typeof(LEDPanelFiveBySevenMatrix), new FrameworkPropertyMetadata(brush));
            BorderThicknessProperty.OverrideMetadata(typeof(LEDPanelFiveBySevenMatrix), new FrameworkPropertyMetadata(new Thickness(10)));
            BorderThickness1Property.OverrideMetadata(typeof(LEDPanelFiveBySevenMatrix), new FrameworkPropertyMetadata(new Thickness(2)));
            BorderBrush1Property.OverrideMetadata(typeof(LEDPanelFiveBySevenMatrix), new PropertyMetadata(brush1));
            GlareBrushProperty.OverrideMetadata(typeof(LEDPanelFiveBySevenMatrix), new PropertyMetadata(brush2));
            CornerRadiusProperty.OverrideMetadata(typeof(LEDPanelFiveBySevenMatrix), new PropertyMetadata(new CornerRadius(15)));
            CornerRadius1Property.OverrideMetadata(typeof(LEDPanelFiveBySevenMatrix), new PropertyMetadata(new CornerRadius(5)));
            Background1Property.OverrideMetadata(typeof(LEDPanelFiveBySevenMatrix), new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));
        }
              
        /// <summary>
        /// Get or set the LED display count.
        /// </summary>
        [Category("Value")]
        [Description("Get or set the LED display count.")]
        [Browsable(true)]
        public int LEDDisplayCount
        {
            get { return (int)GetValue(LEDDisplayCountProperty); }
            set
            {
                SetValue(LEDDisplayCountProperty, value);
                ChangeDisplay(value);
            }
        }

        /// <summary>
        /// Get or set the LED display value.
        /// </summary>
        [Category("Value")]
        [Browsable(true)]
        [Description("Get or set the LED display value.")]
        public string LEDDisplayValue
        {
            get { return GetValue(LEDDisplayValueProperty) as string; }
            set
            {
                SetValue(LEDDisplayValueProperty, value);
                ChangeValue(value);
            }
        }
       
        /// <summary>
        /// Method that runs when a property on the control has changed.
        /// </summary>
        /// <param name="e">Event arguments that contain information on what property was changed and what the new value is.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == LEDDisplayCountProperty) ChangeDisplay(LEDDisplayCount);
            if (e.Property == LEDDisplayValueProperty) ChangeValue(LEDDisplayValue);
            if (e.Property == LEDBrushProperty || e.Property == CornerRadius2Property || e.Property == Background2Property || e.Property == LEDPulseProperty ||
                e.Property == LEDPulseDelayProperty || e.Property == LEDBrightnessProperty || e.Property == LEDOffOpacityProperty || e.Property == StrokeThicknessProperty ||
                e.Property == BorderBrush2Property) ChangeLEDSettings();
        }

        /// <summary>
        /// Change the LED settings on the control.
        /// </summary>
        protected void ChangeLEDSettings()
        {
            try
            {
                StackPanel stpDisplay = Template.FindName("stpDisplay", this) as StackPanel;
                if (stpDisplay == null) return;
                for (int i = 0; i <= stpDisplay.Children.Count - 1; i++)
                {
                    FiveBySevenMatrix Display = stpDisplay.Children[i] as FiveBySevenMatrix;
                    Display.LEDBrush = LEDBrush;
                    Display.CornerRadius = CornerRadius2;
                    Display.Background = Background2;
                    Display.LEDBrightness = LEDBrightness;
                    Display.LEDOffOpacity = LEDOffOpacity;
                    Display.LEDPulse = LEDPulse;
                    Display.LEDPulseDelay = LEDPulseDelay;
                    Display.BorderBrush1 = BorderBrush2;
                    Display.CornerRadius1 = CornerRadius2;
                    Display.BorderThickness1 = new Thickness(StrokeThickness);
                }
            }
            catch (Exception){}
        }
                              
        /// <summary>
        /// Change the number of LED displays.
        /// </summary>
        /// <param name="newValue">New display count received.</param>
        protected void ChangeDisplay(int newValue)
        {
            try
            {
                StackPanel stpDisplay = Template.FindName("stpDisplay", this) as StackPanel;
                if (stpDisplay == null) return;

                if(newValue <= 20 && newValue >= 1)
                {
                    stpDisplay.Children.Clear();
                    for (int i = 0; i < newValue; i++)
                    {
                        FiveBySevenMatrix newMatrix = new FiveBySevenMatrix();
                        newMatrix.LEDBrush = Brushes.Firebrick;
                        newMatrix.CornerRadius = new CornerRadius(300);
                        newMatrix.Background1 = Brushes.Transparent;
                        newMatrix.BorderBrush = Brushes.Transparent;
                        newMatrix.PaddingLED = new Thickness(45);
                        stpDisplay.Children.Add(newMatrix);
                    }
                    ChangeValue(LEDDisplayValue);
                    ChangeLEDSettings();
                }
            }
            catch (Exception){}
        }
       
        /// <summary>
        /// Change the LEDPanel based on the value received.
        /// </summary>
        /// <param name="newValue">New value received.</param>
        protected void ChangeValue(string newValue)
        {
            try
            {
                StackPanel stpDisplay = Template.FindName("stpDisplay", this) as StackPanel;
                if (stpDisplay == null || newValue == null) return;

                try
                {
                    for (int i = 0; i <= stpDisplay.Children.Count - 1; i++)
                    {
                        FiveBySevenMatrix Display = stpDisplay.Children[i] as FiveBySevenMatrix;
                        Display.LEDDisplayValue = "";
                    }
                }
                catch (Exception){}

                for (int i = 0; i < newValue.Length; i++)
                {
                    FiveBySevenMatrix Display = stpDisplay.Children[i] as FiveBySevenMatrix;
                    Display.LEDDisplayValue = newValue.Substring(i, 1);
                }
            }
            catch (Exception){}
        }
    }
}
