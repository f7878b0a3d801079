/*
 * Gives the linear gauge a vertical appearance and drives named parts of the applied template from
 * the base class hooks. The static constructor installs type-specific defaults for the border,
 * border thickness, fluid opacity and glare brushes. A value change sets the height of
 * PART_ValueRegion from PART_FillRegion and the range, then updates the lblCaption text. A range
 * change, resize or border change does the same and also copies Maximum to the two VPTickBar
 * parts. A TickPlacement change shows or hides the tick bars and collapses their grid columns.
 * Each hook skips its work when the named parts it needs are absent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;
using ZalveFen.Common.Primitives;
using ZalveFen.Common.HelperClasses ;

namespace ZalveFen.LinearGauges
{
    public class VerticalLinearGauge : LinearGaugeBase
    {
        #region constructor
        /// <summary>
        /// Passes the full type name as the style name to the base constructor.
        /// </summary>
        public VerticalLinearGauge()
            : base("ZalveFen.LinearGauges.VerticalLinearGauge")
        {
        }
        #endregion

        #region static constructor
        static VerticalLinearGauge()
        {
            
            // Default border brush: a two-stop gradient from Gainsboro to Black, running from the
            // default StartPoint (0,0) to (1,0.5).
            LinearGradientBrush lgb = new LinearGradientBrush();
            lgb.EndPoint = new Point(1, 0.5);

            GradientStop gss = new GradientStop(Colors.Gainsboro, 0);
            GradientStop gss1 = new GradientStop(Colors.Black, 1);

            lgb.GradientStops.Add(gss);
            lgb.GradientStops.Add(gss1);

            // Default fluid opacity brush: white at the centre fading to black, with RadiusY of 1
            // against RadiusX of 0.5, which stretches the ellipse vertically relative to the brush
            // bounds.
            RadialGradientBrush rgb = new RadialGradientBrush();
            rgb.RadiusX = 0.5;
            rgb.RadiusY = 1;
            rgb.GradientOrigin = new Point(0.5, 0.5);

            GradientStop gss2 = new GradientStop(Colors.White, 0);
            GradientStop gss3 = new GradientStop(Colors.Black, 1);

            rgb.GradientStops.Add(gss2);
            rgb.GradientStops.Add(gss3);

            // Default glare brush at 30% opacity, centred near the top-left corner and running
            // from transparent at its origin to black.
            RadialGradientBrush rgb1 = new RadialGradientBrush();
            rgb1.Opacity = 0.3;
            rgb1.RadiusX = 1;
            rgb1.RadiusY = 1;
            rgb1.Center = new Point(0.1, 0.1);
            rgb1.GradientOrigin = new Point(0.2, 0.2);
            GradientStop gss5 = new GradientStop(Colors.Transparent, 0);
            GradientStop gss6 = new GradientStop(Colors.Black, 1);

            rgb1.GradientStops.Add(gss5);
            rgb1.GradientStops.Add(gss6);

            // These overrides apply to VerticalLinearGauge only, so other gauge types keep the
            // base defaults, and the brush objects built above are shared by every vertical gauge.
            BorderBrushProperty.OverrideMetadata(typeof(VerticalLinearGauge), new FrameworkPropertyMetadata(lgb));
            BorderThicknessProperty.OverrideMetadata(typeof(VerticalLinearGauge), new FrameworkPropertyMetadata(new Thickness(10, 10, 10, 10)));
            LinearGaugeBase.FluidOpacityBrushProperty.OverrideMetadata(typeof(VerticalLinearGauge), new PropertyMetadata(rgb));
            LinearGaugeBase.GlareBrushProperty.OverrideMetadata(typeof(VerticalLinearGauge), new PropertyMetadata(rgb1));
        }
        #endregion

        #region Methods
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // The base dispatch runs inside this try, so exceptions from it and from the tick
                // layout code below are both swallowed.
                base.OnPropertyChanged(e);

                if (e.Property == TickPlacementProperty)
                {
                    FrameworkElement left = Template.FindName("tickLeft", this) as FrameworkElement;
                    FrameworkElement right = Template.FindName("tickRight", this) as FrameworkElement;

                    // gridRoot must have at least three columns, with the tick bars in columns 0
                    // and 2; a grid with fewer columns throws on the index, and the catch absorbs
                    // it.
                    Grid gr = Template.FindName("gridRoot", this) as Grid;


                    if (left != null && right != null && gr != null)
                    {
                        // Hidden alone would keep a bar's space; setting the column width to 0
                        // removes that space, and a Star width lets a visible bar share the
                        // remaining width. For example, Both gives columns 0 and 2 a width of 1*
                        // each.
                        switch (TickPlacement.ToString())
                        {
                            case "None":
                                left.Visibility = System.Windows.Visibility.Hidden;
                                right.Visibility = System.Windows.Visibility.Hidden;

                                gr.ColumnDefinitions[0].Width = new GridLength(0);
                                gr.ColumnDefinitions[2].Width = new GridLength(0);
                                break;
                            case "TopLeft":
                                left.Visibility = System.Windows.Visibility.Visible;
                                right.Visibility = System.Windows.Visibility.Hidden;

                                gr.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                                gr.ColumnDefinitions[2].Width = new GridLength(0);
                                break;
                            case "Both":
                                left.Visibility = System.Windows.Visibility.Visible;
                                right.Visibility = System.Windows.Visibility.Visible;

                                gr.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                                gr.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                                break;
                            case "BottomRight":
                                left.Visibility = System.Windows.Visibility.Hidden;
                                right.Visibility = System.Windows.Visibility.Visible;

                                gr.ColumnDefinitions[0].Width = new GridLength(0);
                                gr.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                                break;
                        }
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
            // Out-of-range values are ignored entirely, so both the fill and the caption keep
            // their last state; with a range of 0..100, a value of 150 changes nothing on screen.
            if (newValue > Maximum || newValue < Minimum)
            {
                return ;
            }
            FrameworkElement valueRegion = Template.FindName("PART_ValueRegion", this) as FrameworkElement;
            FrameworkElement fillRegion = Template.FindName("PART_FillRegion", this) as FrameworkElement;
            

            if (fillRegion == null || valueRegion == null)
            {
                return ;
            }

            valueRegion.Height = GenericHelperClass.GetFillRatio(fillRegion, Maximum, Minimum, newValue);

                Label lblCaption = Template.FindName("lblCaption", this) as Label;
                // The caption reads the Value property rather than newValue and rounds it to two
                // places, so 42.456 shows as 42.46.
                if(lblCaption != null)
            lblCaption.Content = Math.Round(Value,2);

            }
            catch (Exception)
            {
            }
            
        }

        protected override void UpdateValueFromMinMaxChange(double newMinimun, double newMaximum, double newValue)
        {

            // Clamps only from below, against the current Minimum property rather than the
            // argument. During a Minimum change the property already holds the new minimum, so
            // raising Minimum to 20 while Value is 10 draws the fill at 20, while Value itself
            // stays 10.
            if (Minimum > newValue)
                newValue = Minimum;
                
            FrameworkElement valueRegion = Template.FindName("PART_ValueRegion", this) as FrameworkElement;
            FrameworkElement fillRegion = Template.FindName("PART_FillRegion", this) as FrameworkElement;
            VPTickBar left = Template.FindName("tickLeft", this) as VPTickBar;
            VPTickBar right = Template.FindName("tickRight", this) as VPTickBar;

            if (fillRegion == null || valueRegion == null)
            {
                return ;
            }

            valueRegion.Height = GenericHelperClass.GetFillRatio(fillRegion, newMaximum, newMinimun, newValue);

            // Both tick bars must exist; if either is missing, neither their Maximum nor the
            // caption is updated.
            if (left == null || right == null)
            {
                return ;
            }

            left.Maximum = Maximum;
            right.Maximum = Maximum;

           Label lblCaption = Template.FindName("lblCaption", this) as Label;
           if (lblCaption != null)
               lblCaption.Content = Math.Round(Value, 2);

        }
        
        protected override void Refresh()
        {
            base.Refresh() ;
            // Forces a layout pass first so that part sizes reflect the new border, then re-lays
            // out the tick bars, and finally recomputes the fill and caption.
            this.UpdateLayout() ;
            VPTickBar left = Template.FindName("tickLeft", this) as VPTickBar;
            VPTickBar right = Template.FindName("tickRight", this) as VPTickBar;

            if (left != null && right != null)
            {
                left.RefreshLayout();
                right.RefreshLayout();
            }
            
              UpdateValueFromMinMaxChange(Minimum, Maximum, Value);
               ChangeValue(Value);

        }
        
        protected override void SetIsDirectionReversed(FlowDirection flowDir)
        {
            // Only forwards to the empty base hook, so IsDirectionReversed has no visible effect
            // on this gauge.
            base.SetIsDirectionReversed(flowDir);
        }
        #endregion
    }
}
