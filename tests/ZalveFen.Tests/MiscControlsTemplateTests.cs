using System.Linq;
using System.Xml.Linq;
using Xunit;
using static ZalveFen.Tests.EmbeddedXaml;

namespace ZalveFen.Tests
{
    /// <summary>
    /// The Marquee finds the panel it moves through ItemsPanel.FindName("PART_marquee", itemsPresenter),
    /// not through its template: the part must be the root of the ItemsPanelTemplate that ctlStyle
    /// sets, a StackPanel (the code casts to it). Anywhere else, the row test passes and nothing moves.
    /// </summary>
    public class MiscControlsTemplateTests
    {
        [Fact]
        public void MarqueePanelIsTheStackPanelAtTheRootOfTheStylesItemsPanel()
        {
            XElement style = Keyed(Load("ZalveFen.MiscControls.Marquee"), "ctlStyle");

            XElement panel = style.Elements(Presentation + "Setter")
                .Single(e => (string)e.Attribute("Property") == "ItemsPanel")
                .Element(Presentation + "Setter.Value").Element(Presentation + "ItemsPanelTemplate").Elements().Single();
            Assert.Equal(Presentation + "StackPanel", panel.Name);
            Assert.Equal("PART_marquee", (string)panel.Attribute(X + "Name"));
        }
    }
}
