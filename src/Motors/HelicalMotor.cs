namespace ZalveFen.Motors
{
    using System.Windows;
    using System.Windows.Controls;

    using ZalveFen.Common;
    using ZalveFen.Common.BaseClasses;
    /// <summary>
    /// Represents a model of a helical motor.
    /// </summary>
    /// 
    public class HelicalMotor : MotorBase
     {
        #region Constructors 
        /// <summary>
        /// Create an instance of the class.
        /// </summary>
        public HelicalMotor() : base("ZalveFen.Motors.HelicalMotor")
        {

        }
         #endregion
    }
}
