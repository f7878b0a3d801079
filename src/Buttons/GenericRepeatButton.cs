namespace ZalveFen.Buttons
{
    /// <summary>
    /// Represents a plain repeat button.
    /// </summary>
    public class GenericRepeatButton : ZalveFen.Common.BaseClasses.CommonRepeatButtonBase
    {
        /// <summary>
        /// Instantiates the GenericRepeatButton
        /// </summary>
        public GenericRepeatButton()
            : base("ZalveFen.Buttons.GenericRepeatButton")
        {
        }
    }
}
