namespace ZalveFen.Motors
{
    using System.Windows;
    using System.Windows.Controls;

    using ZalveFen.Common;
    using  ZalveFen.Common.BaseClasses;
    /// <summary>
    /// Represents a model of a heavy motor.
    /// </summary>
    ///
    public class HeavyMotor : MotorBase
    {
        #region Constructors 
        public HeavyMotor() : base("ZalveFen.Motors.HeavyMotor")
        {
        }
        #endregion
    }
}
