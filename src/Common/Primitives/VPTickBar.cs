/*
 * A tick bar whose look comes entirely from code. The constructor builds a style holding a
 * generated template and default values, and stores it in the control's own resources under its
 * type. The template is a DockPanel holding a small transparent UniformGrid, followed by a WPF
 * TickBar that fills the rest. Every tick setting of that TickBar is template-bound to the
 * matching TickBarBase property. Once the control is loaded, the inner TickBar's layout is
 * updated, and then the label, placement and render-size routines run in that order.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;

namespace ZalveFen.Common.Primitives
{
    public class VPTickBar : TickBarBase
    {
        public VPTickBar()
        {
            this.Loaded += new RoutedEventHandler(VPTickBar_Loaded);
            // Keying the style by the control's own type is the form WPF uses for implicit styles,
            // so the style supplies the template and defaults without any markup.
            this.Resources.Add(this.GetType(), CreateStyle());
        }


        void VPTickBar_Loaded(object sender, RoutedEventArgs e)
        {
            // FindName returns null if the template has not produced the element, hence the check
            // before forcing layout.
            TickBar tickbar = Template.FindName("vpTB", this) as TickBar;
            if (tickbar != null) tickbar.UpdateLayout();

            // Labels are set from the current Minimum, Maximum, TickFrequency and Placement before
            // the placement name, such as "Right", is applied. OnRenderSizeChanged is then called
            // with null size information.
            SetLabels(Minimum, Maximum, TickFrequency, Placement);
            SetPlacement(Placement.ToString());
            OnRenderSizeChanged(null);
        }


        #region Private Functions
        /// <summary>
        /// The defaults are a range of 0 to 100 with a tick every 1, a black fill, right placement
        /// and an empty Ticks string. As style setters, they give way to any value set locally on
        /// the control.
        /// </summary>
        private Style CreateStyle()
        {
            Style style = new Style();
            style.TargetType = this.GetType();
            Setter propOne = new Setter(TemplateProperty, CreateControlTemplate());
            style.Setters.Add(propOne);

            propOne = new Setter(MaximumProperty, 100.0);
            style.Setters.Add(propOne);

            propOne = new Setter(MinimumProperty, 0.0);
            style.Setters.Add(propOne);

            propOne = new Setter(FillProperty, Brushes.Black);
            style.Setters.Add(propOne);

            propOne = new Setter(TickFrequencyProperty, 1.0);
            style.Setters.Add(propOne);

            propOne = new Setter(TicksProperty, "");
            style.Setters.Add(propOne);

            propOne = new Setter(PlacementProperty, TickBarPlacement.Right);
            style.Setters.Add(propOne);

            return style;
        }


        private ControlTemplate CreateControlTemplate()
        {
            ControlTemplate temp = new ControlTemplate(GetType());
            FrameworkElementFactory fefRoot = new FrameworkElementFactory(typeof(DockPanel), "dpRoot");
            // NaN width and height leave the panel sized automatically.
            fefRoot.SetValue(DockPanel.HeightProperty, Double.NaN);
            fefRoot.SetValue(DockPanel.WidthProperty, Double.NaN);
            fefRoot.SetValue(DockPanel.NameProperty, "dpRoot");
            fefRoot.SetValue(DockPanel.LastChildFillProperty, true);

            // With LastChildFill true, this grid is added first and docks at the default left
            // side, and the TickBar added last takes the remaining space.
            FrameworkElementFactory fefUniGrid = new FrameworkElementFactory(typeof(UniformGrid), "UniGrid");
            fefUniGrid.SetValue(UniformGrid.WidthProperty, Double.NaN);
            fefUniGrid.SetValue(UniformGrid.HeightProperty, Double.NaN);
            fefUniGrid.SetValue(UniformGrid.MinWidthProperty, 2.0);
            fefUniGrid.SetValue(UniformGrid.MinHeightProperty, 2.0);
            fefUniGrid.SetValue(UniformGrid.MarginProperty, new Thickness(0, 0, 0, 0));
            fefUniGrid.SetValue(UniformGrid.BackgroundProperty, Brushes.Transparent);
            fefUniGrid.SetValue(UniformGrid.NameProperty, "UniGrid");

            fefRoot.AppendChild(fefUniGrid);
            // The same variable is reused for the TickBar factory once the grid has been appended.
            fefUniGrid = new FrameworkElementFactory(typeof(TickBar), "vpTB");
            // In each call, the first property belongs to the TickBar and the second is the
            // templated control's property it follows, so changes flow into the inner TickBar.
            SetBinding(fefUniGrid, TickBar.FillProperty, TickBarBase.FillProperty, null, null);
            SetBinding(fefUniGrid, TickBar.PlacementProperty, TickBarBase.PlacementProperty, null, null);
            fefUniGrid.SetValue(TickBar.HeightProperty, Double.NaN);
            fefUniGrid.SetValue(TickBar.MarginProperty, new Thickness(0, 0, 0, 0));
            fefUniGrid.SetValue(TickBar.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
            fefUniGrid.SetValue(TickBar.VerticalAlignmentProperty, VerticalAlignment.Stretch);
            SetBinding(fefUniGrid, TickBar.MaximumProperty, TickBarBase.MaximumProperty, null, null);
            SetBinding(fefUniGrid, TickBar.MinimumProperty, TickBarBase.MinimumProperty, null, null);
            SetBinding(fefUniGrid, TickBar.TickFrequencyProperty, TickBarBase.TickFrequencyProperty, null, null);
            SetBinding(fefUniGrid, TickBar.TicksProperty, TickBarBase.TicksProperty, null, null);
            SetBinding(fefUniGrid, TickBar.SelectionStartProperty, TickBarBase.SelectionStartProperty, null, null);
            SetBinding(fefUniGrid, TickBar.SelectionEndProperty, TickBarBase.SelectionEndProperty, null, null);
            SetBinding(fefUniGrid, TickBar.ReservedSpaceProperty, TickBarBase.ReservedSpaceProperty, null, null);
            SetBinding(fefUniGrid, TickBar.IsSelectionRangeEnabledProperty, TickBarBase.IsSelectionRangeEnabledProperty, null, null);
            SetBinding(fefUniGrid, TickBar.IsDirectionReversedProperty, TickBarBase.IsDirectionReversedProperty, null, null);

            fefUniGrid.SetValue(TickBar.NameProperty, "vpTB");
            fefRoot.AppendChild(fefUniGrid);
            temp.VisualTree = fefRoot;
            return temp;
        }

        /// <summary>
        /// propertySource is the property set on the template element, and propertyTarget is the
        /// templated control's property it follows. Every call in this class passes null for both
        /// converter and parameter, so it returns right after setting the value.
        /// </summary>
        private void SetBinding(FrameworkElementFactory fef, DependencyProperty propertySource, DependencyProperty propertyTarget, IValueConverter converter, object param)
        {
            TemplateBindingExtension tbExt = new TemplateBindingExtension(propertyTarget);
            fef.SetValue(propertySource, tbExt);
            if (converter == null && param == null) return;
            tbExt.Converter = converter;
            tbExt.ConverterParameter = param;
        }


        #endregion Private Functions

    }


}
