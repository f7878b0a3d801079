/*
 * Base class for the pipe controls. It passes a style name up to ControlBase and exposes Caption,
 * Background1 and StrokeThickness as dependency properties. The OnPropertyChanged override below
 * keeps StrokeThickness between 0 and 5.
 */
using System.ComponentModel;
using System.Windows;

namespace ZalveFen.Common.BaseClasses
{
    public class PipeBase : ControlBase
    {
        public PipeBase(string StyleName)
            : base(StyleName)
        { }

        [Category("Appearance")]
        [Browsable(true)]
        [Description("Get or set the caption value.")]
        public object Caption
        {
            get { return GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// Default is a solid black brush.
        /// </summary>
        public static readonly DependencyProperty Background1Property =
            DependencyProperty.Register("Background1", typeof(System.Windows.Media.Brush), typeof(PipeBase),
            new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black)));

        [Category("Brushes")]
        [Description("Get or set the background 1 brush.")]
        [Browsable(true)]
        public System.Windows.Media.Brush Background1
        {
            get { return GetValue(Background1Property) as System.Windows.Media.Brush; }
            set { SetValue(Background1Property, value); }
        }

        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(PipeBase),
            new PropertyMetadata(""));

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(PipeBase),
            new PropertyMetadata(0.0));

        [Description("Get or set teh stroke thickness value.")]
        [Browsable(true)]
        [Category("Appearance")]
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Clamps StrokeThickness. A value above 5 or below 0 is replaced through a nested set, and
        /// the out-of-range change is not forwarded to base. The nested set re-enters this method
        /// with the clamped value, and that value does reach base. Example: setting 8 triggers a
        /// set of 5, so base sees only 5; setting -2 ends at 0.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == PipeBase.StrokeThicknessProperty)
            {
                if ((double)e.NewValue > 5)
                {
                    this.StrokeThickness = 5;
                    return;
                }

                if ((double)e.NewValue < 0.0)
                {
                    this.StrokeThickness = 0;
                    return;
                }
            }
            base.OnPropertyChanged(e);
        }
    }
}
