using System.IO;
using System.Linq;
using System.Xml.Linq;
using ZalveFen.Common.HelperClasses;
using Xunit;

namespace ZalveFen.Tests
{
    /// <summary>
    /// The Marquee finds the panel it moves through ItemsPanel.FindName("PART_marquee", itemsPresenter),
    /// not through its template: the part must be the root of the ItemsPanelTemplate that ctlStyle
    /// sets, a StackPanel (the code casts to it). Anywhere else, the row test passes and nothing moves.
    /// </summary>
    public class MiscControlsTemplateTests
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        [Fact]
        public void MarqueePanelIsTheStackPanelAtTheRootOfTheStylesItemsPanel()
        {
            XElement root;
            using (Stream s = typeof(GenericHelperClass).Assembly.GetManifestResourceStream("ZalveFen.MiscControls.Marquee.xaml"))
                root = XElement.Load(s);
            XElement style = root.Elements().Single(e => (string)e.Attribute(X + "Key") == "ctlStyle");

            XElement panel = style.Elements(Presentation + "Setter")
                .Single(e => (string)e.Attribute("Property") == "ItemsPanel")
                .Element(Presentation + "Setter.Value").Element(Presentation + "ItemsPanelTemplate").Elements().Single();
            Assert.Equal(Presentation + "StackPanel", panel.Name);
            Assert.Equal("PART_marquee", (string)panel.Attribute(X + "Name"));
        }
    }
}
