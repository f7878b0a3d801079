/*
 * Provides a five-button direction pad. Its templated arrow buttons and center button are found by
 * name once the control loads, and their presses become key-press notifications through the base
 * class. Loading wires mouse-down handlers to the parts named BtnEnter, BtnUp, BtnDown, BtnRight
 * and BtnLeft, then pushes the current ArrowDesign into the four arrow buttons. Later design
 * changes are pushed by the property-change override and by the property setter. The static
 * constructor replaces several inherited defaults with gradients and layout values for this type.
 * Template lookups run inside try blocks with empty catches, so a template lacking a named part
 * ends that step silently.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ZalveFen.Buttons;
using ZalveFen.Common.BaseClasses;

namespace ZalveFen.Keypads
{
    /// <summary>
    /// Arrow Keypad
    /// </summary>
    public class ArrowKeypad : KeypadBase
    {
        #region Dependency properties
        /// <summary>
        /// Button content
        /// </summary>
        public static readonly DependencyProperty ButtonContentProperty =
            DependencyProperty.Register("ButtonContent", typeof(Object), typeof(ArrowKeypad),
            new PropertyMetadata("ENTER"));

        /// <summary>
        /// Arrow border brush
        /// </summary>
        public static readonly DependencyProperty ArrowBorderBrushProperty =
            DependencyProperty.Register("ArrowBorderBrush", typeof(System.Windows.Media.Brush), typeof(ArrowKeypad),
            new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Arrow Design
        /// </summary>
        public static readonly DependencyProperty ArrowDesignProperty =
            DependencyProperty.Register("ArrowDesign", typeof(ArrowButton.ArrowType), typeof(ArrowKeypad),
            new PropertyMetadata(ArrowButton.ArrowType.Pointer));

        /// <summary>
        /// Arrow Background
        /// </summary>
        public static readonly DependencyProperty ArrowBackgroundProperty =
            DependencyProperty.Register("ArrowBackground", typeof(System.Windows.Media.Brush), typeof(ArrowKeypad),
            new PropertyMetadata(new LinearGradientBrush(Colors.White, Colors.DarkGray, new Point(1, 1), new Point(0, 0.5))));

        /// <summary>
        /// Arrow size
        /// </summary>
        public static readonly DependencyProperty ArrowSizeProperty =
            DependencyProperty.Register("ArrowSize", typeof(double), typeof(ArrowKeypad),
            new PropertyMetadata((double)12));
        #endregion

        /// <summary>
        /// Arrow Keypad Constructor
        /// </summary>
        public ArrowKeypad()
            : base("ZalveFen.Keypads.ArrowKeypad")
        {
            // Template parts exist only after the template is applied, so wiring waits for Loaded.
            // Loaded can be raised more than once when the control re-enters the visual tree,
            // which is why the handlers detach before attaching.
            Loaded += new RoutedEventHandler(ArrowKeypad_Loaded);
        }

        /// <summary>
        /// Static constructor
        /// </summary>
        static ArrowKeypad()
        {
            // \Bodymain
            LinearGradientBrush linearbrush = new LinearGradientBrush();
            // The body gradient runs from Gainsboro at offset 0 to Black at 1. With no start or
            // end point set, it follows the brush's default diagonal from top-left to
            // bottom-right. This one instance becomes the default of both Background and
            // BorderBrush.
            GradientStop gradientstop = new GradientStop(Colors.Gainsboro, .0);
            GradientStop gradientstop1 = new GradientStop(Colors.Black, 1);
            linearbrush.GradientStops.Add(gradientstop);
            linearbrush.GradientStops.Add(gradientstop1);

            //\Button
            LinearGradientBrush redbrush = new LinearGradientBrush();
            // The default button face runs from OrangeRed to DarkRed.
            GradientStop redstop = new GradientStop(Colors.OrangeRed, .0);
            GradientStop redstop1 = new GradientStop(Colors.DarkRed, 1);
            redbrush.GradientStops.Add(redstop);
            redbrush.GradientStops.Add(redstop1);          

            //\Minor Button
            LinearGradientBrush linearbrush2 = new LinearGradientBrush();
            // The minor-button gradient reuses the Gainsboro stop object from the body brush at
            // offset 0 and ends at DimGray.
            GradientStop gradientstop2 = new GradientStop(Colors.DimGray, 1);
            linearbrush2.GradientStops.Add(gradientstop);
            linearbrush2.GradientStops.Add(gradientstop2);            

            // \Inner Border brush
            LinearGradientBrush linearbrush3 = new LinearGradientBrush();
            // The inner border gradient starts at WhiteSmoke and reuses the Black stop at offset
            // 1.
            GradientStop gradientstop3 = new GradientStop(Colors.WhiteSmoke, .0);
            linearbrush3.GradientStops.Add(gradientstop3);
            linearbrush3.GradientStops.Add(gradientstop1);

            #region Class Properties Default Settings
            // Overrides dependency properties ...
            BackgroundProperty.OverrideMetadata(typeof(ArrowKeypad),
                new FrameworkPropertyMetadata(linearbrush));

            // These overrides use plain PropertyMetadata, matching how KeypadBase registered these
            // properties. The inherited framework properties such as Background must be overridden
            // with FrameworkPropertyMetadata instead.
            ButtonBackgroundProperty.OverrideMetadata(typeof(ArrowKeypad),
                new PropertyMetadata(redbrush));

            MinorButtonBackgroundProperty.OverrideMetadata(typeof(ArrowKeypad),
                new PropertyMetadata(linearbrush2));

            BorderThicknessProperty.OverrideMetadata(typeof(ArrowKeypad),
                new FrameworkPropertyMetadata(new Thickness(5)));

            // Center becomes this type's default. Because KeypadBase rejects Stretch, Center is
            // also the value restored when Stretch is first assigned.
            HorizontalContentAlignmentProperty.OverrideMetadata(typeof(ArrowKeypad),
                new FrameworkPropertyMetadata(HorizontalAlignment.Center));

            PaddingProperty.OverrideMetadata(typeof(ArrowKeypad),
                new FrameworkPropertyMetadata(new Thickness(-20)));

            BorderBrushProperty.OverrideMetadata(typeof(ArrowKeypad),
                new FrameworkPropertyMetadata(linearbrush));

            InnerBorderBrushProperty.OverrideMetadata(typeof(ArrowKeypad),
                new PropertyMetadata(linearbrush3));
            #endregion
        }

        /// <summary>
        /// This function wires a keypad
        /// </summary>
        /// <param name="btnName"></param>
        private void WireEvent(String btnName)
        {
            // Any failure here ends in the empty catch below and leaves that button unwired
            // without notice. This includes a missing part or one of another type, either of which
            // leaves the cast null.
            try
            {
                // The Loaded handler wires BtnEnter itself and passes only the four arrow names
                // here.
                if (btnName == "BtnEnter")
                {
                    ZalveFen.Buttons.GenericButton newEventButton =
                        Template.FindName(btnName, this) as ZalveFen.Buttons.GenericButton;
                    newEventButton.PreviewMouseDown += new MouseButtonEventHandler(gbtn_PreviewMouseDown);
                }

                else
                {
                    ZalveFen.Buttons.ArrowButton newEventButton =
                        Template.FindName(btnName, this) as ZalveFen.Buttons.ArrowButton;
                    // Detaching first keeps one subscription per button when Loaded fires again. A
                    // new delegate for the same method and target compares equal, so -= removes
                    // the earlier one, and removing a handler that was never added does nothing.
                    // Without this, each reload would add another handler and one press would
                    // raise several notifications.
                    newEventButton.PreviewMouseDown -= new MouseButtonEventHandler(btnArrow_PreviewMouseDown);
                    newEventButton.PreviewMouseDown += new MouseButtonEventHandler(btnArrow_PreviewMouseDown);
                }
            }

            catch (Exception err)
            {
            }
        }

        /// <summary>
        /// Mouse Down Event Handler for Arrow buttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnArrow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The pressed button arrives as sender, and its Name decides which direction string is
            // raised.
            ZalveFen.Buttons.ArrowButton newEventButton = sender as ZalveFen.Buttons.ArrowButton;
            String btnName = newEventButton.Name.ToString();

            // Names outside the four cases raise nothing. PreviewMouseDown is not filtered by
            // ChangedButton, so the left, right or middle mouse button each produce a
            // notification, and it fires on press rather than on release.
            switch (btnName)
            {
                case "BtnUp":
                    FireOnKeyPressed("Up");
                    break;

                case "BtnDown":
                    FireOnKeyPressed("Down");
                    break;

                case "BtnRight":
                    FireOnKeyPressed("Right");
                    break;

                case "BtnLeft":
                    FireOnKeyPressed("Left");
                    break;
            }
        }

        /// <summary>
        /// Mouse Down Event Handler for
        /// the center button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gbtn_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The center button always reports the string Enter, regardless of ButtonContent,
            // whose default is ENTER.
            FireOnKeyPressed("Enter");
        }

        /// <summary>
        /// Editor loaded!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ArrowKeypad_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // BtnEnter is looked up first. If it is missing, the dereference below throws, and
                // the catch then skips the arrow wiring and the design update as well.
                GenericButton newEventButton =
                   Template.FindName("BtnEnter", this) as GenericButton;
                // Detaching and reattaching keeps a single subscription across repeated Loaded
                // events.
                newEventButton.PreviewMouseDown -= new MouseButtonEventHandler(gbtn_PreviewMouseDown);
                newEventButton.PreviewMouseDown += new MouseButtonEventHandler(gbtn_PreviewMouseDown);

                WireEvent("BtnDown");
                WireEvent("BtnUp");
                WireEvent("BtnRight");
                WireEvent("BtnLeft");
                // An ArrowDesign assigned before the template existed could not reach the buttons,
                // because the parts were not there yet; this call applies it now.
                ChangeArrowDesign(ArrowDesign);
            }

            catch (Exception ex) { }
        }

        /// <summary>
        /// Called when a dependency property has changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Handling the change here covers XAML, bindings, styles and animations, which set the
            // dependency property directly without going through the CLR setter.
            base.OnPropertyChanged(e);

            // Change the arrow design.
            if (e.Property == ArrowDesignProperty)
                ChangeArrowDesign(ArrowDesign);
        }

        /// <summary>
        /// This function changes the design of the arrows
        /// </summary>
        /// <param name="newValue"></param>
        protected void ChangeArrowDesign(ArrowButton.ArrowType newValue)
        {
            // A null Template or a failed lookup throws into the empty catch, leaving the buttons
            // as they were.
            try
            {
                ZalveFen.Buttons.ArrowButton arrowButtonUp =
                    Template.FindName("BtnUp", this) as ZalveFen.Buttons.ArrowButton;

                ZalveFen.Buttons.ArrowButton arrowButtonDown =
                    Template.FindName("BtnDown", this) as ZalveFen.Buttons.ArrowButton;

                ZalveFen.Buttons.ArrowButton arrowButtonRight =
                    Template.FindName("BtnRight", this) as ZalveFen.Buttons.ArrowButton;

                ZalveFen.Buttons.ArrowButton arrowButtonLeft =
                    Template.FindName("BtnLeft", this) as ZalveFen.Buttons.ArrowButton;

                // All four arrows must be found; if any is absent, no button changes, so a design
                // is never applied to only some of them.
                if (arrowButtonUp != null && arrowButtonDown != null && arrowButtonRight != null && arrowButtonLeft != null)
                {
                    // Each listed case assigns the same value to all four buttons. A value other
                    // than Pointer, Barbed or Triangle leaves them unchanged.
                    switch (newValue)
                    {
                        case ArrowButton.ArrowType.Pointer:
                            arrowButtonUp.ArrowDesign = ArrowButton.ArrowType.Pointer;
                            arrowButtonDown.ArrowDesign = ArrowButton.ArrowType.Pointer;
                            arrowButtonRight.ArrowDesign = ArrowButton.ArrowType.Pointer;
                            arrowButtonLeft.ArrowDesign = ArrowButton.ArrowType.Pointer;
                            break;

                        case ArrowButton.ArrowType.Barbed:
                            arrowButtonUp.ArrowDesign = ArrowButton.ArrowType.Barbed;
                            arrowButtonDown.ArrowDesign = ArrowButton.ArrowType.Barbed;
                            arrowButtonRight.ArrowDesign = ArrowButton.ArrowType.Barbed;
                            arrowButtonLeft.ArrowDesign = ArrowButton.ArrowType.Barbed;
                            break;

                        case ArrowButton.ArrowType.Triangle:
                            arrowButtonUp.ArrowDesign = ArrowButton.ArrowType.Triangle;
                            arrowButtonDown.ArrowDesign = ArrowButton.ArrowType.Triangle;
                            arrowButtonRight.ArrowDesign = ArrowButton.ArrowType.Triangle;
                            arrowButtonLeft.ArrowDesign = ArrowButton.ArrowType.Triangle;
                            break;
                    }
                }
            }

            catch (Exception err) { }
        }

        #region Properties
        /// <summary>
        /// Get or set the button content
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the button content.")]
        public Object ButtonContent
        {
            // The default content is the string ENTER; the type is object, so any content can be
            // assigned.
            get { return this.GetValue(ButtonContentProperty); }
            set { this.SetValue(ButtonContentProperty, value); }
        }

        /// <summary>
        /// Get or set the arrow size
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("Get or set the arrow size.")]
        public double ArrowSize
        {
            // A null stored value yields NaN; otherwise the boxed double, 12 by default, is
            // unboxed.
            get { return (this.GetValue(ArrowSizeProperty) == null ? Double.NaN : (double)this.GetValue(ArrowSizeProperty)); }
            set { this.SetValue(ArrowSizeProperty, value); }
        }

        /// <summary>
        /// Get or set the design of the arrow button
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the arrow design.")]
        [Browsable(true)]
        public ArrowButton.ArrowType ArrowDesign
        {
            get { return (ArrowButton.ArrowType)this.GetValue(ArrowDesignProperty); }
            set 
            {   
                // SetValue raises OnPropertyChanged when the value actually changes, and that
                // override already calls ChangeArrowDesign, so a change made through this setter
                // applies the design twice. Assigning the current value again skips the
                // notification but still runs the direct call.
                this.SetValue(ArrowDesignProperty, value);
                ChangeArrowDesign(value);
            }
        }

        /// <summary>
        /// Get or set the arrow background
        /// </summary>
        [Description("Get or set the arrow background.")]
        [Browsable(true)]
        [Category("Brushes")]
        public Brush ArrowBackground
        {
            // The default is a White-to-DarkGray gradient running from the bottom-right corner
            // toward the middle of the left edge.
            get { return this.GetValue(ArrowBackgroundProperty) as System.Windows.Media.Brush; }
            set { this.SetValue(ArrowBackgroundProperty, value); }
        }

        /// <summary>
        /// Get or set the arrow border brush
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the arrow border brush.")]
        [Category("Brushes")]
        public Brush ArrowBorderBrush
        {
            // Solid Black by default.
            get { return this.GetValue(ArrowBorderBrushProperty) as System.Windows.Media.Brush; }
            set { this.SetValue(ArrowBorderBrushProperty, value); }
        }
        #endregion
    }
}
