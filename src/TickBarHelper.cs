/*
 * Static arithmetic for tick ranges: a range's midpoint, how many tick intervals fit it, and
 * whether the spacing divides it evenly.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

class TickBarHelper
{
    public static double MiddleValue(double min, double max)
    {
        double Range = max - min;
        double RMiddle = (Range / 2) + min;
        return RMiddle;
    }

    public static int NumberOfLabels(double tickFreq, double min, double max)
    {
        double Range = max - min;
        double Intervals = Range / tickFreq;
        // Math.Round rounds halves to even, so a range of 5 with spacing 2 gives 2.5 and returns
        // 2.
        return (int)Math.Round(Intervals);
    }

    public static bool IsDivisable(double tickFreq, double min, double max)
    {
        double Range = max - min;
        double Remainder = Math.IEEERemainder(Range, tickFreq);
        // IEEERemainder(10, 3) is 1, which is above the 3e-9 tolerance, so the result is false. A
        // tiny rounding remainder, as for a range of 1 with spacing 0.1, passes.
        if (Math.Abs(Remainder) <= Math.Abs(tickFreq) * 1e-9) return true;
        return false;
    }
}
