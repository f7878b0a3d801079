/*
 * Draws a horizontal linear gauge whose filled region and caption follow a value between Minimum
 * and Maximum. The static constructor sets type-wide default brushes, border, padding and font.
 * The instance overrides look up named template parts on each call instead of caching them. A tick
 * placement change toggles the two tick bars and resizes their grid rows, while value and range
 * changes resize PART_ValueRegion from PART_FillRegion and update the caption. Refresh forces a
 * layout pass, re-lays the tick bars, then runs the range update before the value update, so both
 * work from current rendered sizes.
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
    public class HorizontalLinearGauge : LinearGaugeBase
    {
        public HorizontalLinearGauge() : base("ZalveFen.LinearGauges.HorizontalLinearGauge")
        {

        }

        /// <summary>
        /// Runs once for the type. Each OverrideMetadata call changes the default only for
        /// HorizontalLinearGauge, so every brush built here is one object shared by each instance
        /// that does not set that property itself or through a style.
        /// </summary>
        static HorizontalLinearGauge()
        {
            LinearGradientBrush borderBrush = new LinearGradientBrush();
            borderBrush.EndPoint = new Point(0.5, 0.1);
            GradientStop borderGs1 = new GradientStop(Colors.Gainsboro, 0);
            GradientStop borderGs2 = new GradientStop(Colors.Black, 1);
            borderBrush.GradientStops.Add(borderGs1);
            borderBrush.GradientStops.Add(borderGs2);
            
            LinearGradientBrush innerBorderBrush = new LinearGradientBrush();
            GradientStop igs1 = new GradientStop(Colors.White, 1);
            GradientStop igs2 = new GradientStop(Colors.Black, 0);
            innerBorderBrush.GradientStops.Add(igs1);
            innerBorderBrush.GradientStops.Add(igs2);

            // RadiusX 2 against RadiusY 0.4 makes the ellipse five times wider than tall, fitting
            // a long horizontal shape, and its stops run from white at the centre to black at the
            // rim.
            RadialGradientBrush fluidOpacity = new RadialGradientBrush();
            fluidOpacity.RadiusX = 2;
            fluidOpacity.RadiusY = 0.4;
            GradientStop gs5 = new GradientStop(Colors.White, 0);
            GradientStop gs6 = new GradientStop(Colors.Black, 1);
            fluidOpacity.GradientStops.Add(gs5);
            fluidOpacity.GradientStops.Add(gs6);

            // Opacity 0.3 keeps the glare faint. A centre of 0.1 and an origin of 0.2 put the
            // transparent highlight near the top-left, darkening toward the edge.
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

            BorderBrushProperty.OverrideMetadata(typeof(HorizontalLinearGauge), new FrameworkPropertyMetadata(borderBrush));
            BorderThicknessProperty.OverrideMetadata(typeof(HorizontalLinearGauge), new FrameworkPropertyMetadata(new Thickness(10, 10, 10, 10)));
            PaddingProperty.OverrideMetadata(typeof(HorizontalLinearGauge), new FrameworkPropertyMetadata(new Thickness(25, 15, 30, 15)));
            LinearGaugeBase.InnerBorderBrushProperty.OverrideMetadata(typeof(HorizontalLinearGauge), new PropertyMetadata(innerBorderBrush));
            LinearGaugeBase.FluidOpacityBrushProperty.OverrideMetadata(typeof(HorizontalLinearGauge), new PropertyMetadata(fluidOpacity));
            FontFamilyProperty.OverrideMetadata(typeof(HorizontalLinearGauge), new FrameworkPropertyMetadata(new FontFamily("Comic Sans MS")));
            FontSizeProperty.OverrideMetadata(typeof(HorizontalLinearGauge), new FrameworkPropertyMetadata((double)11));
            ForegroundProperty.OverrideMetadata(typeof(HorizontalLinearGauge), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.White)));
            LinearGaugeBase.GlareBrushProperty.OverrideMetadata(typeof(HorizontalLinearGauge), new PropertyMetadata(glare));
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Any exception is swallowed, whether it comes from the base handling, from FindName
            // on an absent template or from RowDefinitions indexing when gridRoot has fewer than
            // three rows, so a property change never surfaces one.
            try
            {
                base.OnPropertyChanged(e);

                //Reset template elements based on new tick placement value
                if (e.Property == LinearGaugeBase.TickPlacementProperty)
                {
                    FrameworkElement topTick = Template.FindName("tickTop", this) as FrameworkElement;
                    FrameworkElement botTick = Template.FindName("tickBottom", this) as FrameworkElement;
                    Grid gRoot = Template.FindName("gridRoot", this) as Grid;

                    // FindName returns null until the template has been applied, so the layout is
                    // adjusted only once all three parts exist.
                    if (topTick != null && botTick != null && gRoot != null)
                    {
                        // The enum value is matched by name. Row 0 is sized together with the top
                        // tick and row 2 with the bottom one: 0 when that tick is collapsed and 1*
                        // when it shows, so a hidden tick bar gives back its height. Any other
                        // name reaches default and leaves everything unchanged.
                        switch (TickPlacement.ToString())
                        {
                            case "None":
                                topTick.Visibility = Visibility.Collapsed;
                                botTick.Visibility = Visibility.Collapsed;
                                gRoot.RowDefinitions[0].Height = new GridLength(0);
                                gRoot.RowDefinitions[2].Height = new GridLength(0);
                                break;
                            case "TopLeft":
                                topTick.Visibility = Visibility.Visible;
                                botTick.Visibility = Visibility.Collapsed;
                                gRoot.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                                gRoot.RowDefinitions[2].Height = new GridLength(0);
                                break;
                            case "Both":
                                topTick.Visibility = Visibility.Visible;
                                botTick.Visibility = Visibility.Visible;
                                gRoot.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                                gRoot.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
                                break;
                            case "BottomRight":
                                topTick.Visibility = Visibility.Collapsed;
                                botTick.Visibility = Visibility.Visible;
                                gRoot.RowDefinitions[0].Height = new GridLength(0);
                                gRoot.RowDefinitions[2].Height = new GridLength(1, GridUnitType.Star);
                                break;
                            default:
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
                // Both bounds are inclusive. A value outside them is ignored, and the fill and
                // caption keep their previous state.
                if (newValue > Maximum || newValue < Minimum)
                    return;

                FrameworkElement valueRegion = Template.FindName("PART_ValueRegion", this) as FrameworkElement;
                FrameworkElement gaugeFill = Template.FindName("PART_FillRegion", this) as FrameworkElement;
                // The caption shows the Value property rounded to two decimals, so 42.567 appears
                // as 42.57.
                Label theLabel = Template.FindName("lblCaption", this) as Label;

                if (gaugeFill == null || valueRegion == null)
                    return;

                // The helper's result, computed from the fill region, the range and the value,
                // becomes the absolute width of the value region.
                valueRegion.Width = GenericHelperClass.GetFillRatioFromWidth(gaugeFill, Maximum, Minimum, newValue);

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
        /// Only the lower side is clamped, and against the current Minimum property: with Minimum 0
        /// and newValue -5 the width is computed for 0. A value above newMaximum reaches the helper
        /// as it is.
        /// </summary>
        protected override void UpdateValueFromMinMaxChange(double newMinimun, double newMaximum, double newValue)
        {
            if (Minimum > newValue)
                newValue = Minimum;
            
            FrameworkElement valueElement = Template.FindName("PART_ValueRegion", this) as FrameworkElement;
            FrameworkElement fillElement = Template.FindName("PART_FillRegion", this) as FrameworkElement;
            Label lblCaption = Template.FindName("lblCaption", this) as Label;

            VPTickBar topTickBar = Template.FindName("tickTop", this) as VPTickBar;
            VPTickBar bottomTickBar = Template.FindName("tickBottom", this) as VPTickBar;

            // Without both regions nothing is updated. After the width is set, both tick bars must
            // also be found, otherwise the method stops before copying Maximum to them and before
            // updating the caption.
            if (fillElement == null || valueElement == null)
                return;

            valueElement.Width = GenericHelperClass.GetFillRatioFromWidth(fillElement, newMaximum, newMinimun, newValue);

            if (topTickBar == null || bottomTickBar == null)
                return;

            topTickBar.Maximum = Maximum;
            bottomTickBar.Maximum = Maximum;

            //Update the label
            if (lblCaption != null)
                lblCaption.Content = Math.Round(Value, 2);
        }

        /// <summary>
        /// Setting FlowDirection on the control mirrors its whole template, so RightToLeft lays the
        /// gauge out from the right edge.
        /// </summary>
        protected override void SetIsDirectionReversed(FlowDirection flowDir)
        {
            this.SetValue(Window.FlowDirectionProperty, flowDir);
        }

        protected override void Refresh()
        {
            base.Refresh();
            
            // Forces a synchronous measure and arrange so that template parts report current sizes
            // before the tick bars and widths are recomputed from them.
            this.UpdateLayout();

            VPTickBar topTick = Template.FindName("tickTop", this) as VPTickBar;
            VPTickBar botTick = Template.FindName("tickBottom", this) as VPTickBar;

            if (topTick != null && botTick != null)
            {
                topTick.RefreshLayout();
                botTick.RefreshLayout();
            }

            // The range update runs first. If Value is out of range, ChangeValue returns early and
            // the width set by the range update stays.
            UpdateValueFromMinMaxChange(Minimum, Maximum, Value);
            ChangeValue(Value);
        }
    }
}
