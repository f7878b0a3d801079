using System.Linq;
using System.Xml.Linq;
using Xunit;
using static ZalveFen.Tests.EmbeddedXaml;

namespace ZalveFen.Tests
{
    /// <summary>
    /// What the keypads' and the password box's code reads back from their templates: the keys
    /// report their Content (the numeric keypad acts on "CLEAR" and "ENTER"), the arrow keys report
    /// their names, and the password box moves its focus ring only while it has a brush.
    /// </summary>
    public class InputControlsAndKeypadsTests
    {
        static XElement Part(string styleName, string name)
        {
            return Named(Load(styleName), name);
        }

        [Fact]
        public void KeysCarryTheCaptionsTheCodeReports()
        {
            foreach (char c in "0123456789")
                Assert.Equal(c.ToString(), (string)Part("ZalveFen.Keypads.NumericKeypad", "PART_Button" + c).Attribute("Content"));
            Assert.Equal("CLEAR", (string)Part("ZalveFen.Keypads.NumericKeypad", "PART_ButtonClear").Attribute("Content"));
            Assert.Equal("ENTER", (string)Part("ZalveFen.Keypads.NumericKeypad", "PART_ButtonEnter").Attribute("Content"));
            foreach (char c in "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ")
                Assert.Equal(c.ToString(), (string)Part("ZalveFen.Keypads.SimpleKeyboard", "Btn" + c).Attribute("Content"));
        }

        [Fact]
        public void ArrowKeysPointTheWayTheirNamesReport()
        {
            foreach (string way in new[] { "Up", "Down", "Left", "Right" })
                Assert.Equal(way, (string)Part("ZalveFen.Keypads.ArrowKeypad", "Btn" + way).Attribute("ArrowDirection"));
        }

        /// <summary>
        /// ArrowButton's style fixes 50x50, more than a cell of the 150x150 keypad: the keys fill their
        /// cells instead.
        /// </summary>
        [Fact]
        public void ArrowKeysFillTheirCells()
        {
            foreach (string way in new[] { "Up", "Down", "Left", "Right" })
                foreach (string size in new[] { "Width", "Height" })
                    Assert.Equal("Auto", (string)Part("ZalveFen.Keypads.ArrowKeypad", "Btn" + way).Attribute(size));
        }

        /// <summary>
        /// At the style's height, less the frame (10 and 2 a side), PaddingKeypad (20 top, 10 bottom),
        /// LEDBorderThickness (25 a side) and the panel's inner border (2 a side), the display's row
        /// keeps room for digits.
        /// </summary>
        [Fact]
        public void KeypadDisplayRowHasRoomForDigits()
        {
            XElement root = Load("ZalveFen.Keypads.NumericKeypad");
            double height = (double)Keyed(root, "ctlStyle").Elements().Single(e => (string)e.Attribute("Property") == "Height").Attribute("Value");
            double[] stars = Named(root, "LEDPanel").Parent.Elements().First(e => e.Name.LocalName == "Grid.RowDefinitions").Elements()
                                                    .Select(r => double.Parse(((string)r.Attribute("Height") ?? "1*").TrimEnd('*'))).ToArray();
            Assert.True((height - 24 - 30) * stars[0] / stars.Sum() - 54 >= 20);
        }

        [Fact]
        public void PasswordBoxFocusRingStartsWithABrush()
        {
            Assert.False(string.IsNullOrEmpty((string)Part("ZalveFen.InputControls.PasswordBox", "PART_FocusBorder").Attribute("BorderBrush")));
        }
    }
}
