/*
 * Supplies the library's text box by passing the style name "TextBox" to CommonTextBoxBase, which
 * loads the embedded resource "ZalveFen.InputControls.TextBox.xaml", and makes a black border 3
 * units thick this type's default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Media.Animation;


using System.ComponentModel;
using System.Security.Permissions;
using System.Security;

using ZalveFen.Common.Primitives;
using ZalveFen.Common.BaseClasses;


namespace ZalveFen.InputControls
{
    /// <summary>
    /// Implements a stylish textbox
    /// </summary>
    [ToolboxItem(true)]
    [Browsable(true)]
    public class TextBox : CommonTextBoxBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TextBox()
            : base("TextBox") {}

        static TextBox()
        {
            //Override existing properties
            BorderBrushProperty.OverrideMetadata(typeof(TextBox), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
            // The static constructor runs once, before the type is first used, and
            // OverrideMetadata leaves the defaults of other TextBox-derived controls untouched.
            BorderThicknessProperty.OverrideMetadata(typeof(TextBox), new FrameworkPropertyMetadata(new Thickness(3)));
        }
    }
}
