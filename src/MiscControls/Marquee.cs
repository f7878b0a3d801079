using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO;
using ZalveFen.Common.Managers;
using System.ComponentModel;


namespace ZalveFen.MiscControls
{
    [Browsable(true)]
    [ToolboxItem(true)]

    public class Marquee : ItemsControl
    {
        #region Dependency Property Handling

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(Marquee), new PropertyMetadata(new CornerRadius(10)));

        public static readonly DependencyProperty MarqueeAnimationTypeProperty = DependencyProperty.Register("MarqueeAnimationType", typeof(MarqueeAnimationTypes), typeof(Marquee), new PropertyMetadata(MarqueeAnimationTypes.None));

        public static readonly DependencyProperty MarqueeItemsOrientationProperty = DependencyProperty.Register("MarqueeItemsOrientation", typeof(Orientation), typeof(Marquee), new PropertyMetadata(Orientation.Horizontal));

        public static readonly DependencyProperty MarqueeAnimationSpeedProperty = DependencyProperty.Register("MarqueeAnimationSpeed", typeof(double), typeof(Marquee), new PropertyMetadata(5.0));

        public static readonly DependencyProperty MarqueePauseOnMouseHoverProperty = DependencyProperty.Register("MarqueePauseOnMouseHover", typeof(bool), typeof(Marquee), new PropertyMetadata(false));

        public static readonly DependencyProperty AnimationOnProperty = DependencyProperty.Register("AnimationOn", typeof(bool), typeof(Marquee), new PropertyMetadata(false));


        // The work horse for the Marquee "Animation"
        internal Storyboard _marqueeStoryboard = null;

        // DoubleAnimation objects (1 and 2)
        internal DoubleAnimation _da1 = new DoubleAnimation();
        internal DoubleAnimation _da2 = new DoubleAnimation();

        // TranslateTransform containing the 2 possible
        // Marquee animations
        internal TranslateTransform _tt = new TranslateTransform(0, 0);

        // Name the animations find _tt by; the Marquee's own Name may be empty
        internal const string _ttName = "marqueeTransform";

        // Property Paths don't change
        internal PropertyPath _ppX = new PropertyPath(TranslateTransform.XProperty);
        internal PropertyPath _ppY = new PropertyPath(TranslateTransform.YProperty);
        internal Boolean _isActive = false;
        #endregion

        Style _Style = null;


        public Marquee()
        {

            try
            {
                LoadControlTemplate("Marquee");
            }
            catch (System.Exception)
            { }
            Loaded += new RoutedEventHandler(Marquee_Loaded);
        }
        private void Marquee_Loaded(object sender, RoutedEventArgs e)
        {
            CheckLicense();
            StackPanel mqs = GetStackPanel();
            if (mqs != null)
                mqs.Orientation = this.MarqueeItemsOrientation;

            if (this.AnimationOn)
                // Measure the animation again on the panel's real orientation
                this.SetAnimation();
        }

        static Marquee()
        {
            // Default border brush
            LinearGradientBrush borderBrush = new LinearGradientBrush();
            GradientStop stop1 = new GradientStop(Colors.DimGray, 0.00184985579864246);
            GradientStop stop2 = new GradientStop(Colors.DimGray, 0.76);
            GradientStop stop3 = new GradientStop(Colors.LightGray, 0.388236665015877);
            GradientStop stop4 = new GradientStop(Colors.LightGray, 0.895126285431293);
            borderBrush.GradientStops.Add(stop1);
            borderBrush.GradientStops.Add(stop2);
            borderBrush.GradientStops.Add(stop3);
            borderBrush.GradientStops.Add(stop4);
            Control.BorderBrushProperty.OverrideMetadata(typeof(Marquee), new FrameworkPropertyMetadata(borderBrush));
            Control.BorderThicknessProperty.OverrideMetadata(typeof(Marquee), new FrameworkPropertyMetadata(new Thickness(10)));
        }


        #region Properties

