using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Helpers;
using SocialMap.AddictionAnamnesis.Controls.Dialogs;
using SocialMap.AddictionAnamnesis.Controls.MainControls;
using SocialMap.AddictionAnamnesis.Controls.PropertyWindow;
using SocialMap.AddictionAnamnesis.Data;
using SocialMap.AddictionAnamnesis.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.Tests.Perspective.Jobs;
using SocialMap.Tests.Perspective.Jobs.PropertyWindow;
using Xunit;

namespace SocialMap.Tests.AddictionAnamnesis
{
    /// <summary>
    /// The addiction anamnesis fields of a person as the program shows them in its property window
    /// (the group "addiction" of the XML connector's default data): each field writes its value into
    /// the case, entries made through the edit dialogs are in the value, and the value read back
    /// shows the same entries; the texts preloaded at the start.
    /// </summary>
    public class AddictionAnamnesisJobsTests
    {
        /// <summary>
        /// Ids of the addiction entries in the property window. The same id finds the entry and
        /// reads the person's value for that field, so the two always refer to the same field.
        /// </summary>
        const string FIRSTCONSUMPTION = "a7d1c3e5-2b4f-4a6c-8e0d-1f3a5c7e9b11";
        const string ABSTINENT = "a7d1c3e5-2b4f-4a6c-8e0d-1f3a5c7e9b12";
        const string CONSUMERBEHAVIOR = "a7d1c3e5-2b4f-4a6c-8e0d-1f3a5c7e9b13";
        const string HISTORY = "a7d1c3e5-2b4f-4a6c-8e0d-1f3a5c7e9b14";
        const string HELPHISTORY = "a7d1c3e5-2b4f-4a6c-8e0d-1f3a5c7e9b15";

        /// <summary>the program with the plug-in loaded (as from bin/Plugins), a case and a person shown</summary>
        static PerspectiveSession StartWithPerson(out SM_Objekte person)
        {
            // Referring to a type of the plug-in loads its assembly before the session starts, so
            // the addiction entries exist when the property window is built.
            Assert.NotNull(typeof(SM_PropertyWindowConsumerBehaviorBox).Assembly);
            PerspectiveSession session = PerspectiveSession.Start();
            session.NewCase("Familie Muster", "A-1");
            // The dropped person is the one the property window shows; all entry lookups below act
            // on it until another person is dropped or shown.
            person = PropertyWindowSteps.Drop(session, new Point(120, 90));
            return session;
        }

        /// <summary>the entries a list field of the property window shows</summary>
        static ListView List(SM_PropertyWindowControlDraftb entry, string box)
        {
            // A list field is a control held in a field of the entry, and that control keeps its
            // ListView in "_listView".
            return PerspectiveSession.Field<ListView>(PerspectiveSession.Field<Control>(entry, box), "_listView");
        }

        /// <summary>the age field of the first consumption that the property window shows</summary>
        static SM_AgeTextBox FirstConsumption(PerspectiveSession session)
        {
            return PerspectiveSession.Field<SM_AgeTextBox>(PropertyWindowSteps.Entry<SM_PropertyWindowAgeTextBox>(session, FIRSTCONSUMPTION), "_ageTextBox");
        }

        /// <summary>the person shown again: the property window reads its values anew</summary>
        static void ShowAgain(PerspectiveSession session, SM_Objekte person)
        {
            session.sm_mainPanel.sm_propertyWindow.sm_setControls(person);
            session.DoEvents();
        }

        static void Select(ComboBox comboBox, Func<object, bool> match)
        {
            // First throws if no item matches, so a catalogue name that is missing fails the test
            // here instead of leaving the old selection in place.
            comboBox.SelectedItem = comboBox.Items.Cast<object>().First(match);
        }

