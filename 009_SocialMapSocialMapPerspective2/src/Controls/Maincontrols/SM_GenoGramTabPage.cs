/*
 * Shows a genogram: each generation line held by the perspective data's genogram becomes a
 * horizontal child control, stacked top to bottom by generation order, with a rule painted through
 * its middle. Person objects added to the page are placed on a generation line, either from their
 * own generation data or one generation below an attached parent. The genogram's add and remove
 * events, subscribed in sm_addCoreEvents, create or dispose line controls; after each change the
 * shared line list is re-sorted, every line is repositioned, and sm_generationLinesSorted is
 * raised. A context submenu toggles generation lines on and off. Drag state on a line, kept in
 * sm_isDragDropToGenerationLine, stops automatic placement while a drop targets that line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using CALDARIX.Helpers;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Helper;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Models;
using CALDARIX.Functions;
using CALDARIX.Controls.Forms;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
	/// <summary>
	/// TabPage für die Anzeige eines Genogramms
	/// </summary>
	public class SM_GenoGramTabPage : SM_SocialMapTabPageDraft
	{
		#region CONSTANTS

		/// <summary>
		/// Sprachnamespace
		/// </summary>
		public const string LANGUAGE_NAMESPACE = "genogram";

		#endregion

		#region EVENTS

		/// <summary>
		/// Event, das ausgelöst wird, wenn die Helplines neugruppiert wurden.
		/// </summary>
		public event SM_GenerationLinesSorted sm_generationLinesSorted;

		#endregion
		#region ATTRIBUTE

		/// <summary>
		/// Created once in the constructor and readable from outside; no other member shown here
		/// uses it.
		/// </summary>
		public SM_GenogrammSaltManager sm_saltManager { get; private set; }

		/// <summary>
		/// ToolStripMenuItemCALDARIX für die Helplines im Arbeitsbereich
		/// </summary>
		private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Helplines;

		/// <summary>
		/// Gibt an, ob die HelpLines sortiert werden sollen.
		/// </summary>
		private bool _MustSortHelpLines;

		/// <summary>
		/// Drag&Drop auf Helplines
		/// </summary>
		public bool sm_isDragDropToGenerationLine
		{
			get { return _sm_isDragDropToGenerationLine; }
			set { _sm_isDragDropToGenerationLine = value; }
		}

		/// <summary>
		/// Set to true by a line's DragEnter and reset to false by DragLeave, DragDrop and
		/// sm_dragAndDropData; while true, sm_addObjektToStandardGenerationLine does nothing.
		/// </summary>
		private bool _sm_isDragDropToGenerationLine;

		#endregion

		public SM_GenoGramTabPage() : base()
		{
			sm_saltManager = new SM_GenogrammSaltManager();
		}

		#region DISPOSE

		/// <summary>
		/// Der Destruktor der Klasse
		/// </summary>
		~SM_GenoGramTabPage()
		{
			// The finalizer passes false, so the menu item and the event subscribers are released
			// only through explicit disposal.
			Dispose(false);
		}

		/// <summary>
		/// Dispose überschreiben.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Frees the lazily built submenu and drops all sm_generationLinesSorted subscribers
			// before the base cleanup runs.
			if (disposing)
			{
				if (_ToolStripMenuItem_Helplines != null) _ToolStripMenuItem_Helplines.Dispose();
				sm_generationLinesSorted = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Moves every generation line to the back of the z-order so that objects and relation
		/// lines drawn across them stay visible; it needs perspective data, because
		/// sm_generationLines is null without it.
		/// </summary>
		public void sendGenerationToBack()
		{
			foreach (SM_GenerationLine l in sm_generationLines)
			{
				l.SendToBack();
			}
		}

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Zusätzliche Kontextmenüeinträge
		/// </summary>
		public override ToolStripItem[] sm_contextMenuItems
		{
			get
			{
				// The submenu is built on first request and reused after that. Its entries are the
				// menu items owned by each generation model, in sm_generationData order, and their
				// Tag values drive the click handler.
				if (_ToolStripMenuItem_Helplines == null)
				{
					_ToolStripMenuItem_Helplines = new ToolStripMenuItemCALDARIX();
					_ToolStripMenuItem_Helplines.Name = "_ToolStripMenuItem_Helplines";
					_ToolStripMenuItem_Helplines.translationKey = "generationlines";
					_ToolStripMenuItem_Helplines.translationNameSpace = "socialmap.workarea.actioncontextmenu";
					_ToolStripMenuItem_Helplines.DropDownItemClicked += EventHandler_ToolStripMenuItem_Helplines_DropDownItemClicked;
					_ToolStripMenuItem_Helplines.DropDownOpening += EventHandler_ToolStripMenuItem_Helplines_DropDownOpening;

					//Durchläuft die Helplines
					for (int i = 0; i < sm_perspectiveData.sm_genogram.sm_generationData.Count; i++)
					{
						//Fügt die Helplines dem ToolStripMenuItem "hinzu"
						_ToolStripMenuItem_Helplines.DropDownItems.Add(sm_perspectiveData.sm_genogram.sm_generationData[i].sm_toolStripMenuItem);
					}
				}

				// A right-click on a group shows only the base entries; anywhere else the
				// generation submenu is appended after them, so three base items give four.
				if (sm_isGroupOnPoint(sm_contextMenuLocation))
				{
					return base.sm_contextMenuItems;
				}
				else
				{
					return new List<ToolStripItem>(base.sm_contextMenuItems)
				{
					_ToolStripMenuItem_Helplines
				}.ToArray();
				}
			}
		}

		/// <summary>
		/// Gibt an, ob ein Element eingefügt werden kann
		/// </summary>
		public override bool CanPaste
		{
			get
			{
				// Pasting is allowed when the clipboard holds at least one SM_Objekte that does
				// not already exist in this tab page, which is looked up by sm_guid; a null or
				// empty list gives false.
				if (sm_workArea != null && sm_workArea.sm_clipboardManager.sm_contains(typeof(SM_Objekte)))
				{
					List<SM_Objekte> SM_Objekte_List = sm_workArea.sm_clipboardManager.sm_getObjekte();
					if (SM_Objekte_List != null && SM_Objekte_List.Count > 0)
					{
						for (int i = 0; i < SM_Objekte_List.Count; i++)
						{
							if (!SM_Objekte_List[i].sm_existsIn(sm_workArea.sm_getTabPage(sm_guid)))
							{
								return true;
							}
						}
					}
					SM_Objekte_List = null;
				}
				return false;
			}
		}

		/// <summary>
		/// Die Ansicht der TabPage
		/// </summary>
		public override SM_ViewStyles sm_viewStyle
		{
			get { return SM_ViewStyles.Genogram; }
		}

		#endregion
		#region EVENT HANDLERS

		/// <summary>
		/// Event-Handler für Dropdown vom ContentMenü öffnen
		/// </summary>
		private void EventHandler_ToolStripMenuItem_Helplines_DropDownOpening(object sender, EventArgs e)
		{
			// Check marks are refreshed each time the submenu opens, so they show which generation
			// models currently have a line; every item is assumed to be a ToolStripMenuItem.
			for (int i = 0; i < _ToolStripMenuItem_Helplines.DropDownItems.Count; i++)
			{
				(_ToolStripMenuItem_Helplines.DropDownItems[i] as ToolStripMenuItem).Checked = sm_perspectiveData.sm_genogram.sm_existsGenerationLine(_ToolStripMenuItem_Helplines.DropDownItems[i].Tag as SM_GenerationModel);
			}
		}

		#endregion

		#region FUNCTIONS

		/// <summary>
		/// function für sm_generationLines_sorted
		/// </summary>
		protected void sm_onGenerationLineSorted()
		{
			// Called at the end of every sm_sortGenerationLines pass, and raised only when there
			// are subscribers.
			if (sm_generationLinesSorted != null)
			{
				sm_generationLinesSorted.Invoke();
			}
		}

		/// <summary>
		/// Icon der TabPage
		/// </summary>
		public override Bitmap sm_icon
		{
			get { return SocialMap.Core.Properties.Resources.res_Bitmap_Genogramm24x24; }
		}

		/// <summary>
		/// Icon der TabPage
		/// </summary>
		public override Image sm_iconBig
		{
			get { return Core.Properties.Resources.res_Bitmap_Genogramm24x24; }
		}

		/// <summary>
		/// Without perspective data nothing is subscribed; sm_removeCoreEvents uses the same guard,
		/// so the two stay symmetric.
		/// </summary>
		protected override void sm_addCoreEvents()
		{
			base.sm_addCoreEvents();
			if (sm_perspectiveData == null)
				return;
			sm_perspectiveData.sm_genogram.sm_generationAdd += EventHandler_SM_PerspectiveData_sm_generationAdd;
			sm_perspectiveData.sm_genogram.sm_generationRemoved += EventHandler_SM_PerspectiveData_generationRemoved;
		}

		protected override void sm_removeCoreEvents()
		{
			base.sm_removeCoreEvents();
			if (sm_perspectiveData == null)
				return;
			sm_perspectiveData.sm_genogram.sm_generationAdd -= EventHandler_SM_PerspectiveData_sm_generationAdd;
			sm_perspectiveData.sm_genogram.sm_generationRemoved-= EventHandler_SM_PerspectiveData_generationRemoved;
		}

		/// <summary>
		/// sm_PerspectiveData.Genogram.sm_generation entfernt.
		/// </summary>
		/// <param name="GenerationResult">Entferntes Generationsergebnis</param>
		private void EventHandler_SM_PerspectiveData_generationRemoved(SM_GenerationLine GenerationResult)
		{
			// The line is removed from Controls before it is disposed, then a forced re-sort moves
			// the remaining lines into consecutive slots; for example, removing the middle of
			// three lines moves the last one from slot 3 to slot 2.
			Controls.Remove(GenerationResult);
			GenerationResult.Dispose();
			_MustSortHelpLines = true;
			sm_sortGenerationLines();
		}

		/// <summary>
		/// sm_PerspectiveData.Genogram.sm_generation hinzugefügt.
		/// </summary>
		/// <param name="GenerationResult">Erstelltes Generationsergebnis</param>
		private void EventHandler_SM_PerspectiveData_sm_generationAdd(SM_GenerationResultModel GenerationResult)
		{
			sm_createHelpLine(GenerationResult);
		}

		/// <summary>
		/// Gibt die Helplines zurück
		/// </summary>
		public List<SM_GenerationLine> sm_generationLines
		{
			get
			{
				// Returns the genogram's line list, which this class sorts and adds to; it is null
				// without perspective data, and most callers below iterate it without a check.
				if (sm_perspectiveData != null)
				{
					return sm_perspectiveData.sm_genogram.sm_generationLines;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Erstellt die Helplinedata
		/// </summary>
		public void sm_createGenerations()
		{
			// Passes the work area's history guid, as every create and remove call in this class
			// does.
			sm_perspectiveData.sm_genogram.sm_createGenerations(sm_workArea.sm_historyGuid);
		}

		/// <summary>
		/// Fügt ein sm_Objekt zur der sm_standardHelpline hinzu
		/// </summary>
		public void sm_addObjektToStandardGenerationLine(SM_Objekte ob)
		{
			// Skips objects that are not alive, objects with neither generation data nor an
			// attachable type, the case where the global setting turns automatic lines off, and a
			// drop aimed at a specific line, which the drop handler places itself.
			if (!SM_SocialMapElementDraft.sm_isAlive(ob))
				return;
			if (ob.sm_objectDrawingData.sm_generationData == null
				&& !SM_SocialMapFunctions.sm_isAttachableElementType(ob.sm_elementType))
				return;

			if (!SM_Variablen.GENERATIONLINES_CREATE_STANDARDLINES_FROM_OBJEKT)
				return;

			//Wird eine Helpline gerade unterdrückt?
			if (sm_isDragDropToGenerationLine)
				return;

			//Ist das Objekt an ein Eltern gekoppelt?
			if (SM_SocialMapFunctions.sm_isAttachableElementType(ob.sm_elementType)
				&& ob.sm_generationLine == null
				&& ob.sm_original.sm_attachedParent != null
				)
			{
				// An attachable element with no line takes the generation one below its parent's
				// genogram copy. For example, a parent on the order-2 line gives m = 3, so the
				// line for generation 3 is created if missing and the element is added at the X of
				// its image centre.
				SM_Objekte parent = ob.sm_original.sm_attachedParent.sm_genogramCopy;
				if (ob.sm_original.sm_attachedParent != null && parent != null)
				{
					SM_GenerationLine elternLine = parent.sm_generationLine;
					if (elternLine != null)
					{
						// The m > 0 check means a parent line of order -1 or lower leads to no
						// placement at all.
						int m = elternLine.sm_generationResult.sm_order + 1;
						if (m > 0)
						{
							SM_GenerationModel myGen = sm_perspectiveData.sm_genogram.sm_getGenerationData(m);
							if (!sm_perspectiveData.sm_genogram.sm_existsGenerationLine(myGen))
							{
								sm_perspectiveData.sm_genogram.sm_createGeneration(myGen, sm_workArea.sm_historyGuid);
							}
							sm_perspectiveData.sm_genogram.sm_addObjektToGeneration(sm_perspectiveData.sm_genogram.sm_getGenerationLine(myGen), ob,ob.sm_getLocation(SM_LocationPoint.ControlStartLocation | SM_LocationPoint.ImageCenterLocation).X);
							myGen = null;
						}
					}
					elternLine = null;
					return;
				}
			}
			//Wenn das Objekt den Generationstag hat
			else if (ob.sm_objectDrawingData.sm_generationData != null)
			{
				// An object that carries generation data reuses its existing line, or else gets
				// the line for that data, created on demand. The line's custom events are then
				// registered again and the object is added at the X of its image centre.
				SM_GenerationLine helpLine;
				if (ob.sm_generationLine == null)
				{
					//Erstelle die Helpline
					if (!sm_perspectiveData.sm_genogram.sm_existsGenerationLine(ob.sm_objectDrawingData.sm_generationData))
					{
						sm_perspectiveData.sm_genogram.sm_createGeneration(ob.sm_objectDrawingData.sm_generationData, sm_workArea.sm_historyGuid);
					}
					helpLine = sm_perspectiveData.sm_genogram.sm_getGenerationLine(ob.sm_objectDrawingData.sm_generationData);
				}
				else
				{
					helpLine = ob.sm_generationLine;
				}
				helpLine.sm_addCustomEvents(sm_perspectiveData);
				sm_perspectiveData.sm_genogram.sm_addObjektToGeneration(helpLine, ob, ob.sm_getLocation(SM_LocationPoint.ControlStartLocation | SM_LocationPoint.ImageCenterLocation).X);
			}
		}

		/// <summary>
		/// Fügt eine Helpline hinzu
		/// </summary>
		public SM_GenerationLine sm_createHelpLine(SM_GenerationResultModel gen)
		{
			DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Generation = {0}", gen.sm_name);

			// Slots are 1-based: the index of the first line with a higher order, plus one. With
			// existing orders 0 and 2 and a new order of 1, the index is 1 and the slot is 2.
			int myLocation = sm_getLocationForNewGenerationLine(gen) + 1;

			SM_GenerationLine SM_GenerationLine = new SM_GenerationLine();
			SM_GenerationLine.sm_socialmapPerspective = sm_socialmapPerspective;
			SM_GenerationLine.sm_window = sm_window;
			SM_GenerationLine.sm_propertyWindow = sm_propertyWindow;
			// The new line joins the shared list before its result is set; sm_sortGenerationLines
			// below sorts it by sm_order and moves every line, including this one, into its final
			// slot.
			sm_generationLines.Add(SM_GenerationLine);

			SM_GenerationLine.sm_generationResult = gen;
			SM_GenerationLine.Width = Width;
			SM_GenerationLine.sm_moveable = false;
			// This initial slot position, computed before the line is sorted in, is replaced by
			// sm_sortGenerationLines below.
			SM_GenerationLine.Location = sm_getLocationForGenerationLine(myLocation);
			SM_GenerationLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// These handlers switch the drop overlay on and off and let a drop assign the new
			// element to this specific line.
			SM_GenerationLine.DragEnter += EventHandler_SM_GenerationLine_DragEnter;
			SM_GenerationLine.DragDrop += EventHandler_SM_GenerationLine_DragDrop;
			SM_GenerationLine.DragLeave += EventHandler_SM_GenerationLine_DragLeave;
			SM_GenerationLine.sm_orientation = Orientation.Horizontal;



			// OnControlAdded ignores the line, because it is neither an SM_RelationLine nor an
			// SM_Objekte, and it is kept behind all other children; the flag forces the list to be
			// re-sorted before repositioning.
			Controls.Add(SM_GenerationLine);
			SM_GenerationLine.SendToBack();
			SM_GenerationLine.SendToBack();
			_MustSortHelpLines = true;
			sm_sortGenerationLines();


			DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Information, "Generation = {0}", gen.sm_name);

			return SM_GenerationLine;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Line widths are refreshed only when the page becomes visible and on scrolling, not
			// on every resize.
			if (Visible)
			{
				sm_setGenerationLineWidth();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			foreach (SM_GenerationLine l in sm_generationLines)
			{
				// Each rule is drawn at the line's middle in client coordinates (sm_middleY +
				// Top), from Math.Min(0, HorizontalScroll.Minimum) to the larger of the width and
				// the scroll maximum, so it spans the scrolled content.
				e.Graphics.DrawLine(l.sm_pen, Math.Min(0, HorizontalScroll.Minimum), l.sm_middleY + l.Top, Math.Max(Width, HorizontalScroll.Maximum), l.sm_middleY + l.Top);
			}
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			sm_setGenerationLineWidth();
		}

		private void sm_setGenerationLineWidth()
		{
			// With a width of 800 and a scroll maximum of 1200, every line becomes 1200 wide; a
			// line is resized only when its width differs, but every line is sent to the back
			// regardless.
			int size = Math.Max(Width, HorizontalScroll.Maximum);
			for (int i = 0; i < sm_generationLines.Count; i++)
			{
				if (size != sm_generationLines[i].Width)
				{
					sm_generationLines[i].Width = size;
				}

				sm_generationLines[i].SendToBack();
			}
		}

		/// <summary>
		/// Entfernt das Overlay
		/// </summary>
		private void EventHandler_SM_GenerationLine_DragLeave(object sender, EventArgs e)
		{
			// Leaving a line clears its overlay and the drag flag, so automatic placement applies
			// again.
			DebugLogbook.write(LogbookActions.EventHandlerContent);
			(sender as SM_GenerationLine).sm_onOverLayLost();
			sm_isDragDropToGenerationLine = false;
			DebugLogbook.write(LogbookActions.EventHandlerEnd);
		}

		/// <summary>
		/// Löst das Ereignis DragDrop aus
		/// </summary>
		private void EventHandler_SM_GenerationLine_DragDrop(object sender, DragEventArgs e)
		{
			DebugLogbook.write(LogbookActions.EventHandlerContent);
			// The flag is cleared only after the page's own drop handling. The work area's most
			// recently created element is then placed on the target line at its Left edge; errors
			// are logged and shown, and the overlay is cleared in either case.
			OnDragDrop(e);
			sm_isDragDropToGenerationLine = false;
			try
			{
				sm_perspectiveData.sm_genogram.sm_addObjektToGeneration((sender as SM_GenerationLine), sm_workArea.sm_latestCreatedElement, sm_workArea.sm_latestCreatedElement.Left);
			}
			catch (Exception ex)
			{
				DebugLogbook.write(ex);
				SM_MessageBoxFunctions.showMessageBox(ex);
			}
			(sender as SM_GenerationLine).sm_onOverLayLost();
			DebugLogbook.write(LogbookActions.EventHandlerEnd);
		}

		/// <summary>
		/// Zeigt das Overlay
		/// </summary>
		private void EventHandler_SM_GenerationLine_DragEnter(object sender, DragEventArgs e)
		{
			DebugLogbook.write(LogbookActions.EventHandlerContent);
			(sender as SM_GenerationLine).sm_onOverlayEnter();
			// The drag is forwarded to the page's own DragEnter handling, so the page's drop rules
			// still decide the effect; after that the flag marks a line as the target.
			OnDragEnter(e);
			sm_isDragDropToGenerationLine = true;
			DebugLogbook.write(LogbookActions.EventHandlerEnd);
		}

		/// <summary>
		/// Event wird ausgelöst wenn man ein Element auf der TabPage loslässt.
		/// </summary>
		protected override void sm_dragAndDropData(object sender, DragEventArgs e)
		{
			base.sm_dragAndDropData(sender, e);

			// After base processing, a drag of any element type that sm_isGenogramTyp rejects is
			// marked as forbidden, and any line-target state is reset.
			if (_dragData.sm_objects != null)
			{
				_dragData.sm_forbidden = !sm_isGenogramTyp(_dragData.sm_objects.sm_elementType);
			}
			sm_isDragDropToGenerationLine = false;
		}

		public bool sm_isGenogramTyp(SM_ElementTypes typ)
		{
			// Exactly these four element types are accepted on a genogram page.
			return typ == SM_ElementTypes.objekt
				|| typ == SM_ElementTypes.pet
				|| typ == SM_ElementTypes.todgeburt
				|| typ == SM_ElementTypes.schwangerschaft;
		}


		/// <summary>
		/// Das ControlAdded-Event überschreiben, um das die hinzugefügten Elemente in den Vordergrund zu holen.
		/// </summary>
		/// <param name="e">Controllereignis</param>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control == null)
			{
				return;
			}
			// These are exact type comparisons, so subclasses of SM_RelationLine or SM_Objekte get
			// none of this handling.
			if (e.Control.GetType() == typeof(SM_RelationLine))
			{
				(e.Control as SM_RelationLine).sm_bringToFront();
				// The line comes before the generation lines: Mono's windows keep no region, so a
				// generation line above would hide a couple line drawn along it.
				sendGenerationToBack();
				// Both end objects are brought in front of the relation line, so it does not cover
				// them.
				if ((e.Control as SM_RelationLine).sm_startObjekt != null)
				{
					(e.Control as SM_RelationLine).sm_startObjekt.BringToFront();
				}
				if ((e.Control as SM_RelationLine).sm_endObjekt != null)
				{
					(e.Control as SM_RelationLine).sm_endObjekt.BringToFront();
				}
			}
			else if (e.Control.GetType() == typeof(SM_Objekte))
			{
				// Objects are created on their first addition. One without a line goes through
				// automatic placement, and one already on a line is registered on it again at the
				// X of its image centre.
				if (!(e.Control as SM_Objekte).sm_created)
				{
					(e.Control as SM_Objekte).sm_create();
				}

				if ((e.Control as SM_Objekte).sm_generationLine == null)
				{
					sm_addObjektToStandardGenerationLine(e.Control as SM_Objekte);
				}
				else
				{
					int x = (e.Control as SM_Objekte).sm_getLocation(SM_LocationPoint.ControlStartLocation | SM_LocationPoint.ImageCenterLocation).X;
					(e.Control as SM_Objekte).sm_generationLine.sm_addObjekt(e.Control as SM_Objekte, x);
				}
			}
		}

		/// <summary>
		/// Sortiert die Liste der Helplines
		/// </summary>
		public void sm_sortHelpLinesList()
		{
			// Sorting runs only when flagged, and the flag is cleared first. The order is
			// ascending by sm_order; List.Sort is unstable, so lines with equal orders keep no
			// fixed relative order.
			if (_MustSortHelpLines)
			{
				_MustSortHelpLines = false;
				sm_generationLines.Sort(delegate(SM_GenerationLine x, SM_GenerationLine y)
				{
					return x.sm_generationResult.sm_order.CompareTo(y.sm_generationResult.sm_order);
				});
			}
		}

		private Point sm_getLocationForGenerationLine(int index)
		{
			// Slot 1 lies at one distance step, and slot n at n distance steps plus n-1 heights of
			// the first line, minus the vertical scroll to give client coordinates. With a
			// distance of 40 and a line height of 10, slot 3 lies at 120 + 20 = 140.
			if (index == 1)
				return new Point(
					1,
					(index * SM_Variablen.GENERATIONLINES_DISTANCE) - VerticalScroll.Value);
			else
				return new Point(1,
					(index * SM_Variablen.GENERATIONLINES_DISTANCE) + (sm_perspectiveData.sm_genogram.sm_generationLines[0].Height * Math.Max(1, (index - 1))) - VerticalScroll.Value);
		}

		private int sm_getLocationForNewGenerationLine(SM_GenerationResultModel gen)
		{
			sm_sortHelpLinesList();
			for (int i = 0; i < sm_generationLines.Count; i++)
			{
				// Returns the index of the first line whose order is higher than gen's, or Count
				// if there is none, so a new line goes after any existing lines of equal order.
				if (sm_generationLines[i].sm_generationResult.sm_order > gen.sm_order)
				{
					return i;
				}
			}
			return sm_generationLines.Count;
		}

		/// <summary>
		/// Sortiert die Helplines im Arbeitsbereich
		/// </summary>
		public void sm_sortGenerationLines()
		{
			sm_sortHelpLinesList();
			for (int i = 0; i < sm_generationLines.Count; i++)
			{
				// List index i maps to slot i + 1, so ascending sm_order runs from top to bottom.
				sm_generationLines[i].Location = sm_getLocationForGenerationLine(i + 1);
				sm_generationLines[i].SendToBack();
			}

			sm_onGenerationLineSorted();
		}

		/// <summary>
		/// Fügt das Objekt der Helpline hinzu.
		/// </summary>
		public void sm_addObjektToGenerationLine(SM_Objekte ob, SM_GenerationResultModel gen, int x)
		{
			DebugLogbook.write(LogbookActions.MethodContent);
			if (!SM_SocialMapElementDraft.sm_isAlive(ob))
				return;
			if (gen == null)
				return;

			DebugLogbook.write(LogbookActions.MethodEnd);
		}


		/// <summary>
		/// Eventhandler für die Pulldownmenüs der ContextenMenüs 
		/// (Neue Helpline einfügen / Helpline entfererne) 
		/// </summary>
		private void EventHandler_ToolStripMenuItem_Helplines_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Only menu items whose Tag is an SM_GenerationModel are handled. An existing line is
			// removed only when it holds no objects; otherwise a message refuses the removal. A
			// model without a line gets one created.
			if (!(e.ClickedItem is ToolStripMenuItem)) return;
			if (!((e.ClickedItem as ToolStripMenuItem).Tag is SM_GenerationModel)) return;

			if (sm_perspectiveData.sm_genogram.sm_existsGenerationLine(((ToolStripMenuItem)e.ClickedItem).Tag as SM_GenerationModel))
			{
				SM_GenerationLine helpLine = sm_perspectiveData.sm_genogram.sm_getGenerationLine((e.ClickedItem as ToolStripMenuItem).Tag as SM_GenerationModel);
				if (helpLine.sm_objekte.Count == 0)
				{
					sm_perspectiveData.sm_genogram.sm_removeGeneration(helpLine.sm_generationResult, sm_workArea.sm_historyGuid);
				}
				else
				{
					MessageBoxFunctions.showMessageBox("socialmap.messages.cantremovegenerationline", CALDARIX.Functions.MessageBoxenTypes.OK);
				}
			}
			else
			{
				sm_perspectiveData.sm_genogram.sm_createGeneration(e.ClickedItem.Tag as SM_GenerationModel, sm_workArea.sm_historyGuid);
			}
		}

		/// <summary>
		/// Markiert die verwendeten Helplines
		/// </summary>
		/// <param name="helplinemenuitem">Zugehöriges Auswahlmenü</param>
		public void sm_markUsedHelplines(ToolStripMenuItem helplinemenuitem)
		{
			// Refreshes check marks as the submenu's opening handler does, but for a menu passed
			// in by the caller; every item must be a ToolStripMenuItem.
			if (helplinemenuitem.DropDownItems.Count == 0) return;
			for (int i = 0; i < helplinemenuitem.DropDownItems.Count; i++)
			{
				(helplinemenuitem.DropDownItems[i] as ToolStripMenuItem).Checked = sm_perspectiveData.sm_genogram.sm_existsGenerationLine(helplinemenuitem.DropDownItems[i].Tag as SM_GenerationModel);
			}
		}
		#endregion
	}
}
