/*
 * Draws a filled warning shape as the single child of a Border: a wedge that runs from a centre
 * point out to an arc and back. Six numeric dependency properties start as NaN. Each change to one
 * of them reaches OnPropertyChanged, which rebuilds the Path geometry only once IsReady finds all
 * six set. Stroke, thickness and fill are not part of that rebuild. They reach the Path through
 * bindings attached in the Loaded handler, so brush changes restyle the existing shape directly.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Data;
using System.Windows;


namespace ZalveFen.Common.Primitives
{
    public class ThresholdControl : Border
    {
        /// <summary>
        /// The one Path the control shows. Each rebuild replaces its Data and reassigns it as
        /// Child, so the bindings attached on Loaded stay with it.
        /// </summary>
        private Path pMain = new Path();

        #region Intialize the control
        public ThresholdControl()
        {
            // Only the bindings wait for Loaded. Geometry can be built before that, since
            // OnPropertyChanged does not check whether the control has loaded.
            this.Loaded += new RoutedEventHandler(ThresholdControl_Loaded);
        }

        #endregion Intialize the control


        #region Declare The Dependency Properties

        /// <summary>
        /// NaN is the "not set yet" marker that IsReady tests. CenterX, CenterY, ThresholdStart,
        /// ThresholdStop, BeginningRange and EndingRange must each get a number before anything is
        /// drawn.
        /// </summary>
        public static readonly DependencyProperty CenterXProperty =
            DependencyProperty.Register("CenterX", typeof(double), typeof(ThresholdControl), new PropertyMetadata(Double.NaN));

        public static readonly DependencyProperty CenterYProperty =
            DependencyProperty.Register("CenterY", typeof(double), typeof(ThresholdControl), new PropertyMetadata(Double.NaN));

        public static readonly DependencyProperty ThresholdStartProperty =
            DependencyProperty.Register("ThresholdStart", typeof(double), typeof(ThresholdControl), new PropertyMetadata(Double.NaN));

        public static readonly DependencyProperty ThresholdStopProperty =
            DependencyProperty.Register("ThresholdStop", typeof(double), typeof(ThresholdControl), new PropertyMetadata(Double.NaN));

        public static readonly DependencyProperty BeginningRangeProperty =
            DependencyProperty.Register("BeginningRange", typeof(double), typeof(ThresholdControl), new PropertyMetadata(Double.NaN));

        /// <summary>
        /// Maximum and Minimum are not among the values IsReady tests, and they do not trigger a
        /// rebuild when they change.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(ThresholdControl), new PropertyMetadata(Double.NaN));
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(ThresholdControl), new PropertyMetadata(Double.NaN));

        public static readonly DependencyProperty EndingRangeProperty =
            DependencyProperty.Register("EndingRange", typeof(double), typeof(ThresholdControl), new PropertyMetadata(Double.NaN));

        /// <summary>
        /// Unlike the geometry values, these three have real defaults: a one-unit black outline and
        /// a dark red fill. StrokeThickness is also read when the arc is sized.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(ThresholdControl), new PropertyMetadata(1.0));

        public static readonly DependencyProperty WarningBrushProperty =
            DependencyProperty.Register("WarningBrush", typeof(Brush), typeof(ThresholdControl), new PropertyMetadata(Brushes.DarkRed));

        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(ThresholdControl), new PropertyMetadata(Brushes.Black));

        #endregion Declare The Dependency Properties


        #region Public Properties
        public double CenterX
        {
            get
            {
                // Each numeric getter follows this pattern. A null stored value reads as NaN, the
                // same as the registered default, so IsReady treats it as unset.
                Object val = this.GetValue(CenterXProperty);
                if (val == null) return Double.NaN; else return (double)(this.GetValue(CenterXProperty));
            }
            set { this.SetValue(CenterXProperty, value); }
        }

        public double CenterY
        {
            get
            {
                Object val = this.GetValue(CenterYProperty);
                if (val == null) return Double.NaN; else return (double)(this.GetValue(CenterYProperty));
            }
            set { this.SetValue(CenterYProperty, value); }
        }

        public double ThresholdStart
        {
            get
            {
                Object val = this.GetValue(ThresholdStartProperty);
                if (val == null) return Double.NaN; else return (double)(this.GetValue(ThresholdStartProperty));
            }
            set { this.SetValue(ThresholdStartProperty, value); }
        }

        public double Maximum
        {
            get
            {
                Object val = this.GetValue(MaximumProperty);
                if (val == null) return Double.NaN; else return (double)(this.GetValue(MaximumProperty));
            }
            set { this.SetValue(MaximumProperty, value); }
        }

        public double Minimum
        {
            get
            {
                Object val = this.GetValue(MinimumProperty);
                if (val == null) return Double.NaN; else return (double)(this.GetValue(MinimumProperty));
            }
            set { this.SetValue(MinimumProperty, value); }
        }

        public double ThresholdStop
        {
            get
            {
                Object val = this.GetValue(ThresholdStopProperty);
                if (val == null) return Double.NaN; else return (double)(this.GetValue(ThresholdStopProperty));
            }
            set { this.SetValue(ThresholdStopProperty, value); }
        }

        public double BeginningRange
        {
            get
            {
                Object val = this.GetValue(BeginningRangeProperty);
                if (val == null) return Double.NaN; else return (double)(this.GetValue(BeginningRangeProperty));
            }
            set { this.SetValue(BeginningRangeProperty, value); }
        }

        public double EndingRange
        {
            get
            {
                Object val = this.GetValue(EndingRangeProperty);
                if (val == null) return Double.NaN; else return (double)(this.GetValue(EndingRangeProperty));
            }
            set { this.SetValue(EndingRangeProperty, value); }
        }

        public double StrokeThickness
        {
            get
            {
                Object val = this.GetValue(StrokeThicknessProperty);
                if (val == null) return Double.NaN; else return (double)(this.GetValue(StrokeThicknessProperty));
            }
            set { this.SetValue(StrokeThicknessProperty, value); }
        }

        public Brush WarningBrush
        {
            get
            {
                // The as cast yields null instead of throwing if the stored value is not a Brush.
                return this.GetValue(WarningBrushProperty) as Brush;
            }
            set { this.SetValue(WarningBrushProperty, value); }
        }

        public Brush Stroke
        {
            get
            {
                return this.GetValue(StrokeProperty) as Brush;
            }
            set { this.SetValue(StrokeProperty, value); }
        }

        #endregion Public Properties


        #region Overriden Functions
        /// <summary>
        /// This runs for every dependency property change on the control, including inherited
        /// Border properties. The filter below limits rebuilds to the six geometry inputs, so
        /// changes to ActualWidth or ActualHeight alone do not redraw the shape.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ThresholdStartProperty | e.Property == ThresholdStopProperty | e.Property == CenterXProperty | e.Property == CenterYProperty | e.Property == BeginningRangeProperty | e.Property == EndingRangeProperty)
            {
                // Example: after CenterX, CenterY, BeginningRange, EndingRange and ThresholdStart
                // are set, ThresholdStop is still NaN and nothing is drawn. Setting ThresholdStop
                // then builds the shape during that change.
                if (IsReady())
                {
                    // ActualWidth and ActualHeight are read at this moment inside
                    // CreateWarningGeometry, so the arc is sized from the most recent layout pass.
                    pMain.Data = CreateWarningGeometry(CenterX, CenterY, 20, EndingRange, ThresholdStart, ThresholdStop);
                    this.Child = pMain;
                }
            }
        }


        #endregion Overriden Functions


        #region Private Functions
        /// <summary>
        /// Binds the Path's outline and fill to this control's Stroke, StrokeThickness and
        /// WarningBrush, so later changes to them restyle the Path without building new geometry.
        /// </summary>
        void ThresholdControl_Loaded(object sender, RoutedEventArgs e)
        {
            pMain.SetBinding(Shape.StrokeProperty, SetBinding(this, ThresholdControl.StrokeProperty));
            pMain.SetBinding(Shape.StrokeThicknessProperty, SetBinding(this, ThresholdControl.StrokeThicknessProperty));
            pMain.SetBinding(Shape.FillProperty, SetBinding(this, ThresholdControl.WarningBrushProperty));
        }

        /// <summary>
        /// Builds one closed figure: a line from the centre to (70,100), a clockwise arc to
        /// (330,100), and a line back to the centre.
        /// </summary>
        private Geometry CreateWarningGeometry(double CenterXPos, double CenterYPos, double ThresholdLength, double MaxRange, double StartThreshold, double EndThreshold)
        {
            
            PathGeometry pg = new PathGeometry();
            PathFigure pfMain = new PathFigure();
            Point ptCenter = new Point(CenterXPos, CenterYPos);
            pfMain.StartPoint = ptCenter;
            LineSegment lsMain = new LineSegment(new Point(70, 100), true);
            // The radii are ActualWidth by three times ActualHeight less StrokeThickness. For a
            // 400 by 100 control with thickness 1, that gives 400 by 299. Passing false for
            // isLargeArc picks the shorter of the two possible arcs between the endpoints.
            ArcSegment asSegment = new ArcSegment(new Point(330, 100), new Size(ActualWidth,ActualHeight * 3 -StrokeThickness), 0, false, SweepDirection.Clockwise, true);
            // Returning to the centre closes the wedge, whose interior is painted with the Path's
            // Fill, bound to WarningBrush.
            LineSegment lsReturn = new LineSegment(ptCenter, true);

            pfMain.Segments.Add(lsMain);
            pfMain.Segments.Add(asSegment);
            pfMain.Segments.Add(lsReturn);

            pg.Figures.Add(pfMain);


            return pg;
        }

        /// <summary>
        /// True only when all six geometry inputs hold numbers.
        /// </summary>
        private bool IsReady()
        {
            if (Double.IsNaN(CenterX) || Double.IsNaN(CenterY) || 
                Double.IsNaN(BeginningRange) || Double.IsNaN(EndingRange) || 
                Double.IsNaN(ThresholdStart) || Double.IsNaN(ThresholdStop)) return false;
            return true;
        }

        /// <summary>
        /// Used by the Loaded handler's three bindings. It names the source object directly and
        /// uses the dependency property itself as the path, so no DataContext is involved.
        /// </summary>
        private System.Windows.Data.Binding SetBinding(Object Source, DependencyProperty SourceProperty)
        {
            System.Windows.Data.Binding binding = new Binding();
            binding.Source = Source;
            binding.Path = new PropertyPath(SourceProperty);
            return binding;
        }
        #endregion Private Functions


    }
}
