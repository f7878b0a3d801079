namespace ZalveFen.Buttons
{
    /// <summary>
    /// Represents a plain button: the keypads' keys and a PlateControl's content.
    /// </summary>
    public class GenericButton : ZalveFen.Common.BaseClasses.CommonButtonBase
    {
        /// <summary>
        /// Instantiates the GenericButton
        /// </summary>
        public GenericButton()
            : base("ZalveFen.Buttons.GenericButton")
        {
        }
    }
}
