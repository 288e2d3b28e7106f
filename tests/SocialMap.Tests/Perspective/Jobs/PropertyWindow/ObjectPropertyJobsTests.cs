/*
 * Drives the property window of a social map perspective through a live PerspectiveSession and
 * checks what reaches the case. Each test starts a session, creates a new case, drops persons or
 * couples them into relation lines, and then works the window's private controls by reflection
 * through Field and Invoke. The results are checked in the case's data tables, in the element
 * objects and in what the map shows. Dialog handlers are queued with Answer before the call that
 * opens the dialog, and AssertNoUnexpectedDialogs ends most tests. Saving and reopening go through
 * one temporary file per test instance, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using SocialMap.Core.Data;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Popups;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Maincontrols;
using SocialMap.SocialMapPerspective2.Models;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.PropertyWindow
{
    /// <summary>
    /// The property window of persons and relation lines: each control type of the default data,
    /// the popups for roles and relation types, indicators and their markers, trackbars, the disease
    /// search, pregnancy and stillbirth, and the View menu's anonymised view and case objects as they
    /// show these values.
    /// </summary>
    public class ObjectPropertyJobsTests : IDisposable
    {
        /// <summary>
        /// Keys of property-window rows. Entry and Value find a row and its stored value by them,
        /// and the anamnesis table keeps them in fk_propertywindow.
        /// </summary>
        const string FIRSTNAME = "1f57cd62-630e-4748-8664-85503f18807b";
        const string GENDER = "7cbeaedf-33d9-45b2-b558-bcd272f06bd1";
        /// <summary>
        /// The person page must show neither this key nor EXPECTINGNAME as a row name. The tick for
        /// it is the box inside the Geschlecht row.
        /// </summary>
        const string EXPECTING = "adf15a08-9b22-49e4-9c67-fe50c9989939";
        /// <summary>
        /// This row appears on the pregnancy element's own page, so the pregnancy must be shown in
        /// the window before Text can find it.
        /// </summary>
        const string EXPECTINGNAME = "236d9884-62f5-40a5-a854-e58042b14d0e";
        const string INDEX = "1daf98bd-f2a8-4616-9e7d-4501a9689576";
        const string BIRTHDATE = "96c51e36-a5ff-421e-b774-ce115b84d585";
        const string NOTES = "edfa053c-4c7e-434f-bd7d-91d350fda4a7";
        /// <summary>
        /// The stored value of this grid is text holding &lt;name&gt; and &lt;icd10&gt; elements
        /// for each disease, as the disease tests check.
        /// </summary>
        const string DISEASES = "843c77a9-0ce1-4b8f-8f40-6fc164e6b365";
        /// <summary>
        /// Used as the drop key of an element, not as a row key. Dropping it puts a miscarriage on
        /// the map.
        /// </summary>
        const string ABORTION = "6f0217df-0940-471b-86e5-2dc1026ffa92";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own file name. The Guid
        /// keeps runs from sharing a file.
        /// </summary>
        readonly string _file = Path.Combine(Path.GetTempPath(), "socialmap-case-" + Guid.NewGuid() + ".socialmap");

        public void Dispose()
        {
            // File.Delete does not throw when the file is missing, so this also works for tests
            // that never save the case.
            File.Delete(_file);
        }

        static TextBox Text(PerspectiveSession session, string property)
        {
            // Finds the text row by its property key and reaches into its private _textBox.
            // Setting Text on that box is how the tests type a value.
            return PerspectiveSession.Field<TextBox>(PropertyWindowSteps.Entry<SM_PropertyWindowTextBox>(session, property), "_textBox");
        }

        static void Undo(PerspectiveSession session)
        {
            // Calls the Edit menu's Undo handler directly with a null sender, so no menu has to be
            // opened.
            PerspectiveSession.Invoke(session.sm_mainPanel, "EventHandler_ToolStripMenuItem_Edit_Undo_Click", null, EventArgs.Empty);
        }

        /// <summary>the case saved to the file, closed and opened again from it; its one person</summary>
        SM_Objekte Reopen(PerspectiveSession session)
        {
            // After the reopen, the objects are new instances. The single person is therefore
            // looked up again instead of reusing the one from before saving.
            PropertyWindowSteps.Reopen(session, _file);
            // the reopened history's rows have guids of their own
            return Assert.Single(session.sm_perspectiveData.sm_objektsData.sm_objekts);
        }

        /// <summary>the case saved to the file, closed and opened again from it; its woman</summary>
        SM_Objekte ReopenWoman(PerspectiveSession session)
        {
            PropertyWindowSteps.Reopen(session, _file);
            // The element type filter leaves out the pregnancy and miscarriage attached to her.
            // Single throws unless exactly one woman remains.
            return session.sm_perspectiveData.sm_objektsData.sm_objekts.Single(o => o.sm_gender == "w" && o.sm_elementType == SM_ElementTypes.objekt);
        }

        /// <summary>
        /// The disease search of the shown person's diseases, from the button of the grid's empty row:
        /// key and name typed as the catalogue of the case shows them; the dialog's name list.
        /// </summary>
        static ComboBox SearchDisease(PerspectiveSession session, string icd10 = "F32", string name = "Depressive Episode")
        {
            // The grid's search column must be a button column, because ClickEmptyDiseaseRow
            // clicks into its cell.
            SM_PropertyWindowDataGridView diseases = PropertyWindowSteps.Entry<SM_PropertyWindowDataGridView>(session, DISEASES);
            DataGridView grid = PerspectiveSession.Field<DataGridView>(diseases, "_dataGridView");
            Assert.IsAssignableFrom<DataGridViewButtonColumn>(grid.Columns["search"]);
            // The combo is captured inside the handler, so the caller can still reach it after the
            // dialog has closed, as one test does.
            ComboBox names = null;
            // The handler is queued before the click that opens the dialog. It runs while the
            // dialog is shown, during ClickEmptyDiseaseRow.
            session.Answer<SM_DialogDiseaseSearch>(dialog =>
            {
                names = PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxSelectDiseaseName");
                // The name must already be offered in the list before it is typed, which shows it
                // comes from the case's catalogue.
                Assert.True(names.FindStringExact(name) >= 0);
                // The key is typed before the name. Both boxes are set by Text, as a user would
                // type them.
                PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxSelectIDC").Text = icd10;
                names.Text = name;
                PerspectiveSession.Ok(dialog);
                // The handler presses OK itself, so it returns None and leaves the dialog's result
                // to that call.
                return DialogResult.None;
            });
            ClickEmptyDiseaseRow(session);
            return names;
        }

        /// <summary>the search button of the shown person's disease grid, in its empty row, clicked with the mouse</summary>
        static void ClickEmptyDiseaseRow(PerspectiveSession session)
        {
            DataGridView grid = PerspectiveSession.Field<DataGridView>(PropertyWindowSteps.Entry<SM_PropertyWindowDataGridView>(session, DISEASES), "_dataGridView");
            // The row with an empty name cell is the grid's empty row. Its Index grows with each
            // disease added, and First throws if no such row exists.
            int row = grid.Rows.Cast<DataGridViewRow>().First(each => string.IsNullOrEmpty(Convert.ToString(each.Cells["name"].Value))).Index;
            // The click point is the middle of the search cell. For example, a cell at X 10 with
            // width 40 gives X 30.
            Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns["search"].Index, row, false);
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            // Down, up and click are raised in this order through the protected handlers, as a
            // real mouse click would raise them.
            PerspectiveSession.Invoke(grid, "OnMouseDown", click);
            PerspectiveSession.Invoke(grid, "OnMouseUp", click);
            PerspectiveSession.Invoke(grid, "OnMouseClick", click);
            // Runs queued messages, so work posted by the click has happened before the checks.
            session.DoEvents();
            session.AssertNoUnexpectedDialogs();
        }

        /// <summary>
        /// The indicator "Nähe" marked and checked in the shown person's indicator dialog, its
        /// slider in the preview set to the value.
        /// </summary>
        static void ChooseNearness(PerspectiveSession session, int value)
        {
            session.Answer<SM_DialogIndicators>(dialog =>
            {
                TreeView tree = PerspectiveSession.Field<TreeView>(dialog, "_TreeView");
                // The first child of the first group is the indicator the comments call Nähe. It
                // is selected before being checked, so the dialog's preview slider belongs to it.
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                tree.SelectedNode.Checked = true;
                // Setting the value on the preview slider is the value stored with the indicator
                // once OK is pressed.
                PerspectiveSession.Field<SM_Trackbar>(dialog, "_trackBar").sm_value = value;
                PerspectiveSession.Ok(dialog);
                return DialogResult.None;
            });
            // The indicator box's button handler opens the dialog that the queued handler answers.
            PerspectiveSession.Invoke(PropertyWindowSteps.Entry<SM_PropertyWindowIndicatorBox>(session), "sm_onButtonClick");
        }

        /// <summary>the slider of the indicator that the shown person's indicator box holds</summary>
        static SM_Trackbar NearnessSlider(PerspectiveSession session)
        {
            // Assert.Single fails unless the indicator box holds exactly one slider, so it also
            // checks that no indicator was added twice.
            return Assert.Single(PerspectiveSession.Field<List<SM_Trackbar>>(PropertyWindowSteps.Entry<SM_PropertyWindowIndicatorBox>(session), "_propertyWindowTrackbars"));
        }

        /// <summary>the shown person's "schwanger" box in the Geschlecht row</summary>
        static DevComponents.DotNetBar.Controls.CheckBoxX Expecting(PerspectiveSession session)
        {
            return PerspectiveSession.Field<DevComponents.DotNetBar.Controls.CheckBoxX>(PropertyWindowSteps.Entry<SM_PropertyWindowSexComboBox>(session, GENDER), "_checkBox");
        }

        /// <summary>the element's page in the property window holds rows of its element type's groups only</summary>
        static void AssertOwnRows(PerspectiveSession session, SM_Objekte element)
        {
            // Rebuilds the window for the element, which replaces the controls of whichever
            // element was shown before.
            session.sm_mainPanel.sm_propertyWindow.sm_setControls(element);
            // Rows without sm_propertyWindowData are skipped. Only data rows carry a parent group
            // whose element type can be compared.
            SM_PropertyWindowControlDraftb[] rows = session.sm_mainPanel.sm_propertyWindow.sm_controls.Where(row => row.sm_propertyWindowData != null).ToArray();
            Assert.NotEmpty(rows);
            Assert.All(rows, row => Assert.Equal(element.sm_elementType, row.sm_propertyWindowData.sm_parentGroup.sm_elementType));
        }

        /// <summary>the diseases that the grid of the shown person lists</summary>
        static string[] Diseases(PerspectiveSession session)
        {
            DataGridView grid = PerspectiveSession.Field<DataGridView>(PropertyWindowSteps.Entry<SM_PropertyWindowDataGridView>(session, DISEASES), "_dataGridView");
            // The grid's new row is left out. Every other row must have a name, because
            // Value.ToString would throw on an empty cell.
            return grid.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).Select(row => row.Cells["name"].Value.ToString()).ToArray();
        }

        [Fact]
        public void EachControlTypeOfAPersonWritesItsValueToTheCase()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // The dropped person becomes the window's clicked element, so every entry found
                // afterwards belongs to it.
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                Assert.Same(person, session.sm_mainPanel.sm_propertyWindow.sm_clickedElement);

                Text(session, FIRSTNAME).Text = "Anna";
                // Gender is chosen by SelectedValue. The stored code "w" is what ReopenWoman later
                // selects on.
                PerspectiveSession.Field<ComboBox>(PropertyWindowSteps.Entry<SM_PropertyWindowSexComboBox>(session, GENDER), "_comboBox").SelectedValue = "w";
                // The pregnancy box is ticked after the gender is set to w. For a man the box
                // stays disabled, as a later test shows.
                Expecting(session).Checked = true;
                PerspectiveSession.Field<CheckBox>(PropertyWindowSteps.Entry<SM_PropertyWindowIndexCheckBox>(session, INDEX), "_checkBox").Checked = true;
                DatePickerCALDARIX birthdate = PerspectiveSession.Field<DatePickerCALDARIX>(PropertyWindowSteps.Entry<SM_PropertyWindowDateTimePicker>(session, BIRTHDATE), "_dateTimePicker");
                // Only the year box of the date picker is set, so only the year is checked below.
                PerspectiveSession.Field<IntegerInputCALDARIX>(birthdate, "_comboBoxYear").Value = 1980;
                Text(session, NOTES).Text = "arbeitet nachts";

                Assert.Equal("Anna", PropertyWindowSteps.Value(session, person, FIRSTNAME));
                Assert.Equal("w", PropertyWindowSteps.Value(session, person, GENDER));
                // Check boxes store their state as the text "True".
                Assert.Equal("True", PropertyWindowSteps.Value(session, person, EXPECTING));
                Assert.Equal("True", PropertyWindowSteps.Value(session, person, INDEX));
                // The stored date is text, so it is parsed back before the year is compared.
                Assert.Equal(1980, CALDARIX.Models.DateCALDARIX.sm_parse(PropertyWindowSteps.Value(session, person, BIRTHDATE)).year);
                Assert.Equal("arbeitet nachts", PropertyWindowSteps.Value(session, person, NOTES));
            }
        }

        [Fact]
        public void AgePopupLeftWithoutTypingKeepsTheYearOfABirthDateLaterInTheYearThanToday()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                SM_PropertyWindowDateTimePicker entry = PropertyWindowSteps.Entry<SM_PropertyWindowDateTimePicker>(session, BIRTHDATE);
                // A birth date of 31 December in Today.Year minus 30 has not yet come round on any
                // other day of the year. The age in completed years is then 29, not 30, and the
                // year must still come back as Today.Year minus 30.
                int year = DateTime.Today.Year - 30;
                PerspectiveSession.Field<DatePickerCALDARIX>(entry, "_dateTimePicker").date = new CALDARIX.Models.DateCALDARIX(31, 12, year);
                // the button of the mouse over clicked: its popup fills in the age, and the box is left
                PerspectiveSession.Invoke(entry, "OnMouseEnter", EventArgs.Empty);
                PerspectiveSession.Invoke(PerspectiveSession.Field<Button>(entry, "_mouseOverButton"), "OnClick", EventArgs.Empty);
                PerspectiveSession.Invoke(PerspectiveSession.Field<TextBoxItemCALDARIX>(entry, "_textboxItemAge").TextBox, "OnLostFocus", EventArgs.Empty);
                // Leaving the age box without typing must not move the stored year.
                Assert.Equal(year, CALDARIX.Models.DateCALDARIX.sm_parse(PropertyWindowSteps.Value(session, person, BIRTHDATE)).year);
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void APersonShowsEachFieldOnce()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                PropertyWindowSteps.Drop(session, new Point(120, 90));

                // Captions are taken from every control with text, so the check below also covers
                // headings.
                string[] captions = session.sm_mainPanel.sm_propertyWindow.sm_controls.Select(entry => entry.sm_text).Where(text => !string.IsNullOrEmpty(text)).ToArray();
                // Comparing with the Distinct version keeps the order, so any repeated caption
                // makes the arrays differ.
                Assert.Equal(captions.Distinct().ToArray(), captions);
                // This caption must not be on a person's page at all.
                Assert.DoesNotContain("Tierart", captions);
            }
        }

        [Fact]
        public void AValueEnteredIsUndoneAndSurvivesSavingAndReopeningTheCase()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                Text(session, FIRSTNAME).Text = "Anna";
                // Undo must clear both the stored value and the text box. The row is found again
                // because the window may have rebuilt its controls.
                Undo(session);
                Assert.True(string.IsNullOrEmpty(PropertyWindowSteps.Value(session, person, FIRSTNAME)));
                Assert.Equal(string.Empty, Text(session, FIRSTNAME).Text);
                // A new value is typed after the undo. Only this second value should survive
                // saving and reopening.
                Text(session, FIRSTNAME).Text = "Berta";

                // Reopen returns the single person of the reopened case, and the typed name is
                // read from it.
                Assert.Equal("Berta", PropertyWindowSteps.Value(session, Reopen(session), FIRSTNAME));
            }
        }

        [Fact]
        public void RolesPopupGivesThePersonAnotherRole()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                SM_PropertyWindowRoleBox roleBox = PropertyWindowSteps.Entry<SM_PropertyWindowRoleBox>(session);
                // The open button's handler creates the popup, which is only then read from the
                // private field.
                PerspectiveSession.Invoke(roleBox, "EventHandler_RoundButtonOpen_Click", null, EventArgs.Empty);
                SM_PropertyWindowRolesPopUp popup = PerspectiveSession.Field<SM_PropertyWindowRolesPopUp>(roleBox, "_RolesPopUp");
                Assert.True(popup.sm_comboBoxRoles.Items.Count > 0);
                // The first role in the list differs from the person's current drawing data, as
                // the next assertion requires. Otherwise OK could not show a change.
                popup.sm_comboBoxRoles.SelectedIndex = 0;
                SM_ObjektDrawingModel role = popup.sm_selectedObjectDrawingData;
                Assert.NotSame(person.sm_objectDrawingData, role);

                PerspectiveSession.Ok(popup);
                // OK replaces the person's drawing data with the role object itself, and the role
                // box then shows that role's text.
                Assert.Same(role, person.sm_objectDrawingData);
                Assert.Equal(role.sm_text, PerspectiveSession.Field<TextBox>(roleBox, "_textBox").Text);
            }
        }

        [Fact]
        public void RelationTypesPopupAddsATypeToTheLine()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // Two persons are dropped apart and coupled. The returned line becomes the element
                // the window shows.
                SM_RelationLine line = PropertyWindowSteps.Couple(session, PropertyWindowSteps.Drop(session, new Point(120, 90)), PropertyWindowSteps.Drop(session, new Point(420, 90)));
                PropertyWindowSteps.AddRelationType(session, line, "verwandtschaft");
                // Mapping rows are found by the line's guid. The filter is built by concatenation,
                // which works for guid text without quotes.
                DataRow[] mapping = session.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.linescase_realationtypes_mapping.ToString()].Select("fk_linescase = '" + line.sm_guid + "'");
                // The type is checked by the key that the mapping stores for it, not by its name.
                Assert.Contains(mapping, row => row["fk_relationstypes"].ToString() == "aecda393-4a06-4d5a-9726-ea60304a33a8");
            }
        }

        [Fact]
        public void RelationTypeAddedThroughThePopupIsListedOnceAndItsNoteWithBracesIsShownInTheText()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_RelationLine line = PropertyWindowSteps.Couple(session, PropertyWindowSteps.Drop(session, new Point(120, 90)), PropertyWindowSteps.Drop(session, new Point(420, 90)));
                PropertyWindowSteps.AddRelationType(session, line, "verwandtschaft");
                SM_PropertyWindowRelationTypes types = PropertyWindowSteps.Entry<SM_PropertyWindowRelationTypes>(session);
                // The type must appear once in the results and once in the list of used types, so
                // adding it does not duplicate it.
                Assert.Single(types.sm_relationTypeResults, type => type.sm_realtionTypeDef.sm_name == "verwandtschaft");
                Assert.Single(PerspectiveSession.Field<ComboBox>(types, "_ComboBoxRelationTypesUsed").Items.Cast<object>());
                // the note of the type chosen in the list
                PerspectiveSession.Field<TextBox>(types, "_textBoxInfo").Text = "trifft sich {montags}";
                // The braces must reach the text unchanged, not be lost or cause an error.
                Assert.Contains("trifft sich {montags}", types.ToString());
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void IndicatorChosenInTheDialogIsStoredWithThePerson()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                session.Answer<SM_DialogIndicators>(dialog =>
                {
                    TreeView tree = PerspectiveSession.Field<TreeView>(dialog, "_TreeView");
                    // The indicator is checked without being selected, so no slider value is set
                    // in the dialog.
                    tree.Nodes[0].Nodes[0].Checked = true;
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                PerspectiveSession.Invoke(PropertyWindowSteps.Entry<SM_PropertyWindowIndicatorBox>(session), "sm_onButtonClick");
                session.AssertNoUnexpectedDialogs();

                // Single also checks that exactly one indicator row exists after one choice.
                DataRow indicator = session.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.indicator_case.ToString()].Select().Single();
                // The row belongs to the dropped person through its guid.
                Assert.Equal(person.sm_guid, indicator["fk_objectscase"]);
                // the indicator in its group (indicators_indicatorgroups_mapping), as the definitions are keyed
                Assert.Equal("e8f9a0b1-2c3d-4e4f-a05b-6c7d8e9fa0b1", indicator["fk_indicators"]);
                // The person's own list of indicator results must match the single row in the
                // table.
                Assert.Single(person.sm_indicatorResults);
            }
        }

        [Fact]
        public void AStoredIndicatorSelectedWithTheArrowKeysInTheDialogStaysStored()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                // The indicator is stored first, so the second dialog opens with it already
                // checked.
                ChooseNearness(session, 50);
                session.Answer<SM_DialogIndicators>(dialog =>
                {
                    TreeView tree = PerspectiveSession.Field<TreeView>(dialog, "_TreeView");
                    Assert.True(tree.Nodes[0].Nodes[0].Checked);
                    // the arrow keys select it (the tree reports the selection as made by keyboard)
                    PerspectiveSession.Invoke(tree, "OnAfterSelect", new TreeViewEventArgs(tree.Nodes[0].Nodes[0], TreeViewAction.ByKeyboard));
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                PerspectiveSession.Invoke(PropertyWindowSteps.Entry<SM_PropertyWindowIndicatorBox>(session), "sm_onButtonClick");
                session.AssertNoUnexpectedDialogs();

                Assert.Single(person.sm_indicatorResults);
                Assert.Single(session.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.indicator_case.ToString()].Select());
            }
        }

        [Fact]
        public void AnIndicatorsSliderComesBackWithItsValueWhenTheCaseIsReopened()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                PropertyWindowSteps.Drop(session, new Point(120, 90));
                // The value 70 is stored through the dialog's preview slider.
                ChooseNearness(session, 70);

                // The reopened person is shown again so its indicator box builds its slider from
                // the saved case.
                session.sm_mainPanel.sm_propertyWindow.sm_setControls(Reopen(session));
                Assert.Equal(70, NearnessSlider(session).sm_value);
            }
        }

        [Fact]
        public void AnIndicatorShownOnTheMapStandsBesideThePersonAsAMarkerWithItsTextOnTheRight()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                ChooseNearness(session, 50);
                SM_Trackbar slider = NearnessSlider(session);
                // The description is set before the marker is shown, and the marker's label must
                // show it.
                slider.sm_description = "wenig Kontakt";
                // Switching this on puts the marker on the map as an attached object of the
                // person.
                slider.sm_showValueChange = true;

                SM_Objekte marker = Assert.Single(person.sm_attachedObjekts);
                // The marker must be visible and share the person's parent control, so it lies on
                // the same map surface.
                Assert.True(marker.Visible && marker.Parent == person.Parent);
                Label text = PerspectiveSession.Field<Label>(marker, "_LabelText");
                Assert.Equal("wenig Kontakt", text.Text);
                // beside the shape (right of its middle), not below it
                RectangleF shape = marker.sm_imagePathBounds;
                // Left of the label beyond the shape's midpoint means it sits to the right. Its
                // top above the shape's bottom means it is not below it.
                Assert.True(text.Visible && text.Left > shape.X + shape.Width / 2 && text.Top < shape.Bottom);
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void AnIndicatorsMarkerTakesTheColourOfTheUpperRangeForAHighValueAndForTheTopValue()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                // 80 lies in the upper range 67 to 100 named in the comment below.
                ChooseNearness(session, 80);
                SM_Trackbar slider = NearnessSlider(session);
                slider.sm_showValueChange = true;
                SM_Objekte marker = Assert.Single(person.sm_attachedObjekts);
                // the ranges of "Nähe" (trackbar_colors): 0-33, 34-66 and 67-100 in green
                Assert.Equal(-12799119, marker.BackColor.ToArgb());
                // 100 is the upper end of that range, and the marker must keep the same colour
                // there.
                slider.sm_value = 100;
                Assert.Equal(-12799119, marker.BackColor.ToArgb());
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void TickingExpectingOnAWomanOnlyPutsThePregnancyBesideHerNamedOnItsOwnPageAndUntickingRemovesIt()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // The man is dropped first and is the shown element, so the pregnancy box must be
                // disabled for him.
                WorkArea.WorkAreaJobsTests.Drop(session, WorkArea.WorkAreaJobsTests.MANN, new Point(420, 90));
                Assert.False(Expecting(session).Enabled);
                // Dropping the woman makes her the shown element, and the checks below act on her
                // page.
                SM_Objekte frau = WorkArea.WorkAreaJobsTests.Drop(session, WorkArea.WorkAreaJobsTests.FRAU, new Point(120, 90));
                // the Geschlecht row is the person page's only "Schwanger"
                Assert.DoesNotContain(session.sm_mainPanel.sm_propertyWindow.sm_controls, row => row.Name == EXPECTING || row.Name == EXPECTINGNAME);
                // Ticking the box creates the pregnancy as the woman's single attached object.
                Expecting(session).Checked = true;
                SM_Objekte pregnancy = Assert.Single(frau.sm_attachedObjekts);
                Assert.Equal(SM_ElementTypes.schwangerschaft, pregnancy.sm_elementType);
                // The pregnancy shares her parent control and top, and stands to her right.
                Assert.True(pregnancy.Visible && pregnancy.Parent == frau.Parent && pregnancy.Top == frau.Top && pregnancy.Left > frau.Left);
                // AssertOwnRows also switches the window to the pregnancy, so its name row can be
                // found next.
                AssertOwnRows(session, pregnancy);
                Text(session, EXPECTINGNAME).Text = "Lena";
                // The pregnancy's text starts with the typed name, followed by " -> ".
                Assert.StartsWith("Lena -> ", pregnancy.Text);

                // After the reopen, the objects are new instances, so the pregnancy is reached
                // through the reopened woman.
                frau = ReopenWoman(session);
                pregnancy = frau.sm_expectingObjekt;
                Assert.StartsWith("Lena -> ", pregnancy.Text);
                session.sm_mainPanel.sm_propertyWindow.sm_setControls(frau);
                // The tick comes back checked from the saved case.
                Assert.True(Expecting(session).Checked);
                // The confirmation that removing asks for is answered Yes before the box is
                // unticked.
                session.AnswerMessage(DialogResult.Yes);
                Expecting(session).Checked = false;
                Assert.Empty(frau.sm_attachedObjekts);
                // Unticking removes the pregnancy from the woman and from the case's object list.
                Assert.DoesNotContain(pregnancy, session.sm_perspectiveData.sm_objektsData.sm_objekts);
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void ThePregnancyOfACoupledWomanStandsInFrontOfHerAfterReopening()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte mann = WorkArea.WorkAreaJobsTests.Drop(session, WorkArea.WorkAreaJobsTests.MANN, new Point(420, 90));
                SM_Objekte frau = WorkArea.WorkAreaJobsTests.Drop(session, WorkArea.WorkAreaJobsTests.FRAU, new Point(120, 90));
                // Coupling the woman is what this test adds to the pregnancy case.
                PropertyWindowSteps.Couple(session, mann, frau);
                // The window is switched back to the woman after coupling, so the pregnancy box is
                // hers.
                session.sm_mainPanel.sm_propertyWindow.sm_setControls(frau);
                Expecting(session).Checked = true;

                frau = ReopenWoman(session);
                Control.ControlCollection controls = frau.Parent.Controls;
                // In a control collection, a lower child index is nearer the front of the z-order.
                // The pregnancy therefore lies over the woman.
                Assert.True(controls.GetChildIndex(frau.sm_expectingObjekt) < controls.GetChildIndex(frau));
            }
        }

        [Fact]
        public void ANamedPregnancyHangingOnItsWomanHidesItsLabelWithoutAnEmptyFrame()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte frau = WorkArea.WorkAreaJobsTests.Drop(session, WorkArea.WorkAreaJobsTests.FRAU, new Point(120, 90));
                Expecting(session).Checked = true;
                SM_Objekte pregnancy = Assert.Single(frau.sm_attachedObjekts);
                // The pregnancy is shown in the window so its own name row can be filled.
                session.sm_mainPanel.sm_propertyWindow.sm_setControls(pregnancy);
                Text(session, EXPECTINGNAME).Text = "Lea";
                // The element is repainted and messages are run, so the drawing below shows the
                // state after naming.
                pregnancy.Refresh();
                session.DoEvents();
                // an attached pregnancy shows no label (sm_attachObjekt), so no frame is drawn where it was
                Label label = PerspectiveSession.Field<Label>(pregnancy, "_LabelText");
                Assert.False(label.Visible);
                using (Bitmap image = new Bitmap(pregnancy.Width, pregnancy.Height))
                {
                    pregnancy.DrawToBitmap(image, new Rectangle(Point.Empty, pregnancy.Size));
                    // The loop is clamped to the bitmap, so a label reaching past the element's
                    // edges cannot index outside the image.
                    for (int x = Math.Max(label.Left, 0); x < Math.Min(label.Right, image.Width); x++)
                    {
                        // No pixel in the row where the label's top edge was may be the gray of a
                        // frame.
                        Assert.NotEqual(Color.Gray.ToArgb(), image.GetPixel(x, label.Top).ToArgb());
                    }
                }
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void AMiscarriageShowsItsOwnRowsIsAttachedToAWomanThroughItsMenuAndStaysWithHerPregnancyOnReopening()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                WorkArea.WorkAreaJobsTests.Drop(session, WorkArea.WorkAreaJobsTests.MANN, new Point(120, 90));
                SM_Objekte frau = WorkArea.WorkAreaJobsTests.Drop(session, WorkArea.WorkAreaJobsTests.FRAU, new Point(420, 90));
                Expecting(session).Checked = true;
                // The miscarriage is dropped away from the woman and is attached only through its
                // menu.
                SM_Objekte miscarriage = WorkArea.WorkAreaJobsTests.Drop(session, ABORTION, new Point(300, 300));
                ToolStripMenuItem attachTo = miscarriage.sm_contextMenuItems.OfType<ToolStripMenuItem>().Single(item => item.Name == "_ToolStripMenuItem_AttachTo");
                // The attach menu lists exactly one candidate, the woman, and not the man. The
                // entry's Tag holds her object.
                ToolStripItem woman = Assert.Single(attachTo.DropDownItems.Cast<ToolStripItem>());
                Assert.Same(frau, woman.Tag);
                woman.PerformClick();
                // Clicking the entry makes the woman the miscarriage's attached parent.
                Assert.Same(frau, miscarriage.sm_attachedParent);
                AssertOwnRows(session, miscarriage);

                SM_Objekte reopened = ReopenWoman(session);
                // The texts are sorted, so the order in which the attached objects are restored
                // does not matter.
                Assert.Equal(new[] { "Fehlgeburt", "Schwangerschaft" }, reopened.sm_attachedObjekts.Select(o => o.sm_objectDrawingData.sm_text).OrderBy(text => text).ToArray());
                Assert.Same(reopened, reopened.sm_expectingObjekt.sm_attachedParent);
                // Both attached elements must come back visible and on the woman's parent control.
                Assert.All(reopened.sm_attachedObjekts, o => Assert.True(o.Visible && o.Parent == reopened.Parent));
            }
        }

        [Fact]
        public void TrackbarLeftOutInTheDialogLeavesTheLine()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_RelationLine line = PropertyWindowSteps.Couple(session, PropertyWindowSteps.Drop(session, new Point(120, 90)), PropertyWindowSteps.Drop(session, new Point(420, 90)));
                // A new line starts with two trackbars. Unchecking one in the dialog should leave
                // exactly one.
                Assert.Equal(2, line.sm_trackDataResults.Count);
                session.Answer<SM_DialogTrackbar>(dialog =>
                {
                    TreeView tree = PerspectiveSession.Field<TreeView>(dialog, "_TreeView");
                    // The first trackbar in the dialog's tree is unchecked and the rest are left
                    // as they are.
                    tree.Nodes[0].Nodes[0].Checked = false;
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                PerspectiveSession.Invoke(PropertyWindowSteps.Entry<SM_PropertyWindowTrackbarBox>(session), "sm_onButtonClick");
                session.AssertNoUnexpectedDialogs();

                Assert.Single(line.sm_trackDataResults);
                // The table keeps one trackbar row for the line, matching the line's own list.
                Assert.Single(session.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.trackbars_linescase.ToString()].Select("fk_linescase = '" + line.sm_guid + "'"));
            }
        }

        [Fact]
        public void DiseaseFoundInTheSearchFillsThePersonsDiseases()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                SearchDisease(session);

                // The grid's stored value is read as text, and both name and key must be in it.
                string value = PropertyWindowSteps.Value(session, person, DISEASES);
                Assert.Contains("<name>Depressive Episode</name>", value);
                Assert.Contains("<icd10>F32</icd10>", value);
            }
        }

        [Fact]
        public void EachDiseaseFromTheGridsEmptyRowIsKeptBesideTheOthers()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                SearchDisease(session);
                // Each search clicks the grid's empty row again, which moves down one row after
                // each disease added.
                SearchDisease(session, "E10", "Diabetes mellitus, Typ 1");
                SearchDisease(session, "F10", "Psychische und Verhaltensstörungen durch Alkohol");

                // the person shown again after another one: its entries are read from the case
                PropertyWindowSteps.Drop(session, new Point(420, 90));
                session.sm_mainPanel.sm_propertyWindow.sm_setControls(person);
                Assert.Equal(new[] { "Depressive Episode", "Diabetes mellitus, Typ 1", "Psychische und Verhaltensstörungen durch Alkohol" }, Diseases(session));
                // Every queued answer has been used, so each of the three searches opened its
                // dialog.
                Assert.Equal(0, session.sm_pendingAnswers);
            }
        }

        [Fact]
        public void TheSearchListsFirstDiseasePickedFillsNameAndKey()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                PropertyWindowSteps.Drop(session, new Point(120, 90));
                string name = null, key = null;
                session.Answer<SM_DialogDiseaseSearch>(dialog =>
                {
                    ComboBox names = PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxSelectDiseaseName");
                    // The name box starts empty when the dialog opens.
                    Assert.Equal(string.Empty, names.Text);
                    // the name list's first entry picked
                    names.SelectedIndex = 0;
                    name = names.Text;
                    key = PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxSelectIDC").Text;
                    // Cancel closes the dialog without storing, so only the values read inside the
                    // handler are checked.
                    return DialogResult.Cancel;
                });
                ClickEmptyDiseaseRow(session);
                Assert.Equal("Depressive Episode", name);
                Assert.Equal("F32", key);
            }
        }

        [Fact]
        public void TheSearchShowsTheNamesKeyOnceWhicheverBoxIsPickedFirstOrAgainAndOffersTheCatalogueOnly()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                List<string> picked = new List<string>();
                session.Answer<SM_DialogDiseaseSearch>(dialog =>
                {
                    ComboBox names = PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxSelectDiseaseName");
                    ComboBox icd = PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxSelectIDC");
                    // The key is picked first, and the name box must follow with its name.
                    icd.SelectedIndex = icd.FindStringExact("F32");
                    picked.Add(names.Text + " " + icd.Text);
                    // the name box cleared and its name picked again, the caret behind the key
                    names.SelectedIndex = -1;
                    icd.Select(icd.Text.Length, 0);
                    names.SelectedIndex = names.FindStringExact("Depressive Episode");
                    picked.Add(names.Text + " " + icd.Text);
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                ClickEmptyDiseaseRow(session);
                Assert.Equal(new[] { "Depressive Episode F32", "Depressive Episode F32" }, picked);
                // OK stored the key once as its own element.
                Assert.Contains("<icd10>F32</icd10>", PropertyWindowSteps.Value(session, person, DISEASES));

                // the search again offers the catalogue's pair once
                int offered = 0;
                session.Answer<SM_DialogDiseaseSearch>(dialog =>
                {
                    ComboBox names = PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxSelectDiseaseName");
                    // Items are compared by their shown text, so the name counts once no matter
                    // how many times it was picked before.
                    offered = names.Items.Cast<object>().Count(item => names.GetItemText(item) == "Depressive Episode");
                    return DialogResult.Cancel;
                });
                ClickEmptyDiseaseRow(session);
                Assert.Equal(1, offered);
            }
        }

        [Fact]
        public void EachPersonShowsItsOwnDiseasesAndNoneWhileAnonymised()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                SearchDisease(session);
                PropertyWindowSteps.Drop(session, new Point(420, 90));
                // The second person is now shown and has no diseases, so the grid lists none.
                Assert.Empty(Diseases(session));

                session.sm_mainPanel.sm_propertyWindow.sm_setControls(person);
                Assert.Equal(new[] { "Depressive Episode" }, Diseases(session));
                DataGridView grid = PerspectiveSession.Field<DataGridView>(PropertyWindowSteps.Entry<SM_PropertyWindowDataGridView>(session, DISEASES), "_dataGridView");
                // Columns are ordered by DisplayIndex, which is the order the user sees.
                Assert.Equal(new[] { "Suchen", "Krankheit", "ICD-10" }, grid.Columns.Cast<DataGridViewColumn>().OrderBy(column => column.DisplayIndex).Select(column => column.HeaderText).ToArray());
                // The anonymised view hides the diseases of the person still shown.
                session.Click("_ToolStripButton_View_Anonym");
                Assert.Empty(Diseases(session));
            }
        }

        [Fact]
        public void ADiseaseFoundInTheSearchIsShownAgainWhenTheCaseIsReopened()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                PropertyWindowSteps.Drop(session, new Point(120, 90));
                // the closed search is no longer reached by the case's data, which the open replaces
                int reached = 0;
                // The handler is attached after the dialog closed. Any later change to that combo
                // would raise the counter.
                SearchDisease(session).SelectedIndexChanged += delegate { reached++; };

                // Reopening replaces the case's data, and the person from it is shown again.
                session.sm_mainPanel.sm_propertyWindow.sm_setControls(Reopen(session));
                // Nothing during the reopen reached the closed dialog's name box.
                Assert.Equal(0, reached);
                Assert.Equal(new[] { "Depressive Episode" }, Diseases(session));
            }
        }

        [Fact]
        public void AnonymisedViewHidesThePersonsValuesAndLocksTheirEntries()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                Text(session, FIRSTNAME).Text = "Anna";
                session.Click("_ToolStripButton_View_Anonym");
                // The click switches the perspective's view state to Anonym.
                Assert.Equal(SM_ViewStates.Anonym, session.sm_perspectiveData.sm_currentViewState);

                // Read through the objects data, the value is null while anonymised.
                SM_PropertyWindowValueAccessData access = session.sm_perspectiveData.sm_objektsData.sm_getValue(person, session.sm_perspectiveData.sm_getPropertyWindowData(FIRSTNAME));
                Assert.Null(access.sm_value);
                session.sm_mainPanel.sm_propertyWindow.sm_setControls(person);
                Assert.Equal(string.Empty, Text(session, FIRSTNAME).Text);
                // The text row shows nothing and is read-only, so nothing can be typed over the
                // hidden value.
                Assert.True(Text(session, FIRSTNAME).ReadOnly);
                Assert.Equal(string.Empty, PropertyWindowSteps.Value(session, person, FIRSTNAME));
                // the case keeps the value
                Assert.Equal("Anna", session.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objects_anamnesis.ToString()]
                    .Select("fk_objectscase = '" + person.sm_guid + "' AND fk_propertywindow = '" + FIRSTNAME + "'").Single()["value"]);
            }
        }

        [Fact]
        public void CaseObjectsListsThePersonsAndShowsTheirProperties()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                SM_Objekte person = PropertyWindowSteps.Drop(session, new Point(120, 90));
                Text(session, FIRSTNAME).Text = "Anna";
                string shown = null;
                session.Answer<SM_DialogCaseObjekts>(dialog =>
                {
                    TreeView tree = PerspectiveSession.Field<TreeView>(dialog, "_objectTreeView");
                    // Tree nodes carry their element in Tag, and exactly one node is the person.
                    TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Tag == person);
                    // A left click on the node fills the dialog's own property window with the
                    // person.
                    PerspectiveSession.Invoke(dialog, "EventHandler_objectTreeView_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                    SM_PropertyWindow window = PerspectiveSession.Field<SM_PropertyWindow>(dialog, "_propertyWindow");
                    // The first text row of that window named with the first-name key is read.
                    shown = PerspectiveSession.Field<TextBox>(window.sm_controls.OfType<SM_PropertyWindowTextBox>().First(c => c.Name == FIRSTNAME), "_textBox").Text;
                    return DialogResult.Cancel;
                });
                // The menu item opens the case objects dialog, which the queued handler answers.
                session.Click("_ToolStripMenuItem_View_ShowCaseObjekts");
                session.AssertNoUnexpectedDialogs();
                Assert.Equal("Anna", shown);
            }
        }

        [Fact]
        public void CaseObjectsListAPersonAndLineOpenedHiddenGreyedAndShowThemAgainInTheirPlaceAlsoAfterReopening()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                SM_Objekte[] paar = WorkArea.WorkAreaJobsTests.Couple(session);
                // The couple's line is the case's only relation line.
                WorkArea.WorkAreaJobsTests.DropOnto(paar[1], paar[0]);
                SM_RelationLine line = session.sm_perspectiveData.sm_relationLineData.sm_relationLines.Single();
                // Each hiding asks for confirmation, so Yes is queued before each hide handler.
                session.Answer<Form>(form => DialogResult.Yes);
                PerspectiveSession.Invoke(line, "EventHandler_ToolStripMenuItem_Hide_Click", null, EventArgs.Empty);
                // The person is selected by a mouse down before its Invisible handler runs.
                paar[0].sm_raiseMouseDown();
                session.Answer<Form>(form => DialogResult.Yes);
                PerspectiveSession.Invoke(paar[0], "EventHandler_ToolStripMenuItem_Invisible_Click", null, EventArgs.Empty);
                Assert.False(paar[0].sm_visible || line.sm_visible);
                // The location at hiding is kept, because the person must come back to this place.
                Point hiddenAt = paar[0].Location;

                // shown again after the case was opened with them hidden: in the place where it was hidden
                PropertyWindowSteps.Reopen(session, _file);
                SM_Objekte person = session.sm_perspectiveData.sm_objektsData.sm_objekts.Single(o => !o.sm_visible);
                line = session.sm_perspectiveData.sm_relationLineData.sm_relationLines.Single();
                Assert.False(person.Visible || line.Visible);
                session.Answer<SM_DialogCaseObjekts>(dialog =>
                {
                    TreeView tree = PerspectiveSession.Field<TreeView>(dialog, "_objectTreeView");
                    foreach (SM_SocialMapElementDraft hidden in new SM_SocialMapElementDraft[] { person, line })
                    {
                        TreeNode node = WorkArea.WorkAreaJobsTests.Nodes(tree.Nodes).First(n => n.Tag == hidden);
                        // Hidden elements are listed in GrayText.
                        Assert.Equal(SystemColors.GrayText, node.ForeColor);
                        // A right click gives the node its context menu, where the hide and show
                        // item is checked while hidden.
                        PerspectiveSession.Invoke(dialog, "EventHandler_objectTreeView_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0));
                        ToolStripMenuItem item = (ToolStripMenuItem)node.ContextMenuStrip.Items["hide&show"];
                        Assert.True(item.Checked);
                        // The confirmation for showing is answered Yes before the item is clicked.
                        session.AnswerMessage(DialogResult.Yes);
                        item.PerformClick();
                    }
                    return DialogResult.Cancel;
                });
                session.Click("_ToolStripMenuItem_View_ShowCaseObjekts");
                Assert.True(person.Visible && line.Visible);
                // The person shows again where it was hidden.
                Assert.Equal(hiddenAt, person.Location);

                // A second reopen checks that showing was saved, with every object and the line
                // visible.
                PropertyWindowSteps.Reopen(session, _file);
                Assert.All(session.sm_perspectiveData.sm_objektsData.sm_objekts, o => Assert.True(o.sm_visible && o.Visible));
                Assert.True(session.sm_perspectiveData.sm_relationLineData.sm_relationLines.Single().Visible);
            }
        }
    }
}
