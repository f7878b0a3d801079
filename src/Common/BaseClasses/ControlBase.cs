/*
 * Gives each derived control its look from an embedded XAML resource dictionary and runs a license
 * check when it loads. The constructor reads "<StyleName>.xaml", applies its "ctlTemplate" and
 * "ctlStyle" entries, and keeps that style so designer serialization can leave it out. On Loaded,
 * LicenseManager is consulted unless its shared flag is already set.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Resources;
using System.ComponentModel;
using System.Reflection;
using System.IO;
using ZalveFen.Common.Managers;

namespace ZalveFen.Common.BaseClasses
{
    public class ControlBase : Control
    {
        /// <summary>
        /// The style taken from the resource dictionary. It stays null until loading succeeds, and
        /// ShouldSerializeProperty compares the current Style against it.
        /// </summary>
        private Style _Style = null;
        // Constructor
        public ControlBase(string StyleName)
        {
            // First try to load the control template
            try { LoadControlTemplate(StyleName); }
            catch (Exception e)
            {
                // A load failure only raises a debug assertion, so the control is still built,
                // just without its embedded look.
                Debug.Assert(false, e.Message);
            }

            // Associate events
            this.Loaded += new RoutedEventHandler(ControlBase_Loaded);
        }

        private void ControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            // Check the license
            if (!CheckLicense()) ;
        }

        private bool CheckLicense()
        {
            // Once this shared flag is true, every control skips the date check and its message
            // box.
            if (ZalveFen.Common.Managers.LicenseManager.bShowedTrialDialog) return true;

            return ZalveFen.Common.Managers.LicenseManager.IsLicensed(this.GetType());
        }

        // Method to load the template from embedded resource
        internal void LoadControlTemplate(string StyleName)
        {
            ResourceDictionary rdControlStyle = null;
            Stream stream = null;
            try
            {
                // GetType() makes the lookup use the derived control's assembly, so each control's
                // XAML must be embedded there under exactly StyleName + ".xaml"; a missing
                // resource returns quietly.
                stream = this.GetType().Module.Assembly.GetManifestResourceStream(StyleName + ".xaml");
                if (stream == null)
                {
                    return;
                }
        
                else
                {
                   
                    System.Windows.Markup.ParserContext pc = new System.Windows.Markup.ParserContext();
                    rdControlStyle = (ResourceDictionary) XamlReader.Load(stream, pc);
                    stream.Close();

                    // A missing key yields null and clears Template. A root that is not a
                    // ResourceDictionary throws and lands in the catch below.
                    Template = (ControlTemplate)rdControlStyle["ctlTemplate"];
                    _Style = (Style)rdControlStyle["ctlStyle"];
                    Style = _Style;
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
            }
        }

        // Override of Control.ShouldSerializeProperty - so that when the developer makes
        //   changes to templates (and they are persisted as local properties) then
        //   they will be serialized back to the XAML files properly.
        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            if (dp == Control.TemplateProperty)
                return false;
            
            if (dp == FrameworkElement.StyleProperty)
            {
                Style style = GetValue(FrameworkElement.StyleProperty) as Style;
                if (_Style == style) return false;
            }

            return base.ShouldSerializeProperty(dp);
        }
    }
}
