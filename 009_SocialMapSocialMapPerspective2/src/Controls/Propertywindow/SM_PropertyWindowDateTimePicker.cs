/*
 * Edits a date property of an object in a property window, fills a read-only grid column, and
 * offers a pop-up box that sets the year from an age. Values come in through sm_raiseContentNeeded
 * and the objekt-content-changed event, both ending in sm_setValue. User edits go out through the
 * picker's dateChanged to sm_onContentChanged. Two flags stop these paths from feeding each other:
 * _CurrentAddValue mutes dateChanged while code assigns a date, and _currentSetValue makes the
 * content-changed handler skip the echo of this control's own edit. sm_loadComponents resolves the
 * objekt whose birth date the age box uses and subscribes to content changes; Dispose removes that
 * subscription.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Interfaces;
using CALDARIX.Models;
using SocialMap.Core.Controls.Subcontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

#endregion

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow {
	public class SM_PropertyWindowDateTimePicker : SM_PropertyWindowControlDraftb, IPropertyWindowLoader, IPlugin, IDisposable {
		private System.ComponentModel.IContainer components;
		private DatePickerCALDARIX _dateTimePicker;
		private SM_Objekte _objekt;
		/// <summary>
		/// True only while this control reports its own edit, so
		/// EventHandler_SM_Data_objektContentChanged does not write the same value back.
		/// </summary>
		private bool _currentSetValue;
		private TextBoxItemCALDARIX _textboxItemAge;

		#region Designer

		/// <summary>
		/// Runs from sm_init after base.sm_init. It also wires dateChanged, the only path by which
		/// user edits leave the control.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			_dateTimePicker = new DatePickerCALDARIX(components);
			_PanelControlBase3.SuspendLayout();
			_PanelLabels2.SuspendLayout();
			SuspendLayout();

			_PanelControlBase3.Controls.Add(_dateTimePicker);
			_PanelControlBase3.Size = new Size(141, 21);

			SM_LabelDescription.Size = new Size(105, 21);

			_PanelLabels2.Size = new Size(105, 21);

			_dateTimePicker.BackColor = SystemColors.Window;
			_dateTimePicker.Location = new Point(0, 0);
			_dateTimePicker.Margin = new Padding(0);
			_dateTimePicker.MinimumSize = new Size(137, 21);
			_dateTimePicker.Name = "_dateTimePicker";
			_dateTimePicker.Size = new Size(137, 21);
			_dateTimePicker.Style = eDotNetBarStyle.Office2007;
			_dateTimePicker.TabIndex = 0;
			_dateTimePicker.dateChanged += new EventHandler(EventHandler_DateTimePickerChangedEventHandler);

			AutoScaleDimensions = new SizeF(6f, 13f);
			Name = "SM_PropertyWindowDateTimePicker";
			Size = new Size(264, 23);

			_PanelControlBase3.ResumeLayout(false);
			_PanelLabels2.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion

		public SM_PropertyWindowDateTimePicker() {
		}

		public override void sm_init() {
			base.sm_init();

			InitializeComponent();
		}

		public override bool sm_readOnly {
			get { return base.sm_readOnly; }
			set {
				base.sm_readOnly = value;

				_dateTimePicker.Enabled = !value;

				// Read-only shows only month and year: the day is cleared here, and sm_setValue
				// stores day 0 while read-only.
				if (value) {
					_dateTimePicker.clearDayValue();
					_dateTimePicker.BackColor = SystemColors.ControlDark;
				}
				else {
					// When becoming writable without a parent, the background keeps its previous
					// colour.
					if (Parent != null) {
						_dateTimePicker.BackColor = Parent.BackColor;
					}
				}
			}
		}

		public override void sm_raiseContentNeeded() {
			if ( sm_isDesigneMode ) {
				return;
			}

			// Pulls the stored value through sm_onContentNeeded. A null result clears the picker
			// via the sm_setValue overload below.
			sm_setValue(Name, sm_onContentNeeded(sm_propertyWindowData));
		}

		public override void sm_loadComponents() {
			base.sm_loadComponents();

			if (sm_baseData != null && string.IsNullOrEmpty(sm_baseData.ToString()) == false) {
				// Removing before adding leaves exactly one subscription, however often components
				// are loaded.
				sm_perspectiveData.sm_objektsData.sm_objektContentChanged -= EventHandler_SM_Data_objektContentChanged;

				sm_perspectiveData.sm_objektsData.sm_objektContentChanged += EventHandler_SM_Data_objektContentChanged;

				_objekt = sm_perspectiveData.sm_objektsData.sm_getAsObjekt(sm_baseData.ToString());
			}
		}

		private void EventHandler_SM_Data_objektContentChanged(SM_Objekte sender, SM_ObjektContentChangedEventArgs e) {
			if ( !sm_visualisation ) {
				return;
			}

			// Events for other objects are ignored, matched by the guid string.
			if (sm_baseData.ToString() != sender.sm_guid) {
				return;
			}

			// The same property is recognised either by reference or by guid. The echo of this
			// control's own edit is dropped via _currentSetValue.
			if (ReferenceEquals(e.sm_propertyWindowData, sm_propertyWindowData) || e.sm_propertyWindowData.sm_guid == sm_propertyWindowData.sm_guid) {
				if ( _currentSetValue ) {
					return;
				}

				sm_setValue(e.sm_newValue.sm_value);
			}
		}

		protected override void sm_onChangedAccess() {
			base.sm_onChangedAccess();

			_CurrentAddValue = true;

			// The day selector is disabled for anonymous or pseudo access. _CurrentAddValue mutes
			// any dateChanged this toggle raises.
			_dateTimePicker.dayComboBoxEnable = !sm_accessRights.Anonym & !sm_accessRights.Pseudo;

			_CurrentAddValue = false;
		}

		public override string ToString() {
			SM_PropertyWindowValueAccessData data = sm_onContentNeeded(this, sm_propertyWindowData);

			if (data != null && data.sm_value != null) {
				// Returns an empty string, not the label, when there is no value or the parsed
				// date is not showable.
				var date = DateCALDARIX.sm_parse(data.sm_value.ToString());

				if (date.showable) {
					return string.Format("{0} : {1}", SM_LabelDescription.Text, date.asText);
				}
			}

			return string.Empty;
		}

		#region EventHandler

		private void EventHandler_DateTimePickerChangedEventHandler(object sender, EventArgs e) {
			try {
				// Assignments made by code set _CurrentAddValue and so are not reported as edits.
				if (_CurrentAddValue) {
					return;
				}

				_currentSetValue = true;

				sm_onContentChanged(sm_propertyWindowData, _dateTimePicker.Text);
			}
			finally {
				// The flag is reset in finally, so a throwing sm_onContentChanged cannot leave
				// later events suppressed.
				_currentSetValue = false;
			}
		}


		protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value) {
			if (value != null) {
				sm_setValue(value.sm_value);
			}
			else {
				_dateTimePicker.date = DateCALDARIX.sm_empty;
			}
		}

		/// <summary>
		/// Accepts a string or a DateCALDARIX; anything else, including null, clears the picker.
		/// _CurrentAddValue stays set for the whole assignment so the picker's dateChanged does not
		/// echo the value back as an edit.
		/// </summary>
		public void sm_setValue(object date) {
			_CurrentAddValue = true;

			if (date != null && date is string || date is DateCALDARIX) {
				if (sm_readOnly) {
					DateCALDARIX d = DateCALDARIX.sm_parse(date.ToString());

					// The day is dropped. For example, a parsed day 15, month 3, year 1980 becomes
					// day 0, month 3, year 1980, matching the read-only display.
					_dateTimePicker.date = new DateCALDARIX(0, d.month, d.year);
				}
				else {
					_dateTimePicker.date = DateCALDARIX.sm_parse(date.ToString());
				}
			}
			else {
				_dateTimePicker.date = DateCALDARIX.sm_empty;
			}

			_CurrentAddValue = false;
		}

		#endregion

		#region SM_PropertyWindowDateTimePicker Members

		public override SocialMap.Core.Controls.Window.SM_Window sm_window { get; set; }

		/// <summary>
		/// Adds an age text box under the mouse-over button. Its text is filled when the pop-up
		/// opens and applied on Enter or on losing focus through sm_setAge.
		/// </summary>
		protected override void sm_onInitMouseOverButton(ButtonCALDARIX button) {
			_textboxItemAge = new TextBoxItemCALDARIX();
			button.SubItems.Add(_textboxItemAge);

			button.AutoExpandOnClick = true;
			button.ShowSubItems = true;

			_textboxItemAge.Name = "_textboxItemAge";
			_textboxItemAge.translationKey = SM_LabelDescription.translationKey + ".defineoverage";
			_textboxItemAge.translationNameSpace = SM_LabelDescription.translationNameSpace;
			
			_textboxItemAge.TextBoxWidth = 40;
			_textboxItemAge.MaxLength = 3;
			_textboxItemAge.Style = button.Style;

			_textboxItemAge.WatermarkColor = SystemColors.GrayText;
			_textboxItemAge.AutoCollapseOnClick = false;


			_textboxItemAge.Click += new EventHandler((sender, e) => {
				                                          _textboxItemAge.TextBox.Focus();
				                                          _textboxItemAge.TextBox.SelectAll();
			                                          });


			button.PopupShowing += new EventHandler((sender, e) => {
				                                        if (!_textboxItemAge.Visible) {
					                                        return;
				                                        }

				                                        // Only years after 1900 count as a set date; the box
				                                        // then shows the years between that date and now.
				                                        if (_dateTimePicker.date.year > 1900) {
					                                        _textboxItemAge.Text = _dateTimePicker.date.
						                                        computeDifferenceInYearsFromNow().ToString();
				                                        }

				                                        // For a death date with a known birth year, the box
				                                        // shows age at death, e.g. 1990 − 1920 = 70, under
				                                        // the "defineoverage" caption. Without a birth year,
				                                        // the caption switches to "defineoverdeathsince" and
				                                        // the value stays years since the date.
				                                        if (sm_isDeathDate) {
					                                        if (_objekt != null && _objekt.sm_birthdate.year > 1900) {
						                                        if (_dateTimePicker.date.year > 1900) {
							                                        _textboxItemAge.Text = (_dateTimePicker.date.year -
								                                        _objekt.sm_birthdate.year).ToString();
						                                        }
						                                        _textboxItemAge.translationKey = SM_LabelDescription.
							                                        translationKey + ".defineoverage";
					                                        }
					                                        else {
						                                        _textboxItemAge.translationKey = SM_LabelDescription.
							                                        translationKey + ".defineoverdeathsince";
					                                        }
				                                        }
			                                        });

			_textboxItemAge.KeyDown += new KeyEventHandler((sender, e) => {
				                                               if (e.KeyData == Keys.Return) {
					                                               sm_setAge();
				                                               }
			                                               });

			_textboxItemAge.LostFocus += new EventHandler((sender, e) => { sm_setAge(); });
		}

		public bool sm_isDeathDate { get; set; }

		/// <summary>
		/// Ignores text that is not an integer or not within 1 to 299.
		/// </summary>
		private void sm_setAge() {
			int age;

			if (int.TryParse(_textboxItemAge.Text, out age)) {
				if (age > 0 && age < 300) {
					DateCALDARIX d = _dateTimePicker.date;

					// Without a usable birth year, the age counts back from today: age 40 gives
					// the year 40 years before the current year.
					if (!sm_isDeathDate || _objekt == null || _objekt.sm_birthdate.year <= 1900) {
						int year = DateTime.Now.AddYears(age * -1).Year;

						// Writes only when both the year and the computed age differ, so an
						// unchanged value is not reassigned.
						if (_dateTimePicker.date.year != year && d.computeDifferenceInYearsFromNow() != age) {
							d.year = year;
							_dateTimePicker.date = d;
						}
					}
					else {
						// With a birth year, the age is added to it, e.g. 1920 + 70 gives 1990.
						// Day and month are kept.
						if (d.year != _objekt.sm_birthdate.year + age) {
							d.year = (_objekt.sm_birthdate.year + age);
							_dateTimePicker.date = d;
						}
					}
				}
			}
		}

		#endregion

		#region IDisposable Members

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if ( sm_perspectiveData != null ) {
					// Drops the subscription made in sm_loadComponents, so the shared objekts data
					// no longer calls into a disposed control.
					sm_perspectiveData.sm_objektsData.sm_objektContentChanged -= EventHandler_SM_Data_objektContentChanged;
				}


				_dateTimePicker?.Dispose();

				if (components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		void IDisposable.Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~SM_PropertyWindowDateTimePicker() {
			Dispose(false);
		}
		#endregion

		#region IPlugin Members

		/// <summary>
		/// Fixed identifiers through which the plugin loader recognises this control.
		/// </summary>
		public string sm_propName {
			get { return "datetimepicker2"; }
		}

		public Version minimumCoreVersion {
			get { return new Version(2, 0, 0, 1465); }
		}

		public string name {
			get { return "propertywindowcontrol_datetimepicker"; }
		}
		#endregion

		#region IPropertyWindowLoader Members

		public override void sm_createColumnInDataGridView(SM_DataGridView dgv) {
			if (dgv == null || dgv.Disposing || dgv.IsDisposed) {
				return;
			}

			// The column is keyed by the property name and created only once per grid.
			if (dgv.Columns.Contains(sm_propertyWindowData.sm_name)) {
				return;
			}

			var col = new SM_DataGridViewTextBoxColumn();
			col.translationKey = sm_propertyWindowData.translationKey;
			col.translationNameSpace = sm_propertyWindowData.translationNameSpace;
			col.Name = sm_propertyWindowData.sm_name;
			col.Width = 140;
			col.ReadOnly = true;

			dgv.Invoke((MethodInvoker)(() => { dgv.Columns.Add(col); }));
		}

		public override void sm_fillToDataGridView(SM_DataGridView dgv, int row) {
			if (!sm_allowFillToDataGridView(dgv)) {
				return;
			}

			// Content is loaded on this control's thread, the date is read on the picker's thread,
			// and the cell is written on the grid's thread.
			if (InvokeRequired) {
				Invoke((MethodInvoker)sm_raiseContentNeeded);
			}
			else {
				sm_raiseContentNeeded();
			}

			DateCALDARIX date = null;

			if (_dateTimePicker.InvokeRequired) {
				_dateTimePicker.Invoke((MethodInvoker)(() => { date = _dateTimePicker.date; }));
			}
			else {
				date = _dateTimePicker.date;
			}


			dgv.Invoke((MethodInvoker)(() => {
				                           dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Value = date;
				                           dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].ReadOnly = true;
			                           }));
		}

		public override void sm_removeColumnFromDataGridView(SM_DataGridView dgv) {
		}

		private void EventHandler_DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
		}
		#endregion
	}
}
