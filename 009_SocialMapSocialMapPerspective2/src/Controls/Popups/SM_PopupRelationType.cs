/*
 * Collects a view-style choice from two check boxes, one for genogram and one for eco-map, and
 * exposes it through sm_viewStyle. Every check change and the form's Load run sm_checkCheckBoxes,
 * which keeps OK disabled while both boxes are clear. OK stores the matching flag combination
 * before the base handling, and Cancel resets the choice to 0.
 */
using System;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Controls.Popups;

namespace SocialMap.SocialMapPerspective2.Controls.Popups
{
	public partial class SM_PopupRelationType : SM_PopUpDraft, IGenogram
	{

		#region variables

		private SM_ViewStyles _sm_viewStyle;

		#endregion

		#region class methods

		public SM_PopupRelationType()
		{
			sm_addLanguageFile(@"SocialMap.Core.Controls.Popups.SM_PopupRelationType.lang.xml");
			InitializeComponent();
		}

		#endregion

		#region properties

		public SM_ViewStyles sm_viewStyle
		{
			get {return _sm_viewStyle;}
			set {}
		}

		#endregion

		#region override methods
		
		/// <summary>
		/// Both boxes checked gives EcoMap | Genogram. No branch covers both boxes clear, because
		/// sm_checkCheckBoxes keeps OK disabled in that state.
		/// </summary>
		protected override bool sm_onOkButtonClick()
		{
			if (_CheckBoxEcomap.Checked && _CheckBoxGenogram.Checked)
			{
				_sm_viewStyle = (SM_ViewStyles.EcoMap | SM_ViewStyles.Genogram);
			}
			else if (_CheckBoxEcomap.Checked && !_CheckBoxGenogram.Checked)
			{
				_sm_viewStyle = SM_ViewStyles.EcoMap;
			}
			else if (!_CheckBoxEcomap.Checked && _CheckBoxGenogram.Checked)
			{
				_sm_viewStyle = SM_ViewStyles.Genogram;
			}

			return base.sm_onOkButtonClick();
		}

		protected override bool sm_onCancelButtonClick()
		{
			_sm_viewStyle = (SM_ViewStyles)0;
			return base.sm_onCancelButtonClick();
		}

		#endregion
		#region event handling

		private void EventHandler_CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			sm_checkCheckBoxes();
		}

		private void sm_checkCheckBoxes()
		{
			_buttonOk.Enabled = (_CheckBoxEcomap.Checked || _CheckBoxGenogram.Checked);
		}

		#endregion

		#region private class methods

		/// <summary>
		/// Running the check here sets OK's enabled state for the boxes' initial states, because
		/// CheckedChanged only fires on later changes.
		/// </summary>
		private void SM_PopupRelationType_Load(object sender, EventArgs e)
		{
			sm_checkCheckBoxes();
			sm_showLoadingTime();
			//hack to fix bug when resizing
			this.OnSizeChanged(e);
		}
		#endregion
	}

}
