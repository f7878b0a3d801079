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

        [Fact]
        public void PasswordBoxFocusRingStartsWithABrush()
        {
            Assert.False(string.IsNullOrEmpty((string)Part("ZalveFen.InputControls.PasswordBox", "PART_FocusBorder").Attribute("BorderBrush")));
        }
    }
}
