/*
 * Configures a panel-style indicator light. Its static constructor overrides inherited metadata
 * once per type, giving every instance default gradient brushes for the background, the outer
 * border, the two inner borders and the glare, plus thicknesses, large corner radii, padding and
 * content alignment. At runtime the one added behavior is ChangeFlashDelay, which finds the
 * LEDLight named PART_LED in the applied template and copies IndicatorFlashDelay into its
 * LEDPulseDelay.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveFen.Common.BaseClasses;
using System.Windows;
using ZalveFen.LEDDisplays;

namespace ZalveFen.Indicators
{
    public class PanelIndicator: IndicatorBase
    {
        protected enum StateIndicator { State1, State2, State3, State4, State5 };


        /// <summary>
        /// Initializes a new instance of the PanelIndicator class.
        /// </summary>
        public PanelIndicator():
            base("ZalveFen.Indicators.PanelIndicator")
        {
            // The Loaded handler attached here has an empty body, so loading triggers no work in
            // this class.
            this.Loaded  += new RoutedEventHandler(PanelIndicator_Loaded);
        }

        private void PanelIndicator_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Static constructor
        /// </summary>
       static  PanelIndicator()
        {
            // Brushes built here are single instances shared as defaults by every PanelIndicator
            // that does not set the matching property locally.
            LinearGradientBrush BtBackgroundBrush = new LinearGradientBrush();
            GradientStop BtGS1 = new GradientStop(Colors.White,0);
            GradientStop BtGS2 = new GradientStop(Colors.Black,1);
            GradientStop BtGS5 = new GradientStop(Colors.Gray, 0.5);
            BtBackgroundBrush.GradientStops.Add(BtGS1);
            BtBackgroundBrush.GradientStops.Add(BtGS2);
            BtBackgroundBrush.GradientStops.Add(BtGS5);

            LinearGradientBrush BtBorderBrush = new LinearGradientBrush();
            GradientStop BtGS6 = new GradientStop(Colors.Gainsboro, 0);
            GradientStop BtGS7 = new GradientStop(Colors.Black, 0.8);
            BtBorderBrush.GradientStops.Add(BtGS6);
            BtBorderBrush.GradientStops.Add(BtGS7);


            LinearGradientBrush BtInnerBorderBrush = new LinearGradientBrush();
            GradientStop BtGS3 = new GradientStop(Colors.Silver, 0.4);
            GradientStop BtGS4 = new GradientStop(Colors.Black, 0.7);
            BtInnerBorderBrush.GradientStops.Add(BtGS3);
            BtInnerBorderBrush.GradientStops.Add(BtGS4);

            LinearGradientBrush BtInnerBorderBrush2 = new LinearGradientBrush();
            GradientStop BtGS8 = new GradientStop(Colors.White, 1);
            GradientStop BtGS9 = new GradientStop(Colors.Black, 0);
            BtInnerBorderBrush2.GradientStops.Add(BtGS8);
            BtInnerBorderBrush2.GradientStops.Add(BtGS9);


            // The glare runs from white at the origin (0.3, 0.3) to transparent at offset 0.9,
            // around a center in the top-left corner, with radius 1 on both axes.
            RadialGradientBrush BtGlareBrush = new RadialGradientBrush();
            BtGlareBrush.RadiusX = 1;
            BtGlareBrush.RadiusY = 1;
            BtGlareBrush.Center = new Point(0, 0);
            BtGlareBrush.GradientOrigin = new Point(0.3,0.3);
            GradientStop BtGS10 = new GradientStop(Colors.White,0);
            GradientStop BtGS11 = new GradientStop(Colors.Transparent,0.9);
            BtGlareBrush.GradientStops.Add(BtGS10);
            BtGlareBrush.GradientStops.Add(BtGS11);

            BackgroundProperty.OverrideMetadata(typeof(PanelIndicator), new FrameworkPropertyMetadata(BtBackgroundBrush));
            BorderBrushProperty.OverrideMetadata(typeof(PanelIndicator), new FrameworkPropertyMetadata(BtBorderBrush));
            BorderThicknessProperty.OverrideMetadata(typeof(PanelIndicator), new FrameworkPropertyMetadata(new Thickness(5, 5, 5, 5)));

            BorderBrush1Property.OverrideMetadata(typeof(PanelIndicator), new PropertyMetadata(BtInnerBorderBrush));
            BorderBrush2Property.OverrideMetadata(typeof(PanelIndicator), new PropertyMetadata(BtInnerBorderBrush2));

            // A radius of 300 on both inner borders asks for corners far larger than the radii
            // inherited from IndicatorBase, which default to 0.
            CornerRadius1Property.OverrideMetadata(typeof(PanelIndicator), new PropertyMetadata(new CornerRadius(300)));
            CornerRadius2Property.OverrideMetadata(typeof(PanelIndicator), new PropertyMetadata(new CornerRadius(300)));

            PaddingBorderProperty.OverrideMetadata(typeof(PanelIndicator), new PropertyMetadata(new Thickness(5, 5, 5, 5)));

           // Only the default alignment changes for this type; a value set on an instance or by a
           // style still takes precedence.
           HorizontalContentAlignmentProperty.OverrideMetadata(typeof(PanelIndicator), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
 
            VerticalContentAlignmentProperty.OverrideMetadata(typeof(PanelIndicator), new FrameworkPropertyMetadata(VerticalAlignment.Bottom));

            GlareBrushProperty.OverrideMetadata(typeof(PanelIndicator), new PropertyMetadata(BtGlareBrush));
 
       }

        /// <summary>
        /// Responds to a dependency change
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
        }




        /// <summary>
        /// Updates the flash delay
        /// </summary>
        protected  void ChangeFlashDelay()
        {
            try
            {

                // This needs an applied template. With no template, a missing PART_LED or a part
                // that is not an LEDLight, the next lines throw and the catch absorbs the
                // exception, so the delay is not applied.
                LEDLight indicatorLed = this.Template.FindName("PART_LED", this) as LEDLight;

                // IndicatorFlashDelay defaults to 200 in IndicatorBase, so calling this without
                // setting it first pushes 200 into the LED.
                indicatorLed.LEDPulseDelay = this.IndicatorFlashDelay;
            }
            catch (Exception)
            {

            }
        }


        }
        
        
 }
