/*
 * A TabPage whose caption and tooltip come from TranslateFunctions instead of from assigned text.
 * Changing translationKey, translationNameSpace or useTranslation re-runs translate(), which fills
 * base.Text and ToolTipText only when canUseTranslation allows and records the outcome for
 * isTranslated. The Text override keeps assigned text in design mode, with translation off, or
 * when neither key nor namespace is set; otherwise the caption comes only from translate().
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CALDARIX.Functions;
using CALDARIX.Interfaces;
namespace CALDARIX.Controls.Forms
{
	public class TabPageCALDARIX : TabPage,CALDARIX.Interfaces.ITranslate
	{
		private string _sm_translationKey=string.Empty;
		private bool _sm_useTranslation=true;
		private bool _sm_isTranlated=false;
		private string _sm_translationNameSpace=string.Empty;

		/// <summary>
		/// Writes base.Text rather than Text, because at runtime, once a key is set, the Text
		/// override below would drop the value.
		/// </summary>
		public void translate()
		{
			if(canUseTranslation)
			{
				base.Text=TranslateFunctions.getText(this);
				ToolTipText = TranslateFunctions.getToolTip(this);
				_sm_isTranlated=true;
			} else {
				_sm_isTranlated=false;
			}
		}

		[DefaultValue(true)]
		[Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
		[Category("Translation")]
		public bool canUseTranslation
		{
			get{
				return TranslateFunctions.canUsetranslation(this);
			}
		}

		/// <summary>
		/// Always returns null and ignores assignments; the attributes keep it out of the property
		/// grid and out of designer-generated code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false), DefaultValue((string)null)]
		public ToolTip toolTip {
			get{
				return null;
			}
			set{}
		}
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				if(DesignMode || !_sm_useTranslation)
				{
					base.Text=value;
				}
				// In design mode the first caption typed becomes the key; the key setter then
				// calls translate(), which may replace the caption that was just set.
				if(DesignMode && _sm_translationKey==string.Empty)
				{
					translationKey=value;
				}
				if (this.translationKey==string.Empty && this._sm_translationNameSpace==string.Empty)
				{
					base.Text=value;
				}
			}
		}
		
		[DefaultValue("")]
		[Category("Translation")]
		[Description("Wurde dieses Control schon übersetzt")]
		public string translationKey
		{
			get
			{
				return this._sm_translationKey;
			}
			set
			{
				//clean the value of special chars
				value=value.ToLower().Trim().Trim(char.Parse(".")); 
				// The incoming value is lower-cased, trimmed of whitespace and then of outer dots,
				// e.g. " Menu.File. " becomes "menu.file"; translate() runs only when this
				// normalized form differs from the stored key.
				if(value != _sm_translationKey)
				{
					this._sm_translationKey=value;
					translate();
				}
			}
		}
		
		[Description("Muss dieses Control übersetzt werden")]
		[Category("Translation")]
		[DefaultValue(true)]
		public bool useTranslation
		{
			get
			{
				return _sm_useTranslation;
			}
			set
			{
				if(this._sm_useTranslation != value)
				{
					_sm_useTranslation=value;
					translate();
				}
			}
		}
		
		[Category("Translation")]
		[Description("Der übersetzte ToolTipText")]
		public string toolTipText
		{
			get{return ToolTipText;}
		}
		[Description("Wurde dieses Control schon übersetzt")]
		[Category("Translation")]
		[Browsable(true)]
		public bool isTranslated
		{
			get{return _sm_isTranlated;}
		}
		
		[Description("Der Namespace für die Übersetung")]
		[DefaultValue("")]
		[Category("Translation")]
		public string translationNameSpace {
			get{return _sm_translationNameSpace;}
			set{
				// Dots are trimmed before whitespace and case is kept, so ".App.Forms." becomes
				// "App.Forms"; translate() runs only on a change.
				value=value.Trim(char.Parse(".")).Trim();
				if(_sm_translationNameSpace != value){
					_sm_translationNameSpace=value;
					translate();
				}
			}
		}
		
		public TabPageCALDARIX()
		{
		}
		
	}
}
