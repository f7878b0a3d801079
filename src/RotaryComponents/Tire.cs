/*
 * Declares a single glare-brush dependency property on a rotary component and passes its
 * namespace-qualified class name to RotaryComponentBase on construction.
 */
using System.Windows;
using ZalveFen.Common.BaseClasses;
using System.Windows.Media;
using ZalveFen.Common;
using System.Windows.Markup;
using ZalveFen.Common.Managers;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace ZalveFen.RotaryComponents
{
    public class Tire : RotaryComponentBase
    {
        [Browsable(true)]
        [Description("Get or set the glare brush effect.")]
        [Category("Appearance")]
        public Brush GlareBrush
        {
            get { return GetValue(GlareBrushProperty) as Brush; }
            set { SetValue(GlareBrushProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, so GlareBrush is null until it is set locally or by a
        /// style.
        /// </summary>
        public static readonly DependencyProperty GlareBrushProperty = DependencyProperty.Register("GlareBrush", typeof(Brush), typeof(Tire));

        public Tire()
            :
            base("ZalveFen.RotaryComponents.Tire")
        {
        }
    }

}
