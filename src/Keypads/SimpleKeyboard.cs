/*
 * Reports key presses from a templated letter-and-digit keyboard without keeping any typed text
 * itself. On load it looks up 43 named buttons in the template and attaches a handler to each: the
 * digits, A to Z, space, enter, backspace, delete and three punctuation keys. The handler passes
 * each button's Content text to the base class's key event and leaves any editing to whoever
 * listens. The static constructor builds this type's default brushes and sizes once. Changes to
 * ButtonFontSize keep the four command keys at a reduced font.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Buttons;
using ZalveFen.Common.BaseClasses;
using System.Windows.Input;

namespace ZalveFen.Keypads
{
    /// <summary>
    /// Interaction logic for SimpleKeyboard.cs
    /// </summary>
    public class SimpleKeyboard : KeypadBase
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public SimpleKeyboard() : base("ZalveFen.Keypads.SimpleKeyboard")
        {
            // Wiring waits for Loaded because the named buttons exist only after the template has
            // been applied.
            Loaded += SimpleKeyboard_Loaded;
        }
        #endregion

        #region Events

        #region WireEvent(string btnName)
        /// <summary>
        /// Helper methods.
        /// Wires button to notify when pressed.
        /// </summary>
        /// <param name="btnName"></param>
        private void WireEvent(string btnName)
        {
            try
            {
                // A name the template lacks gives null here, so the next line throws and the catch
                // leaves just that key unwired.
                GenericButton btn = (Template.FindName(btnName, this) as GenericButton);
                // PreviewMouseDown fires for any mouse button, so a right or middle click also
                // reports the key; NumericKeypad listens to the left button only.
                btn.PreviewMouseDown -= gbtn_PreviewMouseDown;
                btn.PreviewMouseDown += gbtn_PreviewMouseDown;
            }
            catch (Exception) { }
        }
        #endregion

        #endregion

        #region Property Metadata
        /// <summary>
        /// Static constructor.
        /// </summary>
        static SimpleKeyboard()
        {
            #region Create brushes
            GradientStop gs4 = new GradientStop(Colors.DarkGray, 0);
            GradientStop gs5 = new GradientStop(Colors.White, 0.7);
            GradientStop gs6 = new GradientStop(Colors.DarkGray, 0.3);
            // gs7, black at offset 1, is shared by the background brush and the button brush
            // below.
            GradientStop gs7 = new GradientStop(Colors.Black, 1);

            LinearGradientBrush linearBrushWhite = new LinearGradientBrush();
            linearBrushWhite.GradientStops.Add(gs4);
            linearBrushWhite.GradientStops.Add(gs5);
            linearBrushWhite.GradientStops.Add(gs6);
            linearBrushWhite.GradientStops.Add(gs7);

            RadialGradientBrush radialGradientBrush = new RadialGradientBrush();
            // The glare is drawn at 60% opacity as a small ellipse, 0.3 by 0.25 of the area,
            // centred near the top-left. Its gradient origin is pushed to the left edge at height
            // 0.35, and the brush becomes the GlareBrush default.
            radialGradientBrush.Opacity = 0.6;
            radialGradientBrush.Center = new Point(0.2, 0.2);
            radialGradientBrush.RadiusX = 0.3;
            radialGradientBrush.RadiusY = 0.25;
            radialGradientBrush.GradientOrigin = new Point(0, 0.35);

            GradientStop white = new GradientStop(Colors.White, 0.0);
            // Solid white holds from 0 to 0.05 of the radius before fading to transparent at 1.
            GradientStop white1 = new GradientStop(Colors.White, 0.05);
            GradientStop transparent = new GradientStop(Colors.Transparent, 1.0);
            radialGradientBrush.GradientStops.Add(white);
            radialGradientBrush.GradientStops.Add(white1);
            radialGradientBrush.GradientStops.Add(transparent);

            LinearGradientBrush linearTransparentBrush = new LinearGradientBrush();
            // Only EndPoint moves, so this gradient runs from the default top-left start to (0.4,
            // 1), mostly downward, from black at 0.2 to DimGray at 1.
            linearTransparentBrush.EndPoint = new Point(0.4, 1);

            GradientStop black05 = new GradientStop(Colors.Black, 0.2);
            GradientStop grey5 = new GradientStop(Colors.DimGray, 1.0);
            linearTransparentBrush.GradientStops.Add(black05);
            linearTransparentBrush.GradientStops.Add(grey5);

            // Button background brush
            LinearGradientBrush linearBrushGray = new LinearGradientBrush();
            // Everything before offset 0.106 is solid Gainsboro, and it then blends to black at 1
            // through the shared gs7.
            GradientStop gs8 = new GradientStop(Colors.Gainsboro, 0.106);

            linearBrushGray.GradientStops.Add(gs8);
            linearBrushGray.GradientStops.Add(gs7);

            // Minor button background brush
            LinearGradientBrush linearBrushCyan = new LinearGradientBrush();
            GradientStop gs11 = new GradientStop(Colors.LightCyan, 0);
            GradientStop gs12 = new GradientStop(Colors.DodgerBlue, 1);

            linearBrushCyan.GradientStops.Add(gs11);
            linearBrushCyan.GradientStops.Add(gs12);
            #endregion

            #region OverrideMetadata()
            // These override the defaults only for SimpleKeyboard and its derived types, and they
            // run once because the static constructor does. The Control properties need
            // FrameworkPropertyMetadata to match their original registration.
            Control.BackgroundProperty.OverrideMetadata(typeof(SimpleKeyboard), new FrameworkPropertyMetadata(linearBrushWhite));
            Control.BorderThicknessProperty.OverrideMetadata(typeof(SimpleKeyboard), new FrameworkPropertyMetadata(new Thickness(2)));
            Control.BorderBrushProperty.OverrideMetadata(typeof(SimpleKeyboard), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
            KeypadBase.ButtonBorderThicknessProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(new Thickness(2D)));
            // Button corner radii 20 outer and 15 inner are overridden only here; NumericKeypad
            // keeps the base defaults for both.
            KeypadBase.ButtonCornerRadiusProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(new CornerRadius(20)));
            KeypadBase.ButtonInnerCornerRadiusProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(new CornerRadius(15)));
            KeypadBase.ButtonBackgroundProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(linearBrushGray));
            KeypadBase.ButtonInnerBorderBrushProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(linearTransparentBrush));
            KeypadBase.ButtonInnerBorderThicknessProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(new Thickness(2)));
            KeypadBase.ButtonBorderBrushProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
            KeypadBase.MinorButtonBackgroundProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(linearBrushCyan));
            Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(SimpleKeyboard), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
            Control.PaddingProperty.OverrideMetadata(typeof(SimpleKeyboard), new FrameworkPropertyMetadata(new Thickness(8)));
            // Thickness order is left, top, right, bottom, so PaddingKeypad is 20 on the top and 2
            // elsewhere.
            KeypadBase.PaddingKeypadProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(new Thickness(2, 20, 2, 2)));
            KeypadBase.InnerBorderBrushProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(new SolidColorBrush(Colors.Black)));
            KeypadBase.InnerBorderThicknessProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(new Thickness(5)));
            KeypadBase.InnerCornerRadiusProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(new CornerRadius(3)));
            KeypadBase.GlareBrushProperty.OverrideMetadata(typeof(SimpleKeyboard), new PropertyMetadata(radialGradientBrush));
            #endregion
        }
        #endregion

        #region Helpers

        #region gbtn_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        /// <summary>
        /// Helper methods.
        /// Event handles for button pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gbtn_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GenericButton gbtn = sender as GenericButton;
            // The Content text is passed on as it is, so enter, backspace and delete report
            // whatever their buttons show, and nothing here edits text. The event is not marked
            // handled, so the button still receives the press.
            base.FireOnKeyPressed(gbtn.Content.ToString());
        }
        #endregion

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
                // A missing button makes btn null and the next line throw; the catch leaves its
                // font as it was.
                GenericButton btn = (Template.FindName(btnName, this) as GenericButton);
                btn.FontSize = fontSize;
            }
            catch (Exception) { }
        }
        #endregion

        #region SimpleKeyboard_Loaded(object sender, RoutedEventArgs e)
        /// <summary>
        /// Loade event handler.  Wire events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SimpleKeyboard_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each call has its own try/catch, so a missing key does not stop the rest from
                // being wired.
                WireEvent("Btn1");
                WireEvent("Btn2");
                WireEvent("Btn3");
                WireEvent("Btn4");
                WireEvent("Btn5");
                WireEvent("Btn6");
                WireEvent("Btn7");
                WireEvent("Btn8");
                WireEvent("Btn9");
                WireEvent("Btn0");
                WireEvent("BtnA");
                WireEvent("BtnB");
                WireEvent("BtnC");
                WireEvent("BtnD");
                WireEvent("BtnE");
                WireEvent("BtnF");
                WireEvent("BtnG");
                WireEvent("BtnH");
                WireEvent("BtnI");
                WireEvent("BtnJ");
                WireEvent("BtnK");
                WireEvent("BtnL");
                WireEvent("BtnM");
                WireEvent("BtnN");
                WireEvent("BtnO");
                WireEvent("BtnP");
                WireEvent("BtnQ");
                WireEvent("BtnR");
                WireEvent("BtnS");
                WireEvent("BtnT");
                WireEvent("BtnU");
                WireEvent("BtnV");
                WireEvent("BtnW");
                WireEvent("BtnX");
                WireEvent("BtnY");
                WireEvent("BtnZ");
                WireEvent("BtnSpaceBar");
                WireEvent("BtnEnter");
                WireEvent("BtnBackspace");
                WireEvent("BtnDelete");
                WireEvent("BtnComma");
                WireEvent("BtnPeriod");
                WireEvent("BtnQuestion");

                // Applies the current ButtonFontSize now that the parts exist; a change made
                // before load found no buttons to resize.
                ChangeFontSize(ButtonFontSize);
            }
            catch (Exception) { }
        }
        #endregion

        #region OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        /// <summary>
        /// Update controls when property changes.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // This keyboard scales its command keys from ButtonFontSize, whereas NumericKeypad
            // follows FontSize.
            if (e.Property == ButtonFontSizeProperty) ChangeFontSize(ButtonFontSize);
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
                // A ButtonFontSize of 21 gives these four keys 15, and values under 1.4 are held
                // at 1. Letters, digits and punctuation are not resized here.
                newValue /= 1.4;
                if (newValue < 1) newValue = 1;
                SetFontSize("BtnDelete", newValue);
                SetFontSize("BtnBackspace", newValue);
                SetFontSize("BtnSpaceBar", newValue);
                SetFontSize("BtnEnter", newValue);
            }
            catch (Exception) { }
        }
        #endregion

        #endregion
    }
}
