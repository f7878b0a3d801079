/*
 * Supplies the library's password box by passing the style name "PasswordBox" to
 * CommonPasswordBoxBase and giving this type its own border defaults.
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
    /// Implements a stylish passwordbox
    /// </summary>
    [ToolboxItem(true)]
    [Browsable(true)]
    public class PasswordBox : CommonPasswordBoxBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PasswordBox()
            : base("PasswordBox") { }

        static PasswordBox()
        {
            //Override existing properties
            BorderBrushProperty.OverrideMetadata(typeof(PasswordBox), new FrameworkPropertyMetadata(new SolidColorBrush(Colors.Black)));
            // These defaults apply only to this type and its subclasses: a black border 3 units
            // thick unless an instance sets its own.
            BorderThicknessProperty.OverrideMetadata(typeof(PasswordBox), new FrameworkPropertyMetadata(new Thickness(3)));
        }
    }
}
