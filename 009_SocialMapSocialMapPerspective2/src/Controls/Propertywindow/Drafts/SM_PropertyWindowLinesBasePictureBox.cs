/*
 * Shows, in a property-window row, the object at one end of a relation line, and exports it as a
 * read-only text column in a data grid. sm_init builds the embedded entry control after the base
 * initialisation. sm_loadComponents looks up the line by the base data's guid and picks the start
 * or end object according to sm_linesPictureBoxType. If that end is not alive, it falls back to
 * the line's parent relation line. ToString, sm_raiseContentNeeded and sm_fillToDataGridView read
 * the entry only after going through sm_loadComponents.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Functions;
using SocialMap.Core.Controls.Subcontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

#endregion

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts {
	public class SM_PropertyWindowLinesBasePictureBox : SM_PropertyWindowControlDraftb, IDisposable {
		public enum SM_LinesPictureBoxTypes {
			Start = 0,

			End = 1
		}

		private System.ComponentModel.IContainer components;
		private SM_ObjektsEntry _objektsEntry;

		protected SM_RelationLine _line;

		private SM_LinesPictureBoxTypes _sm_linesPictureBoxType;

		#region Designer

		/// <summary>
		/// Runs only from sm_init, after base.sm_init. It docks the entry into _PanelControlBase3
		/// and sizes the label panels around it.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			_objektsEntry = new SM_ObjektsEntry(components);
			_PanelControlBase3.SuspendLayout();
			_PanelLabels2.SuspendLayout();
			SuspendLayout();

			_PanelControlBase3.Controls.Add(_objektsEntry);
			_PanelControlBase3.Size = new Size(192, 32);

			SM_LabelDescription.Size = new Size(128, 32);

			_PanelLabels2.Size = new Size(128, 32);

			_objektsEntry.Dock = DockStyle.Fill;
			_objektsEntry.Location = new Point(0, 0);
			_objektsEntry.MaximumSize = new Size(1000, 31);
			_objektsEntry.MinimumSize = new Size(32, 31);
			_objektsEntry.Name = "sM_ObjektsEntry1";
			_objektsEntry.Size = new Size(192, 31);
			_objektsEntry.sm_isDeletable = false;
			_objektsEntry.sm_objectsView = null;
			_objektsEntry.sm_useImage = true;
			_objektsEntry.sm_useSeperatorLine = false;
			_objektsEntry.TabIndex = 0;

			AutoScaleDimensions = new SizeF(6f, 13f);
			Name = "SM_PropertyWindowLinesBasePictureBox";
			Size = new Size(320, 34);
			sm_showable = false;

			_PanelControlBase3.ResumeLayout(false);
			_PanelLabels2.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion

		public SM_PropertyWindowLinesBasePictureBox() {
		}

		/// <summary>
		/// _objektsEntry stays null until InitializeComponent runs, so any member that touches it
		/// must not be called before sm_init.
		/// </summary>
		public override void sm_init() {
			base.sm_init();

			InitializeComponent();
		}

		#region IDisposable Members

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		~SM_PropertyWindowLinesBasePictureBox() {
			Dispose(false);
		}

		void IDisposable.Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		public override string ToString() {
			// Reloads first, so the text follows the current line. The result is "Label :
			// ElementText", or only the label when no end could be resolved.
			sm_loadComponents();

			if (_objektsEntry.sm_element != null) {
				return string.Format("{0} : {1}", SM_LabelDescription.Text, _objektsEntry.sm_element.Text);
			}

			return SM_LabelDescription.Text;
		}

		#region SM_PropertyWindowLinesBasePictureBox Members

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("SocialMap")]
		public SM_LinesPictureBoxTypes sm_linesPictureBoxType {
			// Decides which end sm_loadComponents shows. Changing it does not reload by itself;
			// the next load picks it up.
			get { return _sm_linesPictureBoxType; }
			set { _sm_linesPictureBoxType = value; }
		}

		protected override void sm_setToolTip() {
			SM_ToolTip.SetToolTip(_objektsEntry, sm_propertyWindowData.sm_labelToolTip);
			_objektsEntry.sm_toolTip = SM_ToolTip;

			base.sm_setToolTip();
		}

		public override void sm_loadComponents() {
			// In design mode nothing is looked up, and the entry keeps its designer state.
			if ( sm_isDesigneMode ) {
				return;
			}

			base.sm_loadComponents();

			_objektsEntry.sm_useImage = sm_visualisation;

			// Without a valid guid, _line and the entry's element keep whatever they held before.
			if (sm_baseData.isValidGuid()) {
				_line = sm_perspectiveData.sm_relationLineData.sm_get(sm_baseData.ToString());

				if (SM_SocialMapElementDraft.sm_isAlive(_line)) {
					// If neither the chosen end nor the parent relation line is alive, the entry's
					// element is left unchanged rather than cleared.
					if (sm_linesPictureBoxType == SM_LinesPictureBoxTypes.Start) {
						if (SM_SocialMapElementDraft.sm_isAlive(_line.sm_startObjekt)) {
							_objektsEntry.sm_element = _line.sm_startObjekt;
						}
						else if (SM_SocialMapElementDraft.sm_isAlive(_line.sm_parentRelationLine)) {
							_objektsEntry.sm_element = _line.sm_parentRelationLine;
						}
					}
					else if (sm_linesPictureBoxType == SM_LinesPictureBoxTypes.End) {
						if (SM_SocialMapElementDraft.sm_isAlive(_line.sm_endObjekt)) {
							_objektsEntry.sm_element = _line.sm_endObjekt;
						}
						else if (SM_SocialMapElementDraft.sm_isAlive(_line.sm_parentRelationLine)) {
							_objektsEntry.sm_element = _line.sm_parentRelationLine;
						}
					}
				}
			}
		}

		public override void sm_raiseContentNeeded() {
			sm_loadComponents();
		}

		public override void sm_createColumnInDataGridView(SM_DataGridView dgv) {
			if (dgv == null || dgv.Disposing || dgv.IsDisposed) {
				return;
			}

			// The column is keyed by the label's translation key, so repeated calls add it only
			// once.
			if (!dgv.Columns.Contains(SM_LabelDescription.translationKey)) {
				var col = new SM_DataGridViewTextBoxColumn();
				col.translationKey = SM_LabelDescription.translationKey;
				col.translationNameSpace = sm_propertyWindowData.translationNameSpace;
				col.Name = SM_LabelDescription.translationKey;
				col.ReadOnly = true;
				col.Width = 100;

				// Adding the column is marshalled onto the grid's UI thread when called from
				// another thread.
				if (dgv.InvokeRequired) {
					dgv.Invoke((MethodInvoker)(() => { dgv.Columns.Add(col); }));
				}
				else {
					dgv.Columns.Add(col);
				}

				col = null;
			}

			base.sm_createColumnInDataGridView(dgv);
		}

		public override void sm_fillToDataGridView(SM_DataGridView dgv, int row) {
			// The load runs only while no element is resolved yet. After that, the already loaded
			// element is reused without a reload.
			if (_objektsEntry == null || _objektsEntry.sm_element == null) {
				sm_raiseContentNeeded();
			}

			if (_objektsEntry != null && _objektsEntry.sm_element != null) {
				if (dgv.Columns.Contains(SM_LabelDescription.translationKey)) {
					dgv.Invoke((MethodInvoker)
					           (() => {
						            dgv.Rows[row].Cells[SM_LabelDescription.translationKey].Value = _objektsEntry.sm_text;
						            dgv.Rows[row].Cells[SM_LabelDescription.translationKey].ReadOnly = true;
					            }));
				}
			}
		}
		#endregion
	}
}
