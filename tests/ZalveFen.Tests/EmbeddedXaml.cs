using System.IO;
using System.Linq;
using System.Xml.Linq;
using ZalveFen.Common.HelperClasses;
using Xunit;

namespace ZalveFen.Tests
{
    /// <summary>
    /// Reads a control's look as its constructor does: the dictionary embedded in the library as
    /// StyleName + ".xaml", here parsed as XML.
    /// </summary>
    static class EmbeddedXaml
    {
        public static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        public static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        public static XElement Load(string styleName)
        {
            using (Stream s = typeof(GenericHelperClass).Assembly.GetManifestResourceStream(styleName + ".xaml"))
            {
                Assert.True(s != null, styleName + ".xaml is not embedded");
                return XElement.Load(s);
            }
        }

        /// <summary>The element with this x:Name.</summary>
        public static XElement Named(XElement root, string name)
        {
            return root.Descendants().Single(e => (string)e.Attribute(X + "Name") == name);
        }

        /// <summary>The dictionary entry with this x:Key.</summary>
        public static XElement Keyed(XElement root, string key)
        {
            return root.Elements().Single(e => (string)e.Attribute(X + "Key") == key);
        }
    }
}
