/*
 * Three-band version of the level tower: Value is compared with two thresholds to light one of
 * three template LEDs. ChangeLEDSettings applies one state's brush, flash and pulse delay. Changes
 * to Value or the thresholds reach ChangeValue through the setters, OnPropertyChanged and the
 * Loaded handler.
 */
using System.Windows;
using System.Windows.Threading;

using ZalveFen.LEDDisplays;

namespace ZalveFen.Indicators
	{
	public class TowerLevelIndicatorThreeState : TowerIndicatorThreeState
		{
		/// <summary>
		/// The defaults 40 and 80 give state 1 below 40, state 2 from 40 up to 80, and state 3 at
		/// 80 and above.
		/// </summary>
		public static readonly DependencyProperty State2ThresholdProperty =
			DependencyProperty.Register("State2Threshold", typeof(double), typeof(TowerLevelIndicatorThreeState),
			new PropertyMetadata(40.0));

		public static readonly DependencyProperty State3ThresholdProperty =
			DependencyProperty.Register("State3Threshold", typeof(double), typeof(TowerLevelIndicatorThreeState),
			new PropertyMetadata(80.0));

		public static readonly DependencyProperty ValueProperty =
			DependencyProperty.Register("Value", typeof(double), typeof(TowerLevelIndicatorThreeState),
			new PropertyMetadata(0.0));

		public TowerLevelIndicatorThreeState()
			{
			// Runs ChangeValue again once the template is in place, because earlier calls find no
			// LED parts and change nothing.
			Loaded += new RoutedEventHandler(TowerLevelIndicatorThreeState_Loaded);
			}

		private void TowerLevelIndicatorThreeState_Loaded(object sender, RoutedEventArgs e)
			{
			ChangeValue(this.Value);
			}
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Get or set the state 2 threshold.")]
		[System.ComponentModel.Category("Value")]
		public double State2Threshold
			{
			get 
				{
				object tmpValue = GetValue(State2ThresholdProperty);
				// A NaN threshold makes its comparison in ChangeValue false, so this band is
				// skipped.
				if (tmpValue == null)
					return double.NaN;
				return (double)GetValue(State2ThresholdProperty); 
				}
			set 
				{
				SetValue(State2ThresholdProperty, value);
				ChangeValue(this.Value);
				}
			}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Get or set the state 3 threshold.")]
		[System.ComponentModel.Category("Value")]
		public double State3Threshold
			{
			get 
				{
				object tmpValue = GetValue(State3ThresholdProperty);
				if (tmpValue == null)
					return double.NaN;
				return (double)GetValue(State3ThresholdProperty); 
				}
			set 
				{
				SetValue(State3ThresholdProperty, value);
				ChangeValue(this.Value);
				}
			}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Get or set the state value.")]
		[System.ComponentModel.Category("Value")]
		public double Value
			{
			get 
				{
				object tmpValue = GetValue(ValueProperty);
				if (tmpValue == null)
					return double.NaN;
				return (double)GetValue(ValueProperty); 
				}
			set 
				{
				SetValue(ValueProperty, value);
				// OnPropertyChanged repeats this call for every change, so setting through this
				// property runs ChangeValue twice; bindings and styles reach only the override.
				ChangeValue(this.Value);
				}
			}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
			{
			base.OnPropertyChanged(e);
			if ((e.Property == ValueProperty) ||
				(e.Property == State2ThresholdProperty) ||
				(e.Property == State3ThresholdProperty))
				ChangeValue(this.Value);
			}

		/// <summary>
		/// The pulse follows the state's flash flag only while its LED is lit; brush and pulse
		/// delay are set either way.
		/// </summary>
		protected override void ChangeLEDSettings(StateIndicator newValue)
			{
			try
				{
				switch(newValue)
					{
					case StateIndicator.State1:
						{
						LEDLight tmpState1LED = Template.FindName("PART_State1", this) as LEDLight;
						if (tmpState1LED.LEDIsOn == true)
							tmpState1LED.LEDPulse = this.IndicatorFlashState1;
						tmpState1LED.LEDBrush = base.State1Brush;
						tmpState1LED.LEDPulseDelay = this.IndicatorFlashDelay;
						}
						break;
					case StateIndicator.State2:
						{
						LEDLight tmpState2LED = Template.FindName("PART_State2", this) as LEDLight;
						if (tmpState2LED.LEDIsOn == true)
							tmpState2LED.LEDPulse = this.IndicatorFlashState2;
						tmpState2LED.LEDBrush = base.State2Brush;
						tmpState2LED.LEDPulseDelay = this.IndicatorFlashDelay;
						}
						break;
					case StateIndicator.State3:
						{
						LEDLight tmpState3LED = Template.FindName("PART_State3", this) as LEDLight;
						if (tmpState3LED.LEDIsOn == true)
							tmpState3LED.LEDPulse = this.IndicatorFlashState3;
						tmpState3LED.LEDBrush = base.State3Brush;
						tmpState3LED.LEDPulseDelay = this.IndicatorFlashDelay;
						}
						break;
					}
				}
			catch(System.Exception) {}
			}

		protected override void ChangeValue(double newValue)
			{
			try
				{
				LEDLight tmpState1LED = Template.FindName("PART_State1", this) as LEDLight;
				LEDLight tmpState2LED = Template.FindName("PART_State2", this) as LEDLight;
				LEDLight tmpState3LED = Template.FindName("PART_State3", this) as LEDLight;
				// If any of the three parts is missing, all three LEDs stay as they were.
				if ((tmpState1LED != null) && 
					(tmpState2LED != null) &&
					(tmpState3LED != null))
					{
					// Resetting all three first leaves only the LED chosen below lit.
					tmpState1LED.LEDIsOn = false;
					tmpState2LED.LEDIsOn = false;
					tmpState3LED.LEDIsOn = false;
					tmpState1LED.LEDPulse = false;
					tmpState2LED.LEDPulse = false;
					tmpState3LED.LEDPulse = false;
					// Checked from the highest threshold down with >=. With the defaults, 80
					// lights State3, 50 lights State2, and 39.9 or NaN falls to State1. If
					// State2Threshold exceeds State3Threshold, State3 wins wherever both pass.
					if (newValue >= this.State3Threshold)
						{
						tmpState3LED.LEDIsOn = true;
						if (this.IndicatorFlashState3)
							tmpState3LED.LEDPulse = true;
						}
					else if (newValue >= this.State2Threshold)
						{
						tmpState2LED.LEDIsOn = true;
						if (this.IndicatorFlashState2)
							tmpState2LED.LEDPulse = true;
						}
					else
						{
						tmpState1LED.LEDIsOn = true;
						if (this.IndicatorFlashState1)
							tmpState1LED.LEDPulse = true;
						}
					}
				}
			catch(System.Exception) {}
			}
		}
	}
