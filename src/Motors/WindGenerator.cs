/*
 * A fan control with bottom-aligned content and slate gray default fills, set by overriding
 * inherited defaults in its static constructor. It adds two properties of its own,
 * StrokeThickness1 and BorderBrush2. The instance constructor passes the type name to FanBase as
 * the style name.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace ZalveFen.Motors
{
    public class WindGenerator : ZalveFen.Common.BaseClasses.FanBase
    {
        public WindGenerator()
            : base("ZalveFen.Motors.WindGenerator")
        { }

        /// <summary>
        /// Runs once, before the first instance. It sets a border thickness of 1 on every side and
        /// lowers the inherited StrokeThickness default to 0.5. Background, Background1 and
        /// BladeBrush all start as separate slate gray brushes.
        /// </summary>
        static WindGenerator()
        {
            Control.VerticalContentAlignmentProperty.OverrideMetadata(typeof(WindGenerator), new FrameworkPropertyMetadata(VerticalAlignment.Bottom));
            Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(WindGenerator), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
            Control.BackgroundProperty.OverrideMetadata(typeof(WindGenerator), new FrameworkPropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.SlateGray)));
            WindGenerator.Background1Property.OverrideMetadata(typeof(WindGenerator), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.SlateGray)));
            WindGenerator.BladeBrushProperty.OverrideMetadata(typeof(WindGenerator), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.SlateGray)));
            Control.BorderThicknessProperty.OverrideMetadata(typeof(WindGenerator), new FrameworkPropertyMetadata(new Thickness(1.0)));
            WindGenerator.StrokeThicknessProperty.OverrideMetadata(typeof(WindGenerator), new PropertyMetadata(0.5));
            WindGenerator.BorderBrush1Property.OverrideMetadata(typeof(WindGenerator), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DimGray)));
        }

        /// <summary>
        /// A second stroke width, separate from the inherited StrokeThickness. It defaults to 1 and
        /// has no change handling or range check.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the stroke thickness 1.")]
        [Browsable(true)]
        public double StrokeThickness1
        {
            get
            {
                return (double)GetValue(StrokeThickness1Property);
            }
            set { SetValue(StrokeThickness1Property, value); }
        }

        /// <summary>
        /// Registered on WindGenerator, so Gear's StrokeThickness1 is a distinct property despite
        /// the shared name.
        /// </summary>
        public static readonly DependencyProperty StrokeThickness1Property =
            DependencyProperty.Register("StrokeThickness1", typeof(double), typeof(WindGenerator),
            new PropertyMetadata(1D));

        [Category("Brushes")]
        [Description("Get or set the border brush 2.")]
        [Browsable(true)]
        public System.Windows.Media.Brush BorderBrush2
        {
            get { return GetValue(BorderBrush2Property) as System.Windows.Media.Brush; }
            set { SetValue(BorderBrush2Property, value); }
        }

        /// <summary>
        /// Defaults to dim gray, the same color as the BorderBrush1 default set above.
        /// </summary>
        public static readonly DependencyProperty BorderBrush2Property =
            DependencyProperty.Register("BorderBrush2", typeof(System.Windows.Media.Brush), typeof(WindGenerator),
            new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DimGray)));
    }
}
