/*
 * Implements a WPF gauge control with two needles on one face. The outer needle follows the Value,
 * Minimum and Maximum supplied by GaugeBase, and the inner needle follows this class's own
 * InnerValue, InnerMinimum and InnerMaximum. The static constructor registers the inner and
 * styling dependency properties and replaces several inherited defaults with gradient brushes and
 * fonts. Changes arrive through OnPropertyChanged, which turns needles, regenerates eleven-entry
 * tick strings and writes them into named labels looked up in the applied template. Those parts
 * exist only once the template is applied, so the Loaded handler replays the inner needle, inner
 * labels and label alignment from the current property values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ZalveFen.Common.BaseClasses;
using ZalveFen.Common.HelperClasses;
using System.ComponentModel;

namespace ZalveFen.Gauges
{
	/// <summary>
	/// Templated control whose template supplies Polylines named PART_NeedleOuter and
	/// PART_NeedleInner, Labels lblInner0 to lblInner10, and Labels lbl6 to lbl10. When one of
	/// these is absent or of another type, the update that needs it does nothing.
	/// </summary>
	public class DualGauge : GaugeBase
	{
		/// <summary>
		/// Runs once the control is loaded, when Template.FindName can resolve the named parts.
		/// Changes made earlier, such as an InnerValue set in XAML, may not have reached the needle
		/// or labels, so they are replayed here. With the default empty InnerTicks the label step
		/// changes nothing, because an empty string splits into one part, not eleven.
		/// </summary>
		private void DualGauge_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			// Initialize the inner needle when control loads; GaugeBase turns the outer one through ChangeValue
			ChangeDualValue(this.InnerValue, true);

			// Initialize the labels on the gauge
			SetInnerTickLabels(this.InnerTicks);
			// Aligns labels for the current FlowDirection, which OnPropertyChanged would otherwise
			// only handle on a later change.
			ChangeFlowDirection(this.FlowDirection);
		}

		#region Attributes

		/// <summary>
		/// Each field below is assigned exactly once in the static constructor, together with its
		/// default value, and the public wrapper properties further down read and write through it.
		/// </summary>
		public static readonly DependencyProperty InnerForegroundProperty;
		public static readonly DependencyProperty TickBorderBrushProperty;
		public static readonly DependencyProperty NeedleEndLineCapProperty;
		public static readonly DependencyProperty NeedleThicknessProperty;
		public static readonly DependencyProperty TickRingBrushProperty;

		public static readonly DependencyProperty InnerNeedleBrushProperty;
		public static readonly DependencyProperty InnerNeedleEndLineCapProperty;
		public static readonly DependencyProperty InnerNeedleThicknessProperty;

		public static readonly DependencyProperty InnerTickBrushProperty;
		public static readonly DependencyProperty InnerTickBorderBrushProperty;
		public static readonly DependencyProperty InnerTickRingBrushProperty;

		public static readonly DependencyProperty InnerFontFamilyProperty;
		public static readonly DependencyProperty InnerFontWeightProperty;
		public static readonly DependencyProperty InnerFontStyleProperty;
		public static readonly DependencyProperty InnerFontStretchProperty;
		public static readonly DependencyProperty InnerFontSizeProperty;
		public static readonly DependencyProperty InnerCaptionProperty;
		public static readonly DependencyProperty InnerCaptionBrushProperty;
		public static readonly DependencyProperty InnerCaptionFontFamilyProperty;
		public static readonly DependencyProperty InnerCaptionFontWeightProperty;
		public static readonly DependencyProperty InnerCaptionFontSizeProperty;

		/// <summary>
		/// Of the properties registered by this class, only these four drive its own logic:
		/// OnPropertyChanged reacts to them by turning the inner needle, rebuilding InnerTicks and
		/// refreshing the inner labels.
		/// </summary>
		public static readonly DependencyProperty InnerMaximumProperty;
		public static readonly DependencyProperty InnerMinimumProperty;
		public static readonly DependencyProperty InnerValueProperty;
		public static readonly DependencyProperty InnerTicksProperty;

		#endregion

		/// <summary>
		/// Runs once for the type before the first DualGauge is used, so the registrations and
		/// metadata overrides below hold for every instance.
		/// </summary>
		static DualGauge()
		{
			#region Property Registration
			// No registration here carries a change callback or validation. Reactions to changes
			// live in OnPropertyChanged, and combinations such as an InnerMinimum above
			// InnerMaximum are accepted as given.
			InnerForegroundProperty = DependencyProperty.Register(
				"InnerForeground",
				typeof(Brush),
				typeof(DualGauge),
				new PropertyMetadata(Brushes.Gray));

			TickBorderBrushProperty = DependencyProperty.Register(
				"TickBorderBrush",
				typeof(Brush),
				typeof(DualGauge),
				new PropertyMetadata(Brushes.Black));

			NeedleEndLineCapProperty = DependencyProperty.Register(
				"NeedleEndLineCap",
				typeof(PenLineCap),
				typeof(DualGauge),
				new PropertyMetadata(PenLineCap.Round));

			NeedleThicknessProperty = DependencyProperty.Register(
				"NeedleThickness",
				typeof(double),
				typeof(DualGauge),
				new PropertyMetadata((double)15));

			TickRingBrushProperty = DependencyProperty.Register(
				"TickRingBrush",
				typeof(Brush),
				typeof(DualGauge),
				new PropertyMetadata(Brushes.Gainsboro));

			InnerNeedleBrushProperty = DependencyProperty.Register(
				"InnerNeedleBrush",
				typeof(Brush),
				typeof(DualGauge),
				new PropertyMetadata(Brushes.Black));
			
			InnerNeedleEndLineCapProperty = DependencyProperty.Register(
				"InnerNeedleEndLineCap",
				typeof(PenLineCap),
				typeof(DualGauge),
				new PropertyMetadata(PenLineCap.Round));
			
			InnerNeedleThicknessProperty = DependencyProperty.Register(
				"InnerNeedleThickness",
				typeof(double),
				typeof(DualGauge),
				new PropertyMetadata((double)15));
			
			InnerTickBrushProperty = DependencyProperty.Register(
				"InnerTickBrush",
				typeof(Brush),
				typeof(DualGauge),
				new PropertyMetadata(Brushes.Gainsboro));

			InnerTickBorderBrushProperty = DependencyProperty.Register(
				"InnerTickBorderBrush",
				typeof(Brush),
				typeof(DualGauge),
				new PropertyMetadata(Brushes.Gainsboro));

			InnerTickRingBrushProperty = DependencyProperty.Register(
				"InnerTickRingBrush",
				typeof(Brush),
				typeof(DualGauge),
				new PropertyMetadata(Brushes.Gainsboro));
			
			InnerFontFamilyProperty = DependencyProperty.Register(
				"InnerFontFamily",
				typeof(FontFamily),
				typeof(DualGauge), 
				new PropertyMetadata(new FontFamily("Arial")));
			
			InnerFontWeightProperty = DependencyProperty.Register(
				"InnerFontWeight",
				typeof(FontWeight),
				typeof(DualGauge),
				new PropertyMetadata(FontWeights.ExtraBold));
			
			InnerFontStyleProperty = DependencyProperty.Register(
				"InnerFontStyle",
				typeof(FontStyle),
				typeof(DualGauge),
				new PropertyMetadata(FontStyles.Normal));
			
			InnerFontStretchProperty = DependencyProperty.Register(
				"InnerFontStretch",
				typeof(FontStretch),
				typeof(DualGauge),
				new PropertyMetadata(FontStretches.Normal));
			
			InnerFontSizeProperty = DependencyProperty.Register(
				"InnerFontSize",
				typeof(double),
				typeof(DualGauge),
				new PropertyMetadata((double)35));
			
			InnerCaptionProperty = DependencyProperty.Register(
				"InnerCaption",
				typeof(string),
				typeof(DualGauge),
				new PropertyMetadata("ZalveFen"));
			
			InnerCaptionBrushProperty = DependencyProperty.Register(
				"InnerCaptionBrush",
				typeof(Brush),
				typeof(DualGauge),
				new PropertyMetadata(Brushes.Gray));
			
			InnerCaptionFontFamilyProperty = DependencyProperty.Register(
				"InnerCaptionFontFamily",
				typeof(FontFamily),
				typeof(DualGauge),
				new PropertyMetadata(new FontFamily("Arial")));
			
			InnerCaptionFontWeightProperty = DependencyProperty.Register(
				"InnerCaptionFontWeight",
				typeof(FontWeight),
				typeof(DualGauge),
				new PropertyMetadata(FontWeights.ExtraBold));
			
			InnerCaptionFontSizeProperty = DependencyProperty.Register(
				"InnerCaptionFontSize",
				typeof(double),
				typeof(DualGauge),
				new PropertyMetadata((double)35));
			
			// The inner range defaults to 0 through 10, so InnerValue's default of 0 lies inside
			// it and passes the range check in ChangeDualValue.
			InnerMaximumProperty = DependencyProperty.Register(
				"InnerMaximum",
				typeof(double),
				typeof(DualGauge),
				new PropertyMetadata((double)10));
			
			InnerMinimumProperty = DependencyProperty.Register(
				"InnerMinimum",
				typeof(double),
				typeof(DualGauge),
				new PropertyMetadata((double)0));
			
			InnerValueProperty = DependencyProperty.Register(
				"InnerValue",
				typeof(double),
				typeof(DualGauge),
				new PropertyMetadata((double)0));
			
			// Starts empty rather than filled with tick text. InnerTicks is generated only when
			// InnerMinimum or InnerMaximum changes, so until then the inner labels keep whatever
			// content the template gives them.
			InnerTicksProperty = DependencyProperty.Register(
				"InnerTicks",
				typeof(string),
				typeof(DualGauge),
				new PropertyMetadata(string.Empty));

			#endregion
			#region Brush Definitions

			// Default Background brush
			RadialGradientBrush defBackgroundBrush = new RadialGradientBrush();
			defBackgroundBrush.Opacity = 1;
			// Points are relative to the control's bounds. The gradient starts at origin (0.2,
			// 0.2) and spreads over an ellipse of radius 1 around (0.1, 0.1), so DimGray near the
			// top-left shades toward Black at the ellipse edge.
			defBackgroundBrush.Center = new System.Windows.Point(.1, .1);
			defBackgroundBrush.RadiusX = 1;
			defBackgroundBrush.RadiusY = 1;
			defBackgroundBrush.GradientOrigin = new System.Windows.Point(.2, .2);

			// Stops are added in reverse offset order; each colour is placed by its Offset value,
			// not by the order of Add.
			GradientStop defBackgroundBrushStop1 = new GradientStop(Colors.Black, 1);
			GradientStop defBackgroundBrushStop2 = new GradientStop(Colors.DimGray, 0);
			defBackgroundBrush.GradientStops.Add(defBackgroundBrushStop1);
			defBackgroundBrush.GradientStops.Add(defBackgroundBrushStop2);

			// Border Brush
			LinearGradientBrush brBorderBrush = new LinearGradientBrush();
			brBorderBrush.Opacity = 1;
			// Runs diagonally from the top-left to the bottom-right corner. Gainsboro at offset 0
			// blends into Black by offset 0.8, and the last fifth of the diagonal stays solid
			// Black.
			brBorderBrush.StartPoint = new System.Windows.Point(0, 0);
			brBorderBrush.EndPoint = new System.Windows.Point(1, 1);

			GradientStop borderBrushStop1 = new GradientStop(Colors.Black, .8);
			GradientStop borderBrushStop2 = new GradientStop(Colors.Gainsboro, 0);
			brBorderBrush.GradientStops.Add(borderBrushStop1);
			brBorderBrush.GradientStops.Add(borderBrushStop2);

			// Needle Brush
			LinearGradientBrush brNeedleBrush = new LinearGradientBrush();
			// No StartPoint or EndPoint is set, so the brush keeps the default diagonal from (0,
			// 0) to (1, 1). With the first stop at 0.3, the first 30 percent is solid YellowGreen
			// before it blends to Green, all drawn at 75 percent opacity.
			brNeedleBrush.Opacity = .75;

			GradientStop NeedleBrushStop3 = new GradientStop(Colors.YellowGreen, .3);
			GradientStop NeedleBrushStop4 = new GradientStop(Colors.Green, 1);
			brNeedleBrush.GradientStops.Add(NeedleBrushStop3);
			brNeedleBrush.GradientStops.Add(NeedleBrushStop4);

			// Center Cap Brush
			RadialGradientBrush brCenterCap = new RadialGradientBrush();
			brCenterCap.Opacity = 1;
			// Only GradientOrigin moves while Center keeps its default, so the White highlight
			// sits toward the top-left and shades to Black at the rim.
			brCenterCap.GradientOrigin = new System.Windows.Point(.2, .2);

			GradientStop CenterCapStop7 = new GradientStop(Colors.White, 0);
			GradientStop CenterCapStop8 = new GradientStop(Colors.Black, 1);
			brCenterCap.GradientStops.Add(CenterCapStop7);
			brCenterCap.GradientStops.Add(CenterCapStop8);
			#endregion

			// OverrideMetadata changes defaults only for DualGauge and types derived from it.
			// Control's properties use FrameworkPropertyMetadata here because an override must use
			// the registered metadata type or a derived one. Each brush built above is a single
			// object, so every DualGauge that keeps these defaults shares the same brush instance.
			Control.BackgroundProperty.OverrideMetadata(typeof(DualGauge), new FrameworkPropertyMetadata(defBackgroundBrush));
			Control.BorderBrushProperty.OverrideMetadata(typeof(DualGauge), new FrameworkPropertyMetadata(brBorderBrush));
			Control.BorderThicknessProperty.OverrideMetadata(typeof(DualGauge), new FrameworkPropertyMetadata(new Thickness(35)));
			Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(DualGauge), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
			Control.FontFamilyProperty.OverrideMetadata(typeof(DualGauge), new FrameworkPropertyMetadata(new System.Windows.Media.FontFamily("Arial")));
			CaptionFontWeightProperty.OverrideMetadata(typeof(DualGauge), new PropertyMetadata(FontWeights.ExtraBold));
			CaptionBrushProperty.OverrideMetadata(typeof(DualGauge), new PropertyMetadata(new SolidColorBrush(Colors.Gainsboro)));
			Control.FontWeightProperty.OverrideMetadata(typeof(DualGauge), new FrameworkPropertyMetadata(FontWeights.ExtraBold));
			NeedleBrushProperty.OverrideMetadata(typeof(DualGauge), new PropertyMetadata(brNeedleBrush));
			CenterCapBrushProperty.OverrideMetadata(typeof(DualGauge), new PropertyMetadata(brCenterCap));
		}

		/// <summary>
		/// Initializes a new instance of the DualGauge class.
		/// </summary>
		public DualGauge() : base("ZalveFen.Gauges.DualGauge")
		{
			// Subscribes per instance. Loaded can fire again when the control is removed from and
			// re-added to the visual tree, and each time the handler reapplies the inner needle,
			// labels and alignment.
			Loaded += new RoutedEventHandler(DualGauge_Loaded);
		}
		
		/// <summary>
		/// Gets or sets the inner caption's brush.
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the inner caption brush.")]
		public Brush InnerCaptionBrush
		{
			// Reference-type wrappers read with 'as', which yields null instead of throwing if the
			// stored object is not of the expected type.
			get { return GetValue(InnerCaptionBrushProperty) as Brush; }
			set { SetValue(InnerCaptionBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner foreground.
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the inner foreground.")]
		public System.Windows.Media.Brush InnerForeground
		{
			get { return GetValue(InnerForegroundProperty) as Brush; }
			set { SetValue(InnerForegroundProperty, value); }
		}

		/// <summary>
		/// Gets or sets the tick border brush
		/// </summary>
		[Browsable(true)]
		[Category("Ticks")]
		[Description("Get or set the tick border brush.")]
		public System.Windows.Media.Brush TickBorderBrush
		{
			get { return GetValue(TickBorderBrushProperty) as Brush; }
			set { SetValue(TickBorderBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the needle end line cap.
		/// </summary>
		[Browsable(true)]
		[Category("Needle")]
		[Description("Get or set the needle end line cap.")]
		public System.Windows.Media.PenLineCap NeedleEndLineCap
		{
			get { return (System.Windows.Media.PenLineCap)GetValue(NeedleEndLineCapProperty); }
			set { SetValue(NeedleEndLineCapProperty, value); }
		}

		/// <summary>
		/// Gets or sets the needle thickness.
		/// </summary>
		[Browsable(true)]
		[Category("Needle")]
		[Description("Get or set the needle thickness.")]
		public double NeedleThickness
		{
			get
			{
				// The null check guards the unboxing cast that follows, which would throw on null;
				// every double-valued wrapper in this class repeats this pattern.
				if (GetValue(NeedleThicknessProperty) == null) return double.NaN;
				return (double)GetValue(NeedleThicknessProperty);
			}
			set { SetValue(NeedleThicknessProperty, value); }
		}

		/// <summary>
		/// Gets or sets the ring brush of the ticks.
		/// </summary>
		[Browsable(true)]
		[Category("Ticks")]
		[Description("Get or set the tick ring brush.")]
		public System.Windows.Media.Brush TickRingBrush
		{
			get { return GetValue(TickRingBrushProperty) as Brush; }
			set { SetValue(TickRingBrushProperty, value); }
		}

		#region Inner Properties

		/// <summary>
		/// Gets or sets the inner needle brush.
		/// </summary>
		[Browsable(true)]
		[Category("Needle")]
		[Description("Get or set the inner needle brush.")]
		public System.Windows.Media.Brush InnerNeedleBrush
		{
			get { return GetValue(InnerNeedleBrushProperty) as Brush; }
			set { SetValue(InnerNeedleBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner needle end line cap.
		/// </summary>
		[Browsable(true)]
		[Category("Needle")]
		[Description("Get or set the inner needle end line cap.")]
		public System.Windows.Media.PenLineCap InnerNeedleEndLineCap
		{
			get { return (System.Windows.Media.PenLineCap)GetValue(InnerNeedleEndLineCapProperty); }
			set { SetValue(InnerNeedleEndLineCapProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner needle thickness.
		/// </summary>
		[Browsable(true)]
		[Category("Needle")]
		[Description("Get or set the inner needle thickness.")]
		public double InnerNeedleThickness
		{
			get
			{
				if (GetValue(InnerNeedleThicknessProperty) == null) return double.NaN;
				return (double)GetValue(InnerNeedleThicknessProperty);
			}
			set { SetValue(InnerNeedleThicknessProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner tick brush.
		/// </summary>
		/// <value>The inner tick brush.</value>
		[Browsable(true)]
		[Category("Ticks")]
		[Description("Get or set the inner tick brush.")]
		public Brush InnerTickBrush
		{
			get { return GetValue(InnerTickBrushProperty) as Brush; }
			set { SetValue(InnerTickBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner tick border brush.
		/// </summary>
		[Browsable(true)]
		[Category("Ticks")]
		[Description("Get or set the inner tick border brush.")]
		public System.Windows.Media.Brush InnerTickBorderBrush
		{
			get { return GetValue(InnerTickBorderBrushProperty) as Brush; }
			set { SetValue(InnerTickBorderBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner tick ring brush.
		/// </summary>
		[Browsable(true)]
		[Category("Ticks")]
		[Description("Get or set the inner tick ring brush.")]
		public Brush InnerTickRingBrush
		{
			get { return GetValue(InnerTickRingBrushProperty) as Brush; }
			set { SetValue(InnerTickRingBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the font family of the display.
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the inner font family.")]
		public FontFamily InnerFontFamily
		{
			get { return GetValue(InnerFontFamilyProperty) as FontFamily; }
			set { SetValue(InnerFontFamilyProperty, value); }
		}

		/// <summary>
		/// Gets or sets the font weight of the display.
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the numeric display font color.")]
		public System.Windows.FontWeight InnerFontWeight
		{
			get { return (System.Windows.FontWeight)GetValue(InnerFontWeightProperty); }
			set { SetValue(InnerFontWeightProperty, value); }
		}

		/// <summary>
		/// Gets or sets the font style of the inner display
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the inner font style.")]
		public FontStyle InnerFontStyle
		{
			get { return (FontStyle)GetValue(InnerFontStyleProperty); }
			set { SetValue(InnerFontStyleProperty, value); }
		}

		/// <summary>
		/// Gets or sets the font stretch of the numeric display.
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the inner font stretch.")]
		public FontStretch InnerFontStretch
		{
			get { return (FontStretch)GetValue(InnerFontStretchProperty); }
			set { SetValue(InnerFontStretchProperty, value); }
		}

		/// <summary>
		/// Gets or sets the font size of the inner display.
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the inner font size.")]
		public double InnerFontSize
		{
			get
			{
				if (GetValue(InnerFontSizeProperty) == null) return double.NaN;
				return (double)GetValue(InnerFontSizeProperty);
			}
			set { SetValue(InnerFontSizeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner caption.
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the inner caption.")]
		public string InnerCaption
		{
			get { return GetValue(InnerCaptionProperty) as string; }
			set { SetValue(InnerCaptionProperty, value); }
		}

		/// <summary>
		/// Gets or sets the font family of the inner caption.
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the inner caption font family.")]
		public FontFamily InnerCaptionFontFamily
		{
			get { return GetValue(InnerCaptionFontFamilyProperty) as FontFamily; }
			set { SetValue(InnerCaptionFontFamilyProperty, value); }
		}

		/// <summary>
		/// Gets or sets the font weight of the inner caption.
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the inner caption font weight.")]
		public System.Windows.FontWeight InnerCaptionFontWeight
		{
			get { return (System.Windows.FontWeight)GetValue(InnerCaptionFontWeightProperty); }
			set { SetValue(InnerCaptionFontWeightProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner caption font size.
		/// </summary>
		[Browsable(true)]
		[Category("Text")]
		[Description("Get or set the inner caption font size.")]
		public double InnerCaptionFontSize
		{
			get
			{
				if (GetValue(InnerCaptionFontSizeProperty) == null) return double.NaN;
				return (double)GetValue(InnerCaptionFontSizeProperty);
			}
			set { SetValue(InnerCaptionFontSizeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner minimum.
		/// </summary>
		[Browsable(true)]
		[Category("Value")]
		[Description("Get or set the inner minimum.")]
		public double InnerMinimum
		{
			get
			{
				if (GetValue(InnerMinimumProperty) == null) return double.NaN;
				return (double)GetValue(InnerMinimumProperty);
			}
			// Changing InnerMinimum or InnerMaximum regenerates InnerTicks and turns the inner
			// needle again through OnPropertyChanged. Setting them one at a time passes through an
			// intermediate range. For example, moving from 0–10 to 100–200 by setting the minimum
			// first gives 100–10, where ChangeDualValue rejects every value.
			set { SetValue(InnerMinimumProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner maximum.
		/// </summary>
		[Browsable(true)]
		[Category("Value")]
		[Description("Get or set the inner maximum.")]
		public double InnerMaximum
		{
			get
			{
				if (GetValue(InnerMaximumProperty) == null) return double.NaN;
				return (double)GetValue(InnerMaximumProperty);
			}
			set { SetValue(InnerMaximumProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner value.
		/// </summary>
		[Browsable(true)]
		[Category("Value")]
		[Description("Get or set the inner value.")]
		public double InnerValue
		{
			get
			{
				if (GetValue(InnerValueProperty) == null) return double.NaN;
				return (double)GetValue(InnerValueProperty);
			}
			// XAML and bindings set InnerValueProperty through the dependency property system
			// without calling this setter, which is why the needle update lives in
			// OnPropertyChanged and not here.
			set { SetValue(InnerValueProperty, value); }
		}

		/// <summary>
		/// Gets or sets the inner ticks property.
		/// </summary>
		[Browsable(true)]
		[Category("Value")]
		[Description("Get or set the inner ticks property.")]
		public string InnerTicks
		{
			// Expected as eleven entries separated by ';', one for each label from lblInner0 to
			// lblInner10. Any other count is ignored by SetInnerTickLabels.
			get { return GetValue(InnerTicksProperty) as string; }
			set { SetValue(InnerTicksProperty, value); }
		}

		#endregion

		/// <summary>
		/// Turns the outer needle, as GaugeBase asks on a Value, Maximum or Minimum change.
		/// </summary>
		protected override void ChangeValue(double newValue)
		{
			// Sends every outer-needle request through the shared routine with Inner false, so the
			// outer needle uses Minimum and Maximum for its range check and angle.
			ChangeDualValue(newValue, false);
		}

		/// <summary>
		/// Changes Dual Values when we get a new one.
		/// </summary>
		/// <param name="newValue">incoming new value.</param>
		/// <param name="Inner">whether the change is on the inner or outer needle.</param>
		private void ChangeDualValue(double newValue, bool Inner)
		{
			// Any exception, including one raised while no template is applied and Template is
			// null, is caught and ignored, so the needle stays where it was.
			try
			{
			if (!Inner)
			{
				// Out-of-range values are dropped rather than clamped: with Minimum 0 and Maximum
				// 100, a value of 120 leaves the needle in place. If Minimum is above Maximum,
				// every value is rejected; with 10 and 0, a value of 5 exceeds the maximum and -1
				// is below the minimum. NaN fails both comparisons, so it is not filtered here.
				if (newValue > this.Maximum || newValue < this.Minimum) return;
				Polyline outerNeedle = Template.FindName("PART_NeedleOuter", this) as Polyline;
				// The constant 240, the range and the value go to
				// GenericHelperClass.GetRotationAngle, which yields the angle. The inner branch
				// passes the same constant, so both needles share one angle scale over their own
				// ranges.
				double targetRotationAngle = GenericHelperClass.GetRotationAngle(240, this.Maximum, this.Minimum, newValue);
				// Rotates about the point (400, 400), the same point the inner branch uses. A new
				// transform replaces the old one on each call, so the needle jumps to the new
				// angle without animation.
				RotateTransform outerRotateTransform = new RotateTransform(targetRotationAngle, 400, 400);
				if (outerNeedle == null) return;
				outerNeedle.RenderTransform = outerRotateTransform;
			}
			else
			{
				// Uses InnerMinimum and InnerMaximum, so the inner range is independent of the
				// outer one. With the defaults 0 to 10, an InnerValue of 10 is accepted and 10.5
				// is dropped.
				if (newValue > this.InnerMaximum || newValue < this.InnerMinimum) return;
				Polyline innerNeedle = Template.FindName("PART_NeedleInner", this) as Polyline;
				double targetRotationAngle = GenericHelperClass.GetRotationAngle(240, this.InnerMaximum, this.InnerMinimum, newValue);
				RotateTransform innerRotateTransform = new RotateTransform(targetRotationAngle, 400, 400);
				if (innerNeedle == null) return;
				innerNeedle.RenderTransform = innerRotateTransform;
			}
			}
			catch { }
			
		}


		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			// Calls the base first so GaugeBase handles its own properties before the inner and
			// label updates below.
			base.OnPropertyChanged(e);

			// Change the needle dynamically
			if (e.Property == InnerValueProperty)
				ChangeDualValue((double)e.NewValue, true);

			// Change the ticks dynamically
			if (e.Property == MaximumProperty || e.Property == MinimumProperty) 
				this.Ticks = GenericHelperClass.CreateTickStrings(this.Minimum, this.Maximum, 11);
			
			// Assigning a regenerated InnerTicks that differs from the current string raises this
			// method again for InnerTicksProperty, which refreshes the inner labels. The needle is
			// then turned again, because the same InnerValue maps to a new angle in the new range.
			// If the new range excludes InnerValue, the needle stays where it was.
			if(e.Property == InnerMaximumProperty || e.Property == InnerMinimumProperty) 
			{
				this.InnerTicks = GenericHelperClass.CreateTickStrings(this.InnerMinimum, this.InnerMaximum, 11);
				ChangeDualValue(this.InnerValue, true);
			}

			// Change the ticks on the gauge.
			if (e.Property == InnerTicksProperty)
				SetInnerTickLabels((string)e.NewValue);

			// Reacts to the control's effective FlowDirection, including a value inherited from a
			// parent, and realigns the labels for the new direction.
			if (e.Property == FrameworkElement.FlowDirectionProperty)
				ChangeFlowDirection((FlowDirection)e.NewValue); 
		}

		/// <summary>
		/// Sets the tick labels.
		/// </summary>
		/// <param name="tickValue">tick values to display on the label.</param>
		protected virtual void SetInnerTickLabels(string tickValue)
		{
			// Splits on ';' without removing empty entries, so empties count. For example,
			// "0;1;2;3;4;5;6;7;8;9;10" gives 11 parts, a trailing ';' gives 12, and an empty
			// string gives 1; the last two leave the labels unchanged.
			string[] tickValues = tickValue.Split(";".ToCharArray());
			// Confirm that we have all the values in the string to go to the labels. Otherwise the dev needs to fix.
			if (tickValues.Length != 11) return;

			// Entry i of the split string fills the label named lblInner followed by i, so the
			// entries must be ordered from lblInner0 onward.
			Label lblInner0 = Template.FindName("lblInner0", this) as Label;
			Label lblInner1 = Template.FindName("lblInner1", this) as Label;
			Label lblInner2 = Template.FindName("lblInner2", this) as Label;
			Label lblInner3 = Template.FindName("lblInner3", this) as Label;
			Label lblInner4 = Template.FindName("lblInner4", this) as Label;
			Label lblInner5 = Template.FindName("lblInner5", this) as Label;
			Label lblInner6 = Template.FindName("lblInner6", this) as Label;
			Label lblInner7 = Template.FindName("lblInner7", this) as Label;
			Label lblInner8 = Template.FindName("lblInner8", this) as Label;
			Label lblInner9 = Template.FindName("lblInner9", this) as Label;
			Label lblInner10 = Template.FindName("lblInner10", this) as Label;
			
			// If labels are not avilable simply return.
			if (lblInner0 == null || lblInner1 == null || lblInner2 == null || lblInner3 == null ||
				lblInner4 == null || lblInner5 == null || lblInner6 == null || lblInner7 == null ||
				lblInner8 == null || lblInner9 == null || lblInner10 == null) return;

			// Set the label values.
			lblInner0.Content = tickValues[0];
			lblInner1.Content = tickValues[1];
			lblInner2.Content = tickValues[2];
			lblInner3.Content = tickValues[3];
			lblInner4.Content = tickValues[4];
			lblInner5.Content = tickValues[5];
			lblInner6.Content = tickValues[6];
			lblInner7.Content = tickValues[7];
			lblInner8.Content = tickValues[8];
			lblInner9.Content = tickValues[9];
			lblInner10.Content = tickValues[10];
		}

		/// <summary>
		/// Changes the flow direction.
		/// </summary>
		/// <param name="value">Flow Direction.</param>
		private void ChangeFlowDirection(FlowDirection value)
		{
			// Lookup failures, for example while Template is null, are caught and ignored, which
			// leaves the labels as they were.
			try
			{
				// Only labels 6 to 10 of each ring are adjusted; labels 0 to 5 keep whatever
				// alignment the template gives them.
				Label lblOuter6 = this.Template.FindName("lbl6", this) as Label;
				Label lblOuter7 = this.Template.FindName("lbl7", this) as Label;
				Label lblOuter8 = this.Template.FindName("lbl8", this) as Label;
				Label lblOuter9 = this.Template.FindName("lbl9", this) as Label;
				Label lblOuter10 = this.Template.FindName("lbl10", this) as Label;

				Label lblInner6 = this.Template.FindName("lblInner6", this) as Label;
				Label lblInner7 = this.Template.FindName("lblInner7", this) as Label;
				Label lblInner8 = this.Template.FindName("lblInner8", this) as Label;
				Label lblInner9 = this.Template.FindName("lblInner9", this) as Label;
				Label lblInner10 = this.Template.FindName("lblInner10", this) as Label;

				// All ten labels must be present, or none is changed. A template missing one outer
				// label therefore also stops the inner ones from being realigned.
				if (lblOuter6 == null || lblOuter7 == null || lblOuter8 == null || lblOuter9 == null || lblOuter10 == null ||
					lblInner6 == null || lblInner7 == null || lblInner8 == null || lblInner9 == null || lblInner10 == null) return;
				// FlowDirection has only two values, so the else branch covers LeftToRight and
				// gives Left alignment.
				if (value == FlowDirection.RightToLeft)
				{
					lblOuter6.HorizontalContentAlignment = HorizontalAlignment.Right;
					lblOuter7.HorizontalContentAlignment = HorizontalAlignment.Right;
					lblOuter8.HorizontalContentAlignment = HorizontalAlignment.Right;
					lblOuter9.HorizontalContentAlignment = HorizontalAlignment.Right;
					lblOuter10.HorizontalContentAlignment = HorizontalAlignment.Right;

					lblInner6.HorizontalContentAlignment = HorizontalAlignment.Right;
					lblInner7.HorizontalContentAlignment = HorizontalAlignment.Right;
					lblInner8.HorizontalContentAlignment = HorizontalAlignment.Right;
					lblInner9.HorizontalContentAlignment = HorizontalAlignment.Right;
					lblInner10.HorizontalContentAlignment = HorizontalAlignment.Right;
				}
				else
				{
					lblOuter6.HorizontalContentAlignment = HorizontalAlignment.Left;
					lblOuter7.HorizontalContentAlignment = HorizontalAlignment.Left;
					lblOuter8.HorizontalContentAlignment = HorizontalAlignment.Left;
					lblOuter9.HorizontalContentAlignment = HorizontalAlignment.Left;
					lblOuter10.HorizontalContentAlignment = HorizontalAlignment.Left;

					lblInner6.HorizontalContentAlignment = HorizontalAlignment.Left;
					lblInner7.HorizontalContentAlignment = HorizontalAlignment.Left;
					lblInner8.HorizontalContentAlignment = HorizontalAlignment.Left;
					lblInner9.HorizontalContentAlignment = HorizontalAlignment.Left;
					lblInner10.HorizontalContentAlignment = HorizontalAlignment.Left;
				}
			}
			catch (System.Exception)
			{

			}
		}

	}
}
