/*
 * Tests that drive a started PerspectiveSession through the work area's data layer, menu clicks
 * and drag steps, then check the resulting objects, lines, table rows, groups and clipboard. Each
 * test opens its own session in a using block, so no state carries from one test to the next.
 * Drops, DropOnto and the first coupling come from WorkAreaJobsTests, while PropertyWindowSteps
 * couples objects through the line command and adds relation types through the property window.
 * The genogram tests share ParentsAndSonInTheGenogram, which builds the family in the eco map
 * first and only then switches to the automatic genogram, whose copies the tests inspect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Popups;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.Tests.Perspective.Jobs.PropertyWindow;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.WorkArea
{
    /// <summary>
    /// The rules the work area jobs rest on: which pairs may be coupled and in which view, the
    /// generations of the genogram, its relation types, couple lines and child lines, undo of a
    /// move, the paste of a cut object, a group's members.
    /// </summary>
    public class WorkAreaRulesTests
    {
        /// <summary>
        /// a case with Vater, Mutter and Sohn, a line between the parents with these types beside
        /// Kernfamilie, and the automatic genogram
        /// </summary>
        static SM_Objekte[] ParentsAndSonInTheGenogram(PerspectiveSession session, params string[] coupleTypes)
        {
            // The case must exist before anything is dropped, because the drops and the line
            // command write into its data.
            session.NewCase("Familie Muster", "A-1");
            // The order of the array is part of the contract: callers read index 0 as Vater, 1 as
            // Mutter and 2 as Sohn. The parents share the height 150, and the son lies below them
            // at 450.
            SM_Objekte[] family = { WorkAreaJobsTests.Drop(session, WorkAreaJobsTests.VATER, new Point(200, 150)), WorkAreaJobsTests.Drop(session, WorkAreaJobsTests.MUTTER, new Point(500, 150)), WorkAreaJobsTests.Drop(session, WorkAreaJobsTests.SOHN, new Point(300, 450)) };
            // The line is created through the command and then shown in the property window, which
            // AddRelationType needs in order to find the relation types entry.
            SM_RelationLine line = PropertyWindowSteps.Couple(session, family[0], family[1]);
            foreach (string type in coupleTypes)
            {
                // AddRelationType sets the property window to the line again on each call, so
                // several types can be added in a row. With no types given, the loop does nothing
                // and the line keeps only what it was created with.
                PropertyWindowSteps.AddRelationType(session, line, type);
            }
            // The genogram view is chosen before the automatic mode. The automatic step creates
            // the sm_genogramCopy objects that the tests use.
            session.Click("_ToolStripButton_View_Genogram");
            session.Click("_ToolStripButton_View_GenogramAutomatic");
            // The originals of the eco map are returned, not their genogram copies, so callers
            // reach the copies through sm_genogramCopy.
            return family;
        }

        [Fact]
        public void PairsMayBeCoupledOnceAndAHiddenLineIsShownAgainInsteadOfASecond()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = WorkAreaJobsTests.Couple(session);
                SM_RelationLineData lines = session.sm_perspectiveData.sm_relationLineData;

                // An object paired with itself is never drawable.
                Assert.False(lines.sm_creatable(paar[0], paar[0]).sm_drawable);
                // The pair is asked in the order second, first, which is the order that DropOnto
                // uses further down.
                SM_RelationDrawInformation first = lines.sm_creatable(paar[1], paar[0]);
                Assert.True(first.sm_drawable);
                // two persons of the eco map: an eco-map line only, no popup
                Assert.Equal(SM_ViewStyles.EcoMap, first.sm_viewStyle);

                // Dropping paar[1] onto paar[0] must create exactly one line, because Single
                // throws on zero or on more than one.
                WorkAreaJobsTests.DropOnto(paar[1], paar[0]);
                SM_RelationLine line = lines.sm_relationLines.Single();
                // the same pair in either direction has its line already
                Assert.False(lines.sm_creatable(paar[0], paar[1]).sm_drawable);

                // The line is only hidden, not removed. sm_creatable then reports that this same
                // instance should be shown again, rather than that a new line may be drawn.
                lines.sm_setVisiblity(line, false);
                SM_RelationDrawInformation again = lines.sm_creatable(paar[0], paar[1]);
                Assert.True(again.sm_activedHiddenRelationLine);
                Assert.Same(line, again.sm_relationLineForActivation);
            }
        }

        [Fact]
        public void AutomaticGenogramPutsEachPersonOnTheGenerationOfItsTypeFromTopToBottom()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // Großvater, Mann, Sohn
                WorkAreaJobsTests.Drop(session, "6bc07937-6b8e-434b-aea6-2d5090c89660", new Point(100, 100));
                WorkAreaJobsTests.Drop(session, WorkAreaJobsTests.MANN, new Point(300, 100));
                WorkAreaJobsTests.Drop(session, "9003fd9c-94ed-469a-85db-edae29769ff5", new Point(500, 100));
                session.Click("_ToolStripButton_View_Genogram");
                session.Click("_ToolStripButton_View_GenogramAutomatic");

                // The automatic genogram must have produced one genogram object for each of the
                // three drops.
                List<SM_Objekte> genogram = session.sm_perspectiveData.sm_objektsData.sm_objekts.FindAll(o => o.sm_viewStyle == SM_ViewStyles.Genogram);
                Assert.Equal(3, genogram.Count);
                // ToDictionary throws on a duplicate key. This step therefore also checks that no
                // two persons share a generation.
                Dictionary<string, SM_Objekte> byGeneration = genogram.ToDictionary(o => o.sm_generationLine.sm_generationResult.sm_generationData.sm_name);
                Assert.Equal("Großvater", byGeneration["grandparents"].sm_objectDrawingData.sm_text);
                Assert.Equal("Mann", byGeneration["parents"].sm_objectDrawingData.sm_text);
                Assert.Equal("Sohn", byGeneration["children"].sm_objectDrawingData.sm_text);
                // A smaller Top lies higher on the page, so these two checks fix the order
                // grandparents, parents, children from top to bottom.
                Assert.True(byGeneration["grandparents"].sm_generationLine.Top < byGeneration["parents"].sm_generationLine.Top);
                Assert.True(byGeneration["parents"].sm_generationLine.Top < byGeneration["children"].sm_generationLine.Top);
                Assert.Empty(session.sm_unexpectedDialogs);
            }
        }

        [Fact]
        public void LeiblichIsAChildTypeThatTheLinePageShowsAndKernfamilieTheOneGenogramDefault()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = WorkAreaJobsTests.Couple(session);
                // The pair is coupled again through PropertyWindowSteps, and the returned line
                // receives "leiblich" in the next step.
                SM_RelationLine line = PropertyWindowSteps.Couple(session, paar[0], paar[1]);
                PropertyWindowSteps.AddRelationType(session, line, "leiblich");
                // The property window is set to the line again after the popup's Ok, so the combo
                // box read below reflects the added type.
                session.sm_mainPanel.sm_propertyWindow.sm_setControls(line);
                ComboBox used = PerspectiveSession.Field<ComboBox>(PropertyWindowSteps.Entry<SM_PropertyWindowRelationTypes>(session), "_ComboBoxRelationTypesUsed");
                // The list must match exactly: one item, and that item is "leiblich".
                Assert.Equal(new[] { "leiblich" }, used.Items.Cast<ComboBoxItemCALDARIX>().Select(item => ((SM_RelationTypeResult)item.Source).sm_realtionTypeDef.sm_name).ToArray());

                List<SM_RelationTypeDefinition> types = session.sm_perspectiveData.sm_relationLineData.sm_relationTypeDefinitions;
                // Single also checks that exactly one definition is marked as the default genogram
                // type.
                Assert.Equal("kernfamilie", types.Single(type => type.sm_defaultGenogramType).sm_name);
                // a child type belongs to child lines, not to the partner line's menu
                Assert.Equal(SM_ViewStyles.GenogramChild, types.Single(type => type.sm_name == "leiblich").sm_viewStyle);
            }
        }

        [Fact]
        public void AutomaticGenogramJoinsAChildlessMarriedCoupleOnceAndAChildDroppedOntoTheirBracketGetsALineOfNoType()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                // "verheiratet" is added beside the couple's other types before the genogram is
                // built automatically.
                SM_Objekte[] family = ParentsAndSonInTheGenogram(session, "verheiratet");
                SM_Objekte vater = family[0], mutter = family[1], sohn = family[2];

                List<SM_RelationLine> lines = session.sm_perspectiveData.sm_relationLineData.sm_relationLines;
                // The automatic genogram must have created exactly one genogram line, which joins
                // the parents.
                SM_RelationLine couple = lines.Single(l => l.sm_viewStyle == SM_ViewStyles.Genogram);
                // Assert.Equal compares the arrays element by element, so Vater's copy must be the
                // start and Mutter's copy the end, not the reverse.
                Assert.Equal(new[] { vater.sm_genogramCopy, mutter.sm_genogramCopy }, new[] { couple.sm_startObjekt, couple.sm_endObjekt });
                Assert.Same(vater.sm_genogramCopy.sm_generationLine, mutter.sm_genogramCopy.sm_generationLine);
                // Only a line of type Genogram is a bracket that a child can be dropped onto.
                Assert.Equal(SM_LineTypes.Genogram, couple.sm_lineType);

                // Dropping the son's copy onto the couple's line creates a child line whose parent
                // is that line.
                WorkAreaJobsTests.DropOnto(sohn.sm_genogramCopy, couple);
                SM_RelationLine child = lines.Single(l => l.sm_viewStyle == SM_ViewStyles.GenogramChild);
                Assert.Same(couple, child.sm_parentRelationLine);
                Assert.Same(sohn.sm_genogramCopy, child.sm_endObjekt);
                // The child line carries no relation type, so an untyped child line is the
                // expected result.
                Assert.Empty(child.sm_relationtypes);
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void ChildDroppedOntoAGenogramCoupleLineThatIsNoBracketGetsNoLine()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                // No extra types are given here. Because Single below finds only the line made by
                // hand, the automatic step has built no couple line of its own.
                SM_Objekte[] family = ParentsAndSonInTheGenogram(session);
                SM_Objekte vater = family[0], mutter = family[1], sohn = family[2];
                // the couple's genogram line by hand: it carries only Kernfamilie
                session.Answer<SM_PopupRelationType>(popup =>
                {
                    PerspectiveSession.Field<CheckBox>(popup, "_CheckBoxGenogram").Checked = true;
                    PerspectiveSession.Ok(popup);
                    return DialogResult.None;
                });
                WorkAreaJobsTests.DropOnto(mutter.sm_genogramCopy, vater.sm_genogramCopy);
                List<SM_RelationLine> lines = session.sm_perspectiveData.sm_relationLineData.sm_relationLines;
                SM_RelationLine couple = lines.Single(l => l.sm_viewStyle == SM_ViewStyles.Genogram);
                // A line drawn by hand in this way is of type Normal, not a bracket.
                Assert.Equal(SM_LineTypes.Normal, couple.sm_lineType);

                WorkAreaJobsTests.DropOnto(sohn.sm_genogramCopy, couple);
                // Dropping the child onto a Normal line must leave no child line at all.
                Assert.DoesNotContain(lines, l => l.sm_viewStyle == SM_ViewStyles.GenogramChild);
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void UndoOfAMoveRestoresTheStoredLocationOfTheCase()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte mann = WorkAreaJobsTests.Couple(session)[0];
                // The row is found through the primary key of the case's object table, which is
                // the object's guid.
                DataRow row = session.sm_perspectiveData.sm_objektsData.sm_tableObjectsCase.Rows.Find(mann.sm_guid);
                Assert.Equal(new Point(200, 200), new Point((int)row["position_x"], (int)row["position_y"]));
                // The object is selected first, because sm_moveSelectedObjekts moves only the
                // selection.
                session.sm_workArea.sm_addActivatedElement(mann, false);
                session.sm_workArea.sm_moveSelectedObjekts(-30, 25);
                // Worked example: x is 200 - 30 = 170 and y is 200 + 25 = 225. The move writes
                // through to the stored row and not only to the control.
                Assert.Equal(new Point(170, 225), new Point((int)row["position_x"], (int)row["position_y"]));
                // Undo must restore the stored row as well, not only the drawn position.
                session.sm_workArea.sm_commandManager.undoLastCommand();
                Assert.Equal(new Point(200, 200), new Point((int)row["position_x"], (int)row["position_y"]));
            }
        }

        [Fact]
        public void CutObjectWaitsHiddenForThePasteAndIsShownAgainOnItsOwnPage()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte mann = WorkAreaJobsTests.Couple(session)[0];
                session.sm_workArea.sm_addActivatedElement(mann, false);
                session.sm_mainPanel.Cut();
                // A cut object stays in the case's object list. It is only made invisible until it
                // is pasted.
                Assert.Contains(mann, session.sm_perspectiveData.sm_objektsData.sm_objekts);
                Assert.False(mann.sm_visible);
                // a cut object may go back to its own page
                Assert.True(session.sm_mainPanel.CanPaste);
                session.sm_mainPanel.Paste();
                Assert.True(mann.sm_visible);
                // After the paste the object must be saved again, so its ignore state for saving
                // is cleared.
                Assert.False(mann.sm_savingIgnoreState);
                // The paste puts the object back on the main work area page, which is the page it
                // was cut from.
                Assert.Same(session.sm_workArea.sm_workAreaTabPage, mann.sm_parentTabpage);
            }
        }

        [Fact]
        public void GroupLosesTheMemberThatIsTakenOut()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = WorkAreaJobsTests.Couple(session);
                SM_ObjectsGroupsData groups = session.sm_perspectiveData.sm_objectsGroupsData;
                SM_ObjekteGroupDefinitionModel template = groups.sm_objektsGroupsDefinitions.First(d => d.sm_name == "group");
                // The pair is cast to the element draft type because sm_createGroupResult takes a
                // list of that type. The group is created with the work area's history guid.
                SM_ObjekteGroupResult group = groups.sm_createGroupResult(template, paar.Cast<SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts.SM_SocialMapElementDraft>().ToList(), session.sm_workArea.sm_historyGuid);
                Assert.Equal(2, group.sm_objekte.Count);
                // sm_removeObjekt returns true once the member has been taken out, and only the
                // other member remains.
                Assert.True(groups.sm_removeObjekt(group, paar[0]));
                Assert.Equal(new[] { paar[1] }, group.sm_objekte);
            }
        }

        [Fact]
        public void AGroupOnTheWorkAreaStaysWhenAContainerIsDeletedWithItsPage()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = WorkAreaJobsTests.Couple(session);
                SM_ObjectsGroupsData groups = session.sm_perspectiveData.sm_objectsGroupsData;
                SM_ObjekteGroupResult group = groups.sm_createGroupResult(groups.sm_objektsGroupsDefinitions.First(d => d.sm_name == "group"), paar.Cast<SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts.SM_SocialMapElementDraft>().ToList(), session.sm_workArea.sm_historyGuid);
                SM_Objekte familie = WorkAreaJobsTests.Drop(session, WorkAreaJobsTests.FAMILIE, new Point(300, 400));
                // A FAMILIE drop is a container with its own tab page, looked up by the
                // container's guid.
                SM_ContainerTabPage page = (SM_ContainerTabPage)session.sm_workArea.sm_getTabPage(familie.sm_guid);

                // Removing the container disposes its page. The group, which was made on the main
                // work area, must remain as the same and only group instance.
                session.sm_perspectiveData.sm_objektsData.sm_remove(familie, false);
                Assert.True(page.IsDisposed);
                Assert.Same(group, groups.sm_objekteGroupResults.Single());
            }
        }

        [Fact]
        public void AContainerWithContentCutCanBePastedIntoAnotherContainer()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte mann = WorkAreaJobsTests.Couple(session)[0];
                // containers may be put into containers, so a container can be cut
                session.sm_data.sm_userData.SM_Set(SocialMap.SocialMapPerspective2.Functions.SM_SocialMapSettings.UseContainerInContainer.ToString(), true, session.sm_perspective, true);
                SM_Objekte familie = WorkAreaJobsTests.Drop(session, WorkAreaJobsTests.FAMILIE, new Point(300, 400));
                // The selection is reset before mann is added, so that the cut below takes mann
                // alone.
                session.sm_workArea.sm_removeActivatedElement();
                session.sm_workArea.sm_addActivatedElement(mann, true);
                session.Click("_ToolStripMenuItem_Edit_Cut");
                // The current tab page is switched to the container's page before the paste, so
                // mann lands inside familie. It is switched back before the next drop.
                session.sm_workArea.sm_currentTabPage = session.sm_workArea.sm_getTabPage(familie.sm_guid);
                session.Click("_ToolStripMenuItem_Edit_Paste");
                session.sm_workArea.sm_currentTabPage = session.sm_workArea.sm_workAreaTabPage;
                SM_Objekte nachbarn = WorkAreaJobsTests.Drop(session, WorkAreaJobsTests.FAMILIE, new Point(600, 400));
                // The selection is reset again, so that the second cut takes familie alone.
                session.sm_workArea.sm_removeActivatedElement();
                session.sm_workArea.sm_addActivatedElement(familie, true);
                session.Click("_ToolStripMenuItem_Edit_Cut");

                // The cut container keeps its content, and only the container itself is on the
                // clipboard.
                Assert.NotEmpty(familie.sm_containerObjekts(true));
                Assert.Same(familie, session.sm_workArea.sm_clipboardManager.sm_getObjekte().Single());
                // A second container can accept the paste of a container that has content.
                Assert.True(nachbarn.CanPaste);
            }
        }

        [Fact]
        public void ObjectsViewListsAnElementWithTheTooltipOfTheView()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte mann = WorkAreaJobsTests.Couple(session)[0];
                SM_ObjektsView view = new SM_ObjektsView();
                // The view is given a tooltip before the elements are set.
                view.sm_toolTip = new ToolTip();
                List<SM_ObjektsEntry> entries = new List<SM_ObjektsEntry>();
                // The handler is attached before sm_setObjekts, so each entry the view raises is
                // captured and counted.
                view.sm_addObjekt += entry => entries.Add(entry);
                view.sm_setObjekts(new List<SM_Objekte> { mann });
                // Exactly one entry must be raised, and it must point to mann.
                Assert.Same(mann, entries.Single().sm_element);
            }
        }
    }
}
