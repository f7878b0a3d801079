namespace ZalveFen.Buttons
{
    /// <summary>
    /// Represents a gel style of button.
    /// </summary>
    public class GelRepeatButton : ZalveFen.Common.BaseClasses.CommonRepeatButtonBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ZalveFen.Buttons.GelRepeatButton" /> class.
        /// </summary>
        public GelRepeatButton()
            : base("ZalveFen.Buttons.GelRepeatButton")
        {
        }
    }
}