        [Fact]
        public void AgeAndCheckedAgeFieldsWriteTheirValuesToTheCase()
        {
            SM_Objekte person;
            using (PerspectiveSession session = StartWithPerson(out person))
            {
                SM_AgeTextBox age = FirstConsumption(session);
                // Only the box's properties are set; the test expects them to reach the case's
                // value without any other step.
                age.sm_age = 14;
                age.sm_text = "Bier";
                SM_CheckedAgeBox abstinent = PerspectiveSession.Field<SM_CheckedAgeBox>(PropertyWindowSteps.Entry<SM_PropertyWindowCheckedAgeBox>(session, ABSTINENT), "_checkAgeBox");
                abstinent.sm_checked = true;
                abstinent.sm_age = 30;

                // The age field's value is parsed back through its controller. The checked age
                // field's value is compared as text: age 30 with checked="True".
                SM_ControllerAgeTextBox firstConsumption = new SM_ControllerAgeTextBox(PropertyWindowSteps.Value(session, person, FIRSTCONSUMPTION));
                Assert.Equal(14, firstConsumption.sm_age);
                Assert.Equal("Bier", firstConsumption.sm_text);
                Assert.Equal("<value checked=\"True\">30</value>", PropertyWindowSteps.Value(session, person, ABSTINENT));

                // After the value is re-read, the asserts below test reading the value as well as
                // writing it.
                ShowAgain(session, person);
                Assert.Equal(14, FirstConsumption(session).sm_age);
                Assert.True(PerspectiveSession.Field<SM_CheckedAgeBox>(PropertyWindowSteps.Entry<SM_PropertyWindowCheckedAgeBox>(session, ABSTINENT), "_checkAgeBox").sm_checked);
                session.AssertNoUnexpectedDialogs();
            }
        }

        [Fact]
        public void EachPersonShowsItsOwnAddictionValues()
        {
            SM_Objekte person;
            using (PerspectiveSession session = StartWithPerson(out person))
            {
                SM_AgeTextBox age = FirstConsumption(session);
                age.sm_age = 14;
                age.sm_text = "Bier";

                // The second person is dropped at another point and is then the one shown. Its
                // empty text shows that the first person's "Bier" did not carry over.
                PropertyWindowSteps.Drop(session, new Point(420, 90));
                Assert.Equal(string.Empty, FirstConsumption(session).sm_text);
                ShowAgain(session, person);
                Assert.Equal("Bier", FirstConsumption(session).sm_text);
            }
        }

