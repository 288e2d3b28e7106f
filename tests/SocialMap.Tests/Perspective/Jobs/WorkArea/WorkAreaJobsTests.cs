/*
 * Tests for the perspective that drive it through a PerspectiveSession. They build cases by
 * dropping object-explorer nodes onto the current tab page, then run drag, menu and
 * property-window paths, many by invoking event handlers by name through reflection. The static
 * helpers build on each other: Drop finds a node by type guid and hands the page a DragEventArgs,
 * Couple and Family lay out fixed cases with it, and DropOnto replays the overlay-then-mouse-up
 * sequence of a drag. Dialog answers are queued with Answer or AnswerMessage before the action
 * that raises them, and tests check sm_unexpectedDialogs or AssertNoUnexpectedDialogs to catch any
 * dialog left unanswered. Tests that save use a temp file named with a fresh guid and delete it in
 * a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Popups;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.WorkArea
{
    /// <summary>
    /// The work area and the Edit menu as the user runs them: persons and containers dragged from
    /// the object explorer, moved, coupled, lines hidden and removed, groups, dimension points,
    /// the genogram view with the automatic genogram, undo/redo, cut, copy, paste, delete and
    /// select all, symptoms, and the Aktion menu's work states.
    /// </summary>
    public class WorkAreaJobsTests
    {
        /// <summary>
        /// Guids of object-explorer entries that Drop compares with each node's
        /// sm_objektDrawingData.sm_guid; a guid with no matching node makes First throw
        /// InvalidOperationException, so these must match the explorer's loaded definitions.
        /// </summary>
        public const string MANN = "6c98d3e3-5716-4aa0-b51a-e76b941a2ab8";
        public const string FRAU = "f3765330-6354-4cc2-824a-76c108dee7f8";
        public const string FAMILIE = "9fb2a1b7-5ba5-4851-98fb-dc2e52ba698b";
        public const string SYMPTOM = "536f65e6-ff1c-4959-9496-aa09da010159";
        public const string VATER = "1650e302-173f-4e7a-8810-7000d09b2980";
        public const string MUTTER = "deda166b-9e38-437b-8850-80dbe13c703f";
        public const string SOHN = "9003fd9c-94ed-469a-85db-edae29769ff5";
        public const string TOCHTER = "7dd4754c-855e-4c50-8c95-b454bc0c4063";
        public const string KIND = "7d938e65-0910-4949-a5e3-0cc3c6466692";

        #region helpers

        /// <summary>
        /// Drags the object explorer's node of this object type onto the current page at the point,
        /// as Mono's drag and drop hands it over (the node itself as the data).
        /// </summary>
        public static SM_Objekte Drop(PerspectiveSession session, string objectsGuid, Point pagePoint)
        {
            // The tree is read from the explorer's _TreeView field through reflection, so renaming
            // that field breaks every test that drops something.
            SM_ObjectTreeView tree = PerspectiveSession.Field<SM_ObjectTreeView>(session.sm_mainPanel.sm_objektExplorer, "_TreeView");
            // Nodes walks the whole tree, so an entry nested under another node is still found;
            // nodes whose Tag is not object data are skipped, and if a guid appeared twice the
            // first node in walk order would win.
            TreeNode node = Nodes(tree.Nodes).First(n => n.Tag is SM_ObjektTreeNodeData && ((SM_ObjektTreeNodeData)n.Tag).sm_objektDrawingData.sm_guid == objectsGuid);
            var target = session.sm_workArea.sm_currentTabPage;
            // DragEventArgs carries screen coordinates, so the page point is converted first; a
            // drop at (200, 200) reaches the handler offset by the page's screen origin, as a real
            // drop would.
            Point screen = target.PointToScreen(pagePoint);
            // The page's drop handler is called directly, without any drag loop; the DataObject
            // wraps the TreeNode itself, and Copy is both the allowed and the chosen effect.
            target.sm_dragDrop(new DragEventArgs(new DataObject(node), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            // Pumps pending messages so the layout and painting started by the drop finish before
            // the element is returned.
            session.DoEvents();
            // The new element is read from the work area's latest-created slot, so this depends on
            // the drop having set it.
            return session.sm_workArea.sm_latestCreatedElement;
        }

        /// <summary>the nodes of the tree, each followed by its children</summary>
        public static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Depth first, parent before its subtree: A with children B and C, where B has child
            // D, yields A, B, D, C. It is lazy, so First stops at the first match.
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>a case with Mann at (200, 200) and Frau at (500, 200) on the work area</summary>
        public static SM_Objekte[] Couple(PerspectiveSession session)
        {
            // A fresh case keeps objects from earlier steps out of the returned array.
            session.NewCase("Familie Muster", "A-1");
            // Index 0 is always the Mann and index 1 the Frau; the tests rely on that order.
            return new[] { Drop(session, MANN, new Point(200, 200)), Drop(session, FRAU, new Point(500, 200)) };
        }

        /// <summary>drops the one object onto the other (overlay, then mouse up), as a drag does</summary>
        public static void DropOnto(SM_Objekte dragged, SM_Objekte target)
        {
            // The dragged object reaches the target only through the overlay call, since mouse up
            // takes no argument, so the two calls must come in this order.
            target.sm_onOverlayEnter(dragged);
            target.sm_onMouseUp();
        }

        /// <summary>drops the object onto the line (overlay, then mouse up), as a drag does</summary>
        public static void DropOnto(SM_Objekte dragged, SM_RelationLine target)
        {
            // Same order as for objects: the line learns of the dragged object in the overlay
            // call, and mouse up completes the drop.
            target.sm_onOverlayEnter(dragged);
            target.sm_onMouseUp();
        }

        /// <summary>
        /// a case with Vater and Mutter at (200, 150) and (500, 150), Sohn and Tochter at (200, 450)
        /// and (500, 450), the parents' line "verheiratet", the Sohn's lines "leiblich" and the
        /// Tochter's "adoptiv", each type added on its line's page
        /// </summary>
        public static SM_Objekte[] Family(PerspectiveSession session)
        {
            session.NewCase("Familie Muster", "A-1");
            // The drop order fixes the indexes: 0 Vater, 1 Mutter, 2 Sohn, 3 Tochter, with parents
            // at y 150 and children at y 450.
            SM_Objekte[] family = { Drop(session, VATER, new Point(200, 150)), Drop(session, MUTTER, new Point(500, 150)), Drop(session, SOHN, new Point(200, 450)), Drop(session, TOCHTER, new Point(500, 450)) };
            // Couple joins the two persons and returns their line, to which AddRelationType adds
            // the named type.
            PropertyWindow.PropertyWindowSteps.AddRelationType(session, PropertyWindow.PropertyWindowSteps.Couple(session, family[0], family[1]), "verheiratet");
            // Each parent gets one line to each child, so the case ends with five lines: one
            // between the parents and four to the children.
            foreach (SM_Objekte parent in new[] { family[0], family[1] })
            {
                PropertyWindow.PropertyWindowSteps.AddRelationType(session, PropertyWindow.PropertyWindowSteps.Couple(session, parent, family[2]), "leiblich");
                PropertyWindow.PropertyWindowSteps.AddRelationType(session, PropertyWindow.PropertyWindowSteps.Couple(session, parent, family[3]), "adoptiv");
            }
            return family;
        }

        /// <summary>the names of the relation types that the line carries</summary>
        public static string[] TypeNames(SM_RelationLine line)
        {
            // Follows each relation type to its definition's name, in the order the line holds
            // them; a line without types gives an empty array.
            return line.sm_relationtypes.Select(type => type.sm_realtionTypeDef.sm_name).ToArray();
        }

        static void Select(PerspectiveSession session, params SM_Objekte[] objekts)
        {
            // Called with no argument, this empties the selection, so afterwards exactly the given
            // objects are selected.
            session.sm_workArea.sm_removeActivatedElement();
            foreach (SM_Objekte objekt in objekts)
            {
                // Adds the objects in the order given; with none given the selection stays empty.
                session.sm_workArea.sm_addActivatedElement(objekt, true);
            }
        }

        /// <summary>
        /// Flattens a menu pre-order and descends into any item with a drop-down, so an entry two
        /// levels deep in a context menu can be found by its Tag.
        /// </summary>
        static IEnumerable<ToolStripItem> MenuItems(IEnumerable<ToolStripItem> items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                if (item is ToolStripDropDownItem)
                {
                    foreach (ToolStripItem child in MenuItems(((ToolStripDropDownItem)item).DropDownItems.Cast<ToolStripItem>()))
                    {
                        yield return child;
                    }
                }
            }
        }

        static void Edit(PerspectiveSession session, string item)
        {
            // Edit menu items share one naming pattern: "Undo" becomes
            // _ToolStripMenuItem_Edit_Undo, the name session.Click looks up.
            session.Click("_ToolStripMenuItem_Edit_" + item);
        }

        static void Yes(PerspectiveSession session)
        {
            // Queues Yes for the next Form the session sees; it must be set before the action that
            // shows the confirmation.
            session.Answer<Form>(form => DialogResult.Yes);
        }

        static void Set(object owner, string property, object value)
        {
            // Sets a public instance property by name on a control that is only reached as object;
            // an unknown name makes GetProperty return null, and the call then throws
            // NullReferenceException.
            owner.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public).SetValue(owner, value, null);
        }

        /// <summary>
        /// a case with Mann and Frau sent to the genogram and joined on the Genogramm tab by dropping
        /// the Mann onto the Frau with "Im Genogramm" ticked
        /// </summary>
        static SM_Objekte[] CoupleOnTheGenogram(PerspectiveSession session)
        {
            session.NewCase("Familie Muster", "A-1");
            // Mann comes first and Frau second, as in Couple; both are on the work area before
            // they are sent to the genogram.
            SM_Objekte[] paar = { Drop(session, MANN, new Point(200, 150)), Drop(session, FRAU, new Point(500, 150)) };
            foreach (SM_Objekte person in paar)
            {
                // Each person's AddToGenogram menu item gives it a genogram copy, reached
                // afterwards through sm_genogramCopy.
                person.sm_contextMenuItems.First(item => item.Name == "_ToolStripMenuItem_Objekte_AddToGenogram").PerformClick();
            }
            // Switches to the Genogramm tab so the copies dropped below are on the current page.
            session.Click("_ToolStripButton_View_Genogram");
            // Queued before the drop that shows the relation-type popup; only the genogram box is
            // ticked, so the drop makes a genogram line and not an eco-map one.
            session.Answer<SM_PopupRelationType>(popup =>
            {
                Set(PerspectiveSession.Field<object>(popup, "_CheckBoxGenogram"), "Checked", true);
                PerspectiveSession.Ok(popup);
                return DialogResult.None;
            });
            // The copies are dropped onto each other, but the originals are returned so callers
            // can look at the work-area side as well.
            DropOnto(paar[0].sm_genogramCopy, paar[1].sm_genogramCopy);
            return paar;
        }

        /// <summary>the point lies on the line's path, within its control and its region</summary>
        static void AssertShown(SM_RelationLine line, Point point)
        {
            // All three checks matter: a point can lie on the path but outside the client
            // rectangle, or inside both yet cut away by the region, and either would leave the
            // stroke unseen.
            Assert.True(line.SM_GraphicsPath.IsVisible(point) && line.ClientRectangle.Contains(point) && line.Region.IsVisible(point), point + " of the line is not shown");
        }

        #endregion

        [Fact]
        public void PersonDraggedFromTheExplorerStandsOnTheWorkAreaAtTheDropPoint()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte mann = Drop(session, MANN, new Point(200, 150));
                // A parent equal to the work-area tab page shows the drop landed on the main page,
                // not on a container or genogram page.
                Assert.Same(session.sm_workArea.sm_workAreaTabPage, mann.Parent);
                Assert.Equal("Mann", mann.sm_objectDrawingData.sm_text);
                // sm_getLocation(true) gives back exactly the drop point, so the dropped point
                // becomes the object's location.
                Assert.Equal(new Point(200, 150), mann.sm_getLocation(true));
                // Empty means no dialog opened that the test had not queued an answer for.
                Assert.Empty(session.sm_unexpectedDialogs);
            }
        }

        [Fact]
        public void PersonKeepsItsHeightAndItsLabelBelowItsShapeWhenPaintedAgainAfterAnotherIsDropped()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte mann = Drop(session, MANN, new Point(200, 150));
                // The height is taken right after the first drop, before the second drop and the
                // repaint.
                int height = mann.Height;
                Drop(session, FRAU, new Point(500, 150));
                // Refresh repaints at once and DoEvents drains the messages it queues, so the
                // checks see the state after painting.
                mann.Refresh();
                session.DoEvents();
                // the width follows the focus outline that the label starts from, if it is still
                // there when painted; the height does not
                Assert.Equal(height, mann.Height);
                Label label = PerspectiveSession.Field<Label>(mann, "_LabelText");
                // The label's top is compared with the bottom of the shape's image path; a label
                // starting above it would cover the drawn shape.
                Assert.True(label.Top >= mann.sm_imagePathBounds.Bottom, label.Bounds + " overlaps the shape " + mann.sm_imagePathBounds);
            }
        }

        [Fact]
        public void SymptomDroppedOnTheWorkAreaIsDrawnMovedKeptOnReopeningAndRemovedThroughItsMenu()
        {
            // A fresh guid in the name keeps repeated runs from reading each other's saves; the
            // finally below deletes the file even when an assertion fails.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "socialmap-symptom-" + Guid.NewGuid() + ".socialmap");
            using (PerspectiveSession session = PerspectiveSession.Start())
            try
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte symptom = Drop(session, SYMPTOM, new Point(300, 150));
                Assert.Same(session.sm_workArea.sm_workAreaTabPage, symptom.Parent);
                Assert.True(symptom.Visible);
                Assert.Equal(new Point(300, 150), symptom.sm_getLocation(true));
                // A newly dropped object is the only activated element, which is why
                // sm_moveSelectedObjekts moves it without a Select call.
                Assert.Equal(new[] { symptom }, session.sm_workArea.sm_currentActivatedElements);
                // A move by (40, 10) takes (300, 150) to (340, 160), the location checked after
                // reopening.
                session.sm_workArea.sm_moveSelectedObjekts(40, 10);
                session.AssertNoUnexpectedDialogs();

                PropertyWindow.PropertyWindowSteps.Reopen(session, file);
                // The symptom is looked up again in the objects data after Reopen; Single also
                // fails if reopening left it missing or duplicated.
                SM_Objekte reopened = session.sm_perspectiveData.sm_objektsData.sm_objekts.Single();
                Assert.Equal(SM_ElementTypes.symptom, reopened.sm_elementType);
                Assert.True(reopened.Visible && reopened.Parent == session.sm_workArea.sm_workAreaTabPage);
                Assert.Equal(new Point(340, 160), reopened.sm_getLocation(true));
                // A mouse down first, as a click would give, before its context menu is used.
                reopened.sm_raiseMouseDown();
                // Yes is queued for the confirmation that the removal shows.
                Yes(session);
                reopened.sm_contextMenuItems.First(item => item.Name == "_ToolStripMenuItem_Objekte_Remove").PerformClick();
                // Passes if the symptom is either hidden or no longer has a parent.
                Assert.False(reopened.sm_visible && reopened.Parent != null);
                session.AssertNoUnexpectedDialogs();
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void ActionMenuAndToolBarItemsSwitchTheWorkStateOfTheirTag()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                Couple(session);
                // Both the menu items and the toolbar buttons, each for Couple and Move; clicking
                // Move after Couple shows the state really changes each time.
                foreach (string item in new[] { "_ToolStripMenuItem_Action_Couple", "_ToolStripMenuItem_Action_Move", "_ToolStripButton_Action_Couple", "_ToolStripButton_Action_Move" })
                {
                    session.Click(item);
                    // Each item's Tag holds the work state it stands for; the item is read from
                    // the main panel's field of the same name as the click.
                    Assert.Equal(PerspectiveSession.Field<DevComponents.DotNetBar.BaseItem>(session.sm_mainPanel, item).Tag, session.sm_workArea.sm_workState);
                }
            }
        }

        [Fact]
        public void ContainerDraggedFromTheExplorerGetsItsOwnTabPage()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte familie = Drop(session, FAMILIE, new Point(300, 150));
                // A container gets its own tab page keyed by its guid; the type check tells it
                // apart from the plain work-area page.
                Assert.IsType<SM_ContainerTabPage>(session.sm_workArea.sm_getTabPage(familie.sm_guid));
                Assert.Empty(session.sm_unexpectedDialogs);
            }
        }

        [Fact]
        public void MoveIsUndoneAndRedoneThroughTheEditMenu()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte mann = Couple(session)[0];
                Select(session, mann);
                // The Mann starts at (200, 200) from Couple, so the move by (40, 10) ends at (240,
                // 210).
                session.sm_workArea.sm_moveSelectedObjekts(40, 10);
                Assert.Equal(new Point(240, 210), mann.sm_getLocation(true));
                Edit(session, "Undo");
                // Undo must restore exactly the drop point, and the redo below exactly the moved
                // point.
                Assert.Equal(new Point(200, 200), mann.sm_getLocation(true));
                Edit(session, "Redo");
                Assert.Equal(new Point(240, 210), mann.sm_getLocation(true));
            }
        }

        [Fact]
        public void PersonDroppedOnAnotherIsCoupledByAVisibleEcoMapLine()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = Couple(session);
                // Frau dropped onto Mann: the dragged object becomes the line's start and the
                // target its end, as the asserts below check.
                DropOnto(paar[1], paar[0]);
                session.DoEvents();
                // Single fails if the drop made no line or more than one.
                SM_RelationLine line = session.sm_perspectiveData.sm_relationLineData.sm_relationLines.Single();
                Assert.Equal(SM_ViewStyles.EcoMap, line.sm_viewStyle);
                Assert.Same(paar[1], line.sm_startObjekt);
                Assert.Same(paar[0], line.sm_endObjekt);
                Assert.Same(session.sm_workArea.sm_workAreaTabPage, line.Parent);
                // the line shows through its region: a stroke with an area, not a bare path
                using (Graphics graphics = line.CreateGraphics())
                {
                    // The region is measured with a Graphics from the line itself; a height below
                    // 1 would mean an empty region that paints nothing.
                    Assert.True(line.Region.GetBounds(graphics).Height >= 1);
                }
                // undo hides the new line
                Edit(session, "Undo");
                Assert.False(line.sm_visible);
                Assert.Empty(session.sm_unexpectedDialogs);
            }
        }

        [Fact]
        public void LineContextMenuHidesAndRemovesTheLine()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = Couple(session);
                DropOnto(paar[1], paar[0]);
                SM_RelationLine line = session.sm_perspectiveData.sm_relationLineData.sm_relationLines.Single();
                // Hiding asks for confirmation, so Yes is queued before the handler runs.
                Yes(session);
                // The context-menu handler is called by name through reflection, with a null
                // sender.
                PerspectiveSession.Invoke(line, "EventHandler_ToolStripMenuItem_Hide_Click", null, EventArgs.Empty);
                Assert.False(line.sm_visible);
                // dropping the pair again shows the hidden line instead of a second one
                DropOnto(paar[1], paar[0]);
                Assert.True(line.sm_visible);
                Assert.Single(session.sm_perspectiveData.sm_relationLineData.sm_relationLines);
                Yes(session);
                // Removing also asks for confirmation and, unlike hiding, takes the line out of
                // the relation-line list.
                PerspectiveSession.Invoke(line, "EventHandler_ToolStripMenuItem_Entfernen_Click", null, EventArgs.Empty);
                Assert.Empty(session.sm_perspectiveData.sm_relationLineData.sm_relationLines);
                Assert.Empty(session.sm_unexpectedDialogs);
            }
        }

        [Fact]
        public void GroupFromATemplateHoldsTheSelectedPersonsAndTakesOneMoreAlsoAfterReopening()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "socialmap-group-" + Guid.NewGuid() + ".socialmap");
            using (PerspectiveSession session = PerspectiveSession.Start())
            try
            {
                SM_Objekte[] paar = Couple(session);
                var groups = session.sm_perspectiveData.sm_objectsGroupsData;
                // The template is the definition named "group"; First throws if the loaded
                // definitions lack it.
                SM_ObjekteGroupDefinitionModel template = groups.sm_objektsGroupsDefinitions.First(d => d.sm_name == "group");
                Select(session, paar[0]);
                // the object's context menu: Gruppe -> Gruppe aus Vorlage bilden -> the template
                ToolStripItem item = MenuItems(paar[0].sm_contextMenuItems).First(i => i.Tag == template);
                // The sender is the entry's owner drop-down, as a real click on the entry would
                // pass.
                PerspectiveSession.Invoke(paar[0], "EventHandler_ToolStripMenuItem_CreateGroupFrom_DropDownItemClicked", item.OwnerItem, new ToolStripItemClickedEventArgs(item));
                SM_ObjekteGroupResult group = groups.sm_objekteGroupResults.Single();
                // The new group holds only the person selected when it was made.
                Assert.Equal(new[] { paar[0] }, group.sm_objekte);
                Select(session, paar[1]);
                // The menu item is built on the spot with the group as its Tag and its description
                // as its text; the sender is null.
                PerspectiveSession.Invoke(paar[1], "EventHandler_ToolStripMenuItem_AddToGroup_DropDownItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem(group.sm_description) { Tag = group }));
                Assert.Equal(2, group.sm_objekte.Count);
                Assert.Contains(paar[1], group.sm_objekte);

                // the save gives the case data new guids, the members keep their group
                PropertyWindow.PropertyWindowSteps.Reopen(session, file);
                // The groups object read before Reopen is asked again, so the reopened case must
                // be loaded into that same data object.
                Assert.Equal(2, groups.sm_objekteGroupResults.Single().sm_objekte.Count);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void DimensionPointClickedShowsItInThePropertyWindow()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte mann = Couple(session)[0];
                // Dimension points are child controls of the person, and the test needs at least
                // one.
                List<SM_DimensionPoint> points = mann.Controls.OfType<SM_DimensionPoint>().ToList();
                Assert.NotEmpty(points);
                // A left click at (3, 3) within the point, sent to its MouseDown handler with the
                // point itself as sender.
                PerspectiveSession.Invoke(points[0], "EventHandler_MouseDown", points[0], new MouseEventArgs(MouseButtons.Left, 1, 3, 3, 0));
                Assert.Same(points[0], session.sm_mainPanel.sm_propertyWindow.sm_clickedElement);
                // Clicking the point also activates the person that owns it.
                Assert.Contains(mann, session.sm_workArea.sm_currentActivatedElements);

                // the entry of the point's own group takes a value for the person
                SM_PropertyWindowTextBox entry = session.sm_mainPanel.sm_propertyWindow.sm_controls.OfType<SM_PropertyWindowTextBox>().Single();
                Assert.Equal(points[0].sm_elementType, entry.sm_propertyWindowData.sm_parentGroup.sm_elementType);
                // Setting the inner text box's Text is enough to store the value, which is read
                // back from the objects data by the person's guid and the entry's name.
                PerspectiveSession.Field<TextBox>(entry, "_textBox").Text = "Umzug nach Kiel";
                Assert.Equal("Umzug nach Kiel", session.sm_perspectiveData.sm_objektsData.sm_getValueAsString(mann.sm_guid, entry.Name));
                // With a value stored, SM_ContainInhalt(false) now reports content for the point.
                Assert.True(points[0].SM_ContainInhalt(false));
            }
        }

        [Fact]
        public void AutomaticGenogramPutsThePersonsOnTheirGenerationAndCouplingThemOffersBothViews()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = Couple(session);
                session.Click("_ToolStripButton_View_Genogram");
                // The genogram button makes the genogram page the current tab.
                Assert.Same(session.sm_workArea.sm_genoGramTabPage, session.sm_workArea.sm_currentTabPage);
                session.Click("_ToolStripButton_View_GenogramAutomatic");
                // The view style separates the genogram copies from the originals in the same
                // objects list.
                List<SM_Objekte> genogram = session.sm_perspectiveData.sm_objektsData.sm_objekts.FindAll(o => o.sm_viewStyle == SM_ViewStyles.Genogram);
                Assert.Equal(2, genogram.Count);
                // Both Mann and Frau are placed on the generation named "parents".
                Assert.All(genogram, o => Assert.Equal("parents", o.sm_generationLine.sm_generationResult.sm_generationData.sm_name));
                // Each copy's sm_original is one of the pair, so the automatic genogram adds
                // copies and leaves the originals in place.
                Assert.All(genogram, o => Assert.Contains(o.sm_original, paar));

                // two genogram persons: the popup offers eco map, genogram or both
                session.Answer<SM_PopupRelationType>(popup =>
                {
                    // Ticking both boxes asks for an eco-map line and a genogram line from a
                    // single drop.
                    Set(PerspectiveSession.Field<object>(popup, "_CheckBoxEcomap"), "Checked", true);
                    Set(PerspectiveSession.Field<object>(popup, "_CheckBoxGenogram"), "Checked", true);
                    PerspectiveSession.Ok(popup);
                    return DialogResult.None;
                });
                DropOnto(genogram[1], genogram[0]);
                // No answers left pending shows the popup did open and took the queued answer.
                Assert.Equal(0, session.sm_pendingAnswers);
                // Only visible lines that start at the dragged copy are counted.
                List<SM_RelationLine> lines = session.sm_perspectiveData.sm_relationLineData.sm_relationLines.FindAll(l => l.sm_startObjekt == genogram[1] && l.sm_visible);
                // Sorted by enum value so the check doesn't depend on the order the lines were
                // made.
                Assert.Equal(new[] { SM_ViewStyles.EcoMap, SM_ViewStyles.Genogram }, lines.Select(l => l.sm_viewStyle).OrderBy(s => s).ToArray());
                // the couple line lies above the generation line it runs along
                SM_RelationLine coupleLine = lines.Single(l => l.sm_viewStyle == SM_ViewStyles.Genogram);
                Control.ControlCollection controls = session.sm_workArea.sm_genoGramTabPage.Controls;
                // In a Controls collection a lower child index sits higher in the z-order, so the
                // couple line is drawn over the generation line.
                Assert.True(controls.GetChildIndex(coupleLine) < controls.GetChildIndex(genogram[0].sm_generationLine));
                Assert.Empty(session.sm_unexpectedDialogs);
            }
        }

        [Fact]
        public void AutomaticGenogramJoinsTheParentsByABracketWithASolidLineToTheSonAndADottedOneToTheAdoptedDaughterAlsoAfterReopening()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "socialmap-genogram-" + Guid.NewGuid() + ".socialmap");
            using (PerspectiveSession session = PerspectiveSession.Start())
            try
            {
                // Family gives the lines their relation types on the work area before the genogram
                // is built from them.
                Family(session);
                session.Click("_ToolStripButton_View_Genogram");
                session.Click("_ToolStripButton_View_GenogramAutomatic");
                session.AssertNoUnexpectedDialogs();
                // Checked before and after reopening, so the bracket, the child lines and their
                // dash styles must survive the save.
                AssertFamilyGenogram(session);
                PropertyWindow.PropertyWindowSteps.Reopen(session, file);
                AssertFamilyGenogram(session);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        static void AssertFamilyGenogram(PerspectiveSession session)
        {
            List<SM_RelationLine> lines = session.sm_perspectiveData.sm_relationLineData.sm_relationLines;
            // Single: the parents' line is the only one with the Genogram view style.
            SM_RelationLine couple = lines.Single(l => l.sm_viewStyle == SM_ViewStyles.Genogram);
            Assert.Equal(SM_LineTypes.Genogram, couple.sm_lineType);
            // Child lines are keyed by their end object's text; ToDictionary would throw if two
            // children shared a name.
            Dictionary<string, SM_RelationLine> children = lines.Where(l => l.sm_viewStyle == SM_ViewStyles.GenogramChild).ToDictionary(l => l.sm_endObjekt.sm_objectDrawingData.sm_text);
            Assert.Equal(new[] { "Sohn", "Tochter" }, children.Keys.OrderBy(name => name).ToArray());
            // Both child lines hang from the couple line.
            Assert.All(children.Values, l => Assert.Same(couple, l.sm_parentRelationLine));
            Assert.Equal(new[] { "leiblich" }, TypeNames(children["Sohn"]));
            // The leiblich line is solid, and the adoptiv line checked below is dotted.
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.Solid, children["Sohn"].sm_lineStyle);
            Assert.Equal(new[] { "adoptiv" }, TypeNames(children["Tochter"]));
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.Dot, children["Tochter"].sm_lineStyle);
        }

        [Fact]
        public void PersonsSentToTheGenogramStandOnTheGenerationLinesOfTheirType()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // The Kind is dropped between and below the couple.
                SM_Objekte[] persons = { Drop(session, MANN, new Point(200, 150)), Drop(session, FRAU, new Point(500, 150)), Drop(session, KIND, new Point(350, 300)) };
                foreach (SM_Objekte person in persons)
                {
                    person.sm_contextMenuItems.First(item => item.Name == "_ToolStripMenuItem_Objekte_AddToGenogram").PerformClick();
                }
                // Generation follows the person type: Mann and Frau stand on "parents", the Kind
                // on "children".
                Assert.Equal(new[] { "parents", "parents", "children" }, persons.Select(p => p.sm_genogramCopy.sm_generationLine.sm_generationResult.sm_generationData.sm_name).ToArray());
                // the shape's bottom on the generation line, as sm_moveMe puts it
                Assert.All(persons.Select(p => p.sm_genogramCopy), copy =>
                    Assert.Equal(copy.sm_generationLine.Top + copy.sm_generationLine.sm_middleY + 3, copy.Top + (int)copy.sm_imagePathBounds.Bottom));
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void PersonSentToTheGenogramGivenAnotherRoleKeepsItsCopysPlaceOnTheGenerationLine()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // This person comes from the property-window helpers' Drop, not from a guid
                // defined here.
                SM_Objekte person = PropertyWindow.PropertyWindowSteps.Drop(session, new Point(350, 150));
                person.sm_contextMenuItems.First(item => item.Name == "_ToolStripMenuItem_Objekte_AddToGenogram").PerformClick();
                SM_Objekte copy = person.sm_genogramCopy;
                int left = copy.Left;
                // The drawing data from before the role change is kept to show it gets replaced.
                SM_ObjektDrawingModel before = copy.sm_objectDrawingData;
                // the person's role field: its popup's first role taken; the copy is drawn anew
                session.sm_mainPanel.sm_propertyWindow.sm_setControls(person);
                SM_PropertyWindowRoleBox roleBox = PropertyWindow.PropertyWindowSteps.Entry<SM_PropertyWindowRoleBox>(session);
                PerspectiveSession.Invoke(roleBox, "EventHandler_RoundButtonOpen_Click", null, EventArgs.Empty);
                SM_PropertyWindowRolesPopUp popup = PerspectiveSession.Field<SM_PropertyWindowRolesPopUp>(roleBox, "_RolesPopUp");
                // Takes the first role in the popup's list, so the list needs at least one role.
                popup.sm_comboBoxRoles.SelectedIndex = 0;
                PerspectiveSession.Ok(popup);
                // New drawing data with an unchanged Left means the copy was drawn anew in place
                // and not moved.
                Assert.NotSame(before, copy.sm_objectDrawingData);
                Assert.Equal(left, copy.Left);
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void SelectedCoupleLineDrawnOnTheGenogramBecomesABracketWhenTypedVerheiratetAndStraightAgainWithoutIt()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = CoupleOnTheGenogram(session);
                SM_RelationLine line = session.sm_perspectiveData.sm_relationLineData.sm_relationLines.Single(l => l.sm_viewStyle == SM_ViewStyles.Genogram);
                // painted, then selected as its right click does, then Beziehungsarten > verheiratet
                line.Refresh();
                session.sm_workArea.sm_addActivatedElement(line, false);
                ToolStripMenuItem types = line.sm_contextMenuItems.OfType<ToolStripMenuItem>().Single(item => item.Name == "_ToolStripMenuItemRelationTypes");
                ToolStripItem verheiratet = types.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "verheiratet");
                // The types drop-down is the sender, as a real click on its verheiratet entry
                // would give.
                PerspectiveSession.Invoke(line, "EventHandler_ToolStripMenuItemRelationTypes_DropDownItemClicked", types, new ToolStripItemClickedEventArgs(verheiratet));
                Assert.Equal(SM_LineTypes.Genogram, line.sm_lineType);
                // the bar below the couple lies within the control and its region
                RectangleF path = line.SM_GraphicsPath.GetBounds();
                // The middle of the path's width, 2 pixels above its bottom, is where the bar
                // below the couple runs.
                AssertShown(line, new Point((int)(path.X + path.Width / 2), (int)path.Bottom - 2));

                // Removing the type asks a yes/no question, answered here before the call.
                session.AnswerMessage(DialogResult.Yes);
                // The type is removed through the relation-line data with true, not through the
                // menu.
                session.sm_perspectiveData.sm_relationLineData.sm_removeRelationType(line, line.sm_relationtypes.Single(type => type.sm_realtionTypeDef.sm_name == "verheiratet"), true);
                Assert.Equal(SM_LineTypes.Normal, line.sm_lineType);
                path = line.SM_GraphicsPath.GetBounds();
                // For a straight line the middle of the path's bounds lies on the stroke itself.
                AssertShown(line, new Point((int)(path.X + path.Width / 2), (int)(path.Y + path.Height / 2)));
                // Under 30 pixels high: the control has shrunk back from the bracket's size.
                Assert.True(line.Height < 30);
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void CoupleJoinedOnTheGenogramIsJoinedOnTheWorkAreaByDroppingOneOntoTheOther()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = CoupleOnTheGenogram(session);
                // The genogram button is clicked a second time before the originals are dropped
                // onto each other.
                session.Click("_ToolStripButton_View_Genogram");
                // This time the originals are dropped, not their genogram copies.
                DropOnto(paar[0], paar[1]);
                session.DoEvents();
                // the hidden line between the two, made with the genogram line, is shown on the work area
                SM_RelationLine line = session.sm_perspectiveData.sm_relationLineData.sm_relationLines.Single(l => l.sm_startObjekt == paar[0] && l.sm_endObjekt == paar[1]);
                Assert.True(line.sm_visible && line.Visible);
                Assert.Same(session.sm_workArea.sm_workAreaTabPage, line.Parent);
                // The line carries kernfamilie among its types.
                Assert.Contains("kernfamilie", TypeNames(line));
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void CutPersonIsPastedOnTheContainerPage()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte mann = Couple(session)[0];
                SM_Objekte familie = Drop(session, FAMILIE, new Point(300, 400));
                Select(session, mann);
                Edit(session, "Cut");
                // Cut hides the person and sets its sm_savingIgnoreState; the paste below clears
                // that flag on the pasted object.
                Assert.False(mann.sm_visible);
                Assert.True(mann.sm_savingIgnoreState);
                // Paste targets the current tab page, so the container's page is made current
                // first.
                session.sm_workArea.sm_currentTabPage = session.sm_workArea.sm_getTabPage(familie.sm_guid);
                Edit(session, "Paste");
                SM_Objekte pasted = session.sm_perspectiveData.sm_objektsData.sm_objekts.Single(o => o.Parent == session.sm_workArea.sm_currentTabPage && o.sm_visible);
                // The pasted person shares the cut person's drawing data object, not a fresh one.
                Assert.Same(mann.sm_objectDrawingData, pasted.sm_objectDrawingData);
                Assert.False(pasted.sm_savingIgnoreState);
            }
        }

        [Fact]
        public void CopiedPersonIsPastedAsALinkedCopyOnAnotherPageOnly()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte mann = Couple(session)[0];
                SM_Objekte familie = Drop(session, FAMILIE, new Point(300, 400));
                Select(session, mann);
                Edit(session, "Copy");
                // the person is on this page already
                Assert.False(session.sm_mainPanel.CanPaste);
                session.sm_workArea.sm_currentTabPage = session.sm_workArea.sm_getTabPage(familie.sm_guid);
                Edit(session, "Paste");
                SM_Objekte copy = session.sm_perspectiveData.sm_objektsData.sm_objekts.Single(o => o.Parent == session.sm_workArea.sm_currentTabPage);
                // The paste gives a copy marked as such and linked back to the original, which
                // stays visible.
                Assert.True(copy.sm_isCopy);
                Assert.Same(mann, copy.sm_original);
                Assert.True(mann.sm_visible);
            }
        }

        [Fact]
        public void SelectAllAndTheDeleteKeyRemoveThePersonsFromTheWorkArea()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = Couple(session);
                // Clearing the selection first means Select All alone picks both persons.
                session.sm_workArea.sm_removeActivatedElement();
                Edit(session, "SelectAll");
                // Two, as only the pair is on the page.
                Assert.Equal(2, session.sm_workArea.sm_currentActivatedElements.Count);
                Yes(session);
                // The Delete key goes through the session's key press, after Yes was queued above
                // for its confirmation.
                session.Press(Keys.Delete);
                // Each person counts as removed if it is hidden or has no parent.
                Assert.All(paar, o => Assert.False(o.sm_visible && o.Parent != null));
                Assert.Empty(session.sm_unexpectedDialogs);
            }
        }
    }
}
