namespace ZalveFen.Buttons
{
    /// <summary>
    ///  Represents a toogle button with a gel-style layout.
    /// </summary>
    public class GelToggleButton : ZalveFen.Common.BaseClasses.CommonToggleButtonBase
    {
        /// <summary>
        /// Instantiates the GelToggleButton
        /// </summary>
        public GelToggleButton()
            : base("ZalveFen.Buttons.GelToggleButton")
        {
        }
    }
}
