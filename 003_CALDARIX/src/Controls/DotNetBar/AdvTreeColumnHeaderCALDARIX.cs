/*
 * A column header for the DevComponents AdvTree that takes its Text and a tooltip text from
 * Language lookups by translationKey and translationNameSpace. Setting the key, the namespace or
 * useTranslation calls translate(), which acts only when TranslateFunctions.canUsetranslation
 * allows it. isTranslated records that a translation ran. In design mode the tooltip text shows
 * the combined namespace and key instead of a lookup result.
 */
using System.Linq;
using CALDARIX.Helpers;
using System.ComponentModel.Design;
using System.ComponentModel;
using CALDARIX.Interfaces;
using CALDARIX.Functions;

namespace CALDARIX.Controls.DotNetBar
{
	// http://www.devcomponents.com/kb/ViewArticle.aspx?862
	public class AdvTreeColumnHeaderCALDARIX : DevComponents.AdvTree.ColumnHeader, ITranslate
	{
		/// <summary>
		/// Only written through the out parameter of TranslateFunctions.getTranslationKey in the
		/// translationKey setter.
		/// </summary>
		string _translationKey;
		bool _isTranlated;
		string _translationNameSpace;
		bool _useTranslation = true;
		string _toolTipText = string.Empty;

		/// <summary>
		/// A non-null container gets this header added so it can track it.
		/// </summary>
		public AdvTreeColumnHeaderCALDARIX(string text, IContainer container) : base(text)
		{
			if (container != null)
				container.Add(this);
		}
		public AdvTreeColumnHeaderCALDARIX(IContainer container)
			: base()
		{
			if (container != null)
				container.Add(this);
		}
		
		public AdvTreeColumnHeaderCALDARIX()
			: base()
		{
		}

		public void translate()
		{
			// When translation is not allowed, Text, the tooltip text and isTranslated all stay as
			// they were, so isTranslated stays true once set.
			if (canUseTranslation) {
				Text = Language.GetText(translationKey, _translationNameSpace);
				_toolTipText = Language.Instance().SM_GetToolTipText(translationKey, _translationNameSpace);
				_isTranlated = true;
			}
		}

		[CategoryAttribute("Translation"), DefaultValue(null), DescriptionAttribute("Wurde dieses Control schon übersetzt")]
		public string translationKey
		{
			get
			{
				return _translationKey;
			}
			set
			{
				// translate runs only when getTranslationKey returns true, and the stored key is
				// the one it hands back, not necessarily value itself.
				if (TranslateFunctions.getTranslationKey(this, value, out _translationKey))
					translate();
			}
		}
		[CategoryAttribute("Translation"), DescriptionAttribute("Muss dieses Control übersetzt werden"), DefaultValue(true)]
		public bool useTranslation
		{
			get
			{
				return _useTranslation;
			}
			set
			{
				// Both switching on and switching off call translate, which then decides through
				// canUseTranslation whether to act.
				if (_useTranslation != value) {
					_useTranslation = value;
					translate();
				}
			}
		}
		[CategoryAttribute("Translation"), DescriptionAttribute("Sind alle vorraussetzung da, um die übersetzung zu aktivieren"), DefaultValue(true)]
		public bool canUseTranslation
		{
			get
			{
				return TranslateFunctions.canUsetranslation(this);
			}
		}

		[CategoryAttribute("Translation"), DescriptionAttribute("Der übersetzte ToolTipText")]
		public string toolTipText
		{
			get
			{
				if (DesignMode) {
					return TranslateFunctions.combineNameSpaceAndKey(this);
				}
				return _toolTipText;
			}
		}

		[CategoryAttribute("Translation"), DescriptionAttribute("Wurde dieses Control schon übersetzt"), Browsable(true)]
		public bool isTranslated
		{
			get
			{
				return _isTranlated;
			}
		}

		[CategoryAttribute("Translation"), DescriptionAttribute("Der Namespace für die Übersetung"), DefaultValue(null)]
		public string translationNameSpace
		{
			get
			{
				return _translationNameSpace;
			}
			set
			{
				if (TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
					translate();
			}
		}

		// Set Propertys to hidden from de Designer
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(null)]
		public new System.Windows.Forms.ToolTip toolTip
		{
			// Always null, and assignments are dropped.
			get
			{
				return null;
			}
			set
			{

			}
		}
	}
}
