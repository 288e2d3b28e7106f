/*
 * A menu item whose Text and ToolTipText come from Language lookups of the combined
 * translationNameSpace and translationKey. The key and namespace setters normalise their input and
 * translate again when the result differs. While canUseTranslation is true, assignments to Text
 * are ignored, so only reloadText and formatText write the visible text, through base.Text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;

namespace CALDARIX.Controls.Forms
{
	public class ToolStripMenuItemCALDARIX : ToolStripMenuItem, ITranslate
	{
		string _translationKey = string.Empty;
		bool _useTranslation = true;
		bool _isTranlated;
		string _translationNameSpace = string.Empty;

		public void translate()
		{
			if (canUseTranslation) {
				reloadText();
				reloadToolTipText();
				_isTranlated = true;
			}
		}

		#region Propertys

		public override string Text
		{
			get
			{
				return base.Text;
			}
			// For example, text set by the designer does not replace the translation while
			// translation is allowed.
			set
			{
				if (canUseTranslation == false)
					base.Text = value;
			}
		}

		[Category("Translation"), Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren"), DefaultValue(true)]
		public bool canUseTranslation
		{
			get
			{
				return TranslateFunctions.canUsetranslation(this);
			}
		}

		public void reloadText()
		{
			if (canUseTranslation) {
				base.Text = Language.Instance().sm_getText2(Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
			}
		}

		/// <summary>
		/// Reloads the translated template, then fills its placeholders. For example, "Open {0}"
		/// with "a.txt" becomes "Open a.txt". Without translation the current Text is formatted as
		/// it stands.
		/// </summary>
		public void formatText(params string[] replacements)
		{
			reloadText();
			base.Text = String.Format(base.Text, replacements);
		}

		public void reloadToolTipText()
		{
			if (canUseTranslation) {
				ToolTipText = Language.Instance().sm_getTooltipText2(Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
			}
		}

		[CategoryAttribute("Translation"), DefaultValue(""), DescriptionAttribute("Wurde dieses Control schon übersetzt")]
		public string translationKey
		{
			get
			{
				return _translationKey;
			}
			set
			{
				// A null value throws here. The comparison uses the lowercased and trimmed value,
				// but the stored key also loses its outer dots. For example, " Menu.File. " is
				// compared as "menu.file." and stored as "menu.file".
				value = value.ToLower().Trim();
				if (value != _translationKey) {
					_translationKey = value.ToLower().Trim().Trim('.');
					translate();
				}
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
				if (_useTranslation != value) {
					_useTranslation = value;
					translate();
				}
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string toolTipText
		{
			get
			{
				return null;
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

		[CategoryAttribute("Translation"), DescriptionAttribute("Der Namespace für die Übersetung"), DefaultValue("")]
		public string translationNameSpace
		{
			get
			{
				return _translationNameSpace;
			}
			set
			{
				// Outer dots are removed before whitespace, and case is kept. For example, " app."
				// becomes "app".
				value = value.Trim('.').Trim();
				if (_translationNameSpace != value) {
					_translationNameSpace = value;
					translate();
				}
			}
		}

		// Set Propertys to hidden from de Designer
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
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

		#endregion
	}
}
