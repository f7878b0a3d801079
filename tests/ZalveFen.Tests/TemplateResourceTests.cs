/*
 * Checks each embedded look against what its control expects when it loads. Each row of Controls
 * gives a style name, the type its template and style must target, and the parts its code looks
 * up. The theory loads the dictionary through EmbeddedXaml and requires the two keyed entries. It
 * resolves each TargetType through TargetTypeOf to a namespace-qualified type name, then checks
 * that each part name occurs somewhere in the file. A second fact scans every embedded ".xaml"
 * resource for setters whose Value is a TemplateBinding.
 */
using System.Linq;
using System.Xml.Linq;
using ZalveFen.Common.HelperClasses;
using Xunit;
using static ZalveFen.Tests.EmbeddedXaml;

namespace ZalveFen.Tests
{
    /// <summary>
    /// Each control loads its look from "StyleName.xaml" in the library's manifest, takes
    /// "ctlTemplate" and "ctlStyle" from it and looks parts of the template up by name.
    /// </summary>
    public class TemplateResourceTests
    {
        /// <summary>
        /// The style name the control passes to its base, the type its template targets, and the
        /// parts its code looks up, separated by spaces.
        /// </summary>
        public static TheoryData<string, string, string> Controls = new TheoryData<string, string, string>
        {
            // Buttons
            { "ZalveFen.Buttons.GenericButton", "ZalveFen.Buttons.GenericButton", "PART_UserHintBorder" },
            { "ZalveFen.Buttons.ArrowButton", "ZalveFen.Buttons.ArrowButton", "PART_UserHintBorder canvasBtn PART_Arrow" },
            { "ZalveFen.Buttons.FlatToggleSwitch", "ZalveFen.Buttons.FlatToggleSwitch", "" },
            { "ZalveFen.Buttons.GelButton", "ZalveFen.Buttons.GelButton", "PART_UserHintBorder" },
            { "ZalveFen.Buttons.GelRepeatButton", "ZalveFen.Buttons.GelRepeatButton", "" },
            { "ZalveFen.Buttons.GelToggleButton", "ZalveFen.Buttons.GelToggleButton", "" },
            { "ZalveFen.Buttons.GenericRepeatButton", "ZalveFen.Buttons.GenericRepeatButton", "" },
            { "ZalveFen.Buttons.GenericToggleButton", "ZalveFen.Buttons.GenericToggleButton", "" },
            { "ZalveFen.Buttons.IndustrialPushButton", "ZalveFen.Buttons.IndustrialPushButton", "PART_UserHintBorder PART_OuterBorder" },
            { "ZalveFen.Buttons.IndustrialRepeatButton", "ZalveFen.Buttons.IndustrialRepeatButton", "PART_OuterBorder" },
            { "ZalveFen.Buttons.IndustrialToggleButton", "ZalveFen.Buttons.IndustrialToggleButton", "" },
            { "ZalveFen.Buttons.PowerToggleButton", "ZalveFen.Buttons.PowerToggleButton", "" },
            { "ZalveFen.Buttons.ToggleSwitch", "ZalveFen.Buttons.ToggleSwitch", "" },
            { "ZalveFen.Buttons.PlateControl", "ZalveFen.Buttons.PlateControl", "" },

            // Gauges and linear gauges
            { "ZalveFen.Gauges.SimpleGauge", "ZalveFen.Gauges.SimpleGauge",
              "PART_Needle lbl0 lbl1 lbl2 lbl3 lbl4 lbl5 lbl6 lbl7 lbl8 lbl9 lbl10" },
            { "ZalveFen.Gauges.QuarterGauge", "ZalveFen.Gauges.QuarterGauge",
              "PART_Needle lbl0 lbl1 lbl2 lbl3 lbl4 lbl5 lbl6 lbl7 lbl8 lbl9 lbl10" },
            { "ZalveFen.Gauges.DualGauge", "ZalveFen.Gauges.DualGauge",
              "PART_NeedleOuter PART_NeedleInner lbl0 lbl1 lbl2 lbl3 lbl4 lbl5 lbl6 lbl7 lbl8 lbl9 lbl10 lblInner0 lblInner1 lblInner2 lblInner3 lblInner4 lblInner5 lblInner6 lblInner7 lblInner8 lblInner9 lblInner10" },
            { "ZalveFen.Gauges.RacingGauge", "ZalveFen.Gauges.RacingGauge",
              "PART_Needle face outerbevel lbl0 lbl1 lbl2 lbl3 lbl4 lbl5 lbl6 lbl7 lbl8 lbl9 lbl10 lblNum1 lblNum2 lblNum3 lblNum4 lblNum5 lblNum6" },
            { "ZalveFen.Gauges.VariGauge", "ZalveFen.Gauges.VariGauge",
              "PART_Needle lblLowCaption lblNormalCaption lblHighCaption" },
            { "ZalveFen.LinearGauges.HorizontalLinearGauge", "ZalveFen.LinearGauges.HorizontalLinearGauge",
              "PART_FillRegion PART_ValueRegion lblCaption gridRoot tickTop tickBottom lbl1 lbl2 lbl3 lbl4 lbl5 lbl6 lbl7 lbl8 lbl9 lbl10" },
            { "ZalveFen.LinearGauges.VerticalLinearGauge", "ZalveFen.LinearGauges.VerticalLinearGauge",
              "PART_FillRegion PART_ValueRegion lblCaption gridRoot tickLeft tickRight lbl1 lbl2 lbl3 lbl4 lbl5 lbl6 lbl7 lbl8 lbl9 lbl10" },
            { "ZalveFen.LinearGauges.PointyLinearGauge", "ZalveFen.LinearGauges.PointyLinearGauge",
              "brdrPointer pointerGrid lblCaption gridRoot BottomTick lbl1 lbl2 lbl3 lbl4 lbl5 lbl6 lbl7 lbl8 lbl9 lbl10" },

            // Indicators and LED displays
            { "ZalveFen.Indicators.PanelIndicator", "ZalveFen.Indicators.PanelIndicator", "PART_LED" },
            { "ZalveFen.Indicators.TowerIndicatorThreeState", "ZalveFen.Indicators.TowerIndicatorThreeState", "PART_State1 PART_State2 PART_State3" },
            { "ZalveFen.Indicators.TowerIndicatorFiveState", "ZalveFen.Indicators.TowerIndicatorFiveState", "PART_State1 PART_State2 PART_State3 PART_State4 PART_State5" },
            { "ZalveFen.LEDDisplays.LEDLight", "ZalveFen.LEDDisplays.LEDLight", "PART_LED" },
            { "ZalveFen.LEDDisplays.SevenSegmentLEDDisplay", "ZalveFen.LEDDisplays.SevenSegmentLEDDisplay", "Top TopRight BottomRight Bottom BottomLeft TopLeft Middle Decimal" },
            { "ZalveFen.LEDDisplays.SixteenSegmentLEDDisplay", "ZalveFen.LEDDisplays.SixteenSegmentLEDDisplay", "LT RT RU RL LB RB LL LU X1 X2 Y1 Y2 LUD RUD RLD LLD Decimal" },
            { "ZalveFen.LEDDisplays.FiveBySevenMatrix", "ZalveFen.LEDDisplays.FiveBySevenMatrix", "Led00 Led10 Led20 Led30 Led40 Led01 Led11 Led21 Led31 Led41 Led02 Led12 Led22 Led32 Led42 Led03 Led13 Led23 Led33 Led43 Led04 Led14 Led24 Led34 Led44 Led05 Led15 Led25 Led35 Led45 Led06 Led16 Led26 Led36 Led46" },
            { "ZalveFen.LEDDisplays.LEDPanelSevenSegment", "ZalveFen.LEDDisplays.LEDPanelSevenSegment", "stpDisplay" },
            { "ZalveFen.LEDDisplays.LEDPanelSixteenSegment", "ZalveFen.LEDDisplays.LEDPanelSixteenSegment", "stpDisplay" },
            { "ZalveFen.LEDDisplays.LEDPanelFiveBySevenMatrix", "ZalveFen.LEDDisplays.LEDPanelFiveBySevenMatrix", "stpDisplay" },

            // Input controls and keypads
            { "ZalveFen.InputControls.Label", "ZalveFen.InputControls.Label", "PART_vpBorder PART_ContentHost" },
            { "ZalveFen.InputControls.TextBox", "ZalveFen.InputControls.TextBox", "PART_FocusBorder PART_Watermark PART_ContentHost" },
            { "ZalveFen.InputControls.PasswordBox", "ZalveFen.InputControls.PasswordBox", "PART_PasswordBox PART_Watermark PART_FocusBorder" },
            { "ZalveFen.Keypads.ArrowKeypad", "ZalveFen.Keypads.ArrowKeypad", "BtnUp BtnDown BtnLeft BtnRight BtnEnter" },
            { "ZalveFen.Keypads.NumericKeypad", "ZalveFen.Keypads.NumericKeypad", "PART_Button0 PART_Button1 PART_Button2 PART_Button3 PART_Button4 PART_Button5 PART_Button6 PART_Button7 PART_Button8 PART_Button9 PART_ButtonClear PART_ButtonEnter LEDPanel" },
            { "ZalveFen.Keypads.SimpleKeyboard", "ZalveFen.Keypads.SimpleKeyboard", "Btn0 Btn1 Btn2 Btn3 Btn4 Btn5 Btn6 Btn7 Btn8 Btn9 BtnA BtnB BtnC BtnD BtnE BtnF BtnG BtnH BtnI BtnJ BtnK BtnL BtnM BtnN BtnO BtnP BtnQ BtnR BtnS BtnT BtnU BtnV BtnW BtnX BtnY BtnZ BtnSpaceBar BtnEnter BtnBackspace BtnDelete BtnComma BtnPeriod BtnQuestion" },

            // Clock, date display, marquee, plate, motors and fans
            { "ZalveFen.MiscControls.AnalogClock", "ZalveFen.MiscControls.AnalogClock", "HourHand MinuteHand SecondHand" },
            { "ZalveFen.MiscControls.DateTimeDisplay", "ZalveFen.MiscControls.DateTimeDisplay", "contentControl" },
            { "ZalveFen.MiscControls.Marquee", "ZalveFen.MiscControls.Marquee", "itemsPresenter PART_marquee" },
            { "ZalveFen.MiscControls.PlateControl", "ZalveFen.MiscControls.PlateControl", "" },
            { "ZalveFen.Motors.CentrifugalPump", "ZalveFen.Motors.CentrifugalPump", "PART_Blades" },
            { "ZalveFen.Motors.MultiBladeFan", "ZalveFen.Motors.MultiBladeFan", "PART_Blades" },
            { "ZalveFen.Motors.SimpleFan", "ZalveFen.Motors.SimpleFan", "PART_Blades" },
            { "ZalveFen.Motors.WindGenerator", "ZalveFen.Motors.WindGenerator", "PART_Blades" },
            { "ZalveFen.Motors.HeavyMotor", "ZalveFen.Motors.HeavyMotor", "PART_Indicator" },
            { "ZalveFen.Motors.HelicalMotor", "ZalveFen.Motors.HelicalMotor", "PART_Indicator" },
            { "ZalveFen.Motors.SquareMotor", "ZalveFen.Motors.SquareMotor", "PART_Indicator" },

            // Pipes and rotary parts
            { "ZalveFen.Pipes.ConnectorPipe", "ZalveFen.Pipes.ConnectorPipe", "" },
            { "ZalveFen.Pipes.FittedElbowPipe", "ZalveFen.Pipes.FittedElbowPipe", "" },
            { "ZalveFen.Pipes.FittedPipe", "ZalveFen.Pipes.FittedPipe", "" },
            { "ZalveFen.Pipes.StandardElbowPipe", "ZalveFen.Pipes.StandardElbowPipe", "" },
            { "ZalveFen.Pipes.StandardPipe", "ZalveFen.Pipes.StandardPipe", "PART_Background PART_OpacityBackground" },
            { "ZalveFen.Pipes.UniversalPipeConnector", "ZalveFen.Pipes.UniversalPipeConnector", "" },
            { "ZalveFen.RotaryComponents.Gear", "ZalveFen.RotaryComponents.Gear", "PART_Blades" },
            { "ZalveFen.RotaryComponents.MetalFlyWheel", "ZalveFen.RotaryComponents.MetalFlyWheel", "PART_Blades" },
            { "ZalveFen.RotaryComponents.PaddleWheel", "ZalveFen.RotaryComponents.PaddleWheel", "PART_Blades" },
            { "ZalveFen.RotaryComponents.SmallFlyWheel", "ZalveFen.RotaryComponents.SmallFlyWheel", "PART_Blades" },
            { "ZalveFen.RotaryComponents.Sprocket", "ZalveFen.RotaryComponents.Sprocket", "PART_Blades" },
            { "ZalveFen.RotaryComponents.Tire", "ZalveFen.RotaryComponents.Tire", "PART_Blades" },

            // Sliders and tanks
            { "ZalveFen.Sliders.FaderSlider", "ZalveFen.Sliders.FaderSlider", "PART_Track TopTick BottomTick gridRoot" },
            { "ZalveFen.Sliders.FaderHorizontal", "ZalveFen.Sliders.FaderSlider", "PART_Track TopTick BottomTick gridRoot" },
            { "ZalveFen.Sliders.SimpleSlider", "ZalveFen.Sliders.SimpleSlider", "PART_Track TopTick BottomTick gridRoot brdrTrack" },
            { "ZalveFen.Sliders.SimpleHorizontal", "ZalveFen.Sliders.SimpleSlider", "PART_Track TopTick BottomTick gridRoot brdrTrack" },
            { "ZalveFen.Sliders.SphericalSlider", "ZalveFen.Sliders.SphericalSlider", "PART_Track TopTick BottomTick gridRoot" },
            { "ZalveFen.Sliders.SphericalHorizontal", "ZalveFen.Sliders.SphericalSlider", "PART_Track TopTick BottomTick gridRoot" },
            { "ZalveFen.Sliders.TrenchedSlider", "ZalveFen.Sliders.TrenchedSlider", "PART_Track TopTick BottomTick gridRoot" },
            { "ZalveFen.Sliders.TrenchedHorizontal", "ZalveFen.Sliders.TrenchedSlider", "PART_Track TopTick BottomTick gridRoot" },
            { "ZalveFen.Tanks.CutawayTank", "ZalveFen.Tanks.CutawayTank", "PART_FillRegion PART_FluidRegion PART_Content PART_Glare PART_Background" },
            { "ZalveFen.Tanks.CylinderTank", "ZalveFen.Tanks.CylinderTank", "PART_FillRegion PART_FluidRegion PART_Content PART_Glare PART_MainBorder PART_MinorBorder" },
            { "ZalveFen.Tanks.FunnelTank", "ZalveFen.Tanks.FunnelTank", "PART_FillRegion PART_FluidRegion PART_Content PART_Glare OutLine" },
            { "ZalveFen.Tanks.IndicatorTank", "ZalveFen.Tanks.IndicatorTank", "PART_FillRegion PART_FluidRegion PART_Content PART_Glare PART_QuarterLine PART_HalfLine PART_ThreeQuarterLine PART_TickBar" },
            { "ZalveFen.Tanks.LadderTank", "ZalveFen.Tanks.LadderTank", "PART_FillRegion PART_FluidRegion PART_Content PART_Glare PART_TankTop PART_OpacityTankTop PART_TankBase PART_OpacityTankBase" },
            { "ZalveFen.Tanks.MixingTank", "ZalveFen.Tanks.MixingTank", "PART_FillRegion PART_FluidRegion PART_Content PART_Glare PART_BladeLeft PART_BladeLeftOpacity PART_BladeRight PART_BladeRightOpacity" },
            { "ZalveFen.Tanks.VesselTank", "ZalveFen.Tanks.VesselTank", "PART_FillRegion PART_FluidRegion PART_Content PART_Glare" },

        };

