/*
 * Lists an element's indicator results as stacked, bordered panels, each holding a read-only name
 * box and either a property-window control or a trackbar. sm_init must run first, because it
 * creates the two lists that track the hosted controls. sm_loadComponents finds the element and
 * then refreshes the header text and the panels. When the indicator dialog closes with OK, its
 * selection removes, updates or adds indicators through the perspective data, and the same refresh
 * runs again. ToString reloads first and then writes the panels as indented text for export.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;
using System.Text;
using CALDARIX.Helpers;
using SocialMap.SocialMapPerspective2.Maincontrols;
using System;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
	/// <summary>
	/// Listet die Indikatoren eines Elements als Subcontrol auf
	/// </summary>
	public class SM_PropertyWindowIndicatorBox : SM_PropertyWindowListingBoxDraft, IPropertyWindowLoader, IDisposable
	{
		#region Fields

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Das übergeordnete Element (bei Symptomen das angehängte Objekt)
		/// </summary>
		protected SM_SocialMapElementDraft _parentElement;

		#endregion Fields

		#region Lists

		/// <summary>
		/// Holds the property-window controls hosted in panels, so the button handler can find one
		/// by Name and push a new value into it; sm_showListingContent takes entries out when it
		/// disposes their panel.
		/// </summary>
		List<SM_PropertyWindowControlDraftb> _propertyWindowControls;
		/// <summary>
		/// Holds the hosted trackbars; the button handler finds one by the guid of its track-data
		/// definition.
		/// </summary>
		List<SM_Trackbar> _propertyWindowTrackbars;

		#endregion Lists

		#region Methods

		/// <summary>
		/// Suspends layout on the base panels and on this control, sets fixed sizes and resumes
		/// without a forced layout pass; the starting height of 24 is the base that each added
		/// panel's height is added to.
		/// </summary>
		private void InitializeComponent()
		{
			_PanelControlBase3.SuspendLayout();
			_PanelLabels2.SuspendLayout();
			this.SuspendLayout();
			// 
			// _buttonShowWindow
			// 
			this._buttonShowWindow.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this._buttonShowWindow.FlatAppearance.BorderSize = 0;
			this._buttonShowWindow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this._buttonShowWindow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this._buttonShowWindow.Location = new System.Drawing.Point(180, 0);
			// 
			// _PanelControlBase3
			// 
			this._PanelControlBase3.Size = new System.Drawing.Size(200, 22);
			// 
			// _SM_LabelDescription
			// 
			this.SM_LabelDescription.Size = new System.Drawing.Size(206, 22);
			// 
			// _PanelLabels2
			// 
			this._PanelLabels2.Size = new System.Drawing.Size(206, 22);
			// 
			// SM_PropertyWindowIndicatorBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SM_PropertyWindowIndicatorBox";
			this.Size = new System.Drawing.Size(200, 24);
			_PanelControlBase3.ResumeLayout(false);
			_PanelLabels2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion Methods


		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public SM_PropertyWindowIndicatorBox()
		{
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Initializes this class.
		/// </summary>
		public override void sm_init()
		{
			Language.LoadFile("SocialMap.Core.Controls.Subcontrols.SM_PropertyWindowIndicatorBox.lang.xml", false);
			base.sm_init();

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The lists are created here and not in the constructor, so Add, Remove and Find in
			// the other methods need sm_init to have run first.
			_propertyWindowControls = new List<SM_PropertyWindowControlDraftb>();
			_propertyWindowTrackbars = new List<SM_Trackbar>();
		}

		/// <summary>
		/// Lädt diese Komponente
		/// </summary>
		public override void sm_loadComponents()
		{
			// The listing is refreshed only when base data is attached; for symptom and object
			// types it also needs the element lookup by the base data's string form to succeed,
			// otherwise the method returns without a refresh.
			base.sm_loadComponents();

			//Hat ein Element angehängt?
			if (this.sm_baseData != null)
			{
				//ist es ein Symptom oder Objekt?
				if (this.sm_elementType == SM_ElementTypes.symptom || SM_SocialMapFunctions.sm_isObjectElementType(this.sm_elementType))
				{
					//dann gebe das Objekt zurück
					this._element = this.sm_perspectiveData.sm_objektsData.sm_getAsObjekt(base.sm_baseData.ToString());

					//ist das Objekt vorhanden?
					if (this._element == null) return;

					//wenn es ein Symtpom ist, können spezielle Indikatoren hinzugefügt werden
					if (this._element.sm_elementType == SM_ElementTypes.symptom)
						this._parentElement = (this._element as SM_Objekte).sm_attachedParent;
					else
						this._parentElement = this._element;
				}

				//lade entsprechende Daten
				sm_showListingInformation();
				// The header comes first, then the content; even when sm_showListingInformation
				// disables the control because no indicators are defined, the panels are still
				// reconciled.
				sm_showListingContent();
			}
		}

		/// <summary>
		/// Lädt den Inhalt neu.
		/// </summary>
		public override void sm_raiseContentNeeded()
		{
			base.sm_raiseContentNeeded();

			// Runs the base handler, then a full reload, so the header and panels reflect the
			// element's current data.
			this.sm_loadComponents();
		}

		/// <summary>
		/// We overload the ToString method, so that we can output these information for an export
		/// </summary>
		/// <returns>The formatted value</returns>
		public override string ToString()
		{
			// Reloading first makes the export match the element's current data; as a side effect,
			// panels may be added or removed and Height may change.
			this.sm_loadComponents();

			StringBuilder builder = new StringBuilder();

			builder.Append(this.SM_LabelDescription.Text);
			builder.Append(":");
			builder.Append(Environment.NewLine);

			// Each child is a panel from sm_createBaseControl: the name TextBox plus one value
			// control. BringToFront moves the value control to index 0, so indices 0 and 1 are
			// both checked for each type; the as-cast gives null when neither index matches.
			foreach (var control in _panelControls.Controls)
			{
				TextBox textBox = (control as Control).Controls[0] is TextBox ? (control as Control).Controls[0] as TextBox : (control as Control).Controls[1] as TextBox;
				SM_Trackbar trackbar = (control as Control).Controls[0] is SM_Trackbar ? (control as Control).Controls[0] as SM_Trackbar : (control as Control).Controls[1] as SM_Trackbar;
				SM_PropertyWindowControlDraftb propertywindow = (control as Control).Controls[0] is SM_PropertyWindowControlDraftb ? (control as Control).Controls[0] as SM_PropertyWindowControlDraftb : (control as Control).Controls[1] as SM_PropertyWindowControlDraftb;

				// Panels without a name box add nothing; for example, a trackbar panel gives "\t•
				// Name", a newline, "\t   " plus the trackbar text, and a closing newline.
				if (textBox != null)
				{
					builder.Append("\t• ");
					builder.Append(textBox.Text);
					builder.Append(Environment.NewLine);

					if (trackbar != null)
					{
						builder.Append("\t");
						builder.Append("   ");
						builder.Append(trackbar.ToString(true));
					}
					else if (propertywindow != null)
					{
						// The property control's text is split on '\n' and empty parts are
						// dropped; each part is trimmed and indented. Example: "a\r\nb\n" becomes
						// "\t   a", a newline and "\t   b". No newline follows the last part
						// because the next step adds one.
						string[] values = propertywindow.ToString().Split(new[] { char.Parse("\n") }, StringSplitOptions.RemoveEmptyEntries);
						for (int i = 0; i < values.Length; i++)
						{
							builder.Append("\t");
							builder.Append("   ");
							builder.Append(values[i].Trim());
							if (i < values.Length - 1)
								builder.Append(Environment.NewLine);
						}
					}

					builder.Append(Environment.NewLine);
				}
			}

			// Trim removes the newline left after the last entry.
			return builder.ToString().Trim();
		}

		/// <summary>
		/// Shows all content
		/// </summary>
		protected override void sm_showListingContent()
		{
			//Zunächst müssen alle Controls gelöscht werden, die es nicht mehr gibt..
			for (int i = 0; i < this._panelControls.Controls.Count; i++)
			{
				//prüfe ob Kontrol noch existiert => Datenbankabgleich
				if (!this._element.sm_indicatorResults.Exists(res => res.sm_guid == this._panelControls.Controls[i].Name))
				{
					// A panel whose Name (an indicator result guid) no longer matches any of the
					// element's results is removed: its value controls are first taken out of the
					// tracking lists and disposed.
					for (int j = 0; j < _panelControls.Controls[i].Controls.Count; j++)
					{
						if (_panelControls.Controls[i].Controls[j] is SM_PropertyWindowControlDraftb)
							this._propertyWindowControls.Remove(_panelControls.Controls[i].Controls[j] as SM_PropertyWindowControlDraftb);

						else if (_panelControls.Controls[i].Controls[j] is SM_Trackbar)
							this._propertyWindowTrackbars.Remove(_panelControls.Controls[i].Controls[j] as SM_Trackbar);

						_panelControls.Controls[i].Controls[j].Dispose();
					}

					
					// The height is reduced before the panel is disposed, because the sizes are
					// read from that panel.
					this.Height -= (_panelControls.Controls[i].Height + _panelControls.Controls[i].Padding.Top + _panelControls.Controls[i].Padding.Bottom + _panelControls.Controls[i].Margin.Bottom + _panelControls.Controls[i].Margin.Top);
					
					this._panelControls.Controls[i].Dispose();
					// Disposing the panel removes it from _panelControls.Controls and shifts later
					// panels down one place, so the same index is checked again.
					i--;
				}
			}

			//Dann fügen wir nur die Controls hinzu, welche es noch nicht gibt.
			foreach (SM_IndicatorResultModel indyres in this._element.sm_indicatorResults)
			{
				// Only results without a panel named by their guid get one. Property-window data
				// takes precedence over track data, and a result with neither gets no panel.
				if(!this._panelControls.Controls.ContainsKey(indyres.sm_guid))
				{
					if (indyres.sm_propertyWindowData != null)
						sm_addPropertyWindowControl(indyres, indyres.sm_propertyWindowData);

					else if (indyres.sm_trackDataResult != null)
						this.sm_createTrackbar(indyres, indyres.sm_trackDataResult);
				}
			}

			//höhe nochmal setzen:
			this.SM_MoveDown();
		}

		/// <summary>
		/// Gets the amount of indicators with their current value
		/// </summary>
		protected override void sm_showListingInformation()
		{
			base.sm_showListingInformation();

			//Ausgegrauted wenn keine Indikatoren verfügbar sind.
			int available = 0;
			// available is the sum of the indicators over all group definitions; groups with 3 and
			// 4 indicators give 7.
			for (int i = 0; i < _element.sm_indicatorGroupDefinitions.Count; i++)
				available += _element.sm_indicatorGroupDefinitions[i].sm_indicators.Count;
			
			// With no indicators defined, the label switches to its translated "noindicators" text
			// and the button is disabled.
			if (available == 0)
			{
				sm_disable();
				return;
			}

			int current = _element.sm_indicatorResults.Count;
			this.SM_LabelDescription.useTranslation = false;
			// Translation is turned off so the composed text stays, for example "2 / 7 " followed
			// by the translated suffix; label and button are enabled again in case an earlier call
			// disabled them.
			this.SM_LabelDescription.Text = current + " / " + available + " " + this.sm_language.sm_getText2("socialmap.propertywindowindicatorbox.availableindicators");
			this.SM_LabelDescription.Enabled = _buttonShowWindow.Enabled = true;
		}

		/// <summary>
		/// Gray-Outs the whole control
		/// </summary>
		private void sm_disable()
		{
			// Returns the label to translation mode with a namespace and key, then disables the
			// label and the button so the dialog cannot be opened.
			SM_LabelDescription.useTranslation = true;
			SM_LabelDescription.translationKey = null;
			SM_LabelDescription.translationNameSpace = "socialmap.propertywindowindicatorbox";
			SM_LabelDescription.translationKey = "noindicators";
			SM_LabelDescription.Enabled = _buttonShowWindow.Enabled = false;
		}

		#endregion Methods

		#region Properties

		/// <summary>
		/// Name der Property
		/// </summary>
		public string sm_propName
		{
			get { return "indicatorbox"; }
		}

		/// <summary>
		/// Version der Klasse
		/// </summary>
		public new Version minimumCoreVersion
		{
			// Declared with new, so it hides the base member: which value a caller gets depends on
			// the static type it uses.
			get { return new Version(2, 0, 0, 1465); }
		}

		/// <summary>
		/// Name des Plugins
		/// </summary>
		public string name
		{
			// Yields "propertywindowcontrol_indicatorbox".
			get { return "propertywindowcontrol_" + this.sm_propName; }
		}

		#endregion Properties

		#region Destructor

		/// <summary>
		/// Destructor
		/// </summary>
		~SM_PropertyWindowIndicatorBox()
		{
			// The finalizer passes false, so components is left alone and only the base cleanup
			// runs.
			Dispose(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose(true);
			// Explicit disposal suppresses the finalizer, so cleanup does not run a second time.
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Eventhandler

		/// <summary>
		/// Triggert das Formular
		/// </summary>
		protected override void sm_onButtonClick()
		{
			// The using block disposes the dialog after it closes; nothing changes unless the
			// result is OK and the selection is a List<SM_IndicatorDialogValues>.
			using (SM_DialogIndicators dialog = new SM_DialogIndicators())
			{
				dialog.sm_window = sm_window; 

				dialog.sm_element = this._element;

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					//It's ok, we want to proceed
					if (!(dialog.sm_selectedItems is List<SM_IndicatorDialogValues>))
						return;
					List<SM_IndicatorDialogValues> selectedItems_list = dialog.sm_selectedItems as List<SM_IndicatorDialogValues>;

					// current is the element's own result list, so the edits below change the
					// element directly.
					List<SM_IndicatorResultModel> current = this._element.sm_indicatorResults;

					//Schritt 1: Entferne die Indikatoren, die nicht aktiv sind
					bool retrigger = false;
					bool createnew = false;
					// Step 1: createnew is true when the result's definition guid is still
					// selected. A result that is no longer selected leaves the list only if the
					// data store's sm_remove returns true; i-- keeps the next entry from being
					// skipped.
					for (int i = 0; i < current.Count; i++)
					{
						createnew = selectedItems_list.Exists(indyValue => indyValue.sm_indicatorDefinition.sm_guid == current[i].sm_indicatorDefinition.sm_guid ? true : false);
						
						if (!createnew)
							if (sm_perspectiveData.sm_indicatorsData.sm_remove(current[i]))
							{
								current.Remove(current[i]);
								i--;
								retrigger = true;
							}
					}

					//Schritt 2: Füge neue Indikatoren hinzu bzw. aktualisiere die Werte der bestehenden
					SM_IndicatorResultModel current_indy = null;
					// Step 2: definitions that are already present get their shown value updated;
					// new ones are added. Updates alone never set retrigger, so they do not
					// refresh the listing.
					foreach(SM_IndicatorDialogValues selectedIndyValue in selectedItems_list)
					{


						if (current.Exists(indy => indy.sm_indicatorDefinition.sm_guid == selectedIndyValue.sm_indicatorDefinition.sm_guid ? true : false))
						{
							//bestehenden Wert aktualisieren
							if (selectedIndyValue.sm_indicatorDefinition.sm_propertyWindowData != null)
							{
								// Finds the control whose Name equals the property-window data
								// guid; if none is found, nothing is updated.
								SM_PropertyWindowControlDraftb control = _propertyWindowControls.Find(data => data.Name == selectedIndyValue.sm_indicatorDefinition.sm_propertyWindowData.sm_guid);
								if (control != null)
								{
									control.sm_value = selectedIndyValue.sm_propertyWindowValue;
									control.sm_raiseContentChanged();
								}
							}
							else if (selectedIndyValue.sm_indicatorDefinition.sm_trackDataDefinition != null)
							{
								SM_Trackbar existingTrackbar = _propertyWindowTrackbars.Find(bar => bar.sm_trackDataResult.sm_trackDataDefinition.sm_guid == selectedIndyValue.sm_indicatorDefinition.sm_trackDataDefinition.sm_guid);
								if (existingTrackbar != null)
									existingTrackbar.sm_value = selectedIndyValue.sm_trackDataResult.sm_currentValue;
							}
							continue;
						}

						// The position is passed as (byte)current.Count, so adding stops at 255
						// results with positions 0 to 254: with 254 results the new one gets 254,
						// and the next attempt shows the message and stops adding the rest of the
						// selection.
						if (current.Count >= 255)
						{
							System.Windows.Forms.MessageBox.Show("you reached the maximum of indicators");
							break;
						}

						//Indikatoren hinzufügen
						current_indy = sm_perspectiveData.sm_indicatorsData.sm_add(this._element, selectedIndyValue.sm_indicatorDefinition, (byte)current.Count);

						// A property value is stored through the objects data or the relation-line
						// data, depending on the element type. Otherwise, track data is attached
						// to the result only when the trackbar management accepts it.
						if (selectedIndyValue.sm_propertyWindowValue != null)
						{
							//den Value zuweisen
							if (this._element is SM_Objekte)
								sm_perspectiveData.sm_objektsData.sm_setValue((this._element as SM_Objekte), selectedIndyValue.sm_indicatorDefinition.sm_propertyWindowData.sm_guid, selectedIndyValue.sm_propertyWindowValue);

							else if (this._element is SM_RelationLine)
								sm_perspectiveData.sm_relationLineData.sm_setValue((this._element as SM_RelationLine), new SM_PropertyWindowValueData(selectedIndyValue.sm_indicatorDefinition.sm_propertyWindowData, selectedIndyValue.sm_propertyWindowValue), (this._element as SM_RelationLine).sm_synchronizeWithOriginal);
						}
						else
						{
							if (selectedIndyValue.sm_trackDataResult != null)
								if (this._element.sm_trackbarManagement != null)
									if(this._element.sm_trackbarManagement.sm_add(selectedIndyValue.sm_trackDataResult))
									{
										this._element.sm_trackDataResults.Add(selectedIndyValue.sm_trackDataResult);
										current_indy.sm_trackDataResult = selectedIndyValue.sm_trackDataResult;
									}
						}

						// The new result is appended even when no value could be stored.
						current.Add(current_indy);
						current_indy = null;

						retrigger = true;
					}

					//Hinzufügen in die UI
					if (retrigger)
					{
						// Header and panels are refreshed only when something was removed or
						// added.
						sm_showListingInformation();
						sm_showListingContent();
					}
				}
			}
		}

		/// <summary>
		/// The panel's Name is the indicator result guid, which is the key sm_showListingContent
		/// and ToString rely on.
		/// </summary>
		private Panel sm_createBaseControl(SM_IndicatorResultModel indyres)
		{
			//Die Control umschließende Klammer
			Panel retval = new Panel();

			//Indikatorname
			TextBox indyName = new TextBox();
			this.SM_ToolTip.SetToolTip(indyName, string.Format("Indikator: {0}\nIndikatorgruppe: {1}", indyres.sm_indicatorDefinition.sm_text, indyres.sm_indicatorGroupDefinition.sm_text));
			indyName.Dock = DockStyle.Top;
			indyName.Text = indyres.sm_indicatorDefinition.sm_text;
			indyName.ReadOnly = true;
			indyName.BackColor = System.Drawing.SystemColors.Window;
			indyName.Multiline = true;
			// The name box is two and a half lines tall: a font height of 13 gives 26 + 6 = 32.
			indyName.Height = this.Font.Height * 2 + this.Font.Height / 2;
			indyName.Margin = new Padding(0, 0, 0, 0);
			indyName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			indyName.Font = new System.Drawing.Font(indyName.Font, System.Drawing.FontStyle.Bold);

			//hinzufügen
			retval.Controls.Add(indyName);

			//Benennung
			retval.Name = indyres.sm_guid;
			retval.Margin = INSERTION_PADDING;
			
			// The panel fills the listing width minus its own horizontal margins.
			retval.Width = _panelControls.Width - retval.Margin.Left - retval.Margin.Right;
			retval.BorderStyle = BorderStyle.FixedSingle;

			return retval;
		}

		/// <summary>
		/// Fügt ein neues PropertyWindow-Control für einen Indikator hinzu
		/// </summary>
		/// <param name="indyres">Der Indikator</param>
		/// <param name="data">Das Modell der Eigenschaft</param>
		private void sm_addPropertyWindowControl(SM_IndicatorResultModel indyres, SM_PropertyWindowModel data)
		{
			var container = sm_createBaseControl(indyres);

			//Control der Eigenschaft holen
			SM_PropertyWindowControlDraftb newObj = (SM_PropertyWindowControlDraftb)data.sm_control;
			// The control instance comes from the model's sm_control and is initialised before its
			// parameters are set. The content events are routed through this box's handlers, so
			// values are read and stored through the base class.
			newObj.sm_init();
			//alle Parameter setzen
			newObj.sm_window = this.sm_window;
			newObj.sm_visualisation = this.sm_visualisation;
			newObj.sm_propertyWindowData = data;
			newObj.sm_historyGuid = this.sm_historyGuid;
			newObj.sm_caseGuid = this.sm_caseGuid;
			newObj.SM_ToolTip = this.SM_ToolTip;
			newObj.sm_elementType = this.sm_elementType;
			newObj.SM_DataSource = data.sm_schema;
			newObj.sm_viewStyle = this.sm_viewStyle;

			newObj.sm_baseData = this.sm_baseData;
			newObj.sm_showBorder = false;

			//Neusetzen der ContentChangedEvent-Funktion => zum Zwischenspeichern
			newObj.sm_contentChangedEventHandler += new SM_PropertyPanelContentChanged(EventHandler_ControlContentChanged);

			//Laden des aktuellen Wertes der PropertyWindowComp
			newObj.sm_contentNeededEventHandler += new SM_PropertyPanelContentNeeded(EventHandler_ControlContentNeeded);

			//sortieren
			newObj.Padding = new Padding(0, 5, 0, 0);

			container.Controls.Add(newObj);

			// Before BringToFront, the name box is at index 0 and the property control at index 1,
			// so the panel height is both heights plus their vertical padding, including the
			// 5-pixel top padding. BringToFront then moves the Fill-docked control in front of the
			// Top-docked box, so the control is docked last and fills the space below the box.
			container.Height = container.Controls[0].Height + container.Controls[0].Padding.Top + container.Controls[0].Padding.Bottom + container.Controls[1].Height + container.Controls[1].Padding.Bottom + container.Controls[1].Padding.Top;

			//ausrichten
			newObj.Dock = DockStyle.Fill;

			//Neues Panel hinzufügen
			_panelControls.Controls.Add(container);

			//weitere Controls hinzufügen und im UI anzeigen
			_propertyWindowControls.Add(newObj);
			
			//in den Vordergrund holen
			newObj.BringToFront();

			//position setzen
			this.Height = this.Height + (container.Height + container.Margin.Top + container.Margin.Bottom);
		}

		/// <summary>
		/// Fügt eine neue Trackbar hinzu
		/// </summary>
		/// <param name="indy">Der Indikator</param>
		/// <param name="result">Das Ergebnis der Trackdaten</param>
		private void sm_createTrackbar(SM_IndicatorResultModel indy, SM_TrackDataResultModel result)
		{
			var container = sm_createBaseControl(indy);

			SM_Trackbar newTrackbar = new SM_Trackbar();
			// The trackbar carries the result guid as its Name, and its description and
			// value-display changes are turned off.
			newTrackbar.Name = indy.sm_guid;
			newTrackbar.sm_trackDataResult = result;
			newTrackbar.Margin = INSERTION_PADDING;
			newTrackbar.Width = _panelControls.Width - newTrackbar.Margin.Left - newTrackbar.Margin.Right;
			newTrackbar.sm_descriptionEditable = false;
			newTrackbar.sm_allowShowValueChange = false;
			newTrackbar.Dock = DockStyle.Fill;
			newTrackbar.sm_showDescriptionLabel = false;
			newTrackbar.sm_setHeight();
			newTrackbar.BorderStyle = BorderStyle.None;

			// The height is computed before the trackbar is added, using the trackbar height that
			// sm_setHeight sets on the line above.
			container.Height = container.Controls[0].Height + container.Controls[0].Padding.Top + container.Controls[0].Padding.Bottom + newTrackbar.Height + newTrackbar.Padding.Bottom + newTrackbar.Padding.Top;

			container.Controls.Add(newTrackbar);

			//Neues Panel hinzufügen
			this._panelControls.Controls.Add(container);

			//weitere Controls hinzufügen und im UI anzeigen
			this._propertyWindowTrackbars.Add(newTrackbar);

			//in den Vordergrund holen
			newTrackbar.BringToFront();

			int scaleHeight = (container.Height + container.Margin.Bottom + container.Margin.Top);

			// The box grows by the panel height plus its vertical margins.
			this.Height += scaleHeight;
		}

		/// <summary>
		/// Führt die Kommunikation kontrollierter Art und Weise aus
		/// </summary>
		/// <param name="sender">Das Maincontrol</param>
		/// <param name="e">Übergabeparameer</param>
		private void EventHandler_ControlContentNeeded(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueAccessData e)
		{
			// The value comes from the base class's sm_onContentNeeded; the access rights are then
			// copied from the same event data.
			sender.sm_value = this.sm_onContentNeeded(sender, e);
			sender.sm_accessRights = e.sm_accessRights;
		}

		private void EventHandler_ControlContentChanged(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueData e)
		{
			// Changes from a hosted control are passed on unchanged to the base class's
			// sm_onContentChanged.
			this.sm_onContentChanged(sender, e);
		}


		#endregion Eventhandler

	}
}