        [Fact]
        public void AConsumerBehaviourEnteredInItsDialogIsInTheValueAndShownAgain()
        {
            SM_Objekte person;
            using (PerspectiveSession session = StartWithPerson(out person))
            {
                SM_PropertyWindowConsumerBehaviorBox entry = PropertyWindowSteps.Entry<SM_PropertyWindowConsumerBehaviorBox>(session, CONSUMERBEHAVIOR);
                // Registered before the click below, because that click opens the dialog this
                // handler fills and confirms.
                session.Answer<SM_DialogConsumerBehaviorEdit>(dialog =>
                {
                    Select(PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxAddictionType"), item => ((SM_ControllerAddictionType)item).sm_name == "alcohol");
                    Select(PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxAddiction"), item => ((SM_AddictionModel)item).sm_name == "beer");
                    PerspectiveSession.Field<IntegerInputCALDARIX>(dialog, "_integerInputWithoutDays").Value = 20;
                    PerspectiveSession.Field<IntegerInputCALDARIX>(dialog, "_integerInputMiddleDays").Value = 8;
                    PerspectiveSession.Field<DoubleInputCALDARIX>(dialog, "_doubleInputMiddleAmout").Value = 1.5;
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                // The link handler is called directly with null sender and arguments. DoEvents
                // lets the work queued by the click finish before the value is read.
                PerspectiveSession.Invoke(entry, "EventHandler_linkLabelAdd_LinkClicked", null, null);
                session.DoEvents();
                session.AssertNoUnexpectedDialogs();

                // The value is read with the entry's own schema, as the plug-in reads it. Read
                // gives a new object that is disposed here.
                using (SM_DataAddiction data = Read(entry.sm_propertyWindowData, PropertyWindowSteps.Value(session, person, CONSUMERBEHAVIOR)))
                {
                    SM_ConsumerBehaviorModel behaviour = Assert.Single(data.sm_controllerConsumerBehaviors);
                    Assert.Equal("beer", behaviour.sm_addiction.sm_name);
                    Assert.Equal(20, behaviour.sm_daysWithOutConsume);
                    Assert.Equal(8, behaviour.sm_daysWithMiddleConsume);
                    Assert.Equal(1.5, behaviour.sm_amountWithMiddleConsume);
                }

                ShowAgain(session, person);
                // The list shows the catalogue name in German ("beer" as "Bier") and the days
                // without consumption with a unit (20 as "20 Tage").
                ListViewItem shown = Assert.Single(List(PropertyWindowSteps.Entry<SM_PropertyWindowConsumerBehaviorBox>(session, CONSUMERBEHAVIOR), "_consumerBehaviorBox").Items.Cast<ListViewItem>());
                Assert.Equal("Bier", shown.Text);
                Assert.Equal("20 Tage", shown.SubItems[1].Text);
            }
        }

        [Fact]
        public void AConsumptionHistoryEntryEnteredInItsDialogIsInTheValueAndShownAgain()
        {
            SM_Objekte person;
            using (PerspectiveSession session = StartWithPerson(out person))
            {
                SM_PropertyWindowConsumerBehaviorHistoryBox entry = PropertyWindowSteps.Entry<SM_PropertyWindowConsumerBehaviorHistoryBox>(session, HISTORY);
                session.Answer<SM_DialogConsumerBehaviorHistoryEdit>(dialog =>
                {
                    Select(PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxAddictionType"), item => ((SM_ControllerAddictionType)item).sm_name == "drugs");
                    Select(PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxAddiction"), item => ((SM_AddictionModel)item).sm_name == "cannabis");
                    Select(PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxRate"), item => ((SM_AddictionRateController)item).sm_name == "weekly");
                    PerspectiveSession.Field<IntegerInputCALDARIX>(dialog, "_integerInputAge").Value = 16;
                    PerspectiveSession.Field<DoubleInputCALDARIX>(dialog, "_doubleInputAmount").Value = 2;
                    PerspectiveSession.Field<CheckBoxCALDARIX>(dialog, "_checkBoxReduceControl").Checked = true;
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                PerspectiveSession.Invoke(entry, "_linkLabelAdd_LinkClicked", null, null);
                session.DoEvents();
                session.AssertNoUnexpectedDialogs();

                using (SM_DataAddiction data = Read(entry.sm_propertyWindowData, PropertyWindowSteps.Value(session, person, HISTORY)))
                {
                    SM_ControllerConsumerBehaviorHistory history = Assert.Single(data.sm_controllerConsumerBehaviorHistories);
                    Assert.Equal("cannabis", history.sm_addiction.sm_name);
                    Assert.Equal("weekly", history.sm_addictionRate.sm_name);
                    Assert.Equal(16, history.sm_age);
                    Assert.Equal(2, history.sm_amount);
                    Assert.True(history.sm_reduceControl);
                    Assert.False(history.sm_abstinenceSymptoms);
                }

                ShowAgain(session, person);
                ListViewItem shown = Assert.Single(List(PropertyWindowSteps.Entry<SM_PropertyWindowConsumerBehaviorHistoryBox>(session, HISTORY), "_consumerBehaviorHistoryBox").Items.Cast<ListViewItem>());
                // Six columns: addiction, age (16 as "16 Jahre"), amount (2 as "2 g"), rate, and
                // the two flags. "nein" and "ja" match abstinence symptoms left unset and reduce
                // control set.
                Assert.Equal(new[] { "Cannabis", "16 Jahre", "2 g", "wöchentlich", "nein", "ja" }, shown.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text).ToArray());
                // Entries are grouped by addiction type, shown in German.
                Assert.Equal("Drogen", shown.Group.Header);
            }
        }

        [Fact]
        public void AHelpEnteredInItsDialogIsInTheValueAndShownAgainUnderItsYear()
        {
            SM_Objekte person;
            using (PerspectiveSession session = StartWithPerson(out person))
            {
                SM_PropertyWindowConsumerHelpHistoryBox entry = PropertyWindowSteps.Entry<SM_PropertyWindowConsumerHelpHistoryBox>(session, HELPHISTORY);
                session.Answer<SM_DialogConsumerHelpHistoryEdit>(dialog =>
                {
                    Select(PerspectiveSession.Field<ComboBox>(dialog, "_comboBoxHelp"), item => ((SM_AddictionHelpModel)item).sm_name == "detoxification");
                    PerspectiveSession.Field<IntegerInputCALDARIX>(dialog, "_integerInputYear").Value = 2019;
                    PerspectiveSession.Field<TextBox>(dialog, "_textBoxLocation").Text = "Klinik Nord";
                    PerspectiveSession.Field<TextBox>(dialog, "_textBoxDescription").Text = "drei Wochen";
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                PerspectiveSession.Invoke(entry, "EventHandler_linkLabelAdd_LinkClicked", null, null);
                session.DoEvents();
                session.AssertNoUnexpectedDialogs();

                string value = PropertyWindowSteps.Value(session, person, HELPHISTORY);
                // Only the stored elements of the location and the year are checked, not the whole
                // value.
                Assert.Contains("<location>Klinik Nord</location>", value);
                Assert.Contains("<year>2019</year>", value);

                ShowAgain(session, person);
                ListViewItem shown = Assert.Single(List(PropertyWindowSteps.Entry<SM_PropertyWindowConsumerHelpHistoryBox>(session, HELPHISTORY), "_consumerBehaviorHistoryBox").Items.Cast<ListViewItem>());
                Assert.Equal(new[] { "Entgiftung", "Klinik Nord", "drei Wochen" }, shown.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text).ToArray());
                // Help entries are grouped by year, so 2019 becomes the group header.
                Assert.Equal("2019", shown.Group.Header);
            }
        }

        [Fact]
        public void TheAddictionTextsArePreloadedAtTheStartAndLabelTheFields()
        {
            SM_Objekte person;
            using (PerspectiveSession session = StartWithPerson(out person))
            {
                // loaded asynchronously by the start-up step SM_LoadLanguageFile
                string text = null;
                // Polls up to 100 times with 50 ms between tries, about 5 seconds, until the text
                // has arrived. If it never arrives, the assert below fails with the last text
                // read.
                for (int wait = 0; wait < 100 && (text = Language.GetText("addiction_consumerbehavior", "objekt")) != "Konsumverhalten (30 Tage)"; wait++)
                {
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal("Konsumverhalten (30 Tage)", text);
                // Checked without waiting, once the first text has arrived.
                Assert.Equal("Erhaltene Hilfen", Language.GetText("addiction_helphistory", "objekt"));
                ShowAgain(session, person);
                // The entry is shown again so its label is built after the texts have loaded.
                Assert.Equal("Konsumverhalten (30 Tage)", PerspectiveSession.Field<Label>(PropertyWindowSteps.Entry<SM_PropertyWindowConsumerBehaviorBox>(session, CONSUMERBEHAVIOR), "SM_LabelDescription").Text);
            }
        }

        /// <summary>the field's value read as the plug-in reads it, with the field's catalogue</summary>
        static SM_DataAddiction Read(SM_PropertyWindowModel field, string value)
        {
            SM_DataAddiction data = new SM_DataAddiction();
            // All four fields are set before sm_init is called.
            data.sm_xmlGroupName = "substance";
            data.sm_xmlData = value;
            data.sm_xmlSchemaValue = field.sm_schemaValue;
            data.sm_xmlSchema = field.sm_schema;
            data.sm_init();
            return data;
        }
    }
}
