/*
 * Shows the consumption history entries of one data object in the base list view and edits them
 * through a dialog. On each refresh the base control empties its list view and calls sm_fillList.
 * The add button, a double click and the Delete key lead to sm_editInDialog or sm_removeFromData,
 * which write into sm_addictionData; the base then updates its own entry list. sm_fillList builds
 * one group per addiction type and sorts the shared entry list by age in place.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.AddictionAnamnesis.Controls.Dialogs;
using SocialMap.AddictionAnamnesis.Data;
using SocialMap.AddictionAnamnesis.Interfaces;
using SocialMap.AddictionAnamnesis.Models;

namespace SocialMap.AddictionAnamnesis.Controls.Maincontrols
{
    /// <summary>
    /// Lists the consumption history (age at the start, amount, rate, withdrawal symptoms, loss of
    /// control), grouped by addiction type in the types' order, within a type by age. New entries
    /// come from the edit dialog; a double click edits an entry, the Delete key removes it. Every
    /// change goes into sm_addictionData.
    /// </summary>
    public class SM_ControlConsumerBehaviorHistory : SM_ControlConsumerListDraft<SM_ControllerConsumerBehaviorHistory, SM_DataAddiction>, IAddictionData
    {
        #region ctor

        /// <summary>
        /// Designer constructor: passing null keeps the control out of any container.
        /// </summary>
        public SM_ControlConsumerBehaviorHistory() : this(null) { }

        /// <summary>
        /// Creates a new instance of SM_ControlConsumerBehaviorHistory
        /// </summary>
        public SM_ControlConsumerBehaviorHistory(IContainer container) : base(container)
        {
            // Column names double as translation keys for the headers. Their order must match the
            // six cell texts built in sm_fillList, since a ListViewItem's texts fill the columns
            // left to right.
            sm_addColumn("addiction", 130);
            sm_addColumn("age", 70);
            sm_addColumn("amount", 80);
            sm_addColumn("rate", 90);
            sm_addColumn("abstinence_symptoms", 60);
            sm_addColumn("reduce_control", 60);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The base calls this only when sm_addictionData is set, with null for a new entry or with
        /// the selected entry to edit. Returning null on cancel leaves the base list untouched.
        /// </summary>
        protected override SM_ControllerConsumerBehaviorHistory sm_editInDialog(SM_ControllerConsumerBehaviorHistory consumerBehavior)
        {
            using (SM_DialogConsumerBehaviorHistoryEdit dialog = new SM_DialogConsumerBehaviorHistoryEdit())
            {
                dialog.sm_addictionData = sm_addictionData;
                if (sm_addictionData.sm_window != null)
                    dialog.sm_window = sm_addictionData.sm_window;
                dialog.translationNameSpace = translationNameSpace;
                dialog.sm_isUpdate = consumerBehavior != null;
                if (consumerBehavior != null)
                    dialog.sm_setConsumerBehaviorHistory(consumerBehavior);
                // Any dialog result other than OK yields null; the owner is the form that holds
                // this control.
                SM_ControllerConsumerBehaviorHistory result = dialog.ShowDialog(FindForm()) == DialogResult.OK ? dialog.sm_getConsumerBehaviorHistory() : null;
                // A new entry is added to the data and an edited one is written back; the base
                // then adds a new result to its list or just refreshes.
                if (result != null && consumerBehavior == null)
                    sm_addictionData.sm_addConsumerBehaviorHistory(result);
                else if (result != null)
                    sm_addictionData.sm_setConsumerBehaviorHistory(result);
                return result;
            }
        }

        /// <summary>
        /// The returned flag decides whether the base drops the entry from its list and refreshes.
        /// </summary>
        protected override bool sm_removeFromData(SM_ControllerConsumerBehaviorHistory consumerBehavior)
        {
            return sm_addictionData.sm_removeConsumerBehaviorHistory(consumerBehavior);
        }

        /// <summary>
        /// Fills the list: one group per addiction type (a base node tagged with the type, ordered
        /// by SM_ComparerConsumerHistoryBaseNodes), within a group the entries by age.
        /// </summary>
        protected override void sm_fillList()
        {
            // The AdvTree nodes serve only as sort carriers for the comparer. Entries without an
            // addiction type get no node and so no group, and are not listed.
            System.Collections.ArrayList baseNodes = new System.Collections.ArrayList();
            List<SM_ControllerAddictionType> types = new List<SM_ControllerAddictionType>();
            foreach (SM_ControllerConsumerBehaviorHistory consumerBehavior in _sm_consumerBehaviors)
            {
                if (consumerBehavior.sm_addictionType != null && !types.Contains(consumerBehavior.sm_addictionType))
                {
                    types.Add(consumerBehavior.sm_addictionType);
                    baseNodes.Add(new DevComponents.AdvTree.Node { Tag = consumerBehavior.sm_addictionType });
                }
            }
            baseNodes.Sort(new SM_ComparerConsumerHistoryBaseNodes());
            // Sorts the shared base list in place, so each group's inner loop meets its entries by
            // ascending age; e.g. ages 30, 18, 25 of one type appear as 18, 25, 30.
            _sm_consumerBehaviors.Sort(delegate(SM_ControllerConsumerBehaviorHistory x, SM_ControllerConsumerBehaviorHistory y)
            {
                return x.sm_age.CompareTo(y.sm_age);
            });
            foreach (DevComponents.AdvTree.Node baseNode in baseNodes)
            {
                SM_ControllerAddictionType type = (SM_ControllerAddictionType)baseNode.Tag;
                ListViewGroup group = new ListViewGroup(type.sm_text);
                _listView.Groups.Add(group);
                foreach (SM_ControllerConsumerBehaviorHistory consumerBehavior in _sm_consumerBehaviors)
                {
                    if (consumerBehavior.sm_addictionType != type)
                        continue;
                    // The rate cell stays empty when no rate is set; the two flags become
                    // translated yes/no texts.
                    ListViewItem item = new ListViewItem(new string[]
                    {
                        consumerBehavior.sm_addiction.sm_text,
                        consumerBehavior.sm_ageAsText,
                        consumerBehavior.sm_amountAsText,
                        consumerBehavior.sm_addictionRate != null ? consumerBehavior.sm_addictionRate.sm_text : string.Empty,
                        Language.GetText(consumerBehavior.sm_abstinenceSymptoms ? "yes" : "no", translationNameSpace),
                        Language.GetText(consumerBehavior.sm_reduceControl ? "yes" : "no", translationNameSpace)
                    });
                    // The Tag lets the base's double-click and Delete handlers get the model back
                    // from the selected row.
                    item.Tag = consumerBehavior;
                    item.Group = group;
                    _listView.Items.Add(item);
                }
            }
        }

        #endregion
    }
}
