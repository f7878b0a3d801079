/*
 * Turns the template's buttons into a number pad whose typed keys build up on a seven-segment LED
 * panel that is found in the template by name. When the control loads, each digit, clear and enter
 * button gets a left-button handler. A press first edits the panel's text through ChangeValue and
 * then reports the button's text through the base class's key event. The panel itself holds the
 * current text, so every read and write looks it up again with Template.FindName and does nothing
 * when the panel is not there. The static constructor sets this type's default look. The
 * property-change override keeps the clear and enter font size and the panel's corner radius in
 * step with the control's own settings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System;
using ZalveFen.Common.BaseClasses;
using ZalveFen.LEDDisplays;
using ZalveFen.Buttons;

namespace ZalveFen.Keypads
{
    /// <summary>
    /// Interaction logic for NumericKeypad.xaml.cs
    /// This control is based on Common.BaseClasses.KeypadBase.cs.
    /// </summary>
    public class NumericKeypad : KeypadBase
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public NumericKeypad() : base("ZalveFen.Keypads.NumericKeypad")
        {
            // Wiring waits for Loaded because the named buttons and the LED panel exist only once
            // the template has been applied; FindName finds nothing before that.
            Loaded += NumericKeypad_Loaded;
        }
        #endregion

        #region Events

        #region WireEvent(String btnName)
        /// <summary>
        /// Helper methods.
        /// Wires button event to notify user key press.
        /// </summary>
        /// <param name="btnName"></param>
        private void WireEvent(string btnName)
        {
            try
            {
                // FindName returns null for a part name the template lacks, so the cast yields
                // null and the next line throws; the catch leaves just that button unwired.
                GenericButton btn = (Template.FindName(btnName, this) as GenericButton);
                btn.PreviewMouseLeftButtonDown -= gbtn_PreviewMouseLeftButtonDown;
                btn.PreviewMouseLeftButtonDown += gbtn_PreviewMouseLeftButtonDown;
            }
            catch (Exception) { }
        }
        #endregion

        #region gbtn_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        /// <summary>
        /// Helper methods.
        /// Event handles for button pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gbtn_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The button's Content text is the key value, so the clear and enter buttons must show
            // exactly CLEAR and ENTER for ChangeValue to treat them specially.
            GenericButton gbtn = sender as GenericButton;
            // The display is updated before the event fires, so a listener reading LEDDisplayValue
            // in its handler already sees the new digit. For ENTER the display is left as it is
            // and only the event reports the press.
            ChangeValue(gbtn.Content.ToString());
            FireOnKeyPressed(gbtn.Content.ToString());
        }
        #endregion

        #region NumericKeypad_Loaded(object sender, RoutedEventArgs e)
        /// <summary>
        /// Loade event handler.  Wire events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericKeypad_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each call has its own try/catch, so one missing part does not stop the others
                // from being wired.
                WireEvent("PART_Button0");
                WireEvent("PART_Button1");
                WireEvent("PART_Button2");
                WireEvent("PART_Button3");
                WireEvent("PART_Button4");
                WireEvent("PART_Button5");
                WireEvent("PART_Button6");
                WireEvent("PART_Button7");
                WireEvent("PART_Button8");
                WireEvent("PART_Button9");
                WireEvent("PART_ButtonClear");
                WireEvent("PART_ButtonEnter");

                // Reapplies the font size, corner radius and display value now that the template's
                // parts exist; changes made before load reached OnPropertyChanged but found no
                // parts to update.
                ChangeFontSize(FontSize);
                ChangeLEDCornerRadius(ButtonInnerCornerRadius);
                ChangeLEDDisplayValue((string)GetValue(LEDDisplayValueProperty));
            }
            catch (Exception) { }
        }
        #endregion

        #endregion

        #region Properties

        #region DependencyProperty

        #region LEDDisplayValue
        /// <summary>
        /// Get or set the LED display value.
        /// </summary>
        [Description("Get or set the LED display value."),
         Category("Value"),
         Browsable(true)]
        public string LEDDisplayValue
        {
            set
            {
                // Stores the value and also pushes it straight to the panel. There a string longer
                // than the panel's digit count is rejected whole, and a null is dropped by the
                // catch.
                SetValue(LEDDisplayValueProperty, value);
                ChangeLEDDisplayValue(value);
            }
            get
            {
                // The value is read back from the panel rather than from the dependency property,
                // so it reflects typed keys and returns null until the template has created
                // LEDPanel.
                LEDPanelSevenSegment led = (Template.FindName("LEDPanel", this) as LEDPanelSevenSegment);

                if (led == null) return null;
                else return led.LEDDisplayValue;
            }
        }

        /// <summary>
        /// Keypad display value dependency property.
        /// </summary>
        public static readonly DependencyProperty LEDDisplayValueProperty =
                               DependencyProperty.Register("LEDDisplayValue", typeof(String), typeof(NumericKeypad),
                               new PropertyMetadata(""));
        #endregion

        #region LEDBrush
        /// <summary>
        /// Get or set the LED brush.
        /// </summary>
        [Description("Get or set the LED brush."),
         Category("Brushes"),
         Browsable(true)]
        public Brush LEDBrush
        {
            set
            {
                SetValue(LEDBrushProperty, value);
            }
            get
            {
                return GetValue(LEDBrushProperty) as Brush;
            }
        }

        /// <summary>
        /// LED brush dependency property.
        /// </summary>
        public static readonly DependencyProperty LEDBrushProperty =
                               DependencyProperty.Register("LEDBrush", typeof(System.Windows.Media.Brush), typeof(NumericKeypad),
                               new PropertyMetadata(new SolidColorBrush(Colors.Firebrick)));

        #endregion

        #region LEDScreenBackground
        /// <summary>
        /// Get or set the LED screen background.
        /// </summary>
        [Description("Get or set the LED screen background."),
         Category("Brushes"),
         Browsable(true)]
        public System.Windows.Media.Brush LEDScreenBackground
        {
            set
            {
                SetValue(LEDScreenBackgroundProperty, value);
            }
            get
            {
                return GetValue(LEDScreenBackgroundProperty) as Brush;
            }
        }

        /// <summary>
        /// LED screen background brush dependency property.
        /// </summary>
        public static readonly DependencyProperty LEDScreenBackgroundProperty =
                               DependencyProperty.Register("LEDScreenBackground", typeof(Brush), typeof(NumericKeypad),
                               new PropertyMetadata(new SolidColorBrush(Colors.Lime)));

        #endregion

        #region PaddingLED
        /// <summary>
        /// Get or set the padding LED.
        /// </summary>
        [Description("Get or set the padding LED."),
         Category("Appearance"),
         Browsable(true)]
        public Thickness PaddingLED
        {
            set
            {
                SetValue(PaddingLEDProperty, value);
            }
            get
            {
                // The unboxing cast matches the registration, which gives this property the type
                // Thickness and a Thickness default of 25 on every side.
                return (Thickness)GetValue(PaddingLEDProperty);
            }
        }

        /// <summary>
        /// Padding between screen and ouuter border.
        /// </summary>
        public static readonly DependencyProperty PaddingLEDProperty =
                               DependencyProperty.Register("PaddingLED", typeof(Thickness), typeof(NumericKeypad),
                               new PropertyMetadata(new Thickness(25)));

        #endregion

        #region LEDScreenCornerRadius
        /// <summary>
        /// Get or set the led screen corner radius.
        /// </summary>
        [Description("Get or set the led screen corner radius."),
         Category("Appearance"),
         Browsable(true)]
        public CornerRadius LEDScreenCornerRadius
        {
            set
            {
                SetValue(LEDScreenCornerRadiusProperty, value);
            }
            get
            {
                // The registered default is CornerRadius(100); nothing in this class reads it,
                // since the panel's corners follow ButtonInnerCornerRadius instead.
                return (CornerRadius)GetValue(LEDScreenCornerRadiusProperty);
            }
        }
        /// <summary>
        /// LED corner radius dependency property.
        /// </summary>
        public static readonly DependencyProperty LEDScreenCornerRadiusProperty =
                               DependencyProperty.Register("LEDScreenCornerRadius", typeof(CornerRadius), typeof(NumericKeypad),
                               new PropertyMetadata(new CornerRadius(100)));

        #endregion

        #region LEDBorderThickness
        /// <summary>
        /// Gset or set the led screen border thickness.
        /// </summary>
        [Description("Get or set the led screen border thickness."),
         Category("Appearance"),
         Browsable(true)]
        public Thickness LEDBorderThickness
        {
            set
            {
                SetValue(LEDBorderThicknessProperty, value);
            }
            get
            {
                return (Thickness)GetValue(LEDBorderThicknessProperty);
            }
        }

        /// <summary>
        /// LED border thickness.
        /// </summary>
        public static readonly DependencyProperty LEDBorderThicknessProperty =
                               DependencyProperty.Register("LEDBorderThickness", typeof(Thickness), typeof(NumericKeypad),
                               new PropertyMetadata(new Thickness(25)));

        #endregion

        #endregion

        #endregion

        #region Property Metadata
        /// <summary>
        /// Static constructor.
        /// </summary>
        static NumericKeypad()
        {
            #region Create brushes

            // These gradient stops will be re-used many times...
            GradientStop white = new GradientStop(Colors.White, 0.0); // first stop
            // The white stop declared above and these stops are shared between several brushes
            // below; white at offset 0 starts all four gradients.
            GradientStop black = new GradientStop(Colors.Black, 0.3);  // second stop
            GradientStop white1 = new GradientStop(Colors.White, 0.7); // third stop
            GradientStop black1 = new GradientStop(Colors.Black, 1.0); // fourth stop
            // The grey stops sit at 0.6 and 1.0. linearBrushGrey therefore blends from white to
            // DimGray by 0.6 and holds solid DimGray after that, while linearBrushWhite1 blends
            // over the full length.
            GradientStop grey = new GradientStop(Colors.DimGray, 0.6);
            GradientStop grey1 = new GradientStop(Colors.DimGray, 1.0);

            // Button background brush
            LinearGradientBrush linearBrushGrey = new LinearGradientBrush();
            // Runs the button gradient from (0, 0.2) to (1, 0.8), a shallower diagonal than the
            // default (0,0) to (1,1) that the other three brushes keep.
            linearBrushGrey.StartPoint = new Point(0, 0.2);
            linearBrushGrey.EndPoint = new Point(1, 0.8);
            linearBrushGrey.GradientStops.Add(white);
            linearBrushGrey.GradientStops.Add(grey);

            // Background brush
            LinearGradientBrush linearBrushWhite = new LinearGradientBrush();
            // The four stops alternate white and black at 0, 0.3, 0.7 and 1, giving two
            // light-to-dark bands along the diagonal; this brush becomes the control's default
            // Background.
            linearBrushWhite.GradientStops.Add(white);
            linearBrushWhite.GradientStops.Add(black);
            linearBrushWhite.GradientStops.Add(white1);
            linearBrushWhite.GradientStops.Add(black1);

            LinearGradientBrush linearBrushWhite1 = new LinearGradientBrush();
            linearBrushWhite1.GradientStops.Add(white);
            linearBrushWhite1.GradientStops.Add(grey1);

            LinearGradientBrush linearBrushWhite2 = new LinearGradientBrush();
            linearBrushWhite2.GradientStops.Add(white);
            linearBrushWhite2.GradientStops.Add(black1);
            #endregion

            #region OverrideMetadata()
            // OverrideMetadata changes the default only for NumericKeypad and types derived from
            // it, and local, style or template values still win. A second override for the same
            // type throws, so this must run once, which the static constructor does. The Control
            // properties take FrameworkPropertyMetadata because an override must use the original
            // registration's metadata type or one derived from it.
            Control.BackgroundProperty.OverrideMetadata(typeof(NumericKeypad),
                new FrameworkPropertyMetadata(linearBrushWhite));

            KeypadBase.ButtonBackgroundProperty.OverrideMetadata(typeof(NumericKeypad),
                       new PropertyMetadata(linearBrushGrey));

            KeypadBase.MinorButtonBackgroundProperty.OverrideMetadata(typeof(NumericKeypad),
                       new PropertyMetadata(linearBrushWhite1));

            Control.BorderThicknessProperty.OverrideMetadata(typeof(NumericKeypad),
                    new FrameworkPropertyMetadata(new Thickness(10)));

            KeypadBase.InnerBorderThicknessProperty.OverrideMetadata(typeof(NumericKeypad),
                       new PropertyMetadata(new Thickness(2D)));

            // The same linearBrushWhite2 instance is the default for both ButtonBorderBrush and
            // InnerBorderBrush.
            KeypadBase.ButtonBorderBrushProperty.OverrideMetadata(typeof(NumericKeypad),
                       new PropertyMetadata(linearBrushWhite2));

            Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(NumericKeypad),
                  new FrameworkPropertyMetadata(HorizontalAlignment.Center));

            Control.PaddingProperty.OverrideMetadata(typeof(NumericKeypad),
                  new FrameworkPropertyMetadata(new Thickness(12)));

            // Thickness takes left, top, right, bottom, so PaddingKeypad defaults to 20 on the top
            // edge and 10 on the other three.
            KeypadBase.PaddingKeypadProperty.OverrideMetadata(typeof(NumericKeypad),
                       new PropertyMetadata(new Thickness(10, 20, 10, 10)));

            Control.BorderBrushProperty.OverrideMetadata(typeof(NumericKeypad),
                  new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));

            KeypadBase.InnerBorderBrushProperty.OverrideMetadata(typeof(NumericKeypad),
                       new PropertyMetadata(linearBrushWhite2));

            KeypadBase.ButtonInnerBorderBrushProperty.OverrideMetadata(typeof(NumericKeypad),
                        new PropertyMetadata(new SolidColorBrush(Colors.Black)));

            KeypadBase.CaptionBrushProperty.OverrideMetadata(typeof(NumericKeypad),
                        new PropertyMetadata(new SolidColorBrush(Colors.White)));
            #endregion
        }
        #endregion

        #region Helpers

        #region SetFontSize(string btnName, double fontSize)
        /// <summary>
        /// Sets font size for button.
        /// </summary>
        /// <param name="btnName"></param>
        /// <param name="fontSize"></param>
        private void SetFontSize(string btnName, double fontSize)
        {
            try
            {
                // A template without this name makes btn null and the assignment throw; the catch
                // leaves that button's font unchanged.
                GenericButton btn = (Template.FindName(btnName, this) as GenericButton);
                btn.FontSize = fontSize;
            }
            catch (Exception) { }
        }
        #endregion

        #region OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        /// <summary>
        /// Make changes to various controls when a property's value changes.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // FontSize is inherited down the element tree, so this also runs when a parent's font
            // size changes, not just when it is set on the keypad.
            if (e.Property == Control.FontSizeProperty) ChangeFontSize(FontSize);
            if (e.Property == LEDDisplayValueProperty) ChangeLEDDisplayValue((string)e.NewValue);
            // Only the inner button corner radius drives the LED panel's shape.
            if (e.Property == KeypadBase.ButtonInnerCornerRadiusProperty) ChangeLEDCornerRadius(ButtonInnerCornerRadius);
        }
        #endregion

        #region ChangeFontSize(double newValue)
        /// <summary>
        /// Change font size of appropriate buttons.
        /// </summary>
        /// <param name="newValue"></param>
        protected void ChangeFontSize(double newValue)
        {
            try
            {
                // Clear and Enter get a smaller font than the control's FontSize: 28 becomes 20.
                // Anything below 1.4 is held at 1, so the size stays at least 1. The digit buttons
                // are not resized here.
                newValue /= 1.4;
                if (newValue < 1) newValue = 1;
                SetFontSize("PART_ButtonClear", newValue);
                SetFontSize("PART_ButtonEnter", newValue);
            }
            catch (Exception) { }
        }
        #endregion

        #region ChangeLEDCornerRadius(CornerRadius newValue)
        /// <summary>
        /// Manipulate inner LED corner radius to generate fun effect.
        /// </summary>
        /// <param name="newValue"></param>
        protected void ChangeLEDCornerRadius(CornerRadius newValue)
        {
            try
            {
                LEDPanelSevenSegment led = (Template.FindName("LEDPanel", this) as LEDPanelSevenSegment);
                // Each corner keeps 3.5/4.5 of its size, about 78%, so a button inner radius of 18
                // gives the panel 14 on that corner. The four arguments follow CornerRadius order:
                // top-left, top-right, bottom-right, bottom-left.
                led.CornerRadius1 = new CornerRadius(newValue.TopLeft - (newValue.TopLeft / 4.5),
                                                        newValue.TopRight - (newValue.TopRight / 4.5),
                                                        newValue.BottomRight - (newValue.BottomRight / 4.5),
                                                        newValue.BottomLeft - (newValue.BottomLeft / 4.5)
                                                        );
            }
            catch (Exception) { }
        }
        #endregion

        #region ChangeLEDDisplayValue(string newValue)
        /// <summary>
        /// Checks for maximum allowable string, and updates value.
        /// </summary>
        /// <param name="newValue"></param>
        protected void ChangeLEDDisplayValue(string newValue)
        {
            try
            {
                LEDPanelSevenSegment led = (Template.FindName("LEDPanel", this) as LEDPanelSevenSegment);
                // A null panel means the template has not created it, so the value is simply not
                // shown.
                if (led == null) return;
                // A value longer than LEDDisplayCount is rejected whole rather than cut down: with
                // 6 digits, 1234567 leaves the old text showing. A null newValue throws here and
                // is swallowed, which also leaves the panel unchanged.
                if (newValue.Length > led.LEDDisplayCount) return;
                led.LEDDisplayValue = newValue;
            }
            catch (Exception) { }
        }
        #endregion

        #region ChangeValue(string newValue)
        /// <summary>
        /// Update LED based on pressed key.
        /// </summary>
        /// <param name="newValue"></param>
        protected void ChangeValue(string newValue)
        {
            try
            {
                LEDPanelSevenSegment led = (Template.FindName("LEDPanel", this) as LEDPanelSevenSegment);
                if (led == null) return;
                // CLEAR empties the display without any length check, since an empty string always
                // fits.
                if (newValue == ("CLEAR")) led.LEDDisplayValue = "";
                // Ignore keypad item ENTER
                else if (newValue == ("ENTER")) { } // Don't do a thing...
                else
                {
                    // Only add if value is less than maximum allowable display
                    if ((led.LEDDisplayValue.Length + newValue.Length) > led.LEDDisplayCount) return;
                    // The length is checked before appending. With 4 digits and 123 shown,
                    // pressing 4 gives 1234, while a following 5 would need 5 places and is
                    // ignored. ChangeLEDDisplayValue then repeats the length test on the joined
                    // string.
                    ChangeLEDDisplayValue(led.LEDDisplayValue + (newValue));
                }
            }
            catch (Exception) { }
        }
        #endregion

        #endregion
    }
}
