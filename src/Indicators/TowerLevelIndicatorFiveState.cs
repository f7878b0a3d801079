/*
 * Lights one of five template LEDs according to where Value falls among four thresholds, and
 * applies per-state brush, flash and pulse-delay settings. Every change to Value or a threshold
 * reaches ChangeValue, whether it comes through a CLR setter, OnPropertyChanged or the Loaded
 * event. ChangeValue looks up all five LED parts and picks the band. ChangeLEDSettings refreshes
 * the appearance of a single state's LED.
 */
using System.Windows;
using System.Windows.Threading;

using ZalveFen.LEDDisplays;

namespace ZalveFen.Indicators
	{
	/// <summary>
	/// Adds threshold-based selection to TowerIndicatorFiveState, which supplies the brushes, flash
	/// flags and flash delay read here.
	/// </summary>
	public class TowerLevelIndicatorFiveState : TowerIndicatorFiveState
		{
		/// <summary>
		/// The defaults 20, 40, 60 and 80 give these bands: below 20 is state 1, 20 up to 40 is
		/// state 2, and so on, with 80 and above state 5. There is no State1Threshold because state
		/// 1 is the fallback.
		/// </summary>
		public static readonly DependencyProperty State2ThresholdProperty =
			DependencyProperty.Register("State2Threshold", typeof(double), typeof(TowerLevelIndicatorFiveState),
			new PropertyMetadata(20.0));

		public static readonly DependencyProperty State3ThresholdProperty =
			DependencyProperty.Register("State3Threshold", typeof(double), typeof(TowerLevelIndicatorFiveState),
			new PropertyMetadata(40.0));

		public static readonly DependencyProperty State4ThresholdProperty =
			DependencyProperty.Register("State4Threshold", typeof(double), typeof(TowerLevelIndicatorFiveState),
			new PropertyMetadata(60.0));

		public static readonly DependencyProperty State5ThresholdProperty =
			DependencyProperty.Register("State5Threshold", typeof(double), typeof(TowerLevelIndicatorFiveState),
			new PropertyMetadata(80.0));

		public static readonly DependencyProperty ValueProperty =
			DependencyProperty.Register("Value", typeof(double), typeof(TowerLevelIndicatorFiveState),
			new PropertyMetadata(0.0));

		public TowerLevelIndicatorFiveState()
			{
			// Until the template's parts can be found, ChangeValue changes nothing, so Loaded runs
			// it once more to show the value set at startup.
			Loaded += new RoutedEventHandler(TowerLevelIndicatorFiveState_Loaded);
			}

		private void TowerLevelIndicatorFiveState_Loaded(object sender, RoutedEventArgs e)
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
				// A NaN threshold makes its >= test false, so that band is skipped and values fall
				// to a lower one.
				if (tmpValue == null)
					return double.NaN;
				return (double)GetValue(State2ThresholdProperty);
				}
			set 
				{
				SetValue(State2ThresholdProperty, value);
				// Bindings, styles and animations bypass this setter, so OnPropertyChanged also
				// calls ChangeValue. A direct set therefore runs it twice, with the same result,
				// because ChangeValue starts by resetting every LED.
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
		[System.ComponentModel.Description("Get or set the state 4 threshold.")]
		[System.ComponentModel.Category("Value")]
		public double State4Threshold
			{
			get 
				{
				object tmpValue = GetValue(State4ThresholdProperty);
				if (tmpValue == null)
					return double.NaN;
				return (double)GetValue(State4ThresholdProperty); 
				}
			set 
				{
				SetValue(State4ThresholdProperty, value);
				ChangeValue(this.Value);
				}
			}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Get or set the state 5 threshold.")]
		[System.ComponentModel.Category("Value")]
		public double State5Threshold
			{
			get 
				{
				object tmpValue = GetValue(State5ThresholdProperty);
				if (tmpValue == null)
					return double.NaN;
				return (double)GetValue(State5ThresholdProperty); 
				}
			set 
				{
				SetValue(State5ThresholdProperty, value);
				ChangeValue(this.Value);
				}
			}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Get or set the state threshold value.")]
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
				ChangeValue(this.Value);
				}
			}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
			{
			base.OnPropertyChanged(e);
			if ((e.Property == ValueProperty) ||
				(e.Property == State2ThresholdProperty) ||
				(e.Property == State3ThresholdProperty) ||
				(e.Property == State4ThresholdProperty) ||
				(e.Property == State5ThresholdProperty))
				ChangeValue(this.Value);
			}

		/// <summary>
		/// Sets the pulse to the state's flash flag only while that LED is lit, so an unlit LED
		/// does not start pulsing. Brush and pulse delay are applied either way.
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
					case StateIndicator.State4:
						{
						LEDLight tmpState4LED = Template.FindName("PART_State4", this) as LEDLight;
						if (tmpState4LED.LEDIsOn == true)
							tmpState4LED.LEDPulse = this.IndicatorFlashState4;
						tmpState4LED.LEDBrush = base.State4Brush;
						tmpState4LED.LEDPulseDelay = this.IndicatorFlashDelay;
						}
						break;
					case StateIndicator.State5:
						{
						LEDLight tmpState5LED = Template.FindName("PART_State5", this) as LEDLight;
						if (tmpState5LED.LEDIsOn == true)
							tmpState5LED.LEDPulse = this.IndicatorFlashState5;
						tmpState5LED.LEDBrush = base.State5Brush;
						tmpState5LED.LEDPulseDelay = this.IndicatorFlashDelay;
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
				// Each part is found by name in the applied template; if any of the five is
				// missing, no LED is changed.
				LEDLight tmpState1LED = Template.FindName("PART_State1", this) as LEDLight;
				LEDLight tmpState2LED = Template.FindName("PART_State2", this) as LEDLight;
				LEDLight tmpState3LED = Template.FindName("PART_State3", this) as LEDLight;
				LEDLight tmpState4LED = Template.FindName("PART_State4", this) as LEDLight;
				LEDLight tmpState5LED = Template.FindName("PART_State5", this) as LEDLight;
				if ((tmpState1LED != null) && 
					(tmpState2LED != null) &&
					(tmpState3LED != null) && 
					(tmpState4LED != null) && 
					(tmpState5LED != null))
					{
					// Clearing every LED and pulse first leaves only the one chosen below lit.
					tmpState1LED.LEDIsOn = false;
					tmpState2LED.LEDIsOn = false;
					tmpState3LED.LEDIsOn = false;
					tmpState4LED.LEDIsOn = false;
					tmpState5LED.LEDIsOn = false;
					tmpState1LED.LEDPulse = false;
					tmpState2LED.LEDPulse = false;
					tmpState3LED.LEDPulse = false;
					tmpState4LED.LEDPulse = false;
					tmpState5LED.LEDPulse = false;
					// Thresholds are tested from State5 down and the first one reached wins, so a
					// value equal to a threshold takes the higher band. With the defaults, 65
					// fails 80 and passes 60, lighting State4, while 80 lights State5. If the
					// thresholds are not ascending, the higher state still wins: State5Threshold
					// 30 with State4Threshold 60 lights State5 for 50.
					if (newValue >= this.State5Threshold)
						{
						tmpState5LED.LEDIsOn = true;
						if (this.IndicatorFlashState5)
							tmpState5LED.LEDPulse = true;
						}
					else if (newValue >= this.State4Threshold)
						{
						tmpState4LED.LEDIsOn = true;
						if (this.IndicatorFlashState4)
							tmpState4LED.LEDPulse = true;
						}
					else if (newValue >= this.State3Threshold)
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
						// Reached for values below State2Threshold and for NaN, which fails every
						// comparison; with the defaults, 10 lights State1.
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
