/*
 * A ControlBase subclass that adds nothing and passes its style name straight through.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalveFen.Common.BaseClasses
{
    public class MiscControlBase:ControlBase
    {
        public MiscControlBase(string StyleName) : base(StyleName)
        {
        }
    }
}
