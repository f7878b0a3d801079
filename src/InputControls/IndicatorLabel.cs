/*
 * Colors a label by comparing its numeric Value with a minimum and a maximum threshold. Below the
 * minimum and above the maximum each have their own foreground and background brushes. When
 * IndicatorPulseDelay is positive, the background pulses forever by animating the opacity of a
 * cloned brush. Between the thresholds, the label's own Background and Foreground are used.
 * SetIndicatorAnimation applies this to the template parts PART_vpBorder and PART_ContentHost; it
 * runs on Loaded and again from OnPropertyChanged whenever a value, threshold, brush or delay
 * changes. Both paths swallow exceptions, so a control whose template lacks those parts stays
 * unchanged or only partly updated.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;


using System.ComponentModel;
using System.Security.Permissions;
using System.Security;
using System.Timers;
using System.Windows.Media.Animation;

using ZalveFen.Common.Primitives;
using ZalveFen.Common.Managers;


namespace ZalveFen.InputControls
{
    /// <summary>
    /// Implements a simple label
    /// </summary>
    [ToolboxItem(true)]
    [Browsable(true)]
    public class IndicatorLabel : Label
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IndicatorLabel()
            : base()
        {
            // The first coloring waits for Loaded because SetIndicatorAnimation looks up parts of
            // the applied template.
            Loaded += new RoutedEventHandler(IndicatorLabel_Loaded);
        }

        /// <summary>
        /// Set the indicatior animation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void IndicatorLabel_Loaded(object sender, RoutedEventArgs e)
        {
            SetIndicatorAnimation();
        }


        /// <summary>
        /// Gets or sets the value
        /// </summary>
        [Category("Indicator")]
        [Description("Get or set the current indicator value.")]
        [Browsable(true)]
        public double Value
        {
            get
            {
                // The null check returns NaN, and with NaN both threshold comparisons are false,
                // so the label takes the in-range branch.
                object val = GetValue(ValueProperty);
                if (val == null)
                    return Double.NaN;

                return (double)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }
        /// <summary>
        /// Registered without an explicit default, so Value starts at 0, which lies inside the
        /// default range of 0 to 100.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(IndicatorLabel), new PropertyMetadata((PropertyChangedCallback)null));


        /// <summary>
        /// Gets or sets the minimum treshold
        /// </summary>
        [Category("Indicator")]
        [Description("The indicator minimum threshold.")]
        [Browsable(true)]
        public double IndicatorMinThreshold
        {
            get
            {
                object val = GetValue(IndicatorMinThresholdProperty);
                if (val == null)
                    return Double.NaN;

                return (double)GetValue(IndicatorMinThresholdProperty);
            }
            set
            {
                SetValue(IndicatorMinThresholdProperty, value);
            }
        }
        /// <summary>
        /// Both ends of the range are inclusive: a Value equal to either threshold counts as in
        /// range, because only strict less-than and greater-than comparisons are made.
        /// </summary>
        public static readonly DependencyProperty IndicatorMinThresholdProperty = DependencyProperty.Register("IndicatorMinThreshold", typeof(double), typeof(IndicatorLabel), new PropertyMetadata(0.0));



        /// <summary>
        /// Gets or sets the maximum treshold
        /// </summary>
        [Browsable(true)]
        [Category("Indicator")]
        [Description("The indicator maximum threshold.")]
        public double IndicatorMaxThreshold
        {
            get
            {
                object val = GetValue(IndicatorMaxThresholdProperty);
                if (val == null)
                    return Double.NaN;

                return (double)GetValue(IndicatorMaxThresholdProperty);
            }
            set
            {
                SetValue(IndicatorMaxThresholdProperty, value);
            }
        }
        public static readonly DependencyProperty IndicatorMaxThresholdProperty = DependencyProperty.Register("IndicatorMaxThreshold", typeof(double), typeof(IndicatorLabel), new PropertyMetadata(100.0));



        /// <summary>
        /// Gets or sets the background when below minimum
        /// </summary>
        [Description("The below minimum background solid color brush.")]
        [Browsable(true)]
        [Category("Indicator")]
        public Brush IndicatorBelowMinBackgroundBrush
        {
            get
            {
                return GetValue(IndicatorBelowMinBackgroundBrushProperty) as Brush;
            }
            set
            {
                SetValue(IndicatorBelowMinBackgroundBrushProperty, value);
            }
        }
        public static readonly DependencyProperty IndicatorBelowMinBackgroundBrushProperty = DependencyProperty.Register("IndicatorBelowMinBackgroundBrush", typeof(Brush), typeof(IndicatorLabel), new PropertyMetadata(new SolidColorBrush(Colors.DarkGreen)));


        /// <summary>
        /// Gets or sets the foreground when below minimum
        /// </summary>
        [Browsable(true)]
        [Category("Indicator")]
        [Description("The below minimum foreground color brush.")]
        public Brush IndicatorBelowMinForegroundBrush
        {
            get
            {
                return GetValue(IndicatorBelowMinForegroundBrushProperty) as Brush;
            }
            set
            {
                SetValue(IndicatorBelowMinForegroundBrushProperty, value);
            }
        }
        public static readonly DependencyProperty IndicatorBelowMinForegroundBrushProperty = DependencyProperty.Register("IndicatorBelowMinForegroundBrush", typeof(Brush), typeof(IndicatorLabel), new PropertyMetadata(new SolidColorBrush(Colors.Gold)));


        /// <summary>
        /// Gets or sets the background when above maximum
        /// </summary>
        [Browsable(true)]
        [Description("The above maximum background solid color brush.")]
        [Category("Indicator")]
        public Brush IndicatorAboveMaxBackgroundBrush
        {
            get
            {
                return GetValue(IndicatorAboveMaxBackgroundBrushProperty) as Brush;
            }
            set
            {
                SetValue(IndicatorAboveMaxBackgroundBrushProperty, value);
            }
        }
        public static readonly DependencyProperty IndicatorAboveMaxBackgroundBrushProperty = DependencyProperty.Register("IndicatorAboveMaxBackgroundBrush", typeof(Brush), typeof(IndicatorLabel), new PropertyMetadata(new SolidColorBrush(Colors.Crimson)));


        /// <summary>
        /// Gets or sets the foreground when above maximum
        /// </summary>
        [Description("The above maximum foreground brush.")]
        [Browsable(true)]
        [Category("Indicator")]
        public Brush IndicatorAboveMaxForegroundBrush
        {
            get
            {
                return GetValue(IndicatorAboveMaxForegroundBrushProperty) as Brush;
            }
            set
            {
                SetValue(IndicatorAboveMaxForegroundBrushProperty, value);
            }
        }
        public static readonly DependencyProperty IndicatorAboveMaxForegroundBrushProperty = DependencyProperty.Register("IndicatorAboveMaxForegroundBrush", typeof(Brush), typeof(IndicatorLabel), new PropertyMetadata(new SolidColorBrush(Colors.CornflowerBlue)));


        /// <summary>
        /// Gets or sets the pulse delay milliseconds
        /// </summary>
        [Browsable(true)]
        [Description("The indicator pulse delay.")]
        [Category("Indicator")]
        public int IndicatorPulseDelay
        {
            get
            {
                return (int)GetValue(IndicatorPulseDelayProperty);
            }
            set
            {
                SetValue(IndicatorPulseDelayProperty, value);
            }
        }
        /// <summary>
        /// Each half of a pulse lasts IndicatorPulseDelay times 10 milliseconds, so the default 35
        /// gives 350 ms fading in and 350 ms fading out; zero or less turns pulsing off and sets
        /// the background brush directly.
        /// </summary>
        public static readonly DependencyProperty IndicatorPulseDelayProperty = DependencyProperty.Register("IndicatorPulseDelay", typeof(int), typeof(IndicatorLabel), new PropertyMetadata(35));


        /// <summary>
        /// Allows changing of the properies of the control by the value.
        /// </summary>
        private void SetIndicatorAnimation()
        {
            try
            {
                // A missing part causes an exception at its first use, and the catch ends the
                // method, possibly after the foreground has already been set.
                ZalveFenBorder bdr = Template.FindName("PART_vpBorder", this) as ZalveFenBorder;
                System.Windows.Controls.Label lab = Template.FindName("PART_ContentHost", this) as System.Windows.Controls.Label;
                Brush newBrush;
                DoubleAnimation da;


                //We can now set the below and above colors if applicable
                if (Value < IndicatorMinThreshold)
                {
                    // With the default settings, a Value of -5 takes this branch: gold text over a
                    // dark green background that pulses.
                    lab.Foreground = IndicatorBelowMinForegroundBrush;
                    if (IndicatorPulseDelay > 0)
                    {
                        // With pulsing on and no below-minimum background brush, the border's
                        // background is left as it was.
                        if (IndicatorBelowMinBackgroundBrush != null)
                        {
                            // The clone is what gets animated, so the brush stored in the property
                            // is never animated itself; a fresh clone and animation are created
                            // every time this method runs.
                            newBrush = IndicatorBelowMinBackgroundBrush.Clone();
                            da = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(IndicatorPulseDelay * 10)));
                            // AutoReverse combined with a Forever repeat makes the opacity swing
                            // from 0 to 1 and back until the brush is replaced.
                            da.AutoReverse = true;
                            da.RepeatBehavior = RepeatBehavior.Forever;
                            newBrush.BeginAnimation(Brush.OpacityProperty, da);

                            bdr.Background = newBrush;
                        }
                    }
                    else
                        bdr.Background = IndicatorBelowMinBackgroundBrush;
                }
                else if (Value > IndicatorMaxThreshold)
                {
                     // A Value of 120 against the default maximum of 100 lands here: cornflower
                     // blue text over a crimson background that pulses.
                     lab.Foreground = IndicatorAboveMaxForegroundBrush;
                     if (IndicatorPulseDelay > 0)
                     {
                         if (IndicatorAboveMaxBackgroundBrush != null)
                         {
                             newBrush = IndicatorAboveMaxBackgroundBrush.Clone();
                             da = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(IndicatorPulseDelay * 10)));
                             da.AutoReverse = true;
                             da.RepeatBehavior = RepeatBehavior.Forever;
                             newBrush.BeginAnimation(Brush.OpacityProperty, da);

                             bdr.Background = newBrush;
                         }
                     }
                     else
                         bdr.Background = IndicatorAboveMaxBackgroundBrush;
                }
                else
                {
                    // In range, the label's own Background and Foreground are copied to the parts;
                    // replacing the border's brush also ends any visible pulse from an earlier
                    // out-of-range state.
                    bdr.Background = Background;
                    lab.Foreground = Foreground;
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }


        #region Handle Events

        /// <summary>
        /// Handles change of dependency properties in case they are data bound... not ideal but works in most cases
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            try
            {
                //Handle a change in value
                ZalveFenBorder bdr = Template.FindName("PART_vpBorder", this) as ZalveFenBorder;
                // Every property change, including ones unrelated to the indicator, performs both
                // template lookups; before a template exists the lookup throws and the catch
                // ignores the change.
                System.Windows.Controls.Label lab = Template.FindName("PART_ContentHost", this) as System.Windows.Controls.Label;

                // Because SetIndicatorAnimation assigns the parts' brushes directly, changes to
                // the control's own Background and Foreground are pushed to the parts the same
                // way, whatever range Value is currently in; indicator-related changes rerun the
                // full coloring.
                if (e.Property == Label.BackgroundProperty)
                    bdr.Background = (Brush)e.NewValue;
                else if (e.Property == Label.ForegroundProperty)                
                    lab.Foreground = (Brush)e.NewValue;
                else if (e.Property == IndicatorAboveMaxBackgroundBrushProperty ||
                         e.Property == IndicatorAboveMaxForegroundBrushProperty ||
                         e.Property == IndicatorBelowMinBackgroundBrushProperty ||
                         e.Property == IndicatorBelowMinForegroundBrushProperty ||
                         e.Property == ValueProperty ||
                         e.Property == IndicatorMaxThresholdProperty ||
                         e.Property == IndicatorMinThresholdProperty ||
                         e.Property == IndicatorPulseDelayProperty)
                    SetIndicatorAnimation();

            }
            catch (Exception ex)
            {
                return;
            }
        }

        #endregion
    }
}
