/*
 * Adds nothing to MotorBase beyond passing its type name as StyleName.
 */
namespace ZalveFen.Motors
{
    public class SquareMotor : ZalveFen.Common.BaseClasses.MotorBase
    {
        public SquareMotor()
            : base("ZalveFen.Motors.SquareMotor")
        { }
    }
}
