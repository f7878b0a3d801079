/*
 * Builds a ruler control that pairs a WPF TickBar with a row or column of number labels; the
 * template parts are found by name: "vpTB" for the tick bar, "UniGrid" for the label grid and
 * "dpRoot" for the DockPanel. OnApplyTemplate and OnPropertyChanged send changes of range,
 * frequency, direction and placement into SetLabels. SetLabels fills the UniformGrid with either
 * one label per tick (AddLabels) or three labels (AddThree or SetNonDivisableLabels). Each builder
 * stores its label count in labelCount, which RefreshLayout passes to SetTGroup to stretch and
 * shift the grid so the labels line up with the tick bar. Placement changes redock both parts, and
 * the Ticks string is parsed into the tick bar's explicit tick list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Data;
using System.ComponentModel;

namespace ZalveFen
{
    /// <summary>
    /// Abstract base for tick rulers; it does its work only through named template parts, so every
    /// helper tolerates a missing part by returning early, and nothing happens until a template is
    /// applied.
    /// </summary>
    public abstract class TickBarBase : Control
    {

        #region DPs

        public static readonly DependencyProperty TickFrequencyProperty =
            DependencyProperty.Register("TickFrequency", typeof(double), typeof(TickBarBase), new PropertyMetadata(1.0));

        /// <summary>
        /// Space-separated numbers as one string, e.g. "0 25 50"; parsed by CollectionCreator and
        /// pushed to the tick bar only when this value changes.
        /// </summary>
        public static readonly DependencyProperty TicksProperty =
            DependencyProperty.Register("Ticks", typeof(string), typeof(TickBarBase),
            new PropertyMetadata(String.Empty));

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(TickBarBase), new PropertyMetadata(0.0));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(TickBarBase), new PropertyMetadata(100.0));

        public static readonly DependencyProperty ReservedSpaceProperty =
            DependencyProperty.Register("ReservedSpace", typeof(double), typeof(TickBarBase), new PropertyMetadata(0.0));

        /// <summary>
        /// Selection bounds default to -1; the selection properties, like ReservedSpace and Fill,
        /// get no handling in this class's change logic.
        /// </summary>
        public static readonly DependencyProperty SelectionStartProperty =
            DependencyProperty.Register("SelectionStart", typeof(double), typeof(TickBarBase),
            new PropertyMetadata(-1.0));

        public static readonly DependencyProperty SelectionEndProperty =
            DependencyProperty.Register("SelectionEnd", typeof(double), typeof(TickBarBase), new PropertyMetadata(-1.0));

        /// <summary>
        /// Defaults to Right, so without a set value the labels are built as a vertical column,
        /// left-aligned beside the tick bar.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty =
            DependencyProperty.Register("Placement", typeof(TickBarPlacement), typeof(TickBarBase),
            new PropertyMetadata(TickBarPlacement.Right));

        public static readonly DependencyProperty IsSelectionRangeEnabledProperty =
            DependencyProperty.Register("IsSelectionRangeEnabled", typeof(Boolean), typeof(TickBarBase),
            new PropertyMetadata(false));

        public static readonly DependencyProperty IsDirectionReversedProperty =
            DependencyProperty.Register("IsDirectionReversed", typeof(Boolean), typeof(TickBarBase),
            new PropertyMetadata(false));

        public static readonly DependencyProperty IsNumbersVisibleProperty =
            DependencyProperty.Register("IsNumbersVisible", typeof(Boolean), typeof(TickBarBase),
            new PropertyMetadata(true));

        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(Brush), typeof(TickBarBase),
            new PropertyMetadata(Brushes.Black));

        #endregion

        /// <summary>
        /// Number of labels currently in the grid, shared between the label builders, which write
        /// it, and SetTGroup, which reads it to size the transform; it starts at 3 to match the
        /// three-label layouts.
        /// </summary>
        private double labelCount = 3;
        public TickBarBase()
        {
        }

        #region public

        [Browsable(true)]
        [Description("Get or set the tick frequency property.")]
        [Category("Ticks")]
        public double TickFrequency
        {
            get { 	return (double)(GetValue(TickFrequencyProperty)); }
            set 	{ SetValue(TickFrequencyProperty, value); }
        }

        [Browsable(true)]
        [Category("Value")]
        [Description("Get or set the ticks property.")]
        public string Ticks
        {
            get { return (string)GetValue(TicksProperty); }
            set { SetValue(TicksProperty, value); }
        }

        [Browsable(true)]
        [Description("Get or set the minimum property.")]
        [Category("Value")]
        public double Minimum
        {
            // For a double property GetValue returns the boxed value or the default of 0.0, so in
            // practice the cast path gives the result.
            get { if (GetValue(MinimumProperty) == null) return Double.NaN; return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        [Browsable(true)]
        [Category("Value")]
        [Description("Get or set the maximum property.")]
        public double Maximum
        {
            get { if (GetValue(MaximumProperty) == null) return Double.NaN; return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        [Browsable(true)]
        [Category("Ticks")]
        [Description("Get or set the reserved space property.")]
        public double ReservedSpace
        {
            get { if (GetValue(ReservedSpaceProperty) == null) return Double.NaN; return (double)GetValue(ReservedSpaceProperty); }
            set { SetValue(ReservedSpaceProperty, value); }
        }

        [Category("Ticks")]
        [Description("Get or set the corner radius for the selection start property.")]
        [Browsable(true)]
        public double SelectionStart
        {
            get { if (GetValue(SelectionStartProperty) == null) return Double.NaN; return (double)GetValue(SelectionStartProperty); }
            set { SetValue(SelectionStartProperty, value); }
        }

        [Browsable(true)]
        [Category("Ticks")]
        [Description("Get or set the selection end property.")]
        public double SelectionEnd
        {
            get { if (GetValue(SelectionEndProperty) == null) return Double.NaN; return (double)GetValue(SelectionEndProperty); }
            set { SetValue(SelectionEndProperty, value); }
        }

        [Browsable(true)]
        [Description("Get or set the placement property.")]
        [Category("Ticks")]
        public TickBarPlacement Placement
        {
            get { 	return (TickBarPlacement)GetValue(PlacementProperty); }
            set 	{ SetValue(PlacementProperty, value); }
        }

        [Browsable(true)]
        [Description("Get or set the isSelectionEnabled property.")]
        [Category("Ticks")]
        public bool IsSelectionRangeEnabled
        {
            get	{ return (bool)GetValue(IsSelectionRangeEnabledProperty); }
            set	{ SetValue(IsSelectionRangeEnabledProperty, value); }
        }

        [Description("Get or set the IsDirectionReversed property.")]
        [Browsable(true)]
        [Category("Appearance")]
        public bool IsDirectionReversed
        {
            get { return (bool)GetValue(IsDirectionReversedProperty); }
            set { SetValue(IsDirectionReversedProperty, value); }
        }

        [Browsable(true)]
        [Description("Get or set the IsNumersVisible property.")]
        [Category("Appearance")]
        public bool IsNumbersVisible
        {
            get	{ return (bool)GetValue(IsNumbersVisibleProperty); }
            set { SetValue(IsNumbersVisibleProperty, value); }
        }

        [Category("Ticks")]
        [Browsable(true)]
        [Description("Get or set the fill property.")]
        public Brush Fill
        {
            get	{ return (System.Windows.Media.Brush)GetValue(FillProperty); }
            set	{ SetValue(FillProperty, value); }
        }

        [Description("Get or set the refresh layout property.")]
        [Browsable(true)]
        [Category("Appearance")]
        public void RefreshLayout()
        {
            // Replaces the grid's transform with one computed from the current labelCount and the
            // tick bar's size; if the tick bar part is missing, SetTGroup returns null and the
            // grid is left untransformed.
            UniformGrid uGrid = Template.FindName("UniGrid", this) as UniformGrid;
            if (uGrid == null) return;

            // The transform is cleared first, so the grid carries no transform while SetTGroup
            // runs.
            uGrid.RenderTransform = null;
            uGrid.RenderTransform = SetTGroup(labelCount);
        }

        #endregion

        #region protected

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Property values can be set before any template exists; changes made then are not
            // handled here, and OnApplyTemplate later builds the layout from the values in place
            // at that time.
            if (Template == null) return;

            // Properties are matched by name, so renaming a registered property without updating
            // these strings silently stops its handling; properties not listed cause no work here.
            switch (e.Property.Name)
            {
                case "Maximum":
                case "Minimum":
                case "TickFrequency":
                case "IsDirectionReversed":
                    // Range, frequency and direction all change the label text or order, so the
                    // grid is rebuilt and then OnRenderSizeChanged(null) reruns RefreshLayout
                    // without calling the base handler with a null argument.
                    SetLabels(Minimum, Maximum, TickFrequency, Placement);
                    // refreshes to create new labels.
                    OnRenderSizeChanged(null);
                    break;
                case "Ticks":
                    // Convert.ToString turns a null new value into an empty string, which parses
                    // to an empty collection and clears the explicit ticks.
                    DoubleCollection dCollection = CollectionCreator(Convert.ToString(e.NewValue));

                    if (dCollection != null) SetTicks(dCollection);
                    break;
                // Redocks first, then forces the tick bar to measure in its new position, so the
                // labels, rebuilt with the alignment for the new side, are transformed against
                // current sizes.
                case "Placement":
                    SetPlacement(e.NewValue.ToString());

                    TickBar bTick = Template.FindName("vpTB", this) as TickBar;
                    if (bTick != null) bTick.UpdateLayout();
                    SetLabels(Minimum, Maximum, TickFrequency, Placement);
                    // refreshes to create new labels.
                    OnRenderSizeChanged(null);
                    break;
                case "IsNumbersVisible":
                    // Visibility alone changes here; labels stay in the grid and reappear
                    // unchanged.
                    ToggleNumbers((bool)e.NewValue);
                    break;
            }
        }

        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
        }

        /// <summary>
        /// Runs on real resizes and on the manual calls with null from OnPropertyChanged; the
        /// transform depends on the tick bar's actual size, so every size change must recompute it.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            if (sizeInfo != null) base.OnRenderSizeChanged(sizeInfo);
            RefreshLayout();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Stretches the label grid so its equal cells span the tick intervals: with n labels there
        /// are n-1 intervals, the scale is 1 + 1/(n-1) = n/(n-1) along the ruler axis, and the
        /// shift is half an interval back. Example for 3 labels and a 200-pixel-wide bar: scale
        /// 1.5, shift -50, so cell centres at 33.3, 100 and 166.7 move to 50, 150 and 250 and then
        /// to 0, 100 and 200. This holds when the grid is as long as the bar, and the scale also
        /// widens the label text by the same factor.
        /// </summary>
        private TransformGroup SetTGroup(double numLabels)
        {
            TickBar tBar = Template.FindName("vpTB", this) as TickBar;

            if (tBar == null) return null;

            // Forces a layout pass so ActualWidth and ActualHeight reflect the tick bar's current
            // size before they are used.
            tBar.UpdateLayout();

            double center;
            TransformGroup tGroup = new TransformGroup();
            ScaleTransform sTransform = new ScaleTransform();
            TranslateTransform translate = new TranslateTransform();

            // From here numLabels counts intervals, not labels.
            numLabels -= 1;

            double delta = 1 + 1 / numLabels;

            // Top and Bottom lay labels out in columns along X; Left and Right lay them out in
            // rows along Y, so only that axis is scaled and shifted.
            if (this.Placement == TickBarPlacement.Top || this.Placement == TickBarPlacement.Bottom)
            {
                center = tBar.ActualWidth / (numLabels * -2);
                sTransform.ScaleX = delta;
                translate.X = center;
            }
            else
            {
                center = tBar.ActualHeight / (numLabels * -2);
                sTransform.ScaleY = delta;
                translate.Y = center;
            }
            tGroup.Children.Add(sTransform);
            tGroup.Children.Add(translate);

            return tGroup;
        }

        /// <summary>
        /// Splits on spaces, dropping empty entries, and keeps only tokens that parse as doubles
        /// with the current culture, so "10  x 30" gives {10, 30}; the result is never null and may
        /// be empty.
        /// </summary>
        private DoubleCollection CollectionCreator(string dCollectionString)
        {
            string[] dValues = dCollectionString.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            DoubleCollection dCollection = new DoubleCollection();
            double tick;

            if (dValues.Length > 0)
            {
                for (int i = 0; i < dValues.Length; i++)
                    if (Double.TryParse(dValues[i], out tick)) dCollection.Add(tick);
            }
            return dCollection;
        }

        /// <summary>
        /// Order matters: placement docks the parts and sets the tick bar's side before SetLabels
        /// reads Placement to pick label alignment, and the number visibility is applied last to
        /// the grid.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            SetPlacement(Placement.ToString());
            SetLabels(Minimum, Maximum, TickFrequency, Placement);
            ToggleNumbers(IsNumbersVisible);
        }

        /// <summary>
        /// Used to create the labels for the Tick ruler.
        /// </summary>
        protected void SetLabels(double min, double max, double tickFrequency, TickBarPlacement tickPlacement)
        {
            // The first two tests together accept any tickFrequency of 10 or more whenever max is
            // a number, since max is always either at most or at least 100; the third adds
            // frequencies of 10 or less when max is at most 20. Example: frequency 10 with max 50
            // or frequency 2 with max 20 gives one label per tick, while frequency 1 with max 100
            // gives three labels.
            if ((tickFrequency >= 10 && max <= 100 || (tickFrequency >= 10 && max >= 100) || (tickFrequency <= 10 && max <= 20)))
            {
                // The placement picks the layout axis (columns for Top and Bottom, rows for Left
                // and Right) and pushes the text toward the tick bar: labels above the bar align
                // to their bottom, labels left of it align to their right.
                switch (tickPlacement)
                {
                    case TickBarPlacement.Top:
                        AddLabels(true, max, min, tickFrequency, HorizontalAlignment.Center, VerticalAlignment.Bottom);
                        break;
                    case TickBarPlacement.Bottom:
                        AddLabels(true, max, min, tickFrequency, HorizontalAlignment.Center, VerticalAlignment.Top);
                        break;
                    case TickBarPlacement.Left:
                        AddLabels(false, max, min, tickFrequency, HorizontalAlignment.Right, VerticalAlignment.Center);
                        break;
                    case TickBarPlacement.Right:
                        AddLabels(false, max, min, tickFrequency, HorizontalAlignment.Left, VerticalAlignment.Center);
                        break;
                }
            }
            else
            {
                switch (tickPlacement)
                {
                    case TickBarPlacement.Top:
                        AddThree(true, max, min, HorizontalAlignment.Center, VerticalAlignment.Bottom);
                        break;
                    case TickBarPlacement.Bottom:
                        AddThree(true, max, min, HorizontalAlignment.Center, VerticalAlignment.Top);
                        break;
                    case TickBarPlacement.Left:
                        AddThree(false, max, min, HorizontalAlignment.Right, VerticalAlignment.Center);
                        break;
                    case TickBarPlacement.Right:
                        AddThree(false, max, min, HorizontalAlignment.Left, VerticalAlignment.Center);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the grid with exactly three labels: min, a middle value and max. The middle comes
        /// from TickBarHelper.MiddleValue and is truncated toward zero by the int cast, so a value
        /// of 12.7 shows as 12.
        /// </summary>
        private void AddThree(bool useColums, double max, double min, HorizontalAlignment horContentAlign, VerticalAlignment vertContentAlign)
        {
            double div = TickBarHelper.MiddleValue(min, max);
            int mid = (int)div;

            UniformGrid uGrid = Template.FindName("UniGrid", this) as UniformGrid;
            if (uGrid == null) return;

            uGrid.Children.Clear();

            // Setting Rows or Columns to 0 lets UniformGrid compute that dimension from the child
            // count, giving a single row of three or a single column of three.
            if (useColums)
            {
                uGrid.Columns = 3;
                uGrid.Rows = 0;
            }
            else
            {
                uGrid.Columns = 0;
                uGrid.Rows = 3;
            }

            // Recorded so the next RefreshLayout scales the grid for three labels.
            labelCount = 3;

            // Columns fill left to right and rows fill top to bottom, so in normal direction a
            // horizontal ruler shows min first while a vertical one shows max on top; reversing
            // swaps both orders.
            if (IsDirectionReversed)
            {
                if (useColums)
                {
                    uGrid.Children.Add(UniGridLabel(max.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(mid.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(min.ToString(), horContentAlign, vertContentAlign));
                }
                else
                {
                    uGrid.Children.Add(UniGridLabel(min.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(mid.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(max.ToString(), horContentAlign, vertContentAlign));
                }
            }
            else
            {
                if (useColums)
                {
                    uGrid.Children.Add(UniGridLabel(min.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(mid.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(max.ToString(), horContentAlign, vertContentAlign));
                }
                else
                {
                    uGrid.Children.Add(UniGridLabel(max.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(mid.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(min.ToString(), horContentAlign, vertContentAlign));
                }
            }
        }

        /// <summary>
        /// Same three-cell layout as AddThree, but the middle cell is a label with no text, keeping
        /// the ends aligned with the tick bar's ends when the range does not split evenly by the
        /// tick frequency.
        /// </summary>
        private void SetNonDivisableLabels(bool useColums, double max, double min, HorizontalAlignment horContentAlign, VerticalAlignment vertContentAlign)
        {
            UniformGrid uGrid = Template.FindName("UniGrid", this) as UniformGrid;
            uGrid.Children.Clear();
            if (uGrid == null) return;

            if (useColums)
            {
                uGrid.Columns = 3;
                uGrid.Rows = 0;
            }
            else
            {
                uGrid.Columns = 0;
                uGrid.Rows = 3;
            }

            // Set here as well because AddLabels returns straight after calling this method
            // without setting labelCount itself.
            labelCount = 3;

            if (IsDirectionReversed)
            {
                if (useColums)
                {
                    uGrid.Children.Add(UniGridLabel(max.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel("", horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(min.ToString(), horContentAlign, vertContentAlign));
                }
                else
                {
                    uGrid.Children.Add(UniGridLabel(min.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel("", horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(max.ToString(), horContentAlign, vertContentAlign));
                }
            }
            else
            {
                if (useColums)
                {
                    uGrid.Children.Add(UniGridLabel(min.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel("", horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(max.ToString(), horContentAlign, vertContentAlign));
                }
                else
                {
                    uGrid.Children.Add(UniGridLabel(max.ToString(), horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel("", horContentAlign, vertContentAlign));
                    uGrid.Children.Add(UniGridLabel(min.ToString(), horContentAlign, vertContentAlign));
                }
            }
        }

        /// <summary>
        /// Builds one label per step of tickFreq across the range when TickBarHelper.IsDivisable
        /// accepts the frequency; otherwise it falls back to SetNonDivisableLabels. The count is
        /// one more than TickBarHelper.NumberOfLabels returns.
        /// </summary>
        private void AddLabels(bool useColums, double max, double min, double tickFreq, HorizontalAlignment horContentAlign, VerticalAlignment vertContentAlign)
        {
            UniformGrid uGrid = Template.FindName("UniGrid", this) as UniformGrid;
            double added;

            int numLabels = TickBarHelper.NumberOfLabels(tickFreq, min, max);
            numLabels++;

            if (uGrid == null) return;

            if (!(TickBarHelper.IsDivisable(tickFreq, min, max))) 
            {
                SetNonDivisableLabels(useColums, max, min, horContentAlign, vertContentAlign);
                return;
            }

            // Stored before the loop so RefreshLayout scales the grid for exactly this many cells.
            labelCount = numLabels;

            uGrid.Children.Clear();
            // Both dimensions are reset before one is set, so a grid switched from columns to rows
            // keeps no stale count in the other dimension.
            uGrid.Columns = 0;
            uGrid.Rows = 0;
            if (useColums) uGrid.Columns = numLabels; else uGrid.Rows = numLabels;

            // Labels step from one end by tickFreq. Example with 6 labels, min 0, max 100,
            // tickFreq 20: a horizontal ruler gives 0, 20, 40, 60, 80, 100, and a vertical ruler
            // gives 100 down to 0. The first label prints min or max itself rather than a computed
            // value.
            for (int i = 0; i < numLabels; i++)
            {
                if (IsDirectionReversed)
                {
                    if (useColums)
                    {
                        if (i == 0)
                            uGrid.Children.Add(UniGridLabel(max.ToString(), horContentAlign, vertContentAlign));
                        else
                        {
                            // Counts down from max, so the text depends on max and tickFreq only;
                            // the last label equals min when the range is a whole number of steps.
                            added = max - (i * tickFreq);
                            uGrid.Children.Add(UniGridLabel(added.ToString(), horContentAlign, vertContentAlign));
                        }
                    }
                    else
                    {
                        if (i == 0)
                            uGrid.Children.Add(UniGridLabel(min.ToString(), horContentAlign, vertContentAlign));
                        else
                        {
                            added = (i * tickFreq) + min;
                            uGrid.Children.Add(UniGridLabel(added.ToString(), horContentAlign, vertContentAlign));
                        }
                    }
                }
                else
                {
                    if (useColums)
                    {
                        if (i == 0)
                            uGrid.Children.Add(UniGridLabel(min.ToString(), horContentAlign, vertContentAlign));
                        else
                        {
                            added = (i * tickFreq) + min;
                            uGrid.Children.Add(UniGridLabel(added.ToString(), horContentAlign, vertContentAlign));
                        }
                    }
                    else
                    {
                        if (i == 0)
                            uGrid.Children.Add(UniGridLabel(max.ToString(), horContentAlign, vertContentAlign));
                        else
                        {
                            added = max - (i * tickFreq);
                            uGrid.Children.Add(UniGridLabel(added.ToString(), horContentAlign, vertContentAlign));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates one label cell; its Foreground is bound to this control's Foreground, so a later
        /// colour change on the ruler reaches labels already created.
        /// </summary>
        private Label UniGridLabel(string lblContent, HorizontalAlignment lblHorContentAlign, VerticalAlignment lblVertContentAlign)
        {
            Label lbl = new Label();
            lbl.Content = lblContent;
            lbl.HorizontalContentAlignment = lblHorContentAlign;
            lbl.VerticalContentAlignment = lblVertContentAlign;
            lbl.BorderThickness = new Thickness(1);
            // Two pixels of horizontal padding only, keeping rows tight in vertical layouts.
            lbl.Padding = new Thickness(2, 0, 2, 0);
            Binding myBinding = new Binding();
            myBinding.Source = this;
            myBinding.Path = new PropertyPath(Control.ForegroundProperty);
            BindingOperations.SetBinding(lbl, Control.ForegroundProperty, myBinding);
            return lbl;
        }

        /// <summary>
        /// Replaces the tick bar's explicit tick list with the parsed values; when the tick bar
        /// part is missing, the values are not kept anywhere and are applied only on the next
        /// change of Ticks.
        /// </summary>
        private void SetTicks(DoubleCollection dCollection)
        {
            if (dCollection != null)
            {
                TickBar tBar = Template.FindName("vpTB", this) as TickBar;

                if (tBar != null) tBar.Ticks = dCollection;
            }
        }

        private void ToggleNumbers(bool bResult)
        {
            UniformGrid uGrid = Template.FindName("UniGrid", this) as UniformGrid;
            if (uGrid == null) return;

            // Collapsed, unlike Hidden, frees the grid's space in the DockPanel, so the tick bar
            // can take it.
            if (bResult) uGrid.Visibility = Visibility.Visible;
            else uGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Compares the enum's name as a string; any other text leaves the current docking
        /// untouched.
        /// </summary>
        protected void SetPlacement(string placementValue)
        {
            if (placementValue != null)
            {
                switch (placementValue)
                {
                    case "Top":
                        SetTop();
                        break;
                    case "Bottom":
                        SetBottom();
                        break;
                    case "Left":
                        SetLeft();
                        break;
                    case "Right":
                        SetRight();
                        break;
                }
            }
        }

        /// <summary>
        /// Docks both the label grid and the tick bar to the top and points the ticks up. DockPanel
        /// stacks children in the order of its child list, not the order of these SetDock calls, so
        /// which part sits on the outside comes from the template.
        /// </summary>
        private void SetTop()
        {
            if (Template == null) return;

            DockPanel dPanel = Template.FindName("dpRoot", this) as DockPanel;
            UniformGrid uGrid = Template.FindName("UniGrid", this) as UniformGrid;
            TickBar tBar = Template.FindName("vpTB", this) as TickBar;
            // The DockPanel is looked up only to require that it exists; if any of the three parts
            // is missing, nothing is changed.
            if (dPanel == null || uGrid == null || tBar == null) return;

            DockPanel.SetDock(uGrid, Dock.Top);
            DockPanel.SetDock(tBar, Dock.Top);
            tBar.Placement = TickBarPlacement.Top;
        }

        /// <summary>
        /// Bottom counterpart of SetTop: both parts dock to the bottom and the ticks point down,
        /// with stacking order again taken from the template's child order.
        /// </summary>
        private void SetBottom()
        {
            if (Template == null) return;

            DockPanel dPanel = Template.FindName("dpRoot", this) as DockPanel;
            UniformGrid uGrid = Template.FindName("UniGrid", this) as UniformGrid;
            TickBar tBar = Template.FindName("vpTB", this) as TickBar;
            if (dPanel == null || uGrid == null || tBar == null) return;

            DockPanel.SetDock(uGrid, Dock.Bottom);
            DockPanel.SetDock(tBar, Dock.Bottom);
            tBar.Placement = TickBarPlacement.Bottom;
        }

        /// <summary>
        /// Docks both parts to the left and points the ticks left; the labels were built
        /// right-aligned for this side by SetLabels.
        /// </summary>
        private void SetLeft()
        {
            if (Template == null) return;

            DockPanel dPanel = Template.FindName("dpRoot", this) as DockPanel;
            UniformGrid uGrid = Template.FindName("UniGrid", this) as UniformGrid;
            TickBar tBar = Template.FindName("vpTB", this) as TickBar;
            if (dPanel == null || uGrid == null || tBar == null) return;

            DockPanel.SetDock(tBar, Dock.Left);
            DockPanel.SetDock(uGrid, Dock.Left);

            tBar.Placement = TickBarPlacement.Left;
        }

        /// <summary>
        /// Docks both parts to the right and points the ticks right, matching the default Placement
        /// value.
        /// </summary>
        private void SetRight()
        {
            if (Template == null) return;

            DockPanel dPanel = Template.FindName("dpRoot", this) as DockPanel;
            UniformGrid uGrid = Template.FindName("UniGrid", this) as UniformGrid;
            TickBar tBar = Template.FindName("vpTB", this) as TickBar;
            if (dPanel == null || uGrid == null || tBar == null) return;

            DockPanel.SetDock(tBar, Dock.Right);
            DockPanel.SetDock(uGrid, Dock.Right);

            tBar.Placement = TickBarPlacement.Right;
        }

        #endregion
    }
}