        /// <summary>
        /// The CornerRadius of the outside border.
        /// </summary>
        [Browsable(true), Description("Get or set the corner radius for the outside border of the label."), Category("Appearance")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// The Marquee Animation Type
        /// </summary>
        [Category("Marquee"), Browsable(true),
        Description("Get or set the Marquee animation type.")]
        public MarqueeAnimationTypes MarqueeAnimationType
        {
            get { return (MarqueeAnimationTypes)GetValue(MarqueeAnimationTypeProperty); }
            set { SetValue(MarqueeAnimationTypeProperty, value); }
        }

        /// <summary>
        /// Marquee Items Orientation
        /// Used to control the items layout in the Marquee Control
        /// </summary>
        [Category("Marquee"), Browsable(true),
        Description("Get or set the Marquee items orientation.")]
        public Orientation MarqueeItemsOrientation
        {
            get { return (Orientation)GetValue(MarqueeItemsOrientationProperty); }
            set { SetValue(MarqueeItemsOrientationProperty, value); }
        }

        /// <summary>
        /// The Marquee Animation Speed
        /// </summary>
        [Category("Marquee"), Browsable(true),
        Description("Get or set the Marquee animation speed.")]
        public double MarqueeAnimationSpeed
        {
            get { return (double)GetValue(MarqueeAnimationSpeedProperty); }
            set { SetValue(MarqueeAnimationSpeedProperty, value); }
        }

        /// <summary>
        /// Boolean to control whether the Marquee Animation will pause on
        /// Mouse Over or not.
        /// </summary>
        [Category("Marquee"), Browsable(true),
        Description("Get or set whether the Marquee should pause on Mouse Hover.")]
        public bool MarqueePauseOnMouseHover
        {
            get { return (bool)GetValue(MarqueePauseOnMouseHoverProperty); }
            set { SetValue(MarqueePauseOnMouseHoverProperty, value); }
        }

        /// <summary>
        /// The Animation State of the Marquee (On/Off)
        /// </summary>
        [Browsable(true), Description("Get or set the Animation State."), Category("Appearance")]
        public bool AnimationOn
        {
            get { return (bool)GetValue(AnimationOnProperty); }
            set { SetValue(AnimationOnProperty, value); }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Method to stop the Marquee Animation Storyboard.
        /// But first we need to get the StackPanel that we'll animate
        /// using the ControlTemplate.
        /// </summary>
        public void StopAnimation()
        {
            StackPanel sp = this.GetStackPanel();
            if (sp != null && this._marqueeStoryboard != null)
                this._marqueeStoryboard.Stop(sp);
        }

        public void PauseAnimation()
        {
            if (this.AnimationOn)
            {
                // Get a "fresh" StackPanel from the ControlTeamlte
                StackPanel sp = this.GetStackPanel();
                if (sp != null && _marqueeStoryboard != null) _marqueeStoryboard.Pause(sp);
            }
        }
        public void ResumeAnimation()
        {
                if (this.IsLoaded && this.AnimationOn && this._marqueeStoryboard != null)
                {
                    // Get a "fresh" StackPanel from the ControlTeamlte
                    StackPanel sp = this.GetStackPanel();
                    if (sp != null)
                        this._marqueeStoryboard.Resume(sp);
                }
        }
        #endregion

       
        bool CheckLicense()
        {
            
            if ((ZalveFen.Common.Managers.LicenseManager.bShowedTrialDialog == true))
                return true;
            else
            return ZalveFen.Common.Managers.LicenseManager.IsLicensed(this.GetType());

        }

        #region Overriden Methods
        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            if (dp == Control.TemplateProperty)
                return false;
            if (dp == FrameworkElement.StyleProperty)
            {
                Style style = this.GetValue(FrameworkElement.StyleProperty) as Style;
                if(_Style == style )
                    return false;
            }
            return base.ShouldSerializeProperty(dp);
        }

        #endregion

        #region Private Methods

        internal void LoadControlTemplate(string StyleName)
        {
            ResourceDictionary resourceDictionary = null;
            Stream stream = null;
            try
            {
                 stream = GetType().Module.Assembly.GetManifestResourceStream("ZalveFen.MiscControls." + StyleName + ".xaml");

                if (stream == null)
                    return;

                resourceDictionary = (ResourceDictionary)XamlReader.Load(stream);
                stream.Close();

                Template = (ControlTemplate)resourceDictionary["ctlTemplate"];
                _Style = (Style)resourceDictionary["ctlStyle"];
                
                Style = _Style;

            }
            catch (Exception) { }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // Call base class
            base.OnRenderSizeChanged(sizeInfo);
            if (this.AnimationOn)
                // Set Animation again
                this.SetAnimation();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            if (this.AnimationOn && this.MarqueePauseOnMouseHover)
            {
                // Animation is on, so pause it
                StackPanel sp = this.GetStackPanel();
                if (sp != null && this._marqueeStoryboard != null)
                    this._marqueeStoryboard.Pause(sp);
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.AnimationOn && this.MarqueePauseOnMouseHover)
            {
                // Animation is on, so resume it
                StackPanel sp = this.GetStackPanel();
                if (sp != null && this._marqueeStoryboard != null)
                    this._marqueeStoryboard.Resume(sp);
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {

            // Call ancestor method
            base.OnPropertyChanged(e);

            if (e.Property.Equals(MarqueeItemsOrientationProperty))
            {
                  StackPanel sp = this.GetStackPanel();
                if (sp is StackPanel) sp.Orientation = (Orientation)e.NewValue;

                if (this.AnimationOn)
                    // Reset Animation pointers
                    this.SetAnimation();
            }
           
           else  if (e.Property.Equals(AnimationOnProperty))
            {
                // Animation is turned on/off
                if ((bool)e.NewValue)
                    this.SetAnimation();
                else
                    this.StopAnimation();
            }
            if ((e.Property.Equals(MarqueeAnimationTypeProperty) ||
                e.Property.Equals(MarqueeAnimationSpeedProperty) || e.Property.Equals(Control.BorderThicknessProperty)) && this.AnimationOn)
            {
                // Set Animation again
                this.SetAnimation();
            }
        }
        #endregion

        /// <summary>
        /// Internal helper method to get the StackPanel that will be animated.
        /// Since we're using a ControlTemplate, we don't have direct access to
        /// the StackPanel itself. Instead, we need to go through the 
        /// ControlTemplate to get the handle using FindName and the Control's
        /// PART syntax.
        /// </summary>
        /// <returns></returns>
        private StackPanel GetStackPanel()
        {
            StackPanel mqs = null;
            try
            {

                // Reference the ItemsPresenter (this is the parent)
                ItemsPresenter ip = this.Template.FindName("itemsPresenter", this) as
                    ItemsPresenter;

                // Now, get the stackpanel
                mqs = ItemsPanel.FindName("PART_marquee", ip) as
                    StackPanel;

                return mqs;
            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Internal helper method to take all of the animation properties and 
        /// the Marquee Animation Type enumeration and set up the internal
        /// Storyboard object 
        /// </summary>
        internal void SetAnimation()
        {
            // Get StackPanel from ControlTemplate
            try
            {


                StackPanel sp = GetStackPanel();
                if (sp == null || this.MarqueeAnimationType == MarqueeAnimationTypes.None)
                    return;

                // We use speed now
                double duration = 0;

                if (this.MarqueeAnimationSpeed > 0)
                    duration = ((1 / Math.Abs(this.MarqueeAnimationSpeed)) * 100.0);

                // Both animations use the same duration
                _da1.Duration = TimeSpan.FromSeconds(duration);
                _da2.Duration = TimeSpan.FromSeconds(duration);

                _da2.BeginTime = TimeSpan.FromSeconds(0);
                _da2.RepeatBehavior = RepeatBehavior.Forever;

                this.UpdateLayout();


                switch (this.MarqueeAnimationType)
                {
                    case MarqueeAnimationTypes.ScrollLeftRight:
                        // Marquee Scroll Left To Right is unique
                        // First animation hides first stackpanel by moving it
                        // to the right side of the parent container
                        this._da1.To = this.ActualWidth;
                        // Second animation shows 2nd stackpanel by moving it from
                        // left side of parent container to the left side of the parent
                        _da2.From = (sp.ActualWidth * -1);

                        // Make sure we don't bounce around
                        _da2.To = this.ActualWidth;
                        this._da2.AutoReverse = false;

                        // In both cases x (left) is affected
                        Storyboard.SetTargetProperty(this._da1, this._ppX);
                        Storyboard.SetTargetProperty(this._da2, this._ppX);

                        break;
                    case MarqueeAnimationTypes.ScrollRightLeft:
                        // Marquee Scroll Right to Left is unique
                        // First animation hides first stackpanel by moving it
                        // to the left side of the parent container
                        _da1.To = (sp.ActualWidth * -1);

                        // Second animation shows 2nd stackpanel by moving it from
                        // the right side of the parent container to the left
                        _da2.From = this.ActualWidth;

                        // Make sure we don't bounce around
                        _da2.To = (sp.ActualWidth * -1);
                        this._da2.AutoReverse = false;

                        // In both cases x (left) is affected
                        Storyboard.SetTargetProperty(this._da1, this._ppX);
                        Storyboard.SetTargetProperty(this._da2, this._ppX);

                        break;
                    case MarqueeAnimationTypes.ScrollBottomTop:
                        // Marquee Scroll Bottom to Top is unique
                        _da1.To = (sp.ActualHeight * -1);
                        _da2.From = this.ActualHeight;

                        // Make sure we don't bounce around
                        _da2.To = (sp.ActualHeight * -1);
                        this._da2.AutoReverse = false;

                        // In both cases y (top) is affected
                        Storyboard.SetTargetProperty(this._da1, this._ppY);
                        Storyboard.SetTargetProperty(this._da2, this._ppY);

                        break;
                    case MarqueeAnimationTypes.ScrollTopBottom:
                        // Marquee Scroll Top to Bottom is unique
                        _da1.To = this.ActualHeight;
                        _da2.From = (sp.ActualHeight * -1);

                        // Make sure we don't bounce around
                        _da2.To = this.ActualHeight;
                        this._da2.AutoReverse = false;

                        // In both cases y (top) is affected
                        Storyboard.SetTargetProperty(this._da1, this._ppY);
                        Storyboard.SetTargetProperty(this._da2, this._ppY);

                        break;
                    case MarqueeAnimationTypes.BounceLeftRight:
                        // Marquee Bounce Left Right is unique
                        _da1.To = (this.ActualWidth - sp.ActualWidth);
                        _da2.From = (this.ActualWidth - (this.BorderThickness.Right * 2) - sp.ActualWidth);

                        _da2.To = 0;
                        this._da2.AutoReverse = true;

                        // In both cases x (left) is affected
                        Storyboard.SetTargetProperty(this._da1, this._ppX);
                        Storyboard.SetTargetProperty(this._da2, this._ppX);

                        break;
                    case MarqueeAnimationTypes.BounceTopBottom:
                        // Marquee Bounce Top Bottom is unique
                        _da1.To = 0;
                        _da2.From = (this.ActualHeight - sp.ActualHeight - (this.BorderThickness.Bottom * 2));

                        _da2.To = 0;
                        this._da2.AutoReverse = true;

                        // In both cases y (top) is affected
                        Storyboard.SetTargetProperty(this._da1, this._ppY);
                        Storyboard.SetTargetProperty(this._da2, this._ppY);

                        break;
                }

                // Are we on first pass?
                if (_marqueeStoryboard == null)
                {
                    // We are on first pass
                    NameScope.SetNameScope(this._tt, new NameScope());

                    sp.RegisterName(_ttName, this._tt);
                    sp.RenderTransform = _tt;

                    this._marqueeStoryboard = new Storyboard();

                    // Set target name on animations
                    Storyboard.SetTargetName(this._da1, _ttName);
                    Storyboard.SetTargetName(this._da2, _ttName);

                    // Add our DoubleAnimation objects to Storyboard
                    this._marqueeStoryboard.Children.Add(this._da1);
                    this._marqueeStoryboard.Children.Add(this._da2);



                }
                else
                {
                    this._marqueeStoryboard.Stop(sp);

                }

                this._marqueeStoryboard.Begin(sp, HandoffBehavior.SnapshotAndReplace, true);

               
            }
            catch(Exception)
            {

            }
            
        }


    }
}
