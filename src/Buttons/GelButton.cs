/*
 * Makes a gel style button that differs from the shared button base only in its default outer and
 * inner corner radii of 150.
 */
using System.Windows;

namespace ZalveFen.Buttons
{
    /// <summary>
    /// Represents a gel style of button.
    /// </summary>
    public class GelButton : ZalveFen.Common.BaseClasses.CommonButtonBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ZalveFen.Buttons.GelButton" /> class.
        /// </summary>
        public GelButton() :
            base("ZalveFen.Buttons.GelButton")
        {
        }

        /// <summary>
        /// Static constructor for GelButton
        /// </summary>
        static GelButton()
        {
            // Overriding metadata in the static constructor changes the default for GelButton and
            // its subclasses only, before any instance exists; an explicitly set radius still
            // wins.
            CornerRadiusProperty.OverrideMetadata(typeof(GelButton),
                new PropertyMetadata(new CornerRadius(150)));
            InnerCornerRadiusProperty.OverrideMetadata(typeof(GelButton),
                new PropertyMetadata(new CornerRadius(150)));
        }
    }
}
