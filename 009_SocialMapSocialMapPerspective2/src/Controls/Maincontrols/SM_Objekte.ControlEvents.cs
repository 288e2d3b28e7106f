/*
 * Handles the mouse, drag, menu, font and data-store events of a map element and keeps its age and
 * death-date labels in place. Mouse-down records the selection and start point, mouse-move draws a
 * relation preview, moves the silhouette or starts a drag depending on the work area's work state,
 * and mouse-up ends the gesture. The field _sm_currentMouseAction carries the gesture between
 * these handlers. Child controls are wired to the same handlers when added. sm_addCoreEvents and
 * sm_removeCoreEvents attach and detach this element from the shared data-store events, whose
 * handlers first filter on the sending element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SocialMap.Core.Controls.Drawing;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Commands;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
	/// <summary>
	/// Definiert ein Objekt, sei es Mensch, Tier, Verein, Gemeinschaft, Firma etc.
	/// </summary>
	public partial class SM_Objekte : SM_SocialMapElementDraft, IGenogram, IOverlay, IImageable, IContextMenu
	{
		#region Methoden
		/// <summary>
		/// Shows the age label when the work area asks for ages and a birth year is known, stacking
		/// it above the birth-date or death-date label if one is shown, otherwise at row y.
		/// Pregnancies never show an age, and any case that does not reach the early return hides
		/// the label.
		/// </summary>
		private void sm_labelAgeDateCheck(int y)
		{
			/*if alter anzeigen*/
			if (sm_workArea.sm_showObjektAge)
			{
				if (sm_elementType == SM_ElementTypes.schwangerschaft)
				{
					sm_labelAgeEnable(false);
					return;
				}

				// Copies are taken so that substituting today for a missing death date below
				// changes only the local value, not the stored one.
				CALDARIX.Models.DateCALDARIX dateBirth = sm_birthdate;
				CALDARIX.Models.DateCALDARIX dateDeath = sm_deathdate;

				// A year of zero or less means no birth date is set, so no age can be computed.
				if (dateBirth.year > 0)
				{
					// A living person has no death year, so the age is counted up to today.
					if (dateDeath.year <= 0)
					{
						dateDeath = CALDARIX.Models.DateCALDARIX.sm_now;
					}

					int age = dateBirth.computeDifferenceInYears(dateDeath);
					// A negative age, e.g. a birth date after the death date, falls through and
					// hides the label.
					if (age >= 0)
					{
						_labelAlter.Text = age.ToString();

						if (sm_workArea.sm_showObjektBirthDate)
						{
							// Centred on the element's middle point and placed just above the
							// birth-date label, clamped at the top edge: middle X 50, width 20,
							// birth-date Top 40, Height 13 gives (40, 25); a Top of 10 would give
							// Max(-5, 0) = 0.
							_labelAlter.Location = new Point(sm_middlePointOfControl.X - (_labelAlter.Bounds.Width / 2), Math.Max(_labelBirthDate.Top - _labelBirthDate.Height - 2, 0));
						}
						else if (sm_workArea.sm_showObjektDeathDate)
						{
							_labelAlter.Location = new Point(sm_middlePointOfControl.X - (_labelAlter.Bounds.Width / 2), Math.Max(_labelDeathDate.Top - _labelDeathDate.Height - 2, 0));
						}
						else
						{
							_labelAlter.Location = new Point(sm_middlePointOfControl.X - (_labelAlter.Bounds.Width / 2), y);
						}

						// BringToFront keeps the label above the drawn element and the other date
						// labels after it is re-enabled.
						sm_labelAgeEnable(true);
						_labelAlter.BringToFront();
						return;
					}
				}
			}
			sm_labelAgeEnable(false);
		}

		/// <summary>
		/// Shows the formatted death date at row y only when the setting is on and sm_isDead holds,
		/// otherwise hides the label.
		/// </summary>
		private void sm_labelDeathDateCheck(int y)
		{
			if (sm_workArea.sm_showObjektDeathDate && sm_isDead == true)
			{
				sm_labelDeathDateEnable(true);
				_labelDeathDate.Text = sm_deathdate.ToString(sm_workArea.sm_dateFormat);

				float centerx = sm_middlePointOfControl.X;
				// The X is computed in float and truncated: centerx 50 and a label width 30 give
				// ((50 - 30) / 2) + 50 = 60.
				_labelDeathDate.Location = new Point((int)(((centerx - _labelDeathDate.Width) / 2) + centerx), y);
			}
			else
			{
				sm_labelDeathDateEnable(false);
			}
		}
		#region sm_deathdate
		/// <summary> 
		/// Ruft das Todesdatum als DateCALDARIX Objekt ab oder legt dieses fest.
		/// </summary>
		/// <value>The deathdate.</value>
		[System.ComponentModel.Category("SocialMap")]
		public CALDARIX.Models.DateCALDARIX sm_deathdate
		{
			get
			{
				// Loaded lazily from the objects data store on first read and cached in
				// _sm_deathdate; without perspective data the cached field is returned as it is.
				if (_sm_deathdate == null && sm_perspectiveData != null)
				{
					_sm_deathdate = sm_perspectiveData.sm_objektsData.sm_getDeathdate(this);
				}

				return _sm_deathdate;
			}
			set
			{
				// The setter writes only to the data store; reads keep using whatever is in
				// _sm_deathdate.
				if (sm_perspectiveData != null)
				{
					sm_perspectiveData.sm_objektsData.sm_setDeathdate(this, value);
				}
			}
		}
		#endregion sm_deathdate

		#region sm_isDead
		/// <summary>
		/// Ruft ab oder definiert ob dieses Element ein totes Element ist.
		/// </summary>
		/// <value><c>true</c> if this instance is dead; otherwise, <c>false</c>.</value>
		[System.ComponentModel.Category("SocialMap")]
		public bool sm_isDead
		{
			get
			{
				// Dead means a showable death date that falls strictly after the birth date,
				// compared year, then month, then day.
				CALDARIX.Models.DateCALDARIX dateDeath = sm_deathdate;
				CALDARIX.Models.DateCALDARIX dateBirth = sm_birthdate;

				// Example: birth 1950-05-10 and death 1950-05-10 give false because no part is
				// greater; death 1950-05-11 gives true through the day comparison.
				if (dateDeath.showable == true)
				{
					/*Todesjahr größer als Geburtsjahr*/
					if ((dateDeath.year > dateBirth.year) ||
						/*gleiches Jahr, Todesmonat größer als Geburtsmonat*/
						(dateDeath.year == dateBirth.year && dateDeath.month > dateBirth.month) ||
						/*gleiches Jahr und gleicher Monat, Todestag größer als Geburtstag*/
						(dateDeath.year == dateBirth.year && dateDeath.month == dateBirth.month && dateDeath.day > dateBirth.day))
					{
						return true;
					}
				}

				return false;
			}
		}
		#endregion sm_isDead

		private void EventHandler_Debug_SaveImage_ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			/*Frage: Mit Text?*/
			DialogResult confirm_text = MessageBox.Show("Mit Text??", "Frage", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			// Yes renders the image with text, No without, Cancel ends before any file dialog
			// opens.
			if (confirm_text == DialogResult.Cancel)
			{
				return;
			}

			using (SaveFileDialog sfd = new SaveFileDialog())
			{
				// The ".png" suffix is appended by hand when saving, so the dialog itself adds no
				// extension.
				sfd.AddExtension = false;
				sfd.FileName = CALDARIX.Functions.SystemFunctions.getOSCompatibleFileName(this.Text);

				if (sfd.ShowDialog() == DialogResult.OK)
				{
					Image image = this.SM_GetImage(SM_QualityStates.HighQuality, confirm_text == DialogResult.Yes);
					image.Save(sfd.FileName + ".png");
				}
			}
		}

		private void EventHandler_FontChanged(object sender, EventArgs e)
		{
			// Both the WinForms Created flag and this element's own _sm_created flag must be set,
			// so font changes during construction do not trigger a repaint.
			if (this.Created == true && _sm_created == true)
			{
				this.Refresh();
			}
		}

		private void EventHandler_ToolStripMenuItem_Helpline_Click(object sender, EventArgs e)
		{
			// Acts only in the genogram view and only for clicks coming from a menu item.
			if (this.sm_viewStyle != SM_ViewStyles.Genogram || !(sender is ToolStripMenuItem tsmi))
			{
				return;
			}

			var gm = tsmi.Tag as Models.SM_GenerationModel;
		}

		private void EventHandler_Load(object sender, EventArgs e)
		{
			// The dimension points must exist before SM_CheckDimensionsPunkte can check them.
			this.sm_createDimensionsPoints();
			SM_CheckDimensionsPunkte();
		}

		private void EventHandler_Parent_FontChanged(object sender, EventArgs e)
		{
			if (this.Parent != null)
			{
				// Comparing against base.Font avoids setting the same font again, which would
				// raise FontChanged a second time.
				if (!this.IsDisposed && base.Font != Parent.Font)
				{
					this.Font = Parent.Font;
				}
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);

			// Every child control forwards these events to the SubControls handlers, so clicks and
			// moves on labels and icons act like clicks on the element itself.
			e.Control.DoubleClick += new EventHandler(this.EventHandler_SubControls_DoubleClick);
			e.Control.MouseMove += new MouseEventHandler(this.EventHandler_SubControls_MouseMove);
			e.Control.MouseUp += new MouseEventHandler(this.EventHandler_SubControls_MouseUp);
			e.Control.MouseLeave += new EventHandler(this.EventHandler_SubControls_MouseLeave);
			e.Control.Click += new EventHandler(this.EventHandler_SubControls_Click);

			// The exact type is compared, so only plain SM_DimensionPoint children skip the down,
			// enter and hover handlers; subclasses of it still get them.
			if (e.Control.GetType() != typeof(SM_DimensionPoint))
			{
				e.Control.MouseDown += new MouseEventHandler(this.EventHandler_SubControls_MouseDown);
				e.Control.MouseEnter += new EventHandler(this.EventHandler_SubControls_MouseEnter);
				e.Control.MouseHover += new EventHandler(this.EventHandler_SubControls_MouseHover);
			}
		}

		#region EventHandler_DoubleClick

		private void EventHandler_DoubleClick(object sender, EventArgs e)
		{
			// A double click on a container opens the tab page that shows its content.
			if (this.sm_elementType == SM_ElementTypes.container)
			{
				this.sm_workArea.sm_setCurrentTabPage(this);
			}
		}
		#endregion EventHandler_DoubleClick

		private void EventHandler_DragEnter(object sender, DragEventArgs e)
		{
			// Containers act as drop targets; the drag is handled by the tab page that belongs to
			// this container, which is what receives elements dragged in the gruppieren work
			// state.
			if (this.sm_elementType == SM_ElementTypes.container)
			{
				this.sm_workArea.sm_getTabPage(this).sm_dragEnter(e);
			}
		}

		private void EventHandler_DragDrop(object sender, DragEventArgs e)
		{
			if (this.sm_elementType == SM_ElementTypes.container)
			{
				this.sm_workArea.sm_getTabPage(this).sm_dragDrop(e);
			}
		}

		private void EventHandler_ToolStripMenuItem_creategroupdraft_Click(object sender, EventArgs e)
		{
			// The dialog is modal and is disposed when it closes.
			using (SM_DialogObjektGroupManagment od = new SM_DialogObjektGroupManagment())
			{
				od.sm_window = this.sm_window;
				od.ShowDialog();
			}
		}


		/// <summary>
		/// Ereignismethode für das Maus_Down-Event eines Objektes.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="maus">The maus.</param>
		public void EventHandler_MouseDown(object sender, MouseEventArgs maus)
		{
			// Every exception is logged and shown in a message box instead of escaping to the
			// WinForms event loop.
			try
			{
				/*WaitCursor aktiv*/
				if (this.sm_useWaitCursor == true)
				{
					return;
				}
				else if (this.sm_workArea == null)
				{
					return;
				}

				// Any silhouette left from an earlier move is hidden before a new gesture starts.
				if (this.sm_workArea.sm_objektSilhouette != null)
				{
					this.sm_workArea.sm_objektSilhouette.sm_hide();
				}

				/*ContextMenu activ*/
				sm_workArea.sm_hideContextMenu();
				sm_workArea.sm_isChangedContent = true;

				/*ZeichnenStatus aktiv*/
				sm_workArea.SM_ZeichnenStatus = 0;

				/*Maus Hand ohne Drag form*/
				this.sm_showCursor();
				this.BringToFront();

				/*Anzeigen des Elements als aktives Element wenn nicht aktiv*/
				if (this.sm_workArea.sm_currentActivatedElements.Contains(this) == false)
				{
					this.sm_workArea.sm_addActivatedElement(this, Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift);
				}
				/*ansonsten entfernen aus der liste der aktiven Elemente*/
				else
				{
					if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift)
					{
						this.sm_workArea.sm_removeActivatedElement(this);
					}
				}

				/*Maus ist down linke Maustaste*/
				if (maus.Button == MouseButtons.Left)
				{
					/*Couple-WorkState*/
					if (this.sm_workArea.sm_workState == SM_WorkStates.couple)
					{
						/*Dieses Element ist das anfangs Linepoint*/
						this.sm_workArea.sm_currentConnectingElement = this;
					}
					/*Free-WorkState*/
					else if (this.sm_workArea.sm_workState == SM_WorkStates.move)
					{
						/*Wenn Sender kein Child ist*/
						if (sender.GetType() != typeof(SM_Objekte) && (sender as Control).Parent == this)
						{
							_startpunkt = new Point(maus.X + (sender as Control).Location.X, maus.Y + (sender as Control).Location.Y);
						}
						else
						{
							_startpunkt = new Point(maus.X, maus.Y);
						}

						this.SM_ShowDatenImEigenschaftenFenster();
					}

					// Recorded so that mouse-up can tell a click from a drag.
					this._sm_currentMouseAction = SM_MouseActions.DownLeft;
					this.sm_workArea.sm_resetObjektSilhouette();
				}
				else if (maus.Button == MouseButtons.Right)
				{
					// The press position is kept for placing items created from the context menu.
					_sm_contextMenuLocation = maus.Location;

					this.sm_workArea.sm_showContextMenu(this);
					this._sm_currentMouseAction = SM_MouseActions.DownRight;
				}
			}
			catch (Exception ex)
			{
				CALDARIX.Helpers.DebugLogbook.write(ex);
				SM_MessageBoxFunctions.showMessageBox(ex);
			}
		}

		/// <summary>
		/// Ereignismethode für das Maus_Enter-Event eines Objektes.
		/// </summary>
		/// <param name="sender">the sender.</param>
		/// <param name="maus">the event argument.</param>
		public void EventHandler_MouseEnter(object sender, EventArgs maus)
		{
			try
			{
				/*WaitCursor aktiv*/
				if (this.sm_useWaitCursor == true)
				{
					return;
				}

				this.sm_showCursor();
				// Shows this element's data in the work area's information label while the pointer
				// is over it.
				this.sm_workArea.SM_SetInformationLabel(this);

				/*Couple-WorkState*/
				if (this.sm_workArea.sm_workState == SM_WorkStates.couple)
				{
					/*kein mouse up wenn this*/
					if (this._overlayControl != null)
					{
						if (this._overlayControl != this)
						{
							this.sm_onMouseUp();
						}
					}

					/*Element ist das endende Step*/
					this.sm_workArea.sm_currentConnectingElement = null;
				}

				/*Dieses Element ist das aktuelle Überlauf Element*/
				this.sm_workArea.sm_currentOverflowElement = this;

				this.sm_showCursor();
			}
			catch (Exception ex)
			{
				CALDARIX.Helpers.DebugLogbook.write(ex);
				SM_MessageBoxFunctions.showMessageBox(ex);
			}
		}

		/// <summary>
		/// Ereignismethode für das Maus_Move-Event eines Objektes.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="maus">The maus.</param>
		public void EventHandler_MouseMove(object sender, MouseEventArgs maus)
		{
			try
			{
				// Updates the coordinate display on every move, including moves with no button
				// pressed.
				sm_workArea.SM_SetLocationLabel(this, maus.Location);

				/*Maus ist bewegt und linke Maustaste gedrückt*/
				if (maus.Button == MouseButtons.Left)
				{
					/*unterschiedliche Positionen*/
					if (_startpunkt != maus.Location)
					{
						/*Couple-WorkState*/
						if (this.sm_workArea.sm_workState == SM_WorkStates.couple)
						{
							// The preview runs from this element's middle in the parent's
							// coordinates to the pointer, converted to the parent's coordinates by
							// adding this element's Location.
							SM_RelationLine.sm_drawPreviewLine(sm_workArea.sm_getParentTabPage(this), this.sm_middlePointToParent, new Point(this.Location.X + maus.X, this.Location.Y + maus.Y));
							// Checks which element lies under the pointer so the line can end on
							// it.
							this.sm_OverlayCheck(new Point(this.Location.X + maus.X, this.Location.Y + maus.Y));
						}
						/*Free-WorkState*/
						else if (this.sm_workArea.sm_workState == SM_WorkStates.move)
						{
							this.sm_moveSilhouette(maus.Location);
						}
						/*Gruppieren-WorkState;Element nicht vom Typ: Container*/
						else if (this.sm_workArea.sm_workState == SM_WorkStates.gruppieren
							&& this.sm_elementType != SM_ElementTypes.container)
						{
							// Containers cannot be dragged into groups; any other element starts a
							// Move drag-and-drop that a container's tab page receives.
							this.DoDragDrop(this, DragDropEffects.Move);
						}

						_sm_currentMouseAction = SM_MouseActions.MoveLeft;
					}
				}
				else if (maus.Button == MouseButtons.Right)
				{
					// A right-button move also resets the drawing status.
					sm_workArea.SM_ZeichnenStatus = 0;
					this._sm_currentMouseAction = SM_MouseActions.MoveRight;
				}
			}
			catch (Exception ex)
			{
				SM_MessageBoxFunctions.showMessageBox(ex);
				CALDARIX.Helpers.DebugLogbook.write(ex);
			}
		}

		private void EventHandler_ParentChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Ereignismethode für das Maus_Up-Event eines Objektes.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		public void EventHandler_MouseUp(object sender, MouseEventArgs e)
		{
			// Only the left button ends a gesture; right-button gestures are handled through the
			// context menu.
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			/*Couple-WorkState*/
			if (this.sm_workArea.sm_workState == SM_WorkStates.couple)
			{
				/*Beende Preview und lösche*/
				SM_RelationLine.sm_clearPreviewLine();
			}
			/*Free-WorkState*/
			else
			{
				/*Silhouette verstecken*/
				this.sm_workArea.sm_hideObjektSilhouette();

				/*OverlayControl aktiv, siehe sm_ImagePanelDropEnter*/
				if (this._overlayEnterControl != null)
				{
					/*MouseUp ImagePanel bzw. SM_Objekt/SM_Objekte*/
					this._overlayEnterControl.sm_onMouseUp();
				}
				else if (sm_workArea.sm_isMultiSelected)
				{
					// A multi-selection is moved only after a real left drag with no Ctrl or Shift
					// held; all selected elements move by the offset from this element's Location
					// to the silhouette's Location.
					if (this._sm_currentMouseAction == SM_MouseActions.MoveLeft)
					{
						if (sm_workArea.sm_objektSilhouette != null)
						{
							if (Control.ModifierKeys != Keys.Control && Control.ModifierKeys != Keys.Shift)
							{
								sm_workArea.sm_moveSelectedObjekts(Location, sm_workArea.sm_objektSilhouette.Location);
							}
						}
					}
				}
				else
				{
					// A single element moves only to a silhouette it owns that the user did not
					// abort.
					if (this.sm_workArea.sm_objektSilhouette != null
						&& this.sm_workArea.sm_objektSilhouette.sm_parentObjekt == this
						&& this.sm_workArea.sm_objektSilhouette.sm_userAbort == false)
					{
						this.sm_moveMe(this.sm_workArea.sm_objektSilhouette.Location);
					}
				}
			}
			// The silhouette is hidden again on every path, including the couple work state.
			this._sm_currentMouseAction = SM_MouseActions.Up;
			this.sm_workArea.sm_hideObjektSilhouette();
		}

		private void EventHandler_MouseLeave(object sender, EventArgs e)
		{
			this._sm_currentMouseAction = SM_MouseActions.Leave;
		}

		private void EventHandler_MouseHover(object sender, EventArgs e)
		{
			/*IconData prüfen*/
			SM_PropertyWindowIconData sm_iconData = this.sm_iconData.sm_get(this.PointToClient(Cursor.Position));
			/*Kein Iconeintrag*/
			if (sm_iconData == null)
			{
				// With no icon under the pointer the element's general tooltip is shown, otherwise
				// the icon's own tooltip.
				this.sm_showToolTip();
			}
			else
			{
				this.sm_showToolTip(sm_iconData);
			}
		}

		/// <summary>
		/// sm_s the objekt_ enter.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void SM_Objekte_Enter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// sm_s the objekt_ leave.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void SM_Objekte_Leave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Ereignismethode für das Öffnen des übergeordneten objekts mit der rechten Maustaste.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void EventHandler_Container_ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Hides any tooltip so it does not cover the menu as it opens.
			this.sm_workArea.sm_hideToolTip();
		}

		private void SM_ToolStripMenuItem_Expecting_ToOther_Click(object sender, EventArgs e)
		{
		}

		private void sMContextMenuSchwangerschaftConvertToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			/*fehlende Vorschaubilder der Basisobjekte nachladen*/
			foreach (ToolStripItem item in _ToolStripMenuItem_Bearing_ConvertTo.DropDownItems)
			{
				if (item.Image == null && item.Tag.GetType() == typeof(SM_AllObjects))
				{
					// The thumbnail is looked up through the base object's guid for that
					// SM_AllObjects value.
					string baseGuid = sm_perspectiveData.sm_objektsData.SM_GetBaseGuid((SM_AllObjects)item.Tag);
					item.Image = sm_perspectiveData.sm_objektsData.SM_GetBaseThumbnail(baseGuid);
				}
			}
		}

		/// <summary>
		/// Die Anamnese ist ein Modul der Lizenz.
		/// </summary>
		private bool SM_AllowAnamnesis
		{
			// The dialog opened from this menu requires the license module checked here.
			get { return this.sm_license.IsModuleRegistered("AnamnesisWindow"); }
		}

		private void EventHandler_ToolStripMenuItem_ShowEigenschaftenfenster_Click(object sender, EventArgs e)
		{
			// Without the module a message is shown and nothing else happens.
			if (!SM_AllowAnamnesis)
			{
				CALDARIX.Functions.MessageBoxFunctions.showMessageBox(98);
				return;
			}

			try
			{
				// The wait cursor also blocks new mouse gestures, since EventHandler_MouseDown and
				// EventHandler_MouseEnter return early while it is set.
				this.sm_useWaitCursor = true;

				using (SM_DialogAnamnesis anamnesis = new SM_DialogAnamnesis())
				{
					anamnesis.sm_useUserSettings = true;
					anamnesis.sm_ownerPlugIn = (CALDARIX.Interfaces.IPlugin)this.sm_currentPerspective;
					anamnesis.sm_socialmapPerspective = this.sm_socialmapPerspective;
					anamnesis.sm_clickedElement = this;
					anamnesis.colorScheme = this.sm_workArea.sm_dotNetBarManager.ColorScheme;
					anamnesis.sm_caseGuid = this.sm_workArea.sm_caseGuid;
					anamnesis.sm_historyGuid = this.sm_workArea.sm_historyGuid;
					anamnesis.sm_window = this.sm_window;

					// Only the property groups for this element type that are meant for the
					// anamnesis dialog are loaded.
					List<SM_PropertyWindowGroupData> groups = this.sm_perspectiveData.sm_getProperties(this.sm_elementType, SM_PropertywindowDataSelector.SocialMapAnamnesis);
					// CreateControl creates the dialog and its child controls before
					// sm_setControls fills them.
					anamnesis.CreateControl();
					anamnesis.sm_setControls(groups, this.sm_guid, this.Text, this.sm_elementType);
					anamnesis.ShowDialog();

					// After the dialog closes, the property window reloads so it shows any values
					// changed in the dialog.
					this.sm_propertyWindow.sm_reloadControls();
				}
			}
			catch (Exception ex)
			{
				CALDARIX.Helpers.DebugLogbook.write(ex);
				SM_MessageBoxFunctions.showMessageBox(ex);
			}

			// Reset after the try/catch, so the wait cursor ends whether or not the dialog failed.
			this.sm_useWaitCursor = false;
		}

		protected override void sm_addCoreEvents()
		{
			// Without perspective data there is nothing to subscribe to; the _addingCoreEvents
			// flag keeps a second call from adding every handler twice.
			if (sm_perspectiveData == null)
			{
				return;
			}
			else if (_addingCoreEvents == true)
			{
				return;
			}

			_addingCoreEvents = true;
			base.sm_addCoreEvents();

			// Each handler here is called for every element's change, which is why the handlers
			// first compare the sender with this element.
			sm_perspectiveData.sm_objektsData.sm_objektContentChanging += new SM_ObjektContentChanging(this.EventHandler_SM_Data_ContentChanging);
			sm_perspectiveData.sm_objektsData.sm_objektContentChanged += new SM_ObjektContentChanged(this.EventHandler_SM_Daten_contentChanged);
			sm_perspectiveData.sm_objektsData.sm_objektRemoving += new SM_ObjektRemoving(this.EventHandler_SM_Data_objectsRemoving);
			sm_perspectiveData.sm_objektsData.sm_objektRemoved += new SM_ObjektRemoved(this.EventHandler_SM_Data_objectsRemoved);
			sm_perspectiveData.sm_objektsData.sm_objektBaseDrawingDataChanged += new SM_ObjektBaseDrawingDataChanged(this.EventHandler_SM_Data_objektBaseDrawingDataChanged);
			sm_perspectiveData.sm_objektsData.sm_objektLocationChanged += new SM_ObjektLocationChanged(this.EventHandler_SM_Data_objektLocationChanged);
			sm_perspectiveData.sm_objektsData.sm_dimensionPointContentChanged += new SM_DimensionPointContentChanged(this.EventHandler_Element_dimensionPointContentChanged);
			sm_perspectiveData.sm_objektsData.sm_objektParentChanged += new SM_ObjektParentChanged(this.EventHandler_SM_Data_objektParentChanged);
			sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanged += new SM_objektVisibilityChanged(this.EventHandler_SM_Data_VisibilityChanged);
			sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanging += new SM_objektVisibilityChanging(this.EventHandler_SM_Data_VisibilityChanging);
			sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupAdded += new SM_ObjektsGroupAdded(this.EventHandler_SM_Data_objektsGroupAdded);
			sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektAdded += new SM_ObjektsGroupObjektAdded(this.EventHandler_SM_Data_objektsGroupObjektAdded);
			sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektRemoved += new SM_ObjektsGroupObjektRemoved(this.EventHandler_SM_Data_objektsGroupObjektRemoved);
			sm_perspectiveData.sm_data.sm_viewStateChanged += new SocialMap.Core.Data.SM_ViewStateChanged(this.EventHandler_SM_Data_ChangedViewState);
			sm_perspectiveData.sm_attached.sm_attachObjekt += new SM_AttachObjekt(this.EventHandler_SM_Data_attachObjekt);
			sm_perspectiveData.sm_attached.sm_detachingObjekt += new SM_DetachingObjekt(this.EventHandler_SM_Data_detachingObjekt);
			sm_perspectiveData.sm_attached.sm_detachedObjekt += new SM_DetachedObjekt(this.EventHandler_SM_Data_detachedObjekt);
		}

		protected override void sm_removeCoreEvents()
		{
			// Unsubscribing with new delegate instances works because delegates compare equal when
			// target and method match.
			base.sm_removeCoreEvents();

			if (sm_perspectiveData == null)
			{
				return;
			}

			sm_perspectiveData.sm_objektsData.sm_objektContentChanging -= new SM_ObjektContentChanging(this.EventHandler_SM_Data_ContentChanging);
			sm_perspectiveData.sm_objektsData.sm_objektContentChanged -= new SM_ObjektContentChanged(this.EventHandler_SM_Daten_contentChanged);
			sm_perspectiveData.sm_objektsData.sm_objektRemoving -= new SM_ObjektRemoving(this.EventHandler_SM_Data_objectsRemoving);
			sm_perspectiveData.sm_objektsData.sm_objektRemoved -= new SM_ObjektRemoved(this.EventHandler_SM_Data_objectsRemoved);
			sm_perspectiveData.sm_objektsData.sm_objektBaseDrawingDataChanged -= new SM_ObjektBaseDrawingDataChanged(this.EventHandler_SM_Data_objektBaseDrawingDataChanged);
			sm_perspectiveData.sm_objektsData.sm_objektLocationChanged -= new SM_ObjektLocationChanged(this.EventHandler_SM_Data_objektLocationChanged);
			sm_perspectiveData.sm_objektsData.sm_dimensionPointContentChanged -= new SM_DimensionPointContentChanged(this.EventHandler_Element_dimensionPointContentChanged);
			sm_perspectiveData.sm_objektsData.sm_objektParentChanged -= new SM_ObjektParentChanged(this.EventHandler_SM_Data_objektParentChanged);
			sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanged -= new SM_objektVisibilityChanged(this.EventHandler_SM_Data_VisibilityChanged);
			sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanging -= new SM_objektVisibilityChanging(this.EventHandler_SM_Data_VisibilityChanging);
			sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupAdded -= new SM_ObjektsGroupAdded(this.EventHandler_SM_Data_objektsGroupAdded);
			sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektAdded -= new SM_ObjektsGroupObjektAdded(this.EventHandler_SM_Data_objektsGroupObjektAdded);
			sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektRemoved -= new SM_ObjektsGroupObjektRemoved(this.EventHandler_SM_Data_objektsGroupObjektRemoved);
			sm_perspectiveData.sm_data.sm_viewStateChanged -= new SocialMap.Core.Data.SM_ViewStateChanged(this.EventHandler_SM_Data_ChangedViewState);
			sm_perspectiveData.sm_attached.sm_attachObjekt -= new SM_AttachObjekt(this.EventHandler_SM_Data_attachObjekt);
			sm_perspectiveData.sm_attached.sm_detachingObjekt -= new SM_DetachingObjekt(this.EventHandler_SM_Data_detachingObjekt);
			sm_perspectiveData.sm_attached.sm_detachedObjekt -= new SM_DetachedObjekt(this.EventHandler_SM_Data_detachedObjekt);
		}

		private void EventHandler_SM_ObjektsData_ignoreStateChanged(SM_Objekte sender, SM_SavingIgnoreStateChangedEventArgs e)
		{
			// Reacts only to other elements that are neither this one nor its attached parent, and
			// only while this element sits in a container.
			if (this != sender && sender != this.sm_attachedParent && this.sm_isInContainer)
			{
				_ = this.sm_ContainerAsString == sender.sm_guid;
			}
		}

		private void EventHandler_WorkArea_userSettingsChanged(SM_SocialMapSettings setting)
		{
			// Only the settings that change the age and date labels need a repaint.
			if (setting == SM_SocialMapSettings.ShowAgeOnObjekts
				|| setting == SM_SocialMapSettings.ShowBirthdateOnObjekts
				|| setting == SM_SocialMapSettings.ShowDeathDateOnObjekts
				|| setting == SM_SocialMapSettings.DateFormat)
			{
				this.Refresh();
			}
		}

		private void EventHandler_SM_Data_objektParentChanged(SM_Objekte sender, SM_ObjektParentChangedEventArgs e)
		{
			// The event is raised for every element; only the moved element reacts.
			if (sender != this)
			{
				return;
			}

			this.sm_moveTo(e.sm_newTabPage);
			// The cached container values are cleared so they are looked up again for the new tab
			// page.
			_sm_ContainerAsString = null;
			_sm_container = null;

			/*Beziehungen der Kopie zu bereits verbundenen Objekten erzeugen*/
			if (this.sm_viewStyle == SM_ViewStyles.EcoMap
				&& this.sm_workArea.sm_createCopyRelationOnPasteObjekt
				&& this.sm_isCloneable)
			{
				List<SM_Objekte> relatedObjekts = sm_perspectiveData.sm_relationLineData.sm_getAllreadyRelatedObjekts(this, e.sm_newTabPage);
				if (relatedObjekts.Count > 0)
				{
					// Layout is held and the wait cursor shown while the relation lines are
					// created one after another, then both are released.
					this.sm_parentTabpage.sm_useWaitCursor = true;
					this.sm_parentTabpage.sm_waitOnLayout = true;

					SM_RelationLineCreateCommand command = null;
					for (int i = 0; i < relatedObjekts.Count; i++)
					{
						command = new SM_RelationLineCreateCommand(this, relatedObjekts[i], this.sm_viewStyle, false);
						command.sm_socialmapPerspective = this.sm_socialmapPerspective;
						// Each relation goes through the command manager, so creating it is
						// recorded as a command there.
						this.sm_workArea.sm_commandManager.executeAndAdd((CALDARIX.Interfaces.ICommand)command);
					}

					// Only the relation from the last command is shown in the property window, and
					// only if the global setting asks for it.
					if (command.sm_resultRelation != null && SM_Variablen.LINE_ONCREATE_SHOW_DATA_IN_PROPERTYWINDOW)
					{
						this.sm_propertyWindow.sm_setControls((SM_SocialMapElementDraft)command.sm_resultRelation);
					}

					this.sm_parentTabpage.sm_waitOnLayout = false;
					this.sm_parentTabpage.sm_useWaitCursor = false;
				}
			}
		}

		private void EventHandler_SM_Data_VisibilityChanged(SM_Objekte sender, SM_VisibilityChangedEventArgs e)
		{
			// The change applies to this element, to an element whose attached parent is the
			// sender, and to elements in a container tab page whose container was the sender.
			if (this == sender
				|| sender == this.sm_attachedParent
				|| (sender.sm_elementType == SM_ElementTypes.container && sender.sm_guid == this.sm_parentTabpage.sm_guid))
			{
				base.Visible = _sm_visible = e.sm_visibility;

				if (e.sm_visibility && !base.Visible)
				{
					this.sm_raisePaint();
				}

				// A hidden element is taken out of the selection, and the property window is
				// cleared if it was showing this element.
				if (!e.sm_visibility)
				{
					this.sm_workArea.sm_removeActivatedElement(this);

					if (this.sm_propertyWindow.sm_isShowing(this))
					{
						this.sm_propertyWindow.sm_clearControls();
					}
				}
			}
		}

		private void EventHandler_SM_Data_VisibilityChanging(SM_Objekte sender, SM_VisibilityChangingEventArgs e)
		{
			// Only the element being shown or hidden asks for confirmation.
			if (this != sender)
			{
				return;
			}

			/*Ausblenden bzw. Löschen bestätigen*/
			if (!e.sm_visibility)
			{
				string removingMessage;
				string questionText;

				// With the HideAsDelete option the question is worded as a deletion, otherwise as
				// hiding.
				if (this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.HideAsDelete)
				{
					removingMessage = this.sm_getRemovingOrHidingMessage("delete", SM_AllowedDeleteOptions.Hide).Trim();
					questionText = this.sm_language.SM_GetToolTipText("socialmap.objekt.messages.deletequestion.one");
				}
				else
				{
					removingMessage = this.sm_getRemovingOrHidingMessage("hide", SM_AllowedDeleteOptions.Delete).Trim();
					questionText = this.sm_language.SM_GetToolTipText("socialmap.objekt.messages.hidequestion.one");
				}

				// Answering No sets sm_cancel, which stops the visibility change.
				e.sm_cancel = CALDARIX.Functions.MessageBoxFunctions.showMessageBoxA(removingMessage, questionText, CALDARIX.Functions.MessageBoxenTypes.QuestionYesNo) == DialogResult.No;
				return;
			}

			/*Einblenden bestätigen*/
			e.sm_cancel = CALDARIX.Functions.MessageBoxFunctions.showMessageBox("socialmap.objekt.messages.showquestion", CALDARIX.Functions.MessageBoxenTypes.QuestionYesNo, new string[] { this.Text }) == DialogResult.No;
		}
		#endregion Methoden
	}
}
