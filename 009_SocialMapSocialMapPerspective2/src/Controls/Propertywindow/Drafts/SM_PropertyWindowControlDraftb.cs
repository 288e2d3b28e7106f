/*
 * Hosts one labelled property field of a property window and links its editor to outside code
 * through two events: "content needed", to fetch a value and access rights, and "content changed",
 * to report edits. Setting sm_propertyWindowData names the control, sets translation data on its
 * labels and applies the model's property collection to its own properties by reflection.
 * sm_loadComponents then raises "content needed", passes the result to sm_setValue and subscribes
 * to view-state changes of the window data, which it removes again on dispose. Access rights from
 * the event drive read-only state, enabled state, visibility and clearing of the value. The
 * _CurrentAddValue flag keeps writes made by the code from being reported as user edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SocialMap.Core.Controls.Subcontrols;
using SocialMap.Core.Functions;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts
{
	/// <summary>
	/// Dies ist das eigentliche Control Template - Poperty-Eigenschaften-Fenster
	/// Erneut besteht das Control (repräsentierende einen Feldtyp aus {@link SM_PropertyWindowPropertyDataModel} aus einem Panel, mit dem 
	/// Label und dem Inhalt
	/// </summary>
	public class SM_PropertyWindowControlDraftb : SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts.SM_PropertyWindowControlDrafta
	{
		#region Events
		/// <summary>
		/// event - changed the value in the editable area
		/// </summary>
		public event SM_PropertyPanelContentChanged sm_contentChangedEventHandler;
		/// <summary>
		/// event - needed the value from the backend
		/// </summary>
		public event SM_PropertyPanelContentNeeded sm_contentNeededEventHandler;

		private bool _sm_useNeededEvent = true;
		private bool _sm_useChangedEvent = true;
		protected bool _IsSelectable = true;
		/// <summary>
		/// True while the code itself writes sm_value; both sm_onContentChanged overloads raise
		/// nothing while it is set, so programmatic writes are not reported as edits.
		/// </summary>
		protected bool _CurrentAddValue;
		private bool _sm_obsolete;
		private bool _sm_allowThreading;
		/// <summary>
		/// Holds the last result of sm_onContentNeeded and is exposed through sm_valueData.
		/// </summary>
		private SM_PropertyWindowValueAccessData _sm_valueData;
		private SM_PropertyWindowModel _sm_propertyWindowData;
		private SM_PropertyWindowGroupData _sm_propertyWindowGroupData;

		protected SM_AccessRightViewModel _AccessRights;
		private object _sm_baseData;
		protected object _DataSource;
		#endregion

		#region constructors

		public SM_PropertyWindowControlDraftb()
		{
			sm_visualisation = true;
		}

		public override void sm_init()
		{
			base.sm_init();

			Disposed += EventHandler_Disposed;
		}

		#endregion

		#region properties

		/// <summary>
		/// darf das control hinzugefügt werden
		/// </summary>
		public virtual bool sm_allowAdding
		{
			get { return true; }
		}

		/// <summary>
		/// Ist dieses Control/Content veraltet, bzw. wurde bereits ersetzt
		/// </summary>
		[Description("Ist dieses Control/Content veraltet, bzw. wurde bereits ersetzt")]
		[DefaultValue(false)]
		[Browsable(true)]
		[Category("SocialMap")]
		public bool sm_obsolete
		{
			get { return _sm_obsolete; }
			set
			{
				_sm_obsolete = value;
				// Only a true value changes the look; the control is disabled, shows the wait
				// cursor and its description label turns dark red.
				if (_sm_obsolete)
				{
					Enabled = false;
					Cursor = Cursors.WaitCursor;
					SM_LabelDescription.ForeColor = Color.DarkRed;
				}
			}
		}

		/// <summary>
		/// beim find von Elementen, wird ein neuer Thread benutzt?
		/// </summary>
		public bool sm_allowThreading
		{
			// Threading is used only when both this control's own setting and the global
			// SM_Variablen.CURRENT_USE_THREADING are true.
			get { return _sm_allowThreading && SM_Variablen.CURRENT_USE_THREADING; }
			set { _sm_allowThreading = value; }
		}

		#endregion

		#region Eventhandlers

		private void EventHandler_Disposed(object sender, EventArgs e)
		{
			// Removes the view-state subscription added in sm_loadComponents, so the window data
			// no longer calls into a disposed control.
			if (sm_window != null)
				sm_window.sm_data.sm_viewStateChanged -= EventHandler_DatenBasis_ChangedViewState;
		}


		protected virtual void sm_onChangedAccess()
		{
		}

		protected virtual void sm_onContentChanged(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowModel propertyWindowData, object value)
		{
			if (!_sm_useChangedEvent) return;
			if (sender == null) return;
			// With no model passed in, the control's own model is used; if it has none either,
			// nothing is raised.
			if (propertyWindowData == null) propertyWindowData = sm_propertyWindowData;

			if (propertyWindowData == null) return;

			// The handler check comes before the value data is built, so no
			// SM_PropertyWindowValueData is created when nobody listens.
			if (sm_contentChangedEventHandler != null && !_CurrentAddValue)
				sm_onContentChanged(sender, new SM_PropertyWindowValueData(propertyWindowData, value));
		}

		protected virtual void sm_onContentChanged(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueData data)
		{
			if (!_sm_useChangedEvent) return;
			if (sender == null) return;
			if (data == null) return;

			if (sm_contentChangedEventHandler != null && !_CurrentAddValue)
				sm_contentChangedEventHandler(sender, data);
		}

		protected virtual void sm_onContentChanged(SM_PropertyWindowModel propertyWindowData, object value)
		{
			sm_onContentChanged(this, propertyWindowData, value);
		}


		/// <summary>
		/// Soll sich das control selbst managen(false) oder die standardevennts benutzen(true)
		/// </summary>
		[Description("Soll sich das control selbst managen(false) oder die standardevennts benutzen(true)")]
		[Category("SocialMap")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool sm_useNeededEvent
		{
			get { return _sm_useNeededEvent; }
			set { _sm_useNeededEvent = value; }
		}

		/// <summary>
		/// Soll sich das control selbst managen(false) oder die standardevennts benutzen(true)
		/// </summary>
		[DefaultValue(true)]
		[Description("Soll sich das control selbst managen(false) oder die standardevennts benutzen(true)")]
		[Category("SocialMap")]
		[Browsable(true)]
		public bool sm_useChangedEvent
		{
			get { return _sm_useChangedEvent; }
			set { _sm_useChangedEvent = value; }
		}

		/// <summary>
		/// für den designer
		/// </summary>
		public virtual void sm_raiseContentNeeded()
		{
		}

		/// <summary>
		/// für den designer
		/// </summary>
		public virtual void sm_raiseContentChanged()
		{
			// Clears _CurrentAddValue only for this call so the current value is always reported,
			// then puts back the earlier state.
			bool current = _CurrentAddValue;
			_CurrentAddValue = false;
			sm_onContentChanged(this, sm_propertyWindowData, sm_value);
			_CurrentAddValue = current;
		}

		#endregion

		#region base

		public override void sm_loadComponents()
		{
			// sm_onContentNeeded returns null when the needed event is off or has no handler, so
			// sm_setValue can get null here.
			sm_setValue(Name, sm_onContentNeeded(this, sm_propertyWindowData));
			_OldSize = Size;
			sm_setSize();
			if (!sm_isDesigneMode)
			{
				if (sm_window != null)
				{
					// Removing before adding keeps a single subscription when sm_loadComponents
					// runs more than once.
					sm_window.sm_data.sm_viewStateChanged -= EventHandler_DatenBasis_ChangedViewState;
					sm_window.sm_data.sm_viewStateChanged += EventHandler_DatenBasis_ChangedViewState;
				}
				sm_setToolTip();
			}
		}

		[DefaultValue(true)]
		[Category("SocialMap")]
		public bool sm_visualisation { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SocialMap")]
		public virtual object sm_value
		{
			get
			{
				// The value is the Text of the first child of _PanelControlBase3, or an empty
				// string when that panel has no child.
				if (_PanelControlBase3.Controls.Count > 0 && _PanelControlBase3.Controls[0] != null)
					return _PanelControlBase3.Controls[0].Text;
				return string.Empty;
			}
			set
			{
				// The flag is set around the write so that change handlers fired by the Text
				// assignment do not raise sm_contentChangedEventHandler; a null value leaves the
				// text unchanged.
				_CurrentAddValue = true;
				if (_PanelControlBase3.Controls.Count > 0 && value != null && _PanelControlBase3.Controls[0] != null)
					_PanelControlBase3.Controls[0].Text = value.ToString();
				_CurrentAddValue = false;
			}
		}

		protected virtual SM_PropertyWindowValueAccessData sm_onContentNeeded(SM_PropertyWindowModel propertyWindowData)
		{
			return sm_onContentNeeded(this, propertyWindowData);
		}

		protected virtual SM_PropertyWindowValueAccessData sm_onContentNeeded(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueAccessData valuedata)
		{
			// Passes the caller's value data to the handler, which fills it in place, and returns
			// that same object; null means no handler ran.
			if (!_sm_useNeededEvent) return null;
			if (sender == null) return null;
			if (sm_contentNeededEventHandler == null) return null;
			//Event aufrufen
			sm_contentNeededEventHandler(sender, valuedata);
			return valuedata;
		}

		protected virtual SM_PropertyWindowValueAccessData sm_onContentNeeded(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowModel propertyWindowData)
		{
			if (!_sm_useNeededEvent) return null;
			if (sender == null) return null;
			if (sm_contentNeededEventHandler == null) return null;
			//Event aufrufen, Daten holen
			_sm_valueData = new SM_PropertyWindowValueAccessData(propertyWindowData);
			sm_contentNeededEventHandler(sender, _sm_valueData);
			//Rechte zurückgeben
			sm_accessRights = _sm_valueData.sm_accessRights;
			return _sm_valueData;
		}

		public SM_PropertyWindowValueAccessData sm_valueData
		{
			get { return _sm_valueData; }
		}

		/// <summary>
		/// gibt es einen Aenderung im Viewstate ? ==> Berechtigungen überprüfen
		/// </summary>
		/// <param name="NewViewState">Aktiver Viewstate</param>
		private void EventHandler_DatenBasis_ChangedViewState(SM_ViewStates NewViewState)
		{
			// Before a model is assigned there is nothing to check rights for, so the view-state
			// change is ignored.
			if (_sm_propertyWindowData == null) return;
			//raise the event
			sm_raiseContentNeeded();

			//operate
			sm_onChangedAccess();
		}

		[Category("SocialMap")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		public virtual SM_PropertyWindowModel sm_propertyWindowData
		{
			get { return _sm_propertyWindowData; }
			set
			{
				_sm_propertyWindowData = value;
				// The model's guid becomes the control Name, and sm_loadComponents passes that
				// Name to sm_setValue.
				Name = value.sm_guid;
				if (SM_LabelDescription != null)
					SM_LabelDescription.translationKey = _sm_propertyWindowData.sm_name;
				if (_PanelLabels2 != null)
					for (int i = 0; i < _PanelLabels2.Controls.Count; i++)
						if (_PanelLabels2.Controls[i] is CALDARIX.Controls.Forms.LabelCALDARIX)
							(_PanelLabels2.Controls[i] as CALDARIX.Controls.Forms.LabelCALDARIX).translationNameSpace = value.sm_parentGroup.sm_elementType.ToString();

				// Runs last, after the model is stored, because sm_configure reads
				// _sm_propertyWindowData.
				sm_configure();
			}
		}

		[Category("SocialMap")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual SM_PropertyWindowGroupData sm_propertyWindowGroupData
		{
			get { return _sm_propertyWindowGroupData; }
			set { _sm_propertyWindowGroupData = value; }
		}

		/// <summary>
		/// Achtung: überschreiben & damit SelectedIndex im Fenster zuweisbar.
		/// </summary>
		[Browsable(true)]
		[Category("SocialMap")]
		public virtual bool SM_IsSelectable
		{
			get
			{
				return _IsSelectable;
			}

			set
			{
				_IsSelectable = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(true)]
		[Category("SocialMap")]
		public SM_AccessRightViewModel sm_accessRights
		{
			get
			{
				// A missing rights object is replaced by AccessNone through the setter, so the
				// first read also applies that object's read-only, Enabled and Visible effects and
				// raises sm_onChangedAccess.
				if (_AccessRights == null)
					sm_accessRights = SM_AccessRightViewModel.AccessNone;
				return _AccessRights;
			}

			set
			{
				// Rights are applied only for a non-null value; a null assignment keeps the
				// previous rights.
				if (value == null) return;

				//do not overwrite read only by definition in addon-file
				if (_sm_propertyWindowData.sm_propertyCollection == null ||
					!_sm_propertyWindowData.sm_propertyCollection.ContainsKey("sm_readOnly") ||
					_sm_propertyWindowData.sm_propertyCollection["sm_readOnly"] == null ||
					(_sm_propertyWindowData).sm_propertyCollection["sm_readOnly"].ToString().ToLower() != "true")
				{
					//change readonly from view rights
					sm_readOnly = !value.Create || !value.Change || !value.Read;
				}

				//wenn er nicht lesen darf, dann muss das Feld geleert werden
				if (!value.Read)
				{
					// The field is cleared under the _CurrentAddValue flag, so clearing it for
					// missing read rights is not reported as a user edit.
					_CurrentAddValue = true;
					sm_value = string.Empty;
					_CurrentAddValue = false;
				}
				//hide or show and enable or disable
				Enabled = value.Enabled;
				// Visible and Enabled come straight from the rights object and override any
				// earlier setting.
				Visible = value.Visible;

				//set the rights object
				_AccessRights = value;

				//raise the event
				sm_onChangedAccess();
			}
		}

		protected virtual void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
		{
		}

		[Browsable(true)]
		[Category("SocialMap")]
		[DefaultValue(null)]
		public virtual object sm_baseData
		{
			get { return _sm_baseData; }
			set { _sm_baseData = value; }
		}

		[Browsable(true)]
		[DefaultValue(null)]
		[Category("SocialMap")]
		public virtual object SM_DataSource
		{
			get { return _DataSource; }
			set { _DataSource = value; }
		}

		#endregion

		#region Property-Daten

		public virtual DataSet sm_getPrintingDataSet()
		{
			return null;
		}

		/// <summary>
		/// liest die properties aus der SM_PropertyWindowModel aus, und setzt damit sich selbst
		/// </summary>
		private void sm_configure()
		{
			// Each entry of the model's property collection is a property name on this control, or
			// on a derived class found through GetType, mapped to a value in text form.
			if (_sm_propertyWindowData == null)
				return;
			System.Collections.Hashtable table = _sm_propertyWindowData.sm_propertyCollection;
			if (table.Count == 0)
				return;
			CALDARIX.Helpers.DebugLogbook.write(CALDARIX.Helpers.LogbookActions.MethodStart);
			foreach (System.Collections.DictionaryEntry pair in table)
				if (pair.Value != null)
					try
					{
						// Each entry sits in its own try, so a failing entry is logged and the
						// loop goes on with the next one.
						PropertyInfo prop = this.GetType().GetProperty(pair.Key.ToString());
						object val = null;
						if (prop != null)
							if (prop.CanWrite)
							{
								// Entries whose text is empty are skipped without a log entry.
								if (!string.IsNullOrEmpty(pair.Value.ToString()))
								{
									if (prop.PropertyType == typeof(Color)) val = sm_convertToColor(pair.Value.ToString());
									else if (prop.PropertyType == typeof(int))
									{
										int nr;
										// Text that is not a whole number, for example "12px",
										// leaves val null, and the exception below logs it.
										if (int.TryParse(pair.Value.ToString(), out nr)) val = nr;
									}
									else if (prop.PropertyType.IsEnum)
									{
										// Enum.IsDefined is checked first, so only a defined
										// member name or value is parsed; anything else leaves val
										// null and is logged.
										if (Enum.IsDefined(prop.PropertyType, pair.Value)) val = Enum.Parse(prop.PropertyType, pair.Value.ToString());
									}
									else if (prop.PropertyType == typeof(bool))
									{
										// Only "true", "1", "false" and "0", in any case, are
										// accepted for bool properties; "yes" leaves val null and
										// is logged.
										string p = pair.Value.ToString().ToLower();
										if (p == "true" || p == "1") val = true;
										else if (p == "false" || p == "0") val = false;
									}
									else val = pair.Value.ToString();
									// Any other property type gets the raw string; if the property
									// is not a string, SetValue throws and the catch logs it.
									if (val != null) prop.SetValue(this, val, null);
									else throw (new Exception("can't set value to property \"" + pair.Key + ", because ist's null"));
								}
							}
							else throw (new Exception("can't set property \"" + pair.Key + "= " + val + "\", property is readonly "));
						else throw (new Exception("can't find property \"" + pair.Key + " in " + this.GetType()));
					}
					catch (Exception ex)
					{
						CALDARIX.Helpers.DebugLogbook.write(ex);
					}
			CALDARIX.Helpers.DebugLogbook.write(CALDARIX.Helpers.LogbookActions.MethodEnd);
		}

		/// <summary>
		/// konvertiert einen String in color für sm_configure
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private Color sm_convertToColor(string value)
		{
			int nr;
			// A number is read as packed ARGB, so "-65536" gives 0xFFFF0000, an opaque red.
			if (int.TryParse(value, out nr))
				return Color.FromArgb(nr);
			value = value.ToLower().Trim();
			// Names are compared in lower case after trimming; the first KnownColor name, in enum
			// order, that equals the value or ends it is taken.
			string name = new List<string>(Enum.GetNames(typeof(KnownColor))).Find(color =>
			{
				color = color.ToLower();
				return color == value || value.EndsWith(color);
			});
			return Color.FromKnownColor((KnownColor)Enum.Parse(typeof(KnownColor), name));
		}

		protected virtual void sm_setToolTip()
		{
			if (sm_propertyWindowData == null || _sm_toolTip == null) return;
			if (IsDisposed || Disposing) return;
			// A tooltip is set only when the description label uses translation, and only while
			// the control is not disposed or being disposed.
			if (SM_LabelDescription.useTranslation)
				_sm_toolTip.SetToolTip(this, sm_propertyWindowData.sm_labelToolTip);
		}

		#endregion

		#region componentdesigner

		/// <summary>
		/// Attaches enter/leave forwarding to both inner panels and to every child added to them
		/// later, and detaches it again when a child is removed.
		/// </summary>
		private void InitializeComponent()
		{
			_PanelLabels2.SuspendLayout();
			SuspendLayout();
			// 
			// _PanelControlBase3
			// 
			_PanelControlBase3.Size = new Size(302, 137);
			_PanelControlBase3.ControlAdded += EventHandler_PanelControlBase3_ControlAdded;
			_PanelControlBase3.Leave += EventHandler_SubControls_Leave;
			_PanelControlBase3.Enter += EventHandler_SubControls_Enter;
			_PanelControlBase3.ControlRemoved += EventHandler_PanelControlBase3_ControlRemoved;
			// 
			// _PanelLabels2
			// 
			_PanelLabels2.ControlAdded += EventHandler_PanelLabels2_ControlAdded;
			_PanelLabels2.Leave += EventHandler_SubControls_Leave;
			_PanelLabels2.Enter += EventHandler_SubControls_Enter;
			_PanelLabels2.ControlRemoved += EventHandler_PanelLabels2_ControlRemoved;
			// 
			// SM_PropertyWindowControlDraftb
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			Name = "SM_PropertyWindowControlDraftb";
			sm_showable = false;
			_PanelLabels2.ResumeLayout(false);
			ResumeLayout(false);
		}
		protected void EventHandler_SubControls_Enter(object sender, EventArgs e)
		{
			// Focus entering any inner panel or child raises this control's own Enter event, so
			// outside code sees the field as a single control.
			OnEnter(e);
		}

		protected void EventHandler_SubControls_Leave(object sender, EventArgs e)
		{
			OnLeave(e);

		}

		private void EventHandler_PanelControlBase3_ControlAdded(object sender, ControlEventArgs e)
		{
			e.Control.Enter += EventHandler_SubControls_Enter;
			e.Control.Leave += EventHandler_SubControls_Leave;
		}

		private void EventHandler_PanelLabels2_ControlAdded(object sender, ControlEventArgs e)
		{
			e.Control.Enter += EventHandler_SubControls_Enter;
			e.Control.Leave += EventHandler_SubControls_Leave;
		}

		private void EventHandler_PanelControlBase3_ControlRemoved(object sender, ControlEventArgs e)
		{
			e.Control.Enter -= EventHandler_SubControls_Enter;
			e.Control.Leave -= EventHandler_SubControls_Leave;
		}

		private void EventHandler_PanelLabels2_ControlRemoved(object sender, ControlEventArgs e)
		{
			e.Control.Enter -= EventHandler_SubControls_Enter;
			e.Control.Leave -= EventHandler_SubControls_Leave;
		}

		#endregion

		#region all DataGridView-overloads

		/// <summary>
		/// will be called before the columns are filled
		/// </summary>
		/// <param name="dgv"></param>
		public virtual void sm_createColumnInDataGridView(SM_DataGridView dgv)
		{
		}

		protected virtual bool sm_allowFillToDataGridView(SM_DataGridView dgv)
		{
			// Filling needs a grid column named after the property's sm_name.
			if (!dgv.Columns.Contains(sm_propertyWindowData.sm_name))
				return false;
			// Filling also needs this control's element type and the parent group's element type
			// to be in the same category: both containers, both objects or both relations.
			return (SM_SocialMapFunctions.sm_isContainerElementType(sm_elementType) && SM_SocialMapFunctions.sm_isContainerElementType(sm_propertyWindowData.sm_parentGroup.sm_elementType))
			       || (SM_SocialMapFunctions.sm_isObjectElementType(sm_elementType) && SM_SocialMapFunctions.sm_isObjectElementType(sm_propertyWindowData.sm_parentGroup.sm_elementType))
			       || (SM_SocialMapFunctions.sm_isRelationElementType(sm_elementType) && SM_SocialMapFunctions.sm_isRelationElementType(sm_propertyWindowData.sm_parentGroup.sm_elementType));
		}

		/// <summary>
		/// will be called for filling the gridview
		/// </summary>
		/// <param name="dgv"></param>
		/// <param name="row"></param>
		public virtual void sm_fillToDataGridView(SM_DataGridView dgv, int row)
		{

		}

		/// <summary>
		/// will be called after the columns are filled
		/// </summary>
		/// <param name="dgv"></param>
		public virtual void sm_removeColumnFromDataGridView(SM_DataGridView dgv)
		{
		}

		#endregion
	}
}
