/*
 * Gives the library's repeat buttons their look as CommonButtonBase does for its buttons: the
 * constructor reads "<StyleName>.xaml" from the concrete button's assembly and takes its
 * "ctlTemplate" and "ctlStyle" entries, serialization leaves both out, and the license is checked
 * when the button loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZalveFen.Common.BaseClasses
{
    public abstract class CommonRepeatButtonBase : System.Windows.Controls.Primitives.RepeatButton
    {
        /// <summary>
        /// Style read from the embedded dictionary; it stays null when loading fails.
        /// </summary>
        private Style _Style = null;

        /// <param name="StyleName">The name of the XAML resource file with styles etc</param>
        public CommonRepeatButtonBase(string StyleName)
        {
            LoadControlTemplate(StyleName);
            this.Loaded += new RoutedEventHandler(CommonRepeatButtonBase_Loaded);
        }

        void CommonRepeatButtonBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (!CheckLicense())
            {
            }
        }

        private bool CheckLicense()
        {
            return (ZalveFen.Common.Managers.LicenseManager.bShowedTrialDialog || ZalveFen.Common.Managers.LicenseManager.IsLicensed(this.GetType()));
        }

        /// <summary>
        /// Loads StyleName + ".xaml"; a missing or unreadable resource leaves the default look.
        /// </summary>
        protected void LoadControlTemplate(string StyleName)
        {
            try
            {
                System.IO.Stream csTemplate = GetType().Module.Assembly.GetManifestResourceStream(StyleName + ".xaml");
                if (csTemplate == null)
                    return;

                ResourceDictionary xamlTemplates = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(csTemplate);
                csTemplate.Close();
                this.Template = (ControlTemplate)xamlTemplates["ctlTemplate"];
                _Style = (Style)xamlTemplates["ctlStyle"];
                this.Style = _Style;
            }
            catch (Exception)
            { }
        }

        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            if (dp == Control.TemplateProperty)
                return false;

            if (dp == FrameworkElement.StyleProperty && _Style == this.GetValue(FrameworkElement.StyleProperty) as Style)
                return false;

            return base.ShouldSerializeProperty(dp);
        }
    }
}
