/*
 * Sets up a simple slider. The static constructor registers IsDraggable (default true) and
 * ThumbStrokeThickness (default 1.0) and overrides the brush and corner-radius defaults.
 * OnPropertyChanged first caps tooltip precision at 99. On Orientation changes it passes the
 * change to the base and loads the horizontal or vertical template. Every other change
 * goes to the base first and then to handlers that copy Ticks to the tick bars, enable or disable
 * the thumb, resize the tick rows or columns and set track margins, and re-push Value when
 * direction reverses. The remaining properties wrap range and selection properties for the
 * designer.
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
	public class SimpleSlider : SliderBase
	{
		/// <summary>
		/// The name passed here is the same one loaded when Orientation becomes Vertical.
		/// </summary>
		public SimpleSlider() : base(@"ZalveFen.Sliders.SimpleSlider")
		{
		}

		/// <summary>
		/// Runs once for the type. The brushes built here are per-type defaults that every
		/// SimpleSlider without its own value shares.
		/// </summary>
		static SimpleSlider()
		{
			IsDraggableProperty =
				DependencyProperty.Register("IsDraggable",
				                            typeof (bool),
				                            typeof (SimpleSlider),
				                            new PropertyMetadata(true));

			ThumbStrokeThicknessProperty =
				DependencyProperty.Register("ThumbStrokeThickness",
				                            typeof (double),
				                            typeof (SimpleSlider),
				                            new PropertyMetadata(1.0));


			// Stops are shared between brushes. The white stop at 0 is used by both the thumb
			// brush and the glare, and the black stop at 1 is used by both the track brush and the
			// glare.
			var trackBackgorundStop1 = new GradientStop(Colors.Black, 0);
			var blackStop1 = new GradientStop(Colors.Black, 1);
			var thumbBackgorundStop1 = new GradientStop(Colors.White, 0);
			var darkRedStop = new GradientStop(Colors.DarkRed, 0.6);
			var dimGrayStop = new GradientStop(Colors.DimGray, 0.5);


			// EndPoint (1,0) with the default StartPoint (0,0) runs the thumb gradient left to
			// right, from white at 0 to dark red at 0.6.
			var thumbBackgorundBrush = new LinearGradientBrush();
			thumbBackgorundBrush.EndPoint = new Point(1, 0);
			thumbBackgorundBrush.GradientStops.Add(thumbBackgorundStop1);
			thumbBackgorundBrush.GradientStops.Add(darkRedStop);

			// Uses the default diagonal direction, with black at 0, dim gray at 0.5 and black at
			// 1, so the track is lighter in the middle.
			var trackBackgorundBrush = new LinearGradientBrush();
			trackBackgorundBrush.GradientStops.Add(dimGrayStop);
			trackBackgorundBrush.GradientStops.Add(blackStop1);
			trackBackgorundBrush.GradientStops.Add(trackBackgorundStop1);

			// Uses the same geometry and opacity as the fader's glare, a 20% white-to-black
			// highlight near the top-left corner.
			var glareBrush = new RadialGradientBrush();
			glareBrush.Opacity = 0.2;
			glareBrush.Center = new Point(0.1, 0.1);
			glareBrush.RadiusX = 0.5;
			glareBrush.RadiusY = 1.5;
			glareBrush.GradientOrigin = new Point(0.2, 0.2);
			glareBrush.GradientStops.Add(thumbBackgorundStop1);
			glareBrush.GradientStops.Add(blackStop1);


			TrackBackgroundProperty.OverrideMetadata(typeof (SimpleSlider),
			                                         new PropertyMetadata(trackBackgorundBrush));

			ThumbBackgroundProperty.OverrideMetadata(typeof (SimpleSlider),
			                                         new PropertyMetadata(thumbBackgorundBrush));

			TrackCornerRadiusProperty.OverrideMetadata(typeof (SimpleSlider),
			                                           new PropertyMetadata(new CornerRadius(2)));

			GlareBrushProperty.OverrideMetadata(typeof (SimpleSlider),
			                                    new PropertyMetadata(glareBrush));
		}

		#region Properties

		#region IsDraggable

		/// <summary>
		/// OnPropertyChanged acts on this by switching the thumb's IsEnabled. The default of true
		/// leaves the thumb enabled.
		/// </summary>
		public static readonly DependencyProperty IsDraggableProperty;

		[Browsable(true)]
		[Category("Miscellaneous")]
		[Description("Get or set the is draggable property.")]
		public bool IsDraggable
		{
			get
			{
				return (bool) GetValue(IsDraggableProperty);
			}

			set
			{
				SetValue(IsDraggableProperty,
				         value);
			}
		}

		#endregion

		#region ThumbStrokeThickness

		/// <summary>
		/// Its default is 1.0. The getter returns NaN when the stored value is null.
		/// </summary>
		public static readonly DependencyProperty ThumbStrokeThicknessProperty;

		[Browsable(true)]
		[Category("Appearance")]
		[Description("Get or set the thumb stroke thickness.")]
		public double ThumbStrokeThickness
		{
			get
			{
				var val = GetValue(ThumbStrokeThicknessProperty);

				return (val == null) ? double.NaN : (double) GetValue(ThumbStrokeThicknessProperty);
			}

			set
			{
				SetValue(ThumbStrokeThicknessProperty,
				         value);
			}
		}

		#endregion

		#endregion

		protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
		{
			// A value of 100 or more becomes 99 and skips everything else. The resulting second
			// change with 99 then passes through. For example, 250 ends as 99.
			if (e.Property == AutoToolTipPrecisionProperty)
			{
				if ((int) e.NewValue >= 100)
				{
					AutoToolTipPrecision = 99;
					return;
				}
			}

			// Orientation changes stop in this block: they go to base.OnPropertyChanged and then
			// load a template.
			if (e.Property.Name == "Orientation")
			{
				base.OnPropertyChanged(e);

				if (e.NewValue.ToString() == "Horizontal")
					LoadControlTemplate(@"ZalveFen.Sliders.SimpleHorizontal");

				else if (e.NewValue.ToString() == "Vertical")
					LoadControlTemplate(@"ZalveFen.Sliders.SimpleSlider");
			}

			if (e.Property.Name != "Orientation")
			{
				base.OnPropertyChanged(e);

				if (e.Property.Name == "Ticks")
				{
					var top = Template.FindName("TopTick",
					                            this) as VPTickBar;
					var bottom = Template.FindName("BottomTick",
					                               this) as VPTickBar;

					// Runs when at least one tick bar is found, and gives each bar found the same
					// Ticks text.
					if (bottom != null || top != null)
					{
						if (top != null)
							top.Ticks = e.NewValue.ToString();
						if (bottom != null)
							bottom.Ticks = e.NewValue.ToString();
					}
				}

				if (e.Property.Name == "IsDraggable")
				{
					// Disabling the thumb blocks dragging while the track stays visible. The
					// method returns without change when the template has no PART_Track.
					var part_track = Template.FindName("PART_Track",
					                                   this) as Track;

					if (part_track == null)
						return;

					if ((bool) e.NewValue)
						part_track.Thumb.IsEnabled = true;
					else
						part_track.Thumb.IsEnabled = false;
				}

				if (e.Property.Name == "TickPlacement")
				{
					// Placement is ignored until a template exists and contains gridRoot.
					if (Template == null)
						return;

					// On the cross-axis sides, brdrTrack's margin is always 8 more than
					// PART_Track's. For example, with TopLeft on a horizontal slider, the
					// PART_Track bottom margin is 10 and the brdrTrack bottom margin is 18. Along
					// the axis, PART_Track keeps 2 and brdrTrack keeps 16.8.
					var grid = Template.FindName("gridRoot",
					                              this) as Grid;
					var part_Track = Template.FindName("PART_Track",
					                                    this) as Track;

					var brdrTrack = Template.FindName("brdrTrack",
					                                  this) as Border;

					if (grid == null)
						return;

					// Switches on the enum's text; None is handled after the switch.
					switch (e.NewValue.ToString())
					{
						case "Both":
						if (Orientation == Orientation.Horizontal)
						{
							grid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);

							part_Track.Margin = new Thickness(2, 0, 2, 0);

							brdrTrack.Margin = new Thickness(16.8, 8, 16.8, 8);

							grid.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
						}
						else
						{
							grid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);

							part_Track.Margin = new Thickness(0, 2, 0, 2);

							brdrTrack.Margin = new Thickness(8, 16.8, 8, 16.8);

							grid.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
						}
						break;

						// The extra 10 goes on the side whose tick area collapses, the bottom when
						// horizontal and the right when vertical.
						case "TopLeft":
						if (Orientation == Orientation.Horizontal)
						{
							grid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);

							part_Track.Margin = new Thickness(2, 0, 2, 10);

							brdrTrack.Margin = new Thickness(16.8, 8, 16.8, 18);

							grid.RowDefinitions[2].Height = new GridLength(0);
						}
						else
						{
							grid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);

							part_Track.Margin = new Thickness(0, 2, 10, 2);

							brdrTrack.Margin = new Thickness(8, 16.8, 18, 16.8);

							grid.ColumnDefinitions[2].Width = new GridLength(0);
						}
						break;

						// Horizontally, the extra 10 goes on top, where row 0 collapses.
						// Vertically, the margins are the same as for Both.
						case "BottomRight":
						if (Orientation == Orientation.Horizontal)
						{
							grid.RowDefinitions[0].Height = new GridLength(0);

							part_Track.Margin = new Thickness(2, 10, 2, 0);

							brdrTrack.Margin = new Thickness(16.8, 18, 16.8, 8);

							grid.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
						}
						else
						{
							grid.ColumnDefinitions[0].Width = new GridLength(0);

							part_Track.Margin = new Thickness(0, 2, 0, 2);

							brdrTrack.Margin = new Thickness(8, 16.8, 8, 16.8);

							grid.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
						}

						break;
					}

					// None collapses both tick areas and uses the same margins as Both.
					if (e.NewValue.ToString() == "None")
					{
						if (Orientation == Orientation.Horizontal)
						{
							grid.RowDefinitions[0].Height = new GridLength(0);

							part_Track.Margin = new Thickness(2, 0, 2, 0);

							brdrTrack.Margin = new Thickness(16.8, 8, 16.8, 8);

							grid.RowDefinitions[2].Height = new GridLength(0);
						}
						else
						{
							grid.ColumnDefinitions[0].Width = new GridLength(0);

							part_Track.Margin = new Thickness(0, 2, 0, 2);

							brdrTrack.Margin = new Thickness(8, 16.8, 8, 16.8);

							grid.ColumnDefinitions[2].Width = new GridLength(0);
						}
					}
				}

				if (e.Property.Name == "IsDirectionReversed")
				{
					// The track arranges again under the new direction. Setting Value to 0 and
					// back as current values produces two real changes, so the slider handles
					// Value under the new direction and keeps a binding on Value. When Value is
					// already 0, nothing changes.
					var track = Template.FindName("PART_Track",
					                              this) as Track;
					var val = GetValue(RangeBase.ValueProperty);

					if (track != null)
					{
						track.InvalidateArrange();
					}

					SetCurrentValue(RangeBase.ValueProperty, 0d);
					SetCurrentValue(RangeBase.ValueProperty, val);
				}
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			OnPropertyChanged(new DependencyPropertyChangedEventArgs(IsDraggableProperty, null, IsDraggable));
		}

		#region Properties

		#region Value

		/// <summary>
		/// Hides base Value only to add designer attributes, and delegates both ways to it.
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
		/// Reads and writes RangeBase.MaximumProperty, and returns NaN only when the stored value
		/// is null.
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
		/// Mirrors Maximum, using RangeBase.MinimumProperty.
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
		/// Passes straight through to base.TickFrequency.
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
		/// Wraps Slider.SelectionEndProperty in the same way.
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
