/*
 * Shows the consumption patterns of sm_addictionData in a list view grouped by addiction type.
 * Through overrides of the list base class, it sends editing to the edit dialog and removal to
 * sm_addictionData. sm_editInDialog opens the dialog for a new entry (null) or an existing one and
 * stores the result in the data. sm_fillList sorts the shared entry list in place and adds one row
 * per entry.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SocialMap.AddictionAnamnesis.Controls.Dialogs;
using SocialMap.AddictionAnamnesis.Data;
using SocialMap.AddictionAnamnesis.Interfaces;
using SocialMap.AddictionAnamnesis.Models;

namespace SocialMap.AddictionAnamnesis.Controls.Maincontrols
{
    /// <summary>
    /// Lists the consumption pattern per addiction (days without, average and maximum consumption
    /// in 30 days), grouped by addiction type. New entries come from the edit dialog; a double
    /// click edits an entry, the Delete key removes it. Every change goes into sm_addictionData.
    /// </summary>
    public class SM_ControlConsumerBehavior : SM_ControlConsumerListDraft<SM_ConsumerBehaviorModel, SM_DataAddiction>, IAddictionData
    {
        #region ctor

        /// <summary>
        /// Without a container, the list is built with null.
        /// </summary>
        public SM_ControlConsumerBehavior() : this(null) { }

        /// <summary>
        /// Creates a new instance of SM_ControlConsumerBehavior
        /// </summary>
        public SM_ControlConsumerBehavior(IContainer container) : base(container)
        {
            // The column order matches the four texts that sm_fillList gives each row.
            sm_addColumn("addiction", 130);
            sm_addColumn("days_without", 110);
            sm_addColumn("middle_amount", 120);
            sm_addColumn("high_amount", 120);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Null means a new entry. Cancel returns null and leaves the data unchanged. A new result
        /// goes through sm_addConsumerBehavior, and an edited one through sm_setConsumerBehavior.
        /// The using block disposes the dialog after it is read.
        /// </summary>
        protected override SM_ConsumerBehaviorModel sm_editInDialog(SM_ConsumerBehaviorModel consumerBehavior)
        {
            using (SM_DialogConsumerBehaviorEdit dialog = new SM_DialogConsumerBehaviorEdit())
            {
                dialog.sm_addictionData = sm_addictionData;
                // The window is passed on only when the data has one, so the dialog's own value is
                // kept otherwise.
                if (sm_addictionData.sm_window != null)
                    dialog.sm_window = sm_addictionData.sm_window;
                dialog.translationNameSpace = translationNameSpace;
                dialog.sm_isUpdate = consumerBehavior != null;
                if (consumerBehavior != null)
                    dialog.sm_setConsumeBehavior(consumerBehavior);
                SM_ConsumerBehaviorModel result = dialog.ShowDialog(FindForm()) == DialogResult.OK ? dialog.sm_getConsumerBehavior() : null;
                if (result != null && consumerBehavior == null)
                    sm_addictionData.sm_addConsumerBehavior(result);
                else if (result != null)
                    sm_addictionData.sm_setConsumerBehavior(result);
                return result;
            }
        }

        /// <summary>
        /// Returns whatever sm_removeConsumerBehavior of the data reports.
        /// </summary>
        protected override bool sm_removeFromData(SM_ConsumerBehaviorModel consumerBehavior)
        {
            return sm_addictionData.sm_removeConsumerBehavior(consumerBehavior);
        }

        /// <summary>
        /// Fills the list: the addiction types in their order, within each the addictions in theirs.
        /// </summary>
        protected override void sm_fillList()
        {
            // Entries with different, non-null types are ordered by type order. Otherwise they are
            // ordered by addiction order, for example addiction orders 3 and 5 within the same
            // type put 3 first.
            _sm_consumerBehaviors.Sort(delegate(SM_ConsumerBehaviorModel x, SM_ConsumerBehaviorModel y)
            {
                if (x.sm_addictionType != y.sm_addictionType && x.sm_addictionType != null && y.sm_addictionType != null)
                    return x.sm_addictionType.sm_order.CompareTo(y.sm_addictionType.sm_order);
                return x.sm_addiction.sm_order.CompareTo(y.sm_addiction.sm_order);
            });
            // One group per type, created when the type is first seen. Because the list is sorted,
            // the groups are added to the list view in type order.
            Dictionary<SM_ControllerAddictionType, ListViewGroup> groups = new Dictionary<SM_ControllerAddictionType, ListViewGroup>();
            foreach (SM_ConsumerBehaviorModel consumerBehavior in _sm_consumerBehaviors)
            {
                ListViewItem item = new ListViewItem(new string[]
                {
                    consumerBehavior.sm_addiction.sm_text,
                    consumerBehavior.sm_withoutConsumeText,
                    consumerBehavior.sm_middleConsumeText,
                    consumerBehavior.sm_maxConsumeText
                });
                item.Tag = consumerBehavior;
                item.ToolTipText = consumerBehavior.sm_addiction.sm_toolTipTex;
                SM_ControllerAddictionType type = consumerBehavior.sm_addictionType;
                // An entry without a type is added without a group.
                if (type != null)
                {
                    if (!groups.ContainsKey(type))
                    {
                        groups[type] = new ListViewGroup(type.sm_text);
                        _listView.Groups.Add(groups[type]);
                    }
                    item.Group = groups[type];
                }
                _listView.Items.Add(item);
            }
        }

        #endregion
    }
}
