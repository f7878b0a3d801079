/*
 * Draws a linear gauge whose indicator is a pointer moved along a track by its left margin, with
 * no filled region. The static constructor sets type-wide defaults for the border, fluid, inner
 * background and glare. Value changes, range changes, resizes and Refresh all place pointerGrid
 * inside brdrPointer by scaling the free track width with LeftToRightRatioLG. Because that uses
 * ActualWidth, the result depends on layout having run. Only one tick bar exists, and tick
 * placement just shows or collapses it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;
using ZalveFen.Common.HelperClasses;
using ZalveFen.Common.Primitives;

namespace ZalveFen.LinearGauges
{
    public class PointyLinearGauge : LinearGaugeBase
    {
        public PointyLinearGauge() : base("ZalveFen.LinearGauges.PointyLinearGauge")
        {

        }

        /// <summary>
        /// Each default applies to this type only and is one object shared by every instance that
        /// leaves the property unset. Examples are a border thickness of 2 and fluid corners of 8.
        /// </summary>
        static PointyLinearGauge()
        {

            // The gradient axis runs down the middle from the top to 70% of the height, so the
            // fluid shades from black at the top to firebrick and stays firebrick below that
            // point.
            LinearGradientBrush gb2 = new LinearGradientBrush();
            gb2.StartPoint = new Point(0.5, 0);
            gb2.EndPoint = new Point(0.5, 0.7);
            GradientStop gs1 = new GradientStop(Colors.Firebrick, 1);
            GradientStop gs2 = new GradientStop(Colors.Black, 0);
            gb2.GradientStops.Add(gs1);
            gb2.GradientStops.Add(gs2);
            
            // A radius of 1 with centre 0.1 and origin 0.2 puts a white highlight near the
            // top-left of the inner background, fading to black.
            RadialGradientBrush rb2 = new RadialGradientBrush();
            rb2.RadiusX = 1;
            rb2.RadiusY = 1;
            rb2.Center = new Point(0.1, 0.1);
            rb2.GradientOrigin = new Point(0.2, 0.2);
            GradientStop gs4 = new GradientStop(Colors.White, 0);
            GradientStop gs5 = new GradientStop(Colors.Black, 1);
            rb2.GradientStops.Add(gs4);
            rb2.GradientStops.Add(gs5);

            // The faint top-left glare is built the same way as on the horizontal gauge.
            RadialGradientBrush glare = new RadialGradientBrush();
            glare.Opacity = 0.3;
            glare.RadiusX = 1;
            glare.RadiusY = 0.5;
            glare.Center = new Point(0.1, 0.1);
            glare.GradientOrigin = new Point(0.2, 0.2);
            GradientStop glareGs1 = new GradientStop(Colors.Transparent, 0);
            GradientStop glareGs2 = new GradientStop(Colors.Black, 1);
            glare.GradientStops.Add(glareGs1);
            glare.GradientStops.Add(glareGs2);

            BorderBrushProperty.OverrideMetadata(typeof(PointyLinearGauge), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
            BorderThicknessProperty.OverrideMetadata(typeof(PointyLinearGauge), new FrameworkPropertyMetadata(new Thickness(2, 2, 2, 2)));
            LinearGaugeBase.FluidCornerRadiusProperty.OverrideMetadata(typeof(PointyLinearGauge), new PropertyMetadata(new CornerRadius(8, 8, 8, 8)));
            LinearGaugeBase.FluidBrushProperty.OverrideMetadata(typeof(PointyLinearGauge), new PropertyMetadata(gb2));
            LinearGaugeBase.InnerBackgroundProperty.OverrideMetadata(typeof(PointyLinearGauge), new PropertyMetadata(rb2));
            LinearGaugeBase.GlareBrushProperty.OverrideMetadata(typeof(PointyLinearGauge), new PropertyMetadata(glare));
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handling and the template lookups share one catch, so any exception here,
            // including one from a missing template, is swallowed.
            try
            {
                base.OnPropertyChanged(e);

                //Reset template elements based on new tick placement value
                if (e.Property == LinearGaugeBase.TickPlacementProperty)
                {
                    //Ticks for this gauge are only on the bottom
                    FrameworkElement botTick = Template.FindName("BottomTick", this) as FrameworkElement;
                    Grid grid = Template.FindName("gridRoot", this) as Grid;

                    // The bottom tick is changed only when gridRoot is also present in the
                    // template.
                    if (botTick != null && grid != null)
                    {
                        // Only None hides the tick. TopLeft, Both, BottomRight and any other name
                        // all show it, and no grid rows are resized.
                        switch (TickPlacement.ToString())
                        {
                            case "None":
                                botTick.Visibility = Visibility.Collapsed;
                                break;
                            default:
                                botTick.Visibility = Visibility.Visible;
                                break;
                        };
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        protected override void ChangeValue(double newValue)
        {
            try
            {
                // An out-of-range value leaves the pointer and caption where they were.
                if (newValue > Maximum || newValue < Minimum)
                    return;

                // These lookups are not null-checked. If either part is missing, the width access
                // below throws and the catch leaves the pointer unchanged.
                Border outerBorder = Template.FindName("brdrPointer", this) as Border;
                Grid pointerGrid = Template.FindName("pointerGrid", this) as Grid;

                // The track is the border width minus the pointer width, so at Maximum the
                // pointer's right edge meets the border's. For example, widths 240 and 40 with
                // range 0–100 and value 25 give a margin of 50.
                double leftMargin = LeftToRightRatioLG((outerBorder.ActualWidth - pointerGrid.ActualWidth), Minimum, Maximum, newValue);
                pointerGrid.Margin = new Thickness(leftMargin, 0, 0, 0);

                //Update the label
                Label theLabel = Template.FindName("lblCaption", this) as Label;
                if (theLabel != null)
                    theLabel.Content = Math.Round(Value, 2);
            }
            catch
            {
                //Lower range, Upper range, New value can't have these exceptions (Controlled in control)
                //To support WPF binding, we need to prevent the user from throwing up the dialog
                //if updating from the code behind.
            }
        }

        protected override void UpdateValueFromMinMaxChange(double newMinimun, double newMaximum, double newValue)
        {
            try
            {
                Border outerBorder = Template.FindName("brdrPointer", this) as Border;
                Grid pointerGrid = Template.FindName("pointerGrid", this) as Grid;
                Label theLabel = Template.FindName("lblCaption", this) as Label;
                

                // This test uses the new range. A value outside it parks the pointer at margin 0
                // and still updates the caption, where ChangeValue would ignore it.
                if (newValue > newMaximum || newValue < newMinimun)
                {
                    //Reset value location
                    pointerGrid.Margin = new Thickness(0, 0, 0, 0);
                    //Update the label
                    if (theLabel != null)
                        theLabel.Content = Math.Round(Value, 2);
                    return;
                }

                double leftMargin = LeftToRightRatioLG((outerBorder.ActualWidth - pointerGrid.ActualWidth), newMinimun, newMaximum, newValue);
                pointerGrid.Margin = new Thickness(leftMargin, 0, 0, 0);

                //Update the label
                if (theLabel != null)
                    theLabel.Content = Math.Round(Value, 2);
            }
            catch
            {
                //Lower range, Upper range, New value can't have these exceptions (Controlled in control)
                //To support WPF binding, we need to prevent the user from throwing up the dialog
                //if updating from the code behind.
            }
        }

        /// <summary>
        /// The ActualWidth of both parts changes with the control's size, so the pointer is
        /// repositioned after every resize.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Refresh();
        }

        protected override void SetIsDirectionReversed(FlowDirection flowDir)
        {
            this.SetValue(Window.FlowDirectionProperty, flowDir);
        }

        protected override void Refresh()
        {
            base.Refresh();

            Border outerBorder = Template.FindName("brdrPointer", this) as Border;
            Grid pointerGrid = Template.FindName("pointerGrid", this) as Grid;
            VPTickBar botTick = Template.FindName("BottomTick", this) as VPTickBar;
            if (botTick != null)
                botTick.RefreshLayout();

            // The pointer is placed from the current Minimum, Maximum and Value properties, and
            // the caption is left as it is.
            double leftMargin = LeftToRightRatioLG((outerBorder.ActualWidth - pointerGrid.ActualWidth), Minimum, Maximum, Value);
            pointerGrid.Margin = new Thickness(leftMargin, 0, 0, 0);
        }

        /// <summary>
        /// Maps newValue linearly onto 0 to linearGaugeMaxRange, with minimum giving 0 and maximum
        /// the full range. For example, minimum 10, maximum 50, value 20 and range 200 give a
        /// fraction of 0.25 and a result of 50. Equal bounds divide by zero in double arithmetic,
        /// giving NaN or infinity rather than throwing.
        /// </summary>
        private double LeftToRightRatioLG(double linearGaugeMaxRange, double minimum, double maximum, double newValue)
        {
            double middlePercent = ((newValue - minimum) / ((maximum - minimum)));

            return linearGaugeMaxRange * middlePercent;
        }
    }
}
