/*
 * A pipe control that adds a CornerRadius property. It copies the clamped StrokeThickness onto the
 * border widths of its PART_Background and PART_OpacityBackground template parts, both when the
 * template is applied and whenever the value changes.
 */
using System.Windows.Controls;
using System.Windows;

namespace ZalveFen.Pipes
{
    public class StandardPipe : ZalveFen.Common.BaseClasses.PipeBase
    {
        public StandardPipe()
            : base("ZalveFen.Pipes.StandardPipe")
        { }

        /// <summary>
        /// Defaults to a radius of 5 on every corner.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(StandardPipe),
             new PropertyMetadata(new CornerRadius(5)));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Get or set the corner radius.")]
        [System.ComponentModel.Category("Appearance")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        /// <summary>
        /// Base runs first, so PipeBase's clamp has already acted. Setting 8 re-enters here with 5,
        /// and the outer call then reads 5 as well, so the borders never get an out-of-range width.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == StrokeThicknessProperty)
                ChangeStrokeThickness();
        }

        /// <summary>
        /// The template parts exist only once a template is applied, so the current width is pushed
        /// to them here.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ChangeStrokeThickness();
        }

        private void ChangeStrokeThickness()
        {
            if (this.Template == null)
                return;

            Border borderBackground = this.Template.FindName("PART_Background", this) as Border;
            Border borderOpacityBackground = this.Template.FindName("PART_OpacityBackground", this) as Border;
            // Both borders must be found; if either is missing, neither one is changed.
            if (borderBackground != null && borderOpacityBackground != null)
            {
                borderBackground.BorderThickness = new Thickness(this.StrokeThickness, this.StrokeThickness, this.StrokeThickness, this.StrokeThickness);
                borderOpacityBackground.BorderThickness = new Thickness(this.StrokeThickness, this.StrokeThickness, this.StrokeThickness, this.StrokeThickness);
            }
        }
    }
}
