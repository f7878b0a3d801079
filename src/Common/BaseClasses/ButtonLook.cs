/*
 * Reads a toggle or repeat button's look as CommonButtonBase does for its buttons: the dictionary
 * embedded in the concrete button's assembly as "<StyleName>.xaml", whose "ctlTemplate" and
 * "ctlStyle" entries become the button's Template and Style.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZalveFen.Common.BaseClasses
{
    internal static class ButtonLook
    {
        /// <summary>
        /// Returns the style it applied; null, and the default look, when the resource is missing
        /// or unreadable.
        /// </summary>
        internal static Style Load(Control button, string StyleName)
        {
            try
            {
                System.IO.Stream csTemplate = button.GetType().Module.Assembly.GetManifestResourceStream(StyleName + ".xaml");
                if (csTemplate == null)
                    return null;

                ResourceDictionary xamlTemplates = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(csTemplate);
                csTemplate.Close();
                button.Template = (ControlTemplate)xamlTemplates["ctlTemplate"];
                button.Style = (Style)xamlTemplates["ctlStyle"];
                return button.Style;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
