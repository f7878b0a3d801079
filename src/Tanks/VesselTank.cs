/*
 * A tank control built on TankBase that adds only its own default appearance. It passes Value,
 * Minimum, Maximum and render size changes to the base ChangeValue and looks up no template parts
 * of its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;

namespace ZalveFen.Tanks
{
	public class VesselTank : ZalveFen.Common.BaseClasses.TankBase
	{
		public VesselTank()
			: base("ZalveFen.Tanks.VesselTank")
		{

		}

		/// <summary>
		/// Gives this type a white background, a black border, centered content and font size 25,
		/// with no padding override.
		/// </summary>
		static VesselTank()
		{
			Control.BackgroundProperty.OverrideMetadata(typeof(ZalveFen.Tanks.VesselTank), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.White)));
			Control.HorizontalContentAlignmentProperty.OverrideMetadata(typeof(ZalveFen.Tanks.VesselTank), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
			Control.VerticalContentAlignmentProperty.OverrideMetadata(typeof(ZalveFen.Tanks.VesselTank), new FrameworkPropertyMetadata(VerticalAlignment.Center));
			Control.BorderBrushProperty.OverrideMetadata(typeof(ZalveFen.Tanks.VesselTank), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
			Control.FontSizeProperty.OverrideMetadata(typeof(ZalveFen.Tanks.VesselTank), new FrameworkPropertyMetadata(25.0));
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			// A StrokeThickness above 10 is set back to 10, which calls this method once more with
			// 10 and stops there. The base handler runs after each dispatch.
			if (e.Property == ZalveFen.Common.BaseClasses.TankBase.ValueProperty)
				ChangeValue((System.Double)e.NewValue);
			else if (e.Property == ZalveFen.Common.BaseClasses.TankBase.MinimumProperty || e.Property == ZalveFen.Common.BaseClasses.TankBase.MaximumProperty)
				ChangeValue(Value);
			else if(e.Property == ZalveFen.Common.BaseClasses.TankBase.StrokeThicknessProperty)
                if ((System.Double)e.NewValue > 10)
					StrokeThickness = 10;

			base.OnPropertyChanged(e);
		}

		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);

			// Runs after the base size handling, so ChangeValue sees the new render size.
			ChangeValue(Value);
		}
	}
}
