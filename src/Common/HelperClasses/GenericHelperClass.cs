/*
 * Stateless geometry and scaling helpers for the controls. They find element centers and the angle
 * of a point around an origin, turn a value within a minimum–maximum range into a fill length or
 * rotation angle, recover a value from a slider thumb position, and build semicolon-separated tick
 * labels. No method clamps values outside the range.
 */
using System;
using System.Windows;
using System.IO;
using System.Reflection;
using System.Windows.Resources;

namespace ZalveFen.Common.HelperClasses
{
    public class GenericHelperClass
    {
       
        public static Point GetCenterPos(FrameworkElement theObject)
        {
            double centerY = theObject.ActualHeight / 2;
            double centerX = theObject.ActualWidth / 2;
            Point center = new Point(centerX, centerY);
            return center;
        }
        /*
         * Conversion from two points, the second is relative to the first.
         * Similar to a relative "mouse polar coordinate system" with a fixed
         * origin at 0,0.  Accepts x and y which can be used as the return
         * from calling Point.X and Point.Y.
         */
        public static double PointToAngle(double x, double y)
        {
            // The axes are tested first because Atan(y/x) can't be used with x == 0, and (0,0)
            // falls through to 0. For example, (1,1) gives 45, (-1,1) gives 135, (-1,-1) gives
            // 225, (1,-1) gives 315 and (-1,0) gives 180.
            if (x == 0 && y < 0)
                return 270;
            else if (x == 0 && y > 0)
                return 90;
            else if (x > 0 && y >= 0)
                return Math.Atan(y / x) * 180 / Math.PI;
            else if (x < 0 && y > 0)
                return 180 - Math.Atan(y / Math.Abs(x)) * 180/Math.PI;
            else if (x < 0 && y <= 0)
                return 180 + Math.Atan(y / x) * 180/Math.PI;
            else if (x > 0 && y < 0)
                return 360 - Math.Atan(Math.Abs(y) / x) * 180/Math.PI;
            else
                return 0;
        }
        /*
         * Conversion from two cartesian points to a mouse polar coordinate,
         * from the first point to the second point.
         */
        public static double PointsToAngle(double x1, double y1, double x2,
            double y2)
        {
            return PointToAngle(x2 - x1, y2 - y1);
        }

        public static Stream GetImageStreamFromName(string Name)
        {
            // The resource is looked up in the assembly holding this class, not the caller's; a
            // missing name returns null.
            string fullimagepath = "ZalvaTra.Resources.Images."+Name;
            return System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(fullimagepath);
        }
        public static double GetFillRatio(FrameworkElement fwElement, double maximum, double minimum, double newValue)
        {
            double prevHeight = fwElement.ActualHeight;

            double fillRatio;
            // Below the minimum, the distance under it is used, so the fill stays positive. With
            // minimum 0 and maximum 100 on a 200-pixel element, value -20 gives 40, the same as
            // value 20. Equal minimum and maximum give infinity or NaN.
            if (newValue < minimum)
                fillRatio = ((minimum - newValue) / (maximum - minimum));
            else
                fillRatio = ((newValue - minimum) / (maximum - minimum));

            double newHeight = prevHeight * (fillRatio);

            return newHeight;
        }
        public static double GetFillRatioFromWidth(FrameworkElement fwElement, double maximum, double minimum, double newValue)
        {
            double prevWidth = fwElement.ActualWidth;

            double fillRatio;
            if (newValue < minimum)
                fillRatio = ((minimum - newValue) / (maximum - minimum));
            else
                fillRatio = ((newValue - minimum) / (maximum - minimum));

            double newWidth = prevWidth * (fillRatio);

            return newWidth;
        }
        public static double GetRotationAngle(double maxRange, double maximum, double minimum, double newValue)
        {
            // Not clamped: with maxRange 270, minimum 0 and maximum 100, value 50 gives 135 and
            // value 120 gives 324.
            double fillRatio = (newValue - minimum) / (maximum - minimum);
            return maxRange * fillRatio;
        }

        /// <summary>
        /// Fraction of the range: minimum 10, maximum 20 and current 15 give 0.5. Values outside
        /// the range fall below 0 or above 1.
        /// </summary>
        public static double CalculateValue(double minValue,double maxValue, double currentValue)
        {
            // get pct
            double range = maxValue - minValue;
            double theVal = currentValue - minValue;

            return theVal / range;
        }
        public static double GetSliderRatio(double minimum, double maximum, double gaugeRangeMax, double gaugeRangeMin, double thumbTop)
        {
            double valueRange = maximum - minimum;
            // gaugeRangeMin is the canvas position that maps to minimum, so canvasRatio is pixels
            // per value unit and the result is measured up from minimum. With minimum 0, maximum
            // 100, gaugeRangeMin 200, gaugeRangeMax 0 and thumbTop 150, the ratio is 2 and the
            // result is (200-150)/2 = 25.
            double gaugeRange = gaugeRangeMin - gaugeRangeMax;
            double canvasRatio = gaugeRange / valueRange;
            double newValue = ConvertCanvasValue(gaugeRangeMin, canvasRatio, thumbTop);

            return newValue;
        }

        public static string CreateTickStrings(double min, double max, int numberTicks)
        {
            // Error trapping
            int iSigDigits = 1; // Going to round off tick marks to no more than
            //   this many significant digits
            double range = max - min;
            // A negative range or fewer than one tick returns the text "invalid args" instead of a
            // list.
            if (range < 0 || numberTicks < 1)
                return "invalid args";

            // Range more then likely 0 to 1 or so - give just one more sig. fig.
            if (range < 1L) iSigDigits = 2;
               
            // Range is less then 0.1 - give more sig. figs.
            if (range < 0.1) iSigDigits = 3;

            // With one tick this divides by zero, but the loop stops after emitting min alone.
            double delta = range / (numberTicks-1);
            string tmp = "";
            double curr = min;

            for (int i = 0; i < numberTicks; i++)
            {
                if(i == 0)
                {
                    // The end labels are min and max as given, unrounded, so error accumulated in
                    // curr never shows there: min 0, max 10 and 3 ticks give "0;5;10".
                    tmp = min.ToString();
                    curr += delta;
                    continue;
                }
                if (i == numberTicks - 1)
                {
                    tmp += ";" + max;
                    curr += delta;
                    continue;
                }
                tmp += ";";
                tmp += Math.Round(curr, iSigDigits).ToString();
                curr += delta;
            }

            return tmp;
        }
        private static double ConvertCanvasValue(double rangeMin, double canvasRatio, double thumbTop)
        {
            double thumbOffset = rangeMin - thumbTop;
            double slideValue = thumbOffset / canvasRatio;

            return slideValue;
        }
      
    }
}
