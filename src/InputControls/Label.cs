/*
 * Defines the library's label control, which passes the style name "Label" to CommonLabelBase. Its
 * static constructor registers a GlareBrush property and replaces, for this type, the default
 * values of several inherited properties. These defaults also reach classes that derive from it,
 * such as IndicatorLabel in this namespace.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;


using System.ComponentModel;
using ZalveFen.Common.Managers;
using ZalveFen.Common.Primitives;
using ZalveFen.Common.BaseClasses;


namespace ZalveFen.InputControls
{
    /// <summary>
    /// Implements a simple label
    /// </summary>
    [ToolboxItem(true)]
    [Browsable(true)]
    public class Label : CommonLabelBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Label()
            : base("Label") {}


        /// <summary>
        /// Static constuctor
        /// </summary>
        static Label()
        {
            //Define Dependency Properties
            GlareBrushProperty = DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(Label), new PropertyMetadata((PropertyChangedCallback)null));

            //Override existing properties
            BackgroundProperty.OverrideMetadata(typeof(Label), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.LightGray)));
            // OverrideMetadata changes the defaults only for this type and its subclasses, so
            // other controls using these properties keep theirs, and a value set on an instance
            // still takes precedence.
            BorderThicknessProperty.OverrideMetadata(typeof(Label), new FrameworkPropertyMetadata(new Thickness(2)));           
            CornerRadiusProperty.OverrideMetadata(typeof(Label), new PropertyMetadata(new CornerRadius(5)));
            FontWeightProperty.OverrideMetadata(typeof(Label), new FrameworkPropertyMetadata(FontWeights.Bold));
            BorderBrushProperty.OverrideMetadata(typeof(Label), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
            InnerBorderThicknessProperty.OverrideMetadata(typeof(Label), new PropertyMetadata(new Thickness(3)));
            InnerBorderBrushProperty.OverrideMetadata(typeof(Label), new PropertyMetadata(new SolidColorBrush(Colors.White)));
            InnerCornerRadiusProperty.OverrideMetadata(typeof(Label), new PropertyMetadata(new CornerRadius(5)));
        }

        
        /// <summary>
        /// Gets or sets the GlareBrush
        /// </summary>
        [Category("Appearance")]
        [Description("Get or set the glare brush effect.")]
        [Browsable(true)]
        public Brush GlareBrush
        {
            get { return this.GetValue(GlareBrushProperty) as Brush; }
            set { this.SetValue(GlareBrushProperty, value); }
        }
        /// <summary>
        /// Has no initializer; the static constructor registers it without an explicit default, so
        /// GlareBrush reads as null until it is set.
        /// </summary>
        public static readonly DependencyProperty GlareBrushProperty;


        
    }
}