        /// <summary>
        /// Runs once per row of Controls. A row with an empty parts string still checks the
        /// dictionary, its two entries and their target types, because splitting "" with
        /// RemoveEmptyEntries yields no part names.
        /// </summary>
        [Theory]
        [MemberData(nameof(Controls))]
        public void EmbeddedLookHoldsTemplateStyleAndParts(string styleName, string controlType, string parts)
        {
            // Load asserts that the resource is embedded before parsing it, so a misnamed file
            // fails with its style name rather than at a null stream.
            XElement root = Load(styleName);
            // The base constructors cast XamlReader's result to ResourceDictionary, so any other
            // root would throw inside their catch and leave the control unstyled.
            Assert.Equal(Presentation + "ResourceDictionary", root.Name);

            // Keyed runs Single over the root's direct children only, so a missing key and a
            // duplicated x:Key both fail here, and an entry nested deeper is not found.
            XElement template = Keyed(root, "ctlTemplate");
            XElement style = Keyed(root, "ctlStyle");
            // The base assigns these entries through casts to ControlTemplate and Style. An
            // element of another kind would make the cast throw, and the catch would swallow it.
            Assert.Equal(Presentation + "ControlTemplate", template.Name);
            Assert.Equal(Presentation + "Style", style.Name);
            // The type can differ from the style name. For example, the row for
            // "ZalveFen.Sliders.FaderHorizontal" expects "ZalveFen.Sliders.FaderSlider", because
            // that file is a second look for the same control.
            Assert.Equal(controlType, TargetTypeOf(template));
            Assert.Equal(controlType, TargetTypeOf(style));

            // Names come from x:Name or, failing that, a plain Name attribute, over every
            // descendant, including nested resources and triggers. An element with neither yields
            // null, which never equals a part, and repeated names do no harm to Contains.
            var names = root.Descendants().Select(e => (string)e.Attribute(X + "Name") ?? (string)e.Attribute("Name")).ToList();
            // Splits on single spaces and drops empty entries, so "" gives no parts and a doubled
            // space cannot produce an empty part name that would never be found.
            foreach (string part in parts.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
                Assert.True(names.Contains(part), styleName + " lacks the part " + part);
        }

        /// <summary>
        /// XamlReader refuses a TemplateBinding as a Setter's Value, in a style or a trigger, and
        /// the base's catch then leaves the control with WPF's plain look.
        /// </summary>
        [Fact]
        public void NoSetterValueIsATemplateBinding()
        {
            // Each manifest name ending in ".xaml" loses its five-character extension, since Load
            // appends it again. For example, "ZalveFen.Buttons.GenericButton.xaml" becomes
            // "ZalveFen.Buttons.GenericButton". Setters at any depth are checked. A setter without
            // a Value attribute counts as "" and passes, and the message names the resource and
            // shows the setter's XML.
            foreach (string resource in typeof(GenericHelperClass).Assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml")))
                foreach (XElement setter in Load(resource.Substring(0, resource.Length - 5)).Descendants(Presentation + "Setter"))
                    Assert.False(((string)setter.Attribute("Value") ?? "").StartsWith("{TemplateBinding"), resource + ": " + setter);
        }

        /// <summary>
        /// "{x:Type local:Name}" or "local:Name", with the prefix's clr-namespace resolved.
        /// </summary>
        static string TargetTypeOf(XElement element)
        {
            // Removes "{x:Type" and then trims spaces and braces from both ends. For example,
            // "{x:Type local:GenericButton}" becomes "local:GenericButton", and a bare
            // "local:GenericButton" stays as it is. The element must carry a TargetType attribute,
            // or the null string throws on Replace.
            string name = ((string)element.Attribute("TargetType")).Replace("{x:Type", "").Trim(' ', '{', '}');
            // Expects exactly one prefix before the type name. For "local:GenericButton" this
            // gives ["local", "GenericButton"]. A name with no colon gives one element, and
            // reading index 1 below would throw.
            string[] prefixAndType = name.Split(':');
            // The prefix resolves through the xmlns declarations in scope at this element,
            // including those on the dictionary root. For an undeclared prefix
            // GetNamespaceOfPrefix returns null, and reading NamespaceName throws.
            string clr = element.GetNamespaceOfPrefix(prefixAndType[0]).NamespaceName;
            // Keeps the text after "clr-namespace:" up to the first ";", which drops any assembly
            // part, and appends the type name. For example, "clr-namespace:ZalveFen.Buttons" with
            // "GenericButton" gives "ZalveFen.Buttons.GenericButton", the form the rows of
            // Controls use.
            return clr.Substring("clr-namespace:".Length).Split(';')[0] + "." + prefixAndType[1];
        }
    }
}
