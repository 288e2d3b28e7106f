/*
 * Edits the relation types attached to one relation line inside a property window. The line is
 * resolved from the window's base data, and its type results are loaded from the perspective's
 * relation line data into a combo box. Selecting a result fills the date pickers and info box,
 * whose edits are written back into that result and passed to the data layer. New types are chosen
 * in a popup that offers only definitions allowed for the line's view style and not yet used,
 * while added, removed and changed events from the data layer keep the local list and combo in
 * step. The same results are rendered as numbered text for ToString and for a results grid row,
 * and no child control exists until sm_init has run InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;


using CALDARIX.Models;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;

using SocialMap.Core.Controls.Subcontrols;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Popups;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
	public class SM_PropertyWindowRelationTypes : SM_PropertyWindowControlDraftb, SocialMap.SocialMapPerspective2.Interfaces.IPropertyWindowLoader, CALDARIX.Interfaces.IPlugin, IDisposable
	{
		/// <summary>
		/// Column name of the image column in the results grid; sm_fillToDataGridView writes to the
		/// column created under this name.
		/// </summary>
		private const string IMAGE_COLUMN = "image";
		private System.ComponentModel.IContainer components;
		private CALDARIX.Controls.Forms.LabelCALDARIX _LabelInfo;
		private CALDARIX.Controls.Forms.LabelCALDARIX _LabelTo;
		private CALDARIX.Controls.Forms.LabelCALDARIX _LabelFrom;
		private CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 _ComboBoxRelationTypesUsed;
		private CALDARIX.Controls.Forms.DatePickerCALDARIX _DateTimePickerTo;
		private CALDARIX.Controls.Forms.DatePickerCALDARIX _DateTimePickerFrom;
		private CALDARIX.Controls.Forms.RoundButtonCALDARIX _RoundButtonDel;
		private CALDARIX.Controls.Forms.LabelCALDARIX _LabelRemove;
		private CALDARIX.Controls.Forms.RoundButtonCALDARIX _RoundButtonOpen;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel2;
		private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxInfo;
		private SM_PropertyWindowRelationTypesPopUp _RelationAddPopUp;
		/// <summary>
		/// All relation type definitions of the perspective, taken when the perspective is set, and
		/// offered through the add popup.
		/// </summary>
		private List<SM_RelationTypeDefinition> _relationTypes;
		/// <summary>
		/// Type results of the current line; replaced wholesale by sm_onContentNeeded and patched
		/// in place by the data layer event handlers.
		/// </summary>
		private List<SM_RelationTypeResult> _sm_relationTypeResults = new List<SM_RelationTypeResult>();
		/// <summary>
		/// Cached line resolved by the sm_relationLine getter, reused while the base data keeps
		/// pointing at the same guid.
		/// </summary>
		private SM_RelationLine _sm_relationLine;

		/// <summary>
		/// press and hide behavior changes popup showed state, prevent showing on hide popup
		/// </summary>
		private long _JustHidePopup;

		/// <summary>
		/// Builds the layout: used-types combo and add button on top, the two date pickers in the
		/// middle, the info box and delete button at the bottom, and a label column on the left; it
		/// also wires every control event and sets sm_useChangedEvent to false.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_PropertyWindowRelationTypes));
			this._DateTimePickerFrom = new CALDARIX.Controls.Forms.DatePickerCALDARIX(this.components);
			this._DateTimePickerTo = new CALDARIX.Controls.Forms.DatePickerCALDARIX(this.components);
			this._ComboBoxRelationTypesUsed = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
			this._LabelFrom = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._LabelTo = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._LabelInfo = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._RoundButtonDel = new CALDARIX.Controls.Forms.RoundButtonCALDARIX(this.components);
			this._LabelRemove = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._RoundButtonOpen = new CALDARIX.Controls.Forms.RoundButtonCALDARIX(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this._textBoxInfo = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
			this._PanelControlBase3.SuspendLayout();
			this._PanelLabels2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// _PanelControlBase3
			// 
			this._PanelControlBase3.Controls.Add(this.panel3);
			this._PanelControlBase3.Controls.Add(this.panel2);
			this._PanelControlBase3.Controls.Add(this.panel1);
			this._PanelControlBase3.Size = new System.Drawing.Size(204, 122);
			// 
			// SM_LabelDescription
			// 
			this.SM_LabelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.SM_LabelDescription.describableControl = this._ComboBoxRelationTypesUsed;
			this.SM_LabelDescription.Dock = System.Windows.Forms.DockStyle.None;
			this.SM_LabelDescription.Size = new System.Drawing.Size(134, 20);
			this.SM_LabelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.SM_LabelDescription.translationKey = "relationtype";
			this.SM_LabelDescription.translationNameSpace = "linie";
			// 
			// _PanelLabels2
			// 
			this._PanelLabels2.Controls.Add(this._LabelRemove);
			this._PanelLabels2.Controls.Add(this._LabelFrom);
			this._PanelLabels2.Controls.Add(this._LabelInfo);
			this._PanelLabels2.Controls.Add(this._LabelTo);
			this._PanelLabels2.Size = new System.Drawing.Size(136, 122);
			this._PanelLabels2.Controls.SetChildIndex(this._LabelTo, 0);
			this._PanelLabels2.Controls.SetChildIndex(this._LabelInfo, 0);
			this._PanelLabels2.Controls.SetChildIndex(this._LabelFrom, 0);
			this._PanelLabels2.Controls.SetChildIndex(this.SM_LabelDescription, 0);
			this._PanelLabels2.Controls.SetChildIndex(this._LabelRemove, 0);
			// 
			// _DateTimePickerFrom
			// 
			this._DateTimePickerFrom.BackColor = System.Drawing.SystemColors.Window;
			this._DateTimePickerFrom.Location = new System.Drawing.Point(0, 3);
			this._DateTimePickerFrom.Margin = new System.Windows.Forms.Padding(0);
			this._DateTimePickerFrom.MinimumSize = new System.Drawing.Size(137, 21);
			this._DateTimePickerFrom.Name = "_DateTimePickerFrom";
			this._DateTimePickerFrom.Size = new System.Drawing.Size(137, 21);
			this._DateTimePickerFrom.TabIndex = 0;
			this._DateTimePickerFrom.dateChanged += new System.EventHandler(this.EventHandler_DateTimePickerFrom_sm_dateChanged);
			// 
			// _DateTimePickerTo
			// 
			this._DateTimePickerTo.BackColor = System.Drawing.SystemColors.Window;
			this._DateTimePickerTo.Location = new System.Drawing.Point(0, 27);
			this._DateTimePickerTo.Margin = new System.Windows.Forms.Padding(0);
			this._DateTimePickerTo.MinimumSize = new System.Drawing.Size(137, 21);
			this._DateTimePickerTo.Name = "_DateTimePickerTo";
			this._DateTimePickerTo.Size = new System.Drawing.Size(137, 21);
			this._DateTimePickerTo.TabIndex = 1;
			this._DateTimePickerTo.dateChanged += new System.EventHandler(this.EventHandler_DateTimePickerTo_sm_dateChanged);
			// 
			// _ComboBoxRelationTypesUsed
			// 
			this._ComboBoxRelationTypesUsed.Dock = System.Windows.Forms.DockStyle.Top;
			this._ComboBoxRelationTypesUsed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ComboBoxRelationTypesUsed.FormattingEnabled = true;
			this._ComboBoxRelationTypesUsed.Location = new System.Drawing.Point(0, 0);
			this._ComboBoxRelationTypesUsed.Name = "_ComboBoxRelationTypesUsed";
			this._ComboBoxRelationTypesUsed.ReadOnly = true;
			this._ComboBoxRelationTypesUsed.Size = new System.Drawing.Size(184, 21);
			this._ComboBoxRelationTypesUsed.TabIndex = 2;
			this._ComboBoxRelationTypesUsed.SelectedIndexChanged += new System.EventHandler(this.EventHandler_ComboBoxRelationTypes_SelectedIndexChanged);
			// 
			// _LabelFrom
			// 
			this._LabelFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._LabelFrom.AutoEllipsis = true;
			this._LabelFrom.BackColor = System.Drawing.Color.MistyRose;
			this._LabelFrom.describableControl = this._DateTimePickerFrom;
			this._LabelFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this._LabelFrom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._LabelFrom.Location = new System.Drawing.Point(0, 24);
			this._LabelFrom.Name = "_LabelFrom";
			this._LabelFrom.Size = new System.Drawing.Size(134, 20);
			this._LabelFrom.TabIndex = 4;
			this._LabelFrom.Text = "from";
			this._LabelFrom.translationKey = "relationtype.from";
			this._LabelFrom.translationNameSpace = "linie";
			// 
			// _LabelTo
			// 
			this._LabelTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._LabelTo.AutoEllipsis = true;
			this._LabelTo.BackColor = System.Drawing.Color.MistyRose;
			this._LabelTo.describableControl = this._DateTimePickerTo;
			this._LabelTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this._LabelTo.ForeColor = System.Drawing.SystemColors.ControlText;
			this._LabelTo.Location = new System.Drawing.Point(0, 48);
			this._LabelTo.Name = "_LabelTo";
			this._LabelTo.Size = new System.Drawing.Size(134, 20);
			this._LabelTo.TabIndex = 5;
			this._LabelTo.Text = "to";
			this._LabelTo.translationKey = "relationtype.to";
			this._LabelTo.translationNameSpace = "linie";
			// 
			// _LabelInfo
			// 
			this._LabelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._LabelInfo.AutoEllipsis = true;
			this._LabelInfo.BackColor = System.Drawing.Color.MistyRose;
			this._LabelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this._LabelInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this._LabelInfo.Location = new System.Drawing.Point(0, 72);
			this._LabelInfo.Name = "_LabelInfo";
			this._LabelInfo.Size = new System.Drawing.Size(134, 20);
			this._LabelInfo.TabIndex = 6;
			this._LabelInfo.Text = "info";
			this._LabelInfo.translationKey = "relationtype.info";
			this._LabelInfo.translationNameSpace = "linie";
			// 
			// _RoundButtonDel
			// 
			this._RoundButtonDel.BackColor = System.Drawing.Color.Transparent;
			this._RoundButtonDel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_RoundButtonDel.BackgroundImage")));
			this._RoundButtonDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._RoundButtonDel.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Delete;
			this._RoundButtonDel.Dock = System.Windows.Forms.DockStyle.Right;
			this._RoundButtonDel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this._RoundButtonDel.FlatAppearance.BorderSize = 0;
			this._RoundButtonDel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this._RoundButtonDel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this._RoundButtonDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._RoundButtonDel.Location = new System.Drawing.Point(184, 0);
			this._RoundButtonDel.Margin = new System.Windows.Forms.Padding(0);
			this._RoundButtonDel.Name = "_RoundButtonDel";
			this._RoundButtonDel.Size = new System.Drawing.Size(20, 50);
			this._RoundButtonDel.TabIndex = 5;
			this._RoundButtonDel.UseVisualStyleBackColor = true;
			this._RoundButtonDel.Click += new System.EventHandler(this.EventHandler_RoundButtonDel_Click);
			// 
			// _LabelRemove
			// 
			this._LabelRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._LabelRemove.AutoEllipsis = true;
			this._LabelRemove.BackColor = System.Drawing.Color.MistyRose;
			this._LabelRemove.describableControl = this._RoundButtonDel;
			this._LabelRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this._LabelRemove.ForeColor = System.Drawing.SystemColors.ControlText;
			this._LabelRemove.Location = new System.Drawing.Point(0, 96);
			this._LabelRemove.Name = "_LabelRemove";
			this._LabelRemove.Size = new System.Drawing.Size(134, 20);
			this._LabelRemove.TabIndex = 7;
			this._LabelRemove.Text = "remove";
			this._LabelRemove.translationKey = "relationtype.remove";
			this._LabelRemove.translationNameSpace = "linie";
			// 
			// _RoundButtonOpen
			// 
			this._RoundButtonOpen.BackColor = System.Drawing.Color.Transparent;
			this._RoundButtonOpen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_RoundButtonOpen.BackgroundImage")));
			this._RoundButtonOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this._RoundButtonOpen.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Add;
			this._RoundButtonOpen.Dock = System.Windows.Forms.DockStyle.Right;
			this._RoundButtonOpen.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this._RoundButtonOpen.FlatAppearance.BorderSize = 0;
			this._RoundButtonOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this._RoundButtonOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this._RoundButtonOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._RoundButtonOpen.Location = new System.Drawing.Point(184, 0);
			this._RoundButtonOpen.Margin = new System.Windows.Forms.Padding(0);
			this._RoundButtonOpen.Name = "_RoundButtonOpen";
			this._RoundButtonOpen.Size = new System.Drawing.Size(20, 21);
			this._RoundButtonOpen.TabIndex = 4;
			this._RoundButtonOpen.UseVisualStyleBackColor = true;
			this._RoundButtonOpen.Click += new System.EventHandler(this.EventHandler_ButtonAdd_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._ComboBoxRelationTypesUsed);
			this.panel1.Controls.Add(this._RoundButtonOpen);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(204, 21);
			this.panel1.TabIndex = 6;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this._DateTimePickerFrom);
			this.panel2.Controls.Add(this._DateTimePickerTo);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 21);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(204, 101);
			this.panel2.TabIndex = 7;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 72);
			this.panel3.Margin = new System.Windows.Forms.Padding(0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(204, 50);
			this.panel3.TabIndex = 8;
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.SystemColors.Window;
			this.panel4.Controls.Add(this._textBoxInfo);
			this.panel4.Controls.Add(this._RoundButtonDel);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Margin = new System.Windows.Forms.Padding(0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(204, 50);
			this.panel4.TabIndex = 4;
			// 
			// _textBoxInfo
			// 
			this._textBoxInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this._textBoxInfo.Location = new System.Drawing.Point(0, 0);
			this._textBoxInfo.Name = "_textBoxInfo";
			this._textBoxInfo.Size = new System.Drawing.Size(184, 20);
			this._textBoxInfo.TabIndex = 6;
			this._textBoxInfo.TextChanged += new System.EventHandler(this.EventHandler_TextBoxInfo_TextChanged);
			// 
			// SM_PropertyWindowRelationTypes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.MaximumSize = new System.Drawing.Size(2000, 124);
			this.MinimumSize = new System.Drawing.Size(0, 124);
			this.Name = "SM_PropertyWindowRelationTypes";
			this.Size = new System.Drawing.Size(340, 124);
			this.sm_showable = false;
			this.sm_useChangedEvent = false;
			this.sm_useNeededEvent = false;
			this._PanelControlBase3.ResumeLayout(false);
			this._PanelLabels2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The constructor creates no child controls; they are built only when sm_init calls
		/// InitializeComponent.
		/// </summary>
		public SM_PropertyWindowRelationTypes()
			: base()
		{
		}

		public override void sm_init()
		{
			// The language file is registered before the base init and the designer layout are
			// built.
			sm_addLanguageFile("SocialMap.Core.Controls.MainControls.SM_RelationLine.lang.xml");

			base.sm_init();
			InitializeComponent();
		}

		public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				// The child controls are null until InitializeComponent has run, so a back color
				// set earlier only reaches the base control.
				if (_LabelFrom != null)
				{
					this._LabelFrom.BackColor = _LabelTo.BackColor = panel2.BackColor = panel4.BackColor = _LabelRemove.BackColor = _LabelInfo.BackColor = value;
				}
			}
		}
		public override string ToString()
		{
			List<string> lst = sm_textList;
			if (lst.Count > 0)
			{
				// All items are joined first and then formatted in one call, so each item's
				// placeholders are filled together: {0} and {1} become empty, {2} a line break and
				// {3} a tab plus indent.
				string value = string.Join("" + System.Environment.NewLine + "\t", lst.ToArray());
				// Example: the item "1.) {0}Friends{1}:{2}{3}from X to Y{2}{3}note" becomes "1.)
				// Friends:", then "\t      from X to Y", then "\t      note" on separate lines.
				value = string.Format(value, "", "", System.Environment.NewLine, "\t      ").Trim();
				return string.Format("{0}:{1}{2}{3}", SM_LabelDescription.Text, System.Environment.NewLine, "\t", value);
			}
			return String.Empty;
		}
		public string sm_gridText
		{
			get
			{
				List<string> lst = sm_textList;
				if (lst.Count > 0)
				{
					// Grid text separates items with a blank line and fills {3} with nothing, so
					// the example item becomes "1.) Friends:", "from X to Y", "note" without
					// indentation.
					string value = String.Join("" + System.Environment.NewLine + System.Environment.NewLine, lst.ToArray());
					value = string.Format(value, "", "", System.Environment.NewLine, "").Trim();
					return value;
				}
				return String.Empty;
			}
		}
		private List<string> sm_textList
		{
			get
			{
				// Reloads the content before building text, so the list reflects the current line.
				sm_raiseContentNeeded();
				List<string> ret = new List<string>();
				StringBuilder sb = new StringBuilder();

				for (int i = 0; i < _sm_relationTypeResults.Count; i++)
				{
					// Default social map and default genogram types are skipped, and numbering
					// uses ret.Count + 1, so skipped entries leave no gaps in the numbers.
					if (_sm_relationTypeResults[i].sm_realtionTypeDef.sm_defaultSocialMapType == false && _sm_relationTypeResults[i].sm_realtionTypeDef.sm_defaultGenogramType == false)
					{
						sb = new StringBuilder();
						sb.Append(ret.Count + 1);
						sb.Append(".) ");
						sb.Append("{0}");
						// Braces in the type text and the description are doubled so the later
						// string.Format calls keep them as literal characters.
						sb.Append(_sm_relationTypeResults[i].sm_realtionTypeDef.sm_text.Replace("{", "{{").Replace("}", "}}"));
						sb.Append("{1}");
						if (_sm_relationTypeResults[i].sm_startDate.showable || _sm_relationTypeResults[i].sm_endDate.showable)
						{
							sb.Append(":");
						}
						// The {2} break is always written; with no showable date the description
						// still starts on its own line, as in "1.) Friends", "note".
						sb.Append("{2}");
						if (_sm_relationTypeResults[i].sm_startDate.showable || _sm_relationTypeResults[i].sm_endDate.showable)
						{
							sb.Append("{3}");
						}
						if (_sm_relationTypeResults[i].sm_realtionTypeDef.sm_hasPeriod)
						{
							if (_sm_relationTypeResults[i].sm_startDate.showable)
							{
								// The translation key is set before Text is read, and stays set
								// afterward, so the from label keeps the last wording used here.
								_LabelFrom.translationKey = "relationtype.from";
								sb.Append(_LabelFrom.Text);
								sb.Append(" ");
								sb.Append(_sm_relationTypeResults[i].sm_startDate.asText);
								sb.Append(" ");
							}

							if (_sm_relationTypeResults[i].sm_endDate.showable)
							{
								sb.Append(_LabelTo.Text);
								sb.Append(" ");
								sb.Append(_sm_relationTypeResults[i].sm_endDate.asText);
							}
						}
						else
						{
							if (_sm_relationTypeResults[i].sm_startDate.showable)
							{
								// Types without a period show a single date with the "on" wording
								// and never show the end date.
								_LabelFrom.translationKey = "relationtype.on";
								sb.Append(_LabelFrom.Text);
								sb.Append(" ");
								sb.Append(_sm_relationTypeResults[i].sm_startDate.asText);
							}
						}
						if (_sm_relationTypeResults[i].sm_startDate.showable || _sm_relationTypeResults[i].sm_endDate.showable)
						{
							sb.Append("{2}");
						}
						if (!String.IsNullOrEmpty(_sm_relationTypeResults[i].sm_description))
						{
							sb.Append("{3}");
							sb.Append(_sm_relationTypeResults[i].sm_description.Replace("{", "{{").Replace("}", "}}"));
						}
						ret.Add(sb.ToString());
					}
				}
				return ret;
			}
		}

		public void sm_fillComboBoxNew(List<SM_RelationTypeDefinition> defs, ComboBoxCALDARIX2 cbox)
		{
			cbox.Items.Clear();

			cbox.Text = string.Empty;
			// test if user can add more of this relation type
			FillComboBoxCheck check = new FillComboBoxCheck((object checkable) =>
					{
						// A definition is offered only if it is visible for use, not a default
						// type, matches the line's view style (child types for GenogramChild,
						// parent types for Genogram) and passes the reuse check.
						if (!(checkable is SM_RelationTypeDefinition))
						{
							return false;
						}
						if (((SM_RelationTypeDefinition)checkable).sm_isVisibleForUse == false)
						{
							return false;
						}
						if ((checkable as SM_RelationTypeDefinition).sm_defaultGenogramType == true || (checkable as SM_RelationTypeDefinition).sm_defaultSocialMapType == true)
						{
							return false;
						}
						if (sm_relationLine.sm_viewStyle == SM_ViewStyles.GenogramChild && (checkable as SM_RelationTypeDefinition).sm_isChildRelationType == false)
						{
							return false;
						}
						if (sm_relationLine.sm_viewStyle == SM_ViewStyles.Genogram && (checkable as SM_RelationTypeDefinition).sm_isParentRelationType == false)
						{
							return false;
						}
						if (sm_isRelationDefintionShowable(checkable as SM_RelationTypeDefinition) == false)
						{
							return false;
						}
						return true;
					});

			cbox.setDataSourceCALDARIX(defs, check);
		}

		/// <summary>
		/// Multi-use definitions are always offered; any other definition is offered only while no
		/// existing result of the line references it.
		/// </summary>
		private bool sm_isRelationDefintionShowable(SM_RelationTypeDefinition def)
		{
			if (def.sm_multiUse)
			{
				return true;
			}
			if (sm_relationTypeResults == null)
			{
				return true;
			}
			return sm_relationTypeResults.Find((SM_RelationTypeResult res) => res.sm_realtionTypeDef == def) == null;
		}

		/// <summary>
		/// content changed respond to UI
		/// </summary>
		/// <param name="value"></param>
		protected void sm_onContentChanged(SM_RelationTypeResult value)
		{
			// The flag is raised while sm_fillValues populates the controls, so the change events
			// they fire are not pushed to the data layer.
			if (_CurrentAddValue)
			{
				return;
			}
			// The data layer is updated only while sm_useChangedEvent is false, which
			// InitializeComponent sets.
			if (sm_useChangedEvent == false)
			{
				sm_perspectiveData.sm_relationLineData.sm_updateRelationType(sm_relationLine, value);
			}
		}
		/// <summary>
		/// fill window with content
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		protected override SM_PropertyWindowValueAccessData sm_onContentNeeded(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowModel e = null)
		{
			// Fetches the line's results from the data layer and rebuilds the used combo; it
			// returns null, so it hands no value access data back.
			_sm_relationTypeResults = sm_perspectiveData.sm_relationLineData.sm_getRelationTypes(sm_relationLine);
			sm_fillcomboboxUsedRelationTypes();
			return null;
		}

		[Category("SocialMap")]
		public List<SM_RelationTypeResult> sm_relationTypeResults
		{
			get
			{
				return _sm_relationTypeResults;
			}
		}

		public override SM_SocialMapPerspective2 sm_socialmapPerspective
		{
			get
			{
				return base.sm_socialmapPerspective;
			}
			set
			{
				base.sm_socialmapPerspective = value;
				if (value != null)
				{
					// Event handlers are attached only when sm_visualisation is true; Dispose
					// detaches the same three handlers.
					_relationTypes = sm_perspectiveData.sm_relationLineData.sm_relationTypeDefinitions;
					if (sm_visualisation == true)
					{
						sm_perspectiveData.sm_relationLineData.sm_relationTypeRemoved += new SM_RelationTypeRemoved(Eventhandler_SM_Data_relationTypeRemoved);
						sm_perspectiveData.sm_relationLineData.sm_relationTypeAdded += new SM_RelationTypeAdded(Eventhandler_SM_Data_relationTypeAdded);
						sm_perspectiveData.sm_relationLineData.sm_relationTypeChanged += new SM_RelationTypeChanged(EventHandler_SM_Data_relationTypeChanged);
					}
				}
			}
		}

		[Browsable(true)]
		[DefaultValue(null)]
		[Category("SocialMap")]
		public SM_RelationLine sm_relationLine
		{
			get
			{
				// Returns null without base data. A base data object that is a line is used
				// directly; anything else is treated as a guid via ToString, looked up once and
				// cached until the guid differs.
				if (sm_baseData != null)
				{
					if (sm_baseData is SM_RelationLine)
					{
						_sm_relationLine = sm_baseData as SM_RelationLine;
					}
					else
					{
						if (_sm_relationLine == null || _sm_relationLine.sm_guid != sm_baseData.ToString() && sm_baseData != null)
						{
							_sm_relationLine = (SM_RelationLine)sm_perspectiveData.sm_relationLineData.sm_get(sm_baseData.ToString());
						}
					}
					return _sm_relationLine;
				}
				return null;
			}
		}
		/// <summary>
		/// SocialMap RelationData eventhandler 
		/// called when relationtype remved
		/// </summary>
		/// <param name="linie"></param>
		/// <param name="RelationResult"></param>
		private void Eventhandler_SM_Data_relationTypeRemoved(SM_RelationLine linie, SM_RelationTypeResult RelationResult)
		{
			if (sm_relationLine == null)
			{
				return;
			}
			if (sm_relationLine == linie)
			{
				// Removes the result from the local list and the combo, then refreshes the popup
				// list so a single-use type becomes available again.
				_sm_relationTypeResults.Remove(RelationResult);
				_ComboBoxRelationTypesUsed.RemoveValueFromItems(RelationResult);
				sm_reloadComboxBoxNew();
			}
		}
		/// <summary>
		/// SocialMap RelationData eventhandler 
		/// called when relationtype value changed
		/// </summary>
		/// <param name="linie"></param>
		/// <param name="RelationResult"></param>
		private void EventHandler_SM_Data_relationTypeChanged(SM_RelationLine linie, SM_RelationTypeResult RelationResult)
		{
			if (sm_relationLine == null)
			{
				return;
			}
			if (sm_relationLine == linie)
			{
				// Only results already in the local list get their combo text updated.
				if (_sm_relationTypeResults.Contains(RelationResult))
				{
					sm_updateUsedComboBoxEntry(RelationResult);
				}
			}
		}
		/// <summary>
		/// SocialMap RelationData eventhandler 
		/// called when relationtype added
		/// </summary>
		/// <param name="linie"></param>
		/// <param name="RelationResult"></param>
		private void Eventhandler_SM_Data_relationTypeAdded(SM_RelationLine linie, SM_RelationTypeResult RelationResult)
		{
			if (sm_relationLine == null)
			{
				return;
			}
			if (sm_relationLine == linie)
			{
				// The accepting handler may already have added the result, so it is added here
				// only when absent.
				if (_sm_relationTypeResults.Contains(RelationResult) == false)
				{
					_sm_relationTypeResults.Add(RelationResult);
				}
				sm_reloadComboxBoxNew();
				sm_fillcomboboxUsedRelationTypes();
				// After the rebuild, the new result's item is selected, which fills the editors
				// through the selection change handler.
				foreach (ComboBoxItemCALDARIX item in _ComboBoxRelationTypesUsed.Items)
				{
					if (item.Source == RelationResult)
					{
						_ComboBoxRelationTypesUsed.SelectedItem = item;
						break;
					}
				}
			}
		}
		/// <summary>
		/// fill complete ComboBox
		/// </summary>
		private void sm_fillcomboboxUsedRelationTypes()
		{
			_ComboBoxRelationTypesUsed.Items.Clear();
			_ComboBoxRelationTypesUsed.Text = string.Empty;
			// adding comboxbox entries
			FillComboBoxCheck check = new FillComboBoxCheck((object res) =>
			{
				// Keeps only results whose definition is neither a default social map nor a
				// default genogram type, matching the text output.
				return res is SM_RelationTypeResult && (res as SM_RelationTypeResult).sm_realtionTypeDef.sm_defaultSocialMapType == false && (res as SM_RelationTypeResult).sm_realtionTypeDef.sm_defaultGenogramType == false;
			});

			_ComboBoxRelationTypesUsed.setDataSourceCALDARIX(_sm_relationTypeResults, check);

			// Selects the first entry so the editors show it; an empty combo clears and disables
			// the editors instead.
			if (_ComboBoxRelationTypesUsed.Items.Count > 0)
			{
				_ComboBoxRelationTypesUsed.SelectedItem = _ComboBoxRelationTypesUsed.Items[0];
			}
			else
			{
				sm_fillValues(null);
			}
		}
		/// <summary>
		/// update ComboBoxItemCALDARIX item
		/// </summary>
		/// <param name="res"></param>
		private void sm_updateUsedComboBoxEntry(SM_RelationTypeResult res)
		{
			for (int i = 0; i < _ComboBoxRelationTypesUsed.Items.Count; i++)
			{
				// Items are matched by Name against the result guid, and every match gets the
				// result's long description as its text.
				if (_ComboBoxRelationTypesUsed.Items[i] is ComboBoxItemCALDARIX && (_ComboBoxRelationTypesUsed.Items[i] as ComboBoxItemCALDARIX).Name == res.sm_guid)
				{
					(_ComboBoxRelationTypesUsed.Items[i] as ComboBoxItemCALDARIX).Text = res.sm_longDescription;
				}
			}
			_ComboBoxRelationTypesUsed.Update();
		}
		public override void sm_loadComponents()
		{
			// exit if called from designer (forms editor)
			if (sm_isDesigneMode)
			{
				return;
			}
			base.sm_loadComponents();
			// The editors are cleared and disabled when the combo is empty or nothing is selected.
			if (_ComboBoxRelationTypesUsed.Items.Count == 0 || _ComboBoxRelationTypesUsed.SelectedIndex == -1)
			{
				sm_fillValues(null);
			}
		}

		public override void sm_raiseContentNeeded()
		{
			// Content requests go through sm_loadComponents, which returns early in design mode.
			sm_loadComponents();
		}


		private ComboBoxItemCALDARIX sm_addComboBoxEntry(SM_RelationTypeResult result)
		{
			if (result != null)
			{
				// The item comes from the result itself, is added and selected, and focus then
				// moves to the first enabled editor in the order from date, to date, info box.
				ComboBoxItemCALDARIX box = result.sm_comboBoxItem;

				_ComboBoxRelationTypesUsed.addComboBoxItem(box);
				_ComboBoxRelationTypesUsed.SelectedItem = box;

				if (_DateTimePickerFrom.Enabled == true)
				{
					_DateTimePickerFrom.Select();
				}
				else if (_DateTimePickerTo.Enabled == true)
				{
					_DateTimePickerTo.Select();
				}
				else if (_textBoxInfo.Enabled == true)
				{
					_textBoxInfo.Select();
				}
				return box;
			}
			return null;
		}

		[Browsable(true)]
		[Category("SocialMap")]
		public SM_RelationTypeResult sm_currentRelationTypeResult
		{
			get
			{
				// Returns null unless the selected item is a ComboBoxItemCALDARIX whose Source is
				// a result; every editor handler checks this before writing.
				if (_ComboBoxRelationTypesUsed.SelectedItem == null)
				{
					return null;
				}
				if (!(_ComboBoxRelationTypesUsed.SelectedItem is CALDARIX.Controls.DotNetBar.ComboBoxItemCALDARIX))
				{
					return null;
				}
				if (!((_ComboBoxRelationTypesUsed.SelectedItem as CALDARIX.Controls.DotNetBar.ComboBoxItemCALDARIX).Source is SM_RelationTypeResult))
				{
					return null;
				}
				return ((_ComboBoxRelationTypesUsed.SelectedItem as CALDARIX.Controls.DotNetBar.ComboBoxItemCALDARIX).Source as SM_RelationTypeResult);
			}
		}

		private void sm_fillValues(SM_RelationTypeResult index)
		{
			if (index != null)
			{


				_CurrentAddValue = true;
				// Third-party results keep labels enabled but all editing controls and the delete
				// button disabled.
				if (index.sm_isThirdParty == true)
				{
					sm_enableControls(false, true);
				}
				else
				{
					sm_enableControls(true, true);
					// The end date picker is editable only for types with a period.
					_DateTimePickerTo.Enabled = index.sm_realtionTypeDef.sm_hasPeriod;
				}
				_LabelTo.Enabled = index.sm_realtionTypeDef.sm_hasPeriod;
				if (index.sm_realtionTypeDef.sm_hasPeriod)
				{
					_LabelFrom.translationKey = "relationtype.from";
				}
				else
				{
					_LabelFrom.translationKey = "relationtype.on";
				}
				_textBoxInfo.Text = index.sm_description;
				_DateTimePickerFrom.date = index.sm_startDate;
				_DateTimePickerTo.date = index.sm_endDate;
				_CurrentAddValue = false;
			}
			else
			{
				// With no result all editors are cleared to empty values, then editors and labels
				// are all disabled.
				_CurrentAddValue = true;
				sm_enableControls(true, true);

				_ComboBoxRelationTypesUsed.Text = string.Empty;
				_textBoxInfo.Text = string.Empty;
				_DateTimePickerFrom.date = DateCALDARIX.sm_empty;
				_DateTimePickerTo.date = DateCALDARIX.sm_empty;
				sm_enableControls(false, false);

				_CurrentAddValue = false;
			}
		}

		public void sm_enableControls(bool editingControlStates, bool labelStates)
		{
			_LabelFrom.Enabled = labelStates;
			_LabelTo.Enabled = labelStates;
			_LabelInfo.Enabled = labelStates;
			_LabelRemove.Enabled = labelStates;
			_DateTimePickerTo.Enabled = editingControlStates;
			_DateTimePickerFrom.Enabled = editingControlStates;
			_textBoxInfo.Enabled = editingControlStates;
			_RoundButtonDel.Enabled = editingControlStates;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		~SM_PropertyWindowRelationTypes()
		{
			Dispose(false);
		}

		/// <summary>
		/// When disposing, releases the designer components, the data layer subscriptions and the
		/// add popup; Dispose(false) from the finalizer does nothing here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (sm_perspectiveData != null)
				{
					sm_perspectiveData.sm_relationLineData.sm_relationTypeRemoved -= new SM_RelationTypeRemoved(Eventhandler_SM_Data_relationTypeRemoved);
					sm_perspectiveData.sm_relationLineData.sm_relationTypeAdded -= new SM_RelationTypeAdded(Eventhandler_SM_Data_relationTypeAdded);
					sm_perspectiveData.sm_relationLineData.sm_relationTypeChanged -= new SM_RelationTypeChanged(EventHandler_SM_Data_relationTypeChanged);
				}
				if (_RelationAddPopUp != null)
				{
					_RelationAddPopUp.Dispose();
				}
				base.Dispose(disposing);
			}
		}

		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#region events from windows designer

		private void EventHandler_DateTimePickerFrom_sm_dateChanged(object sender, EventArgs e)
		{
			if (sm_currentRelationTypeResult == null)
			{
				return;
			}
			// Each editor writes straight into the selected result and then reports it through
			// sm_onContentChanged.
			sm_currentRelationTypeResult.sm_startDate = _DateTimePickerFrom.date;
			sm_onContentChanged(sm_currentRelationTypeResult);
		}

		private void EventHandler_DateTimePickerTo_sm_dateChanged(object sender, EventArgs e)
		{
			if (sm_currentRelationTypeResult == null)
			{
				return;
			}
			sm_currentRelationTypeResult.sm_endDate = _DateTimePickerTo.date;
			sm_onContentChanged(sm_currentRelationTypeResult);
		}

		private void EventHandler_TextBoxInfo_TextChanged(object sender, EventArgs e)
		{
			if (sm_currentRelationTypeResult == null)
			{
				return;
			}
			sm_currentRelationTypeResult.sm_description = _textBoxInfo.Text;
			sm_onContentChanged(sm_currentRelationTypeResult);
		}

		private void EventHandler_ComboBoxRelationTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Reselecting a result loads its values into the editors with change reporting
			// suppressed.
			sm_fillValues(this.sm_currentRelationTypeResult);
		}

		private void EventHandler_ButtonAdd_Click(object sender, EventArgs e)
		{
			// button is disabled or relation is empty
			if (sm_window == null)
			{
				// Without a window the add button is disabled and no popup opens.
				this._RoundButtonOpen.Enabled = false;
				return;
			}
			// if popup hide and press button
			// show popup can't not clicked
			if (_JustHidePopup >= DateTime.Now.Ticks - 2000 * 1000)
			{
				// Ticks are 100 ns, so 2000 * 1000 ticks is 0.2 seconds: a click within that time
				// after the popup lost activation is ignored, because the click that hid the popup
				// would otherwise reopen it at once. An active popup sets the value to -1, which
				// never blocks.
				return;
			}

			if (_RoundButtonOpen.buttonStyle == RoundButtonStyles.Add)
			{

				// A disposed popup is dropped so a new one is created and wired.
				if (_RelationAddPopUp != null && (_RelationAddPopUp.IsDisposed == true || _RelationAddPopUp.Disposing == true))
				{
					_RelationAddPopUp = null;
				}
				if (_RelationAddPopUp == null)
				{
					_RelationAddPopUp = new SM_PropertyWindowRelationTypesPopUp();
					_RelationAddPopUp.sm_window = sm_window;
					_RelationAddPopUp.sm_parentControl = this;

					_RelationAddPopUp.sm_activedChanged += new SocialMap.Core.Controls.Popups.SM_ActivedChanged(EventHandler_RelationAddPopUp_ActivedChanged);
					_RelationAddPopUp.sm_accepting += new SocialMap.Core.Controls.Popups.SM_AcceptingPopUp(EventHandler_RelationAddWindow_Accepting);
					_RelationAddPopUp.Show();
				}

				// The popup's type list is refreshed on every open, since used types change the
				// allowed choices.
				sm_reloadComboxBoxNew();
				_RoundButtonOpen.buttonStyle = RoundButtonStyles.Exchange;
				_RelationAddPopUp.BringToFront();
				_RelationAddPopUp.Show();
			}
		}

		private void EventHandler_RelationAddPopUp_ActivedChanged(SocialMap.Core.Controls.Popups.SM_PopUpDraft sender, EventArgs e)
		{
			if (_RelationAddPopUp.sm_isActive)
			{
				_RoundButtonOpen.buttonStyle = RoundButtonStyles.Exchange;
				// The button shows the exchange style while the popup is active and returns to the
				// add style when it deactivates, recording the time for the click guard.
				_JustHidePopup = -1;
			}
			else
			{
				_RoundButtonOpen.buttonStyle = RoundButtonStyles.Add;
				_JustHidePopup = DateTime.Now.Ticks;
			}
		}

		private void sm_reloadComboxBoxNew()
		{
			// The popup list is refilled only while the popup exists and is visible.
			if (_RelationAddPopUp == null)
			{
				return;
			}
			if (_RelationAddPopUp.Visible)
			{
				sm_fillComboBoxNew(_relationTypes, _RelationAddPopUp._comboBoxRelationtypes);
			}
		}

		private void EventHandler_RelationAddWindow_Accepting(SocialMap.Core.Controls.Popups.SM_PopUpDraft sender, EventArgs e)
		{
			// Nothing happens if no definition was chosen in the popup.
			if (_RelationAddPopUp.sm_selectedRelationTypeDefinition == null)
			{
				return;
			}
			SM_RelationTypeResult res = new SM_RelationTypeResult(_RelationAddPopUp.sm_selectedRelationTypeDefinition);
			// The result is added to the local list and the combo only when the data layer accepts
			// it and the added event has not already done so.
			if (sm_perspectiveData.sm_relationLineData.sm_addRelationType(_sm_relationLine, res) == false)
			{
				// When the data layer refuses the type, a message box is shown and nothing is
				// added locally.
				SM_MessageBoxFunctions.showMessageBox(new OperationCanceledException("can't add relationtype to relation"));
				return;
			}
			if (_sm_relationTypeResults.Contains(res) == false)
			{
				_sm_relationTypeResults.Add(res);
				sm_addComboBoxEntry(res);
			}
		}

		private void EventHandler_RoundButtonDel_Click(object sender, EventArgs e)
		{
			// Removal goes through the data layer; the removed event then updates the local list
			// and the combo.
			sm_perspectiveData.sm_relationLineData.sm_removeRelationType(sm_relationLine, sm_currentRelationTypeResult, true);
		}
		#endregion
		#region LanguageAndPlugin

		public string sm_propName
		{
			get
			{
				return "relationtypes";
			}
		}
		System.Version CALDARIX.Interfaces.IPlugin.minimumCoreVersion
		{
			get { return new System.Version(2, 0, 0, 1465);; }
		}

		string CALDARIX.Interfaces.IPlugin.name
		{
			get { return "propertywindowcontrol_+" + sm_propName; }
		}
		#endregion
		/// <summary>
		/// create columns in panel control results table
		/// </summary>
		/// <param name="dgv"></param>
		public override void sm_createColumnInDataGridView(SM_DataGridView dgv)
		{
			if (dgv == null || dgv.Disposing || dgv.IsDisposed)
			{
				return;
			}
			// Both columns are added only once per grid, using the image column name as the
			// marker.
			if (!dgv.Columns.Contains(IMAGE_COLUMN))
			{
				MethodInvoker action = null;
				SM_DataGridViewImageColumn col1 = new SM_DataGridViewImageColumn();
				col1.translationKey = IMAGE_COLUMN;
				col1.translationNameSpace = this.sm_propertyWindowData.translationNameSpace;
				col1.Name = col1.translationKey;
				col1.ReadOnly = true;
				// The image column is read-only and frozen, so it stays visible when the grid
				// scrolls sideways.
				col1.Width = 135;
				col1.Frozen = true;

				SM_DataGridViewTextBoxColumn col2 = new SM_DataGridViewTextBoxColumn();
				col2.translationKey = SM_LabelDescription.translationKey;
				col2.translationNameSpace = this.sm_propertyWindowData.translationNameSpace;
				col2.Name = SM_LabelDescription.translationKey;
				col2.ReadOnly = true;
				col2.Width = 155;
				// Columns are added on the grid's own thread when called from another thread.
				if (dgv.InvokeRequired)
				{
					dgv.Invoke((MethodInvoker)(action ?? (action = ()=>
					{

						dgv.Columns.Add(col1);
						dgv.Columns.Add(col2);
					})));
				}
				else
				{
					dgv.Columns.Add(col1);
					dgv.Columns.Add(col2);
				}
			}
			base.sm_createColumnInDataGridView(dgv);
		}
		public override void sm_fillToDataGridView(SM_DataGridView dgv, int row)
		{
			// Content is loaded first when no line has been resolved yet.
			if (_sm_relationLine == null)
			{
				sm_raiseContentNeeded();
			}
				// Cells are always written through Invoke, using the column names created in
				// sm_createColumnInDataGridView, with the line's small icon and the grid text.
				dgv.Invoke((MethodInvoker)(()=>
			{
				dgv.Rows[row].Cells[IMAGE_COLUMN].Value = sm_relationLine.sm_iconSmall;
				dgv.Rows[row].Cells[IMAGE_COLUMN].ReadOnly = true;
				dgv.Rows[row].Cells[SM_LabelDescription.translationKey].Value = sm_gridText;
				dgv.Rows[row].Cells[SM_LabelDescription.translationKey].ReadOnly = true;
			}));
		}
	}
}
