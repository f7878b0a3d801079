/*
 * Loads a label's template and style from a XAML resource dictionary embedded in the concrete
 * subclass's assembly, and adds dependency properties for outer and inner border styling. The
 * constructor passes a style name to LoadControlTemplate. That method keeps the loaded style in
 * _Style, and ShouldSerializeProperty compares against it to keep the loaded template and style
 * out of XAML serialization. The Loaded handler runs a license check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace ZalveFen.Common.BaseClasses
	{
	[System.ComponentModel.DefaultProperty("Content")]
	[System.ComponentModel.ToolboxItem(false)]
	public abstract class CommonLabelBase : Label
		{
		#region Fields (5)

		/// <summary>
		/// Registered defaults are a 5.0 outer and inner corner radius, a white inner border brush
		/// and a 2.0 inner border thickness.
		/// </summary>
		public static readonly DependencyProperty CornerRadiusProperty =
			DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(CommonLabelBase),
			new PropertyMetadata(new CornerRadius(5.0)));

		public static readonly DependencyProperty InnerCornerRadiusProperty =
			DependencyProperty.Register("InnerCornerRadius", typeof(CornerRadius), typeof(CommonLabelBase),
			new PropertyMetadata(new CornerRadius(5.0)));

		public static readonly DependencyProperty InnerBorderBrushProperty =
			DependencyProperty.Register("InnerBorderBrush", typeof(Brush), typeof(CommonLabelBase),
			new PropertyMetadata(new SolidColorBrush(Colors.White)));

		public static readonly DependencyProperty InnerBorderThicknessProperty =
			DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(CommonLabelBase),
			new PropertyMetadata(new Thickness(2.0)));

		/// <summary>
		/// Holds the exact Style instance read from the dictionary; because it is compared by
		/// reference, a style the user assigns later is still serialized.
		/// </summary>
		private Style _Style = null;

		#endregion Fields 

		#region Constructors (1)

		/// <summary>
		/// Load errors are shown in a message box instead of thrown, so construction finishes and
		/// the Loaded handler is still attached.
		/// </summary>
		public CommonLabelBase(string StyleName)
			{
			try
				{
				this.LoadControlTemplate(StyleName);
				}
			catch(Exception ex)
				{
				MessageBox.Show(ex.Message, ex.TargetSite.ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
				}
			Loaded += new RoutedEventHandler(CommonLabelBase_Loaded);
			}

		void CommonLabelBase_Loaded(object sender, RoutedEventArgs e)
			{
			if(!this.CheckLicense())
				{
				}
			}

		#endregion Constructors 

		#region Properties (4)

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Get or set the corner radius for the outside border of the label.")]
		[System.ComponentModel.Category("Appearance")]
		public CornerRadius CornerRadius
			{
			get { return (CornerRadius)GetValue(CornerRadiusProperty); }
			set { SetValue(CornerRadiusProperty, value); }
			}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Get or set the corner radius for the inner border of the label.")]
		[System.ComponentModel.Category("Appearance")]
		public CornerRadius InnerCornerRadius
			{
			get { return (CornerRadius)GetValue(InnerCornerRadiusProperty); }
			set { SetValue(InnerCornerRadiusProperty, value); }
			}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Get or set the border brush for the inner border of the label.")]
		[System.ComponentModel.Category("Brushes")]
		public Brush InnerBorderBrush
			{
			get { return GetValue(InnerBorderBrushProperty) as Brush; }
			set { SetValue(InnerBorderBrushProperty, value); }
			}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Get or set the border thickness for the inner border of the label.")]
		[System.ComponentModel.Category("Appearance")]
		public Thickness InnerBorderThickness
			{
			get 
				{
				object tmpValue = GetValue(InnerBorderThicknessProperty);
				if (tmpValue == null)
					return new Thickness(0);
				return (Thickness)GetValue(InnerBorderThicknessProperty); 
				}
			set { SetValue(InnerBorderThicknessProperty, value); }
			}

		#endregion Properties 

		#region Methods (3)

		// Private Methods (1) 

		private bool CheckLicense()
			{
			// Once the trial-dialog flag is set, the check passes without asking LicenseManager
			// about this runtime type.
			if (Common.Managers.LicenseManager.bShowedTrialDialog)
				return true;
			return Common.Managers.LicenseManager.IsLicensed(this.GetType());
			}

		// Protected Methods (1) 

		protected override bool ShouldSerializeProperty(DependencyProperty dp)
			{
			// The template always comes from the embedded resource, so it is never written out.
			if (dp == Control.TemplateProperty)
				return false;
			if (dp == Control.StyleProperty)
				{
				Style tmpStyle = this.GetValue(Control.StyleProperty) as Style;
				// Skipped only while the current style is the instance LoadControlTemplate
				// applied; any other style falls through to the base rule.
				if (_Style == tmpStyle)
					return false;
				}

			return base.ShouldSerializeProperty(dp);
			}

		// Internal Methods (1) 

		internal void LoadControlTemplate(string StyleName)
			{
			ResourceDictionary tmpResource = null;
			System.IO.Stream tmpStream = null;
			try
				{
				// Looked up in the subclass's assembly (GetType, not typeof); a StyleName of
				// "Round" searches for "ZalveFen.InputControls.Round.xaml".
				tmpStream = this.GetType().Module.Assembly.
					GetManifestResourceStream("ZalveFen.InputControls." + StyleName + ".xaml");
				// An unknown name leaves Template and Style unchanged and raises no error.
				if (tmpStream == null)
					return;
				tmpResource = (ResourceDictionary)XamlReader.Load(tmpStream);
				tmpStream.Close();
				// The dictionary must hold a ControlTemplate under "ctlTemplate" and a Style under
				// "ctlStyle". An entry of another type throws InvalidCastException, which the
				// constructor turns into a message box.
				this.Template = (ControlTemplate)tmpResource["ctlTemplate"];
				this._Style = (Style)tmpResource["ctlStyle"];
				// Assigned after _Style is stored, so the reference check in
				// ShouldSerializeProperty matches this instance.
				this.Style = _Style;
				}
			catch(Exception) { throw; }
			}

		#endregion Methods 
		}
	}
