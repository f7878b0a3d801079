/*
 * A tank control built on TankBase that adds two brushes and a mixing speed, and spins four blade
 * shapes found in its control template. Loading and every render size change pass the current
 * Value to the base ChangeValue, and loading also starts the blade animation. OnPropertyChanged
 * sends Value, Minimum, Maximum, MixingSpeed and StrokeThickness changes to the matching update
 * before calling the base handler. Template parts are looked up by name on each animation pass, so
 * the template must already be applied when AnimateMixer runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ZalveFen.Tanks
{
	public class MixingTank : ZalveFen.Common.BaseClasses.TankBase
	{
		#region Dependency properties

		public static readonly DependencyProperty Background1Property = DependencyProperty.Register(
			"Background1",
			typeof(System.Windows.Media.Brush),
			typeof(ZalveFen.Tanks.MixingTank),
			new System.Windows.PropertyMetadata(new SolidColorBrush(Colors.Orange)));
		[System.ComponentModel.Category("Brushes"), System.ComponentModel.Description("Get or set the background 1."), System.ComponentModel.Browsable(true)]
		public System.Windows.Media.Brush Background1
		{
			get { return GetValue(Background1Property) as System.Windows.Media.Brush; }
			set { SetValue(Background1Property, value); }
		}

		public static readonly DependencyProperty Background2Property = DependencyProperty.Register(
			"Background2",
			typeof(System.Windows.Media.Brush),
			typeof(ZalveFen.Tanks.MixingTank),
			new System.Windows.PropertyMetadata(new SolidColorBrush(Colors.LightGray)));
		[System.ComponentModel.Category("Brushes"), System.ComponentModel.Description("Get or set the background 2."), System.ComponentModel.Browsable(true)]
		public System.Windows.Media.Brush Background2
		{
			get { return GetValue(Background2Property) as System.Windows.Media.Brush; }
			set { SetValue(Background2Property, value); }
		}

		/// <summary>
		/// The default speed is 80, which AnimateMixer turns into a 1250 ms revolution. NaN or 0
		/// stops the blades, and a negative speed spins at the rate of its absolute value.
		/// </summary>
		public static readonly DependencyProperty MixingSpeedProperty = DependencyProperty.Register(
			"MixingSpeed",
			typeof(System.Double),
			typeof(ZalveFen.Tanks.MixingTank),
			new System.Windows.PropertyMetadata((System.Double)80));
		[System.ComponentModel.Category("Value"), System.ComponentModel.Description("Get or set the mixing speed."), System.ComponentModel.Browsable(true)]
		public System.Double MixingSpeed
		{
			get
			{
				object _MixingSpeed = GetValue(MixingSpeedProperty);

				if (_MixingSpeed == null)
					return 0;
				else
					return (System.Double)GetValue(MixingSpeedProperty);
			}
			set { SetValue(MixingSpeedProperty, value); }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Passes its full type name to the TankBase constructor and leaves value and animation
		/// setup to the Loaded event.
		/// </summary>
		public MixingTank()
			: base("ZalveFen.Tanks.MixingTank")
		{
			Loaded += new RoutedEventHandler(MixingTank_Loaded);
		}

		private void MixingTank_Loaded(Object sender, RoutedEventArgs e)
		{
			// Both steps wait for Loaded because AnimateMixer looks up template parts and uses
			// their laid-out ActualWidth and ActualHeight as rotation pivots.
			ChangeValue(Value);
			AnimateMixer();
		}

		/// <summary>
		/// Overrides the inherited Control defaults for this type only: white background, black
		/// border, left and vertically centered content, font size 25 and 15-unit left and right
		/// padding.
		/// </summary>
		static MixingTank()
		{
			Control.BackgroundProperty.OverrideMetadata(typeof(ZalveFen.Tanks.MixingTank), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.White)));
			Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(ZalveFen.Tanks.MixingTank), new FrameworkPropertyMetadata(HorizontalAlignment.Left));
			Control.VerticalContentAlignmentProperty.OverrideMetadata(typeof(ZalveFen.Tanks.MixingTank), new FrameworkPropertyMetadata(VerticalAlignment.Center));
			Control.BorderBrushProperty.OverrideMetadata(typeof(ZalveFen.Tanks.MixingTank), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
			Control.FontSizeProperty.OverrideMetadata(typeof(ZalveFen.Tanks.MixingTank), new FrameworkPropertyMetadata(25.0));
			Control.PaddingProperty.OverrideMetadata(typeof(ZalveFen.Tanks.MixingTank), new FrameworkPropertyMetadata(new Thickness(15, 0, 15, 0)));
		}

		#endregion

		#region Functions

		/// <summary>
		/// Builds one endless 0 to 360 degree animation and runs it on a new RotateTransform for
		/// each of the four side blades, or resets them to identity when the speed is NaN or 0. Any
		/// exception is caught and ignored, including a null part when the template is not applied
		/// or lacks a named part, so the blades from the failing step on keep their old transforms.
		/// </summary>
		private void AnimateMixer()
		{
			try
			{
				// All four transforms run this one animation, so they share the same duration and
				// start together.
				System.Windows.Media.Animation.DoubleAnimation SpinAnimation = new System.Windows.Media.Animation.DoubleAnimation
				{
					From = 0,
					To = 360,
					RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever
				};

				Shape LeftBlade = Template.FindName("PART_BladeLeft", this) as Shape;
				Shape LeftBladeOpacity = Template.FindName("PART_BladeLeftOpacity", this) as Shape;
				Shape RightBlade = Template.FindName("PART_BladeRight", this) as Shape;
				Shape RightBladeOpacity = Template.FindName("PART_BladeRightOpacity", this) as Shape;

				if (!System.Double.IsNaN(MixingSpeed) && MixingSpeed != 0)
				{
					// The duration in milliseconds is 100000 divided by the absolute speed: 80
					// gives 1250 ms per turn, 500 gives 200 ms, and -80 also gives 1250 ms in the
					// same direction.
					System.Double Delay = 1 / Math.Abs(MixingSpeed) * 100000;

					// Only speeds above 200000 give a delay below 0.5 ms, and those get a zero
					// duration.
					if (Delay < .5)
						Delay = 0;

					SpinAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(Delay));

					// The right blades pivot on the midpoint of their left edge, at x 0 and half
					// their laid-out height.
					System.Windows.Media.RotateTransform Rotate1 = new System.Windows.Media.RotateTransform(0, 0, RightBlade.ActualHeight / 2);
					Rotate1.BeginAnimation(System.Windows.Media.RotateTransform.AngleProperty, SpinAnimation);
					RightBlade.RenderTransform = Rotate1;

					System.Windows.Media.RotateTransform Rotate1b = new System.Windows.Media.RotateTransform(0, 0, RightBladeOpacity.ActualHeight / 2);
					Rotate1b.BeginAnimation(System.Windows.Media.RotateTransform.AngleProperty, SpinAnimation);
					RightBladeOpacity.RenderTransform = Rotate1b;

					// The left blades pivot on the midpoint of their right edge, at x equal to
					// their laid-out width.
					System.Windows.Media.RotateTransform Rotate2 = new System.Windows.Media.RotateTransform(0, LeftBlade.ActualWidth, LeftBlade.ActualHeight / 2);
					Rotate2.BeginAnimation(System.Windows.Media.RotateTransform.AngleProperty, SpinAnimation);
					LeftBlade.RenderTransform = Rotate2;

					System.Windows.Media.RotateTransform Rotate2b = new System.Windows.Media.RotateTransform(0, LeftBladeOpacity.ActualWidth, LeftBladeOpacity.ActualHeight / 2);
					Rotate2b.BeginAnimation(System.Windows.Media.RotateTransform.AngleProperty, SpinAnimation);
					LeftBladeOpacity.RenderTransform = Rotate2b;
				}
				else
				{
					// Replacing the animated transforms with Identity stops the visible spin and
					// returns each blade to zero rotation.
					RightBlade.RenderTransform = System.Windows.Media.Transform.Identity;
					RightBladeOpacity.RenderTransform = System.Windows.Media.Transform.Identity;
					LeftBlade.RenderTransform = System.Windows.Media.Transform.Identity;
					LeftBladeOpacity.RenderTransform = System.Windows.Media.Transform.Identity;
				}
			}
			catch(Exception) { }
		}

		private void ChangeStrokeThickness(System.Double newValue)
		{
			try
			{
				if (newValue > 10)
					StrokeThickness = 10;
			}
			catch (Exception) { }
		}

		#endregion

		#region Events

		private void timerBlades_Tick(object sender, EventArgs e)
		{
			try
			{
				Shape BottomBlade = Template.FindName("PART_BladeFront", this) as Shape;
				Shape BottomBladeOpacity = Template.FindName("PART_BladeFrontOpacity", this) as Shape;
				Shape TopBlade = Template.FindName("PART_BladeTop", this) as Shape;
				Shape TopBladeOpacity = Template.FindName("PART_BladeTopOpacity", this) as Shape;
				Shape LeftBlade = Template.FindName("PART_BladeLeft", this) as Shape;
				Shape LeftBladeOpacity = Template.FindName("PART_BladeLeftOpacity", this) as Shape;
				Shape RightBlade = Template.FindName("PART_BladeRight", this) as Shape;
				Shape RightBladeOpacity = Template.FindName("PART_BladeRightOpacity", this) as Shape;

				BottomBlade.Visibility = ((BottomBlade.Visibility == Visibility.Hidden) ? Visibility.Visible : Visibility.Hidden);
				BottomBladeOpacity.Visibility = ((BottomBladeOpacity.Visibility == Visibility.Hidden) ? Visibility.Visible : Visibility.Hidden);
				TopBlade.Visibility = ((TopBlade.Visibility == Visibility.Hidden) ? Visibility.Visible : Visibility.Hidden);
				TopBladeOpacity.Visibility = ((TopBladeOpacity.Visibility == Visibility.Hidden) ? Visibility.Visible : Visibility.Hidden);
				LeftBlade.Visibility = ((LeftBlade.Visibility == Visibility.Hidden) ? Visibility.Visible : Visibility.Hidden);
				LeftBladeOpacity.Visibility = ((LeftBladeOpacity.Visibility == Visibility.Hidden) ? Visibility.Visible : Visibility.Hidden);
				RightBlade.Visibility = ((RightBlade.Visibility == Visibility.Hidden) ? Visibility.Visible : Visibility.Hidden);
				RightBladeOpacity.Visibility = ((RightBladeOpacity.Visibility == Visibility.Hidden) ? Visibility.Visible : Visibility.Hidden);
			}
			catch(Exception) { }
		}

		#endregion

		/// <summary>
		/// Each update runs before base.OnPropertyChanged. A StrokeThickness above 10 is capped:
		/// setting 15 writes 10, which calls this method again with 10, and because 10 is not above
		/// 10, the repeat ends there.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			if (e.Property == ZalveFen.Common.BaseClasses.TankBase.ValueProperty)
				ChangeValue((System.Double)e.NewValue);
			else if (e.Property == ZalveFen.Common.BaseClasses.TankBase.MinimumProperty || e.Property == ZalveFen.Common.BaseClasses.TankBase.MaximumProperty)
				ChangeValue(Value);
			else if (e.Property == MixingSpeedProperty)
				AnimateMixer();
			else if(e.Property == ZalveFen.Common.BaseClasses.TankBase.StrokeThicknessProperty)
                if ((System.Double)e.NewValue > 10)
					StrokeThickness = 10;

			base.OnPropertyChanged(e);
		}

		/// <summary>
		/// A resize reruns ChangeValue with the current Value but does not restart the blade
		/// animation, so the pivots keep the sizes measured at the last AnimateMixer call.
		/// </summary>
		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);
			ChangeValue(Value);
		}
	}
}
