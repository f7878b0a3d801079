/*
 * Sets up a fader-style slider. The static constructor registers a thumb border thickness property
 * and overrides inherited defaults with gradient brushes, a zero track corner radius and a padding
 * of 10. OnPropertyChanged first caps tooltip precision at 99. It then lets the base handle the
 * change and reacts to a few property names: it swaps the horizontal and vertical templates,
 * re-pushes Value when direction reverses, copies Ticks to two tick bars and sizes the template
 * grid's tick rows or columns. The remaining properties wrap RangeBase and Slider dependency
 * properties and add designer attributes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;
using ZalveFen.Common.Primitives;

namespace ZalveFen.Sliders
{
	public class FaderSlider: SliderBase
	{
		/// <summary>
		/// The name passed here is the same one loaded again when Orientation becomes Vertical.
		/// </summary>
		public FaderSlider() : base(@"ZalveFen.Sliders.FaderSlider")
		{
		}

		/// <summary>
		/// Runs once for the type, before any instance exists. The brushes built here become
		/// per-type default values, so every FaderSlider without its own setting shares these
		/// instances.
		/// </summary>
		static FaderSlider()
		{
			ThumbBorderThicknessProperty =
				DependencyProperty.Register("ThumbBorderThickness",
				                            typeof (Thickness),
				                            typeof (FaderSlider),
				                            new PropertyMetadata(new Thickness(3, 3, 3, 3)));

			// Some stops go into more than one brush below. The black stop at offset 1 appears in
			// both the track background and the glare.
			var blackStop1 = new GradientStop(Colors.Black, 1);
			var InnerBorderBrushStop1 = new GradientStop(Colors.White, 1);
			var InnerBorderBrushStop2 = new GradientStop(Colors.Black, 0);
			var darkGrayStop = new GradientStop(Colors.DarkGray, 0.5);
			var glareBrushStop1 = new GradientStop(Colors.White, 0);


			var InnerBorderBrush = new LinearGradientBrush();
			InnerBorderBrush.GradientStops.Add(InnerBorderBrushStop1);
			InnerBorderBrush.GradientStops.Add(InnerBorderBrushStop2);

			// The stops sit at offsets 0 (black), 0.5 (dark gray) and 1 (black), which gives a
			// lighter middle band at half opacity. With StartPoint (0,1) and the default EndPoint
			// (1,1), the gradient runs left to right.
			var TrackBackground = new LinearGradientBrush();
			TrackBackground.Opacity = 0.5;
			TrackBackground.StartPoint = new Point(0, 1);
			TrackBackground.GradientStops.Add(darkGrayStop);
			TrackBackground.GradientStops.Add(blackStop1);
			TrackBackground.GradientStops.Add(InnerBorderBrushStop2);


			// This is a faint radial highlight at 20% opacity, running from white at the origin to
			// black, near the top-left corner. RadiusY 1.5 stretches it vertically.
			var glare = new RadialGradientBrush();
			glare.Opacity = 0.2;
			glare.Center = new Point(0.1, 0.1);
			glare.RadiusX = 0.5;
			glare.RadiusY = 1.5;
			glare.GradientOrigin = new Point(0.2, 0.2);
			glare.GradientStops.Add(glareBrushStop1);
			glare.GradientStops.Add(blackStop1);


			// OverrideMetadata changes only the defaults seen by FaderSlider and its subclasses.
			InnerBorderBrushProperty.OverrideMetadata(typeof (FaderSlider),
			                                          new PropertyMetadata(InnerBorderBrush));
			TrackBackgroundProperty.OverrideMetadata(typeof (FaderSlider),
			                                         new PropertyMetadata(TrackBackground));

			TrackCornerRadiusProperty.OverrideMetadata(typeof (FaderSlider),
			                                           new PropertyMetadata(new CornerRadius(0)));

			PaddingProperty.OverrideMetadata(typeof (FaderSlider),
			                                 new FrameworkPropertyMetadata(new Thickness(10)));

			GlareBrushProperty.OverrideMetadata(typeof (FaderSlider),
			                                    new PropertyMetadata(glare));
		}

		protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
		{
			// A value of 100 or more is replaced by 99, and the base is skipped for this change.
			// The assignment raises a second change with 99, which then passes through normally.
			// For example, setting 150 ends as 99.
			if (e.Property == AutoToolTipPrecisionProperty)
			{
				if ((int) e.NewValue >= 100)
				{
					AutoToolTipPrecision = 99;
					return;
				}
			}

			base.OnPropertyChanged(e);

			switch (e.Property.Name)
			{
				// This compares the enum's text, so the Horizontal and Vertical branches load
				// different template names.
				case "Orientation":
				if (e.NewValue.ToString() == "Horizontal")
					LoadControlTemplate(@"ZalveFen.Sliders.FaderHorizontal");


				if (e.NewValue.ToString() == "Vertical")
					LoadControlTemplate(@"ZalveFen.Sliders.FaderSlider");
				break;

				case "IsDirectionReversed":
				// The track arranges again under the new direction. Setting Value to 0 and back as
				// current values creates two real changes, so the slider processes Value under the
				// new direction and keeps a binding on Value. When Value is already 0, neither set
				// changes anything.
				var track = Template.FindName("PART_Track",
				                              this) as Track;
				var val = GetValue(RangeBase.ValueProperty);

				if (track != null)
				{
					track.InvalidateArrange();
				}

				SetCurrentValue(RangeBase.ValueProperty, 0d);
				SetCurrentValue(RangeBase.ValueProperty, val);
				break;

				case "Ticks":
				// Each tick bar found receives the same Ticks text.
				var top = Template.FindName("TopTick",
				                            this) as VPTickBar;

				var bottom = Template.FindName("BottomTick",
				                               this) as VPTickBar;


				// Returns when neither tick bar is found in the current template.
				if (bottom == null && top == null)
					return;


				if (top != null)
					top.Ticks = e.NewValue.ToString();
				if (bottom != null)
					bottom.Ticks = e.NewValue.ToString();
				break;

				case "TickPlacement":
				// Before a template is applied there is no grid to resize, and the placement is
				// not applied later by this method.
				if (Template == null)
					return;

				var grid = Template.FindName("gridRoot",
				                              this) as Grid;

				if (grid == null)
					return;

				// Rows 0 and 2 (horizontal) or columns 0 and 2 (vertical) are treated as the two
				// tick areas. A star size gives a side a share of the leftover space, and 0
				// collapses it. For example, TopLeft on a horizontal fader gives row 0 a size of
				// 1* and row 2 a height of 0.
				switch ((TickPlacement) e.NewValue)
				{
					case TickPlacement.Both:
					if (Orientation == Orientation.Horizontal)
					{
						grid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);

						grid.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
					}
					else
					{
						grid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);

						grid.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
					}
					break;

					case TickPlacement.BottomRight:
					if (Orientation == Orientation.Horizontal)
					{
						grid.RowDefinitions[0].Height = new GridLength(0);

						grid.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
					}
					else
					{
						grid.ColumnDefinitions[0].Width = new GridLength(0);

						grid.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
					}

					break;

					case TickPlacement.TopLeft:
					if (Orientation == Orientation.Horizontal)
					{
						grid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);

						grid.RowDefinitions[2].Height = new GridLength(0);
					}
					else
					{
						grid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);

						grid.ColumnDefinitions[2].Width = new GridLength(0);
					}
					break;

					case TickPlacement.None:
					if (Orientation == Orientation.Horizontal)
					{
						grid.RowDefinitions[0].Height = new GridLength(0);

						grid.RowDefinitions[2].Height = new GridLength(0);
					}
					else
					{
						grid.ColumnDefinitions[0].Width = new GridLength(0);

						grid.ColumnDefinitions[2].Width = new GridLength(0);
					}
					break;
				}

				break;
			}
		}

		#region Properties

		#region ThumbBorderThickness

		/// <summary>
		/// Its default is 3 on every side, registered in the static constructor.
		/// </summary>
		public static readonly DependencyProperty ThumbBorderThicknessProperty;

		[Browsable(true)]
		[Category("Appearance")]
		[Description("Get or set the thumb border thickness.")]
		public Thickness ThumbBorderThickness
		{
			get
			{
				return (Thickness) GetValue(ThumbBorderThicknessProperty);
			}

			set
			{
				SetValue(ThumbBorderThicknessProperty,
				         value);
			}
		}

		#endregion

		#region Value

		/// <summary>
		/// The new keyword hides the base Value only to attach designer attributes; get and set go
		/// straight to base.Value.
		/// </summary>
		[Browsable(true)]
		[Category("Value")]
		[Description("Get or set the value property.")]
		public new double Value
		{
			get
			{
				return base.Value;
			}

			set
			{
				base.Value = value;
			}
		}

		#endregion

		#region Maximum

		/// <summary>
		/// Reads and writes RangeBase.MaximumProperty directly, and returns NaN only if the stored
		/// value is null.
		/// </summary>
		[Browsable(true)]
		[Category("Value")]
		[Description("Get or set the maximum property.")]
		public double Maximum
		{
			get
			{
				var val = GetValue(RangeBase.MaximumProperty);

				return (val == null) ? double.NaN : (double) GetValue(RangeBase.MaximumProperty);
			}

			set
			{
				SetValue(RangeBase.MaximumProperty,
				         value);
			}
		}

		#endregion

		#region Minimum

		/// <summary>
		/// Works like Maximum, using RangeBase.MinimumProperty.
		/// </summary>
		[Browsable(true)]
		[Category("Value")]
		[Description("Get or set the minimum property.")]
		public double Minimum
		{
			get
			{
				var val = GetValue(RangeBase.MinimumProperty);

				return (val == null) ? double.NaN : (double) GetValue(RangeBase.MinimumProperty);
			}

			set
			{
				SetValue(RangeBase.MinimumProperty,
				         value);
			}
		}

		#endregion

		#region TickFrequency

		/// <summary>
		/// Passes straight through to base.TickFrequency and adds designer attributes.
		/// </summary>
		[Browsable(true)]
		[Category("Ticks")]
		[Description("Get or set the TickFrequencyProperty.")]
		public new double TickFrequency
		{
			get
			{
				return base.TickFrequency;
			}

			set
			{
				base.TickFrequency = value;
			}
		}

		#endregion

		#region SelectionStart

		/// <summary>
		/// Wraps Slider.SelectionStartProperty and returns NaN when the stored value is null.
		/// </summary>
		[Browsable(true)]
		[Category("Ticks")]
		[Description("Get or set the corner radius for the selection start property.")]
		public double SelectionStart
		{
			get
			{
				var val = GetValue(Slider.SelectionStartProperty);

				return (val == null) ? double.NaN : (double) GetValue(Slider.SelectionStartProperty);
			}

			set
			{
				SetValue(Slider.SelectionStartProperty,
				         value);
			}
		}

		#endregion

		#region SelectionEnd

		/// <summary>
		/// Wraps Slider.SelectionEndProperty the same way as SelectionStart.
		/// </summary>
		[Browsable(true)]
		[Category("Ticks")]
		[Description("Get or set the selection end property.")]
		public double SelectionEnd
		{
			get
			{
				var val = GetValue(Slider.SelectionEndProperty);

				return (val == null) ? double.NaN : (double) GetValue(Slider.SelectionEndProperty);
			}

			set
			{
				SetValue(Slider.SelectionEndProperty,
				         value);
			}
		}

		#endregion

		#endregion
	}
}
