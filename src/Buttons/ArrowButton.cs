/*
 * Builds an arrow button on the shared base. The constructor names the embedded resource that
 * supplies its template, and the arrow itself is shaped in code by reaching into that template.
 * The design replaces the points of the polygon PART_Arrow, the direction rotates the canvas
 * canvasBtn about its centre, and the font size sets that canvas's margin. The Loaded handler
 * applies all three once the template parts exist, and OnPropertyChanged reapplies each when its
 * property changes later. Every helper swallows exceptions, so a template without these parts
 * leaves the arrow as drawn.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;
using ZalveFen.Common.BaseClasses;
using System.Windows.Shapes;

namespace ZalveFen.Buttons
{
    public class ArrowButton : CommonButtonBase
    {
        /// <summary>
        /// Chooses which point list ChangeArrowDesign copies into the polygon; Pointer is the
        /// registered default.
        /// </summary>
        public enum ArrowType
        { 
            Pointer,
            Barbed,
            Triangle
        }

        /// <summary>
        /// Mapped by ChangeArrowDirection to a clockwise rotation of the up-pointing shape: Up 0,
        /// Right 90, Down 180, Left -90 degrees.
        /// </summary>
        public enum ArrowOrientation
        { 
            Up,
            Down,
            Right,
            Left
        }

        /// <summary>
        /// When an arrow button is pressed, it appears a certain way. 
        /// This property is used to get or set the 'looks' of the button when pressed.
        /// </summary>
        public static readonly DependencyProperty PressedBrushProperty = DependencyProperty.Register("PressedBrush",
            typeof(Brush), typeof(ArrowButton), new PropertyMetadata(new LinearGradientBrush(Colors.YellowGreen, Colors.Green, 45.0)));

        /// <summary>
        /// Each arrow button has a different design, This property is used to Get or Set the Design of the button.
        /// </summary>
        public static readonly DependencyProperty ArrowDesignProperty = DependencyProperty.Register("ArrowDesign",
            typeof(ArrowType), typeof(ArrowButton), new PropertyMetadata(ArrowType.Pointer));

        /// <summary>
        /// Each arrow button points in a certain direction. This property is used to Get or Set the direction
        /// of the button.
        /// </summary>
        public static readonly DependencyProperty ArrowDirectionProperty = DependencyProperty.Register("ArrowDirection",
            typeof(ArrowOrientation), typeof(ArrowButton), new PropertyMetadata(ArrowOrientation.Up));

        /// <summary>
        /// Used to Get or Set the background1 brush of the Button.
        /// </summary>
        public static readonly DependencyProperty ArrowBackgroundProperty = DependencyProperty.Register("ArrowBackground",
            typeof(Brush), typeof(ArrowButton), new PropertyMetadata(new LinearGradientBrush(Colors.White, Colors.Gray, 85.0)));

        /// <summary>
        /// Used to Get or Set the border brush2 of the Button.
        /// </summary>
        public static readonly DependencyProperty ArrowBorderBrushProperty = DependencyProperty.Register("ArrowBorderBrush",
            typeof(Brush), typeof(ArrowButton), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        /// <summary>
        /// Used to Get or Set the stroke thickness of the Button.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness",
            typeof(double), typeof(ArrowButton), new PropertyMetadata(5.0));

        /// <summary>
        /// Used to Get or Set the glare opacity of the button.
        /// </summary>
        public static readonly DependencyProperty GlareOpacityMaskProperty = DependencyProperty.Register("GlareOpacityMask",
            typeof(Brush), typeof(ArrowButton), new PropertyMetadata(null));

        /// <summary>
        /// Passes the base name of the embedded resource, to which the base appends .xaml; this
        /// Loaded handler is added after the one the base constructor attached.
        /// </summary>
        public ArrowButton()
            : base("ZalveFen.Buttons.ArrowButton")
        {
            this.Loaded += new RoutedEventHandler(ArrowButton_Loaded);
        }

        /// <summary>
        /// Needed because OnPropertyChanged fires only on changes. A button left at its defaults,
        /// or configured before its template parts existed, gets its font margin, shape and
        /// rotation here.
        /// </summary>
        void ArrowButton_Loaded(object sender, RoutedEventArgs e)
        {
            ChangeFontSize(this.FontSize);
            ChangeArrowDesign(ArrowDesign);
            ChangeArrowDirection(ArrowDirection);
        }

        /// <summary>
        /// Covers values set from XAML, bindings, styles or inheritance, which reach the dependency
        /// property without passing through the CLR setters. FontSize is included so an inherited
        /// font change also resizes the arrow margin.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == ArrowDirectionProperty)
                ChangeArrowDirection(ArrowDirection);
            else if (e.Property == ArrowDesignProperty)
                ChangeArrowDesign(ArrowDesign);
            else if (e.Property == ArrowButton.FontSizeProperty)
                ChangeFontSize(this.FontSize);            
        }

        protected void ChangeArrowDirection(ArrowButton.ArrowOrientation newValue)
        {
            try
            {
                // A null Template throws here and the catch swallows it; a template without
                // canvasBtn gives null and nothing is rotated.
                Canvas cvArrow = this.Template.FindName("canvasBtn", this) as Canvas;
                if (cvArrow != null)
                {
                    double rotDegree = 0;

                    switch (newValue)
                    {
                        case ArrowOrientation.Up:
                            break;
                        case ArrowOrientation.Down:
                            rotDegree = 180;
                            break;
                        case ArrowOrientation.Right:
                            rotDegree = 90;
                            break;
                        case ArrowOrientation.Left:
                            rotDegree = -90;
                            break;
                        default:
                            break;
                    }

                    // The pivot is the canvas centre so the arrow turns in place; a 40 by 40
                    // canvas pivots at (20, 20). The size is read when this runs, so a canvas not
                    // yet laid out pivots at its corner.
                    RotateTransform rot = new RotateTransform(rotDegree, cvArrow.ActualWidth / 2, cvArrow.ActualHeight / 2);
                    // Replaces any earlier transform rather than adding to it, so choosing Right
                    // and then Down gives 180 degrees, not 270.
                    cvArrow.RenderTransform = rot;
                }
            }
            catch (Exception)
            { }
        }

        protected void ChangeFontSize(double newValue)
        {
            try
            {
                Canvas cvArrow = this.Template.FindName("canvasBtn", this) as Canvas;
                if (cvArrow != null)
                {
                    // The margin is the reciprocal of a thousandth of the font size, so a larger
                    // font gives a smaller margin: 12 gives about 83.3 and 24 about 41.7.
                    newValue = 1 / (newValue * .001);
                    // The same value goes on all four sides.
                    cvArrow.Margin = new Thickness(newValue);
                }
            }
            catch (Exception)
            {
            }
        }

        protected void ChangeArrowDesign(ArrowButton.ArrowType newValue)
        {
            try
            {
                Polygon arrow = this.Template.FindName("PART_Arrow", this) as Polygon;
                if (arrow != null)
                {
                    // All three shapes are drawn pointing up, with the tip near x = 200 in a frame
                    // about 400 units square; direction comes only from the canvas rotation.
                    PointCollection ptsArrow = new PointCollection();
                    ptsArrow.Add(new Point(200, 10.1351351351351));
                    ptsArrow.Add(new Point(55, 300));
                    ptsArrow.Add(new Point(150, 300));
                    ptsArrow.Add(new Point(150, 400));
                    ptsArrow.Add(new Point(250, 400));
                    ptsArrow.Add(new Point(250, 300));
                    ptsArrow.Add(new Point(345, 300));

                    PointCollection ptsBarbed = new PointCollection();
                    ptsBarbed.Add(new Point(200, 6.5));
                    ptsBarbed.Add(new Point(58, 178));
                    ptsBarbed.Add(new Point(96, 209));
                    ptsBarbed.Add(new Point(175, 114.5));
                    ptsBarbed.Add(new Point(176, 400));
                    ptsBarbed.Add(new Point(225, 400));
                    ptsBarbed.Add(new Point(225, 113));
                    ptsBarbed.Add(new Point(304, 209));
                    ptsBarbed.Add(new Point(343.5, 177.5));

                    PointCollection ptsTriangle = new PointCollection();
                    ptsTriangle.Add(new Point(200, 16));
                    ptsTriangle.Add(new Point(10, 380));
                    ptsTriangle.Add(new Point(390, 380));

                    switch (newValue)
                    {
                        case ArrowType.Pointer:
                            // A fresh copy is assigned each time, so the polygon never shares the
                            // local list.
                            arrow.Points = new PointCollection(ptsArrow);
                            break;
                        case ArrowType.Barbed:                            
                            arrow.Points = new PointCollection(ptsBarbed);
                            break;
                        case ArrowType.Triangle:
                            arrow.Points = new PointCollection(ptsTriangle);
                            break;
                        // A value outside the enum leaves the current points in place.
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Get or set the arrow design.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the arrow design.")]
        [Category("Appearance")]
        public ArrowButton.ArrowType ArrowDesign
        {
            get { return (ArrowButton.ArrowType)this.GetValue(ArrowDesignProperty); }
            set
            {
                // Assigning through this property shapes the arrow here, and again in
                // OnPropertyChanged when the value changes; XAML and bindings reach only the
                // OnPropertyChanged path.
                this.SetValue(ArrowDesignProperty, value);
                ChangeArrowDesign(value);
            }
        }

        /// <summary>
        /// Get or set the arrow direction.
        /// </summary>
        [Browsable(true)]
        [Description("Get or set the arrow design.")]
        [Category("Appearance")]
        public ArrowButton.ArrowOrientation ArrowDirection
        {
            get { return (ArrowButton.ArrowOrientation)this.GetValue(ArrowDirectionProperty); }
            set
            {
                // As with ArrowDesign, direct assignment rotates here and again through
                // OnPropertyChanged.
                this.SetValue(ArrowDirectionProperty, value);
                ChangeArrowDirection(value);
            }
        }

        /// <summary>
        /// Get or set the pressed brush.
        /// </summary>
        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the pressed brush.")]
        public Brush PressedBrush
        {
            // The as cast returns null instead of throwing when the value is null.
            get { return this.GetValue(PressedBrushProperty) as Brush; }
            set
            {
                this.SetValue(PressedBrushProperty, value);
            }
        }

        /// <summary>
        /// Get or set the background1.
        /// </summary>
        [Category("Brushes")]
        [Browsable(true)]
        [Description("Get or set the background1.")]
        public Brush ArrowBackground
        {
            get { return this.GetValue(ArrowBackgroundProperty) as Brush; }
            set
            {
                this.SetValue(ArrowBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Get or set the border brush2.
        /// </summary>
        [Browsable(true)]
        [Category("Brushes")]
        [Description("Get or set the border brush2.")]
        public Brush ArrowBorderBrush
        {
            get { return this.GetValue(ArrowBorderBrushProperty) as Brush; }
            set
            {
                this.SetValue(ArrowBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// Get or set the stroke thickness.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description(" Get or set the stroke thickness.")]
        public double StrokeThickness
        {
            get 
            {
                // Returns NaN when the stored value is null and otherwise unboxes it; while unset
                // it is the registered 5.0.
                object ret = this.GetValue(StrokeThicknessProperty);
                if (ret == null)
                    return Double.NaN;
                return (double)this.GetValue(StrokeThicknessProperty); 
            }
            set { this.SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Get or set the glare opacity.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description(" Get or set the glare opacity.")]
        public Brush GlareOpacityMask
        {
            // Null until set, as registered.
            get { return this.GetValue(GlareOpacityMaskProperty) as Brush; }
            set
            {
                this.SetValue(GlareOpacityMaskProperty, value);
            }
        }
    }
}
