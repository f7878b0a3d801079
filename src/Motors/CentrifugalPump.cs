/*
 * A fan-based control that passes its own style name to FanBase. Its static constructor changes
 * the defaults of the inherited background, blade brush, padding, stroke thickness and content
 * alignment properties for this type only. Blade rotation and all property storage come from
 * FanBase.
 */
namespace ZalveFen.Motors
{
    using System.ComponentModel.Design;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;

    using ZalveFen.Common.BaseClasses;

    /// <summary>
    /// Represents a model of a centrifugal pump motor. 
    /// The class derives from <see cref="FanBase">FanBase</see>
    /// </summary>
    ///

    public class CentrifugalPump : FanBase
    {
        #region Constructors 

        /// <summary>
        /// Create a new instance of the class.
        /// </summary>
        /// 
        public CentrifugalPump()
            : base("ZalveFen.Motors.CentrifugalPump")
        {
        }
        #endregion

        #region Static Constructor 
        /// <summary>
        /// Initialize the class.
        /// </summary>
        static CentrifugalPump()
        {

            // The blade gradient runs almost horizontally from left to right, pure white up to
            // about a tenth of the way and then shading to black.
            LinearGradientBrush lgb = new LinearGradientBrush();
            lgb.StartPoint = new Point(0, 0.0949667616334283);
            lgb.EndPoint = new Point(1, 0);
            GradientStop gstop = new GradientStop(Colors.White, 0.105799528770545);
            GradientStop gstop2 = new GradientStop(Colors.Black, 1);
            lgb.GradientStops.Add(gstop);
            lgb.GradientStops.Add(gstop2);

            // An override must use the registration's metadata class or one derived from it, so
            // inherited framework properties get FrameworkPropertyMetadata, while the properties
            // FanBase registered with plain PropertyMetadata take plain PropertyMetadata.
            BackgroundProperty.OverrideMetadata(typeof(CentrifugalPump), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.DimGray)));
            BladeBrushProperty.OverrideMetadata(typeof(CentrifugalPump), new PropertyMetadata(lgb));
            // Leaves 30 units of padding at the bottom and none on the other sides.
            PaddingProperty.OverrideMetadata(typeof(CentrifugalPump), new FrameworkPropertyMetadata(new Thickness(0, 0, 0, 30)));

            // The stroke thickness of 0.5 replaces FanBase's 8.0 default for pumps only, and the
            // literal must stay a double to match the registered type.
            StrokeThicknessProperty.OverrideMetadata(typeof(CentrifugalPump), new PropertyMetadata(0.5));
            VerticalContentAlignmentProperty.OverrideMetadata(typeof(CentrifugalPump), new FrameworkPropertyMetadata(VerticalAlignment.Bottom));
            HorizontalContentAlignmentProperty.OverrideMetadata(typeof(CentrifugalPump), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
            
        }
        #endregion
    }
}
