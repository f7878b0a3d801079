using System.Windows.Controls;

namespace ZalveFen.Common.Primitives
{
    /// <summary>
    /// The border of a label's template (PART_vpBorder) that IndicatorLabel recolours and pulses.
    /// </summary>
    public class ZalveFenBorder : Border
    {
    }
}
