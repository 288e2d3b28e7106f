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
    /// Lists the help a consumer received (kind, place, description), grouped by year, the latest
    /// year first (SM_ComparerHelpHistoryBaseNodes), within a year by the order of the helps
    /// (SM_ComparerHelpHistorySubNodes). New entries come from the edit dialog; a double click
    /// edits an entry, the Delete key removes it. Every change goes into sm_addictionData.
    /// </summary>
    public class SM_ControlConsumerHelpHistory : SM_ControlConsumerListDraft<SM_ConsumerHelpHistoryModel, SM_DataHelpHistory>, IAddictionHelpHistory
    {
        #region ctor

        public SM_ControlConsumerHelpHistory() : this(null) { }

        /// <summary>
        /// Creates a new instance of SM_ControlConsumerHelpHistory
        /// </summary>
        public SM_ControlConsumerHelpHistory(IContainer container) : base(container)
        {
            sm_addColumn("help", 150);
            sm_addColumn("location", 130);
            sm_addColumn("description", 200);
        }

        #endregion

        #region Methods

        protected override SM_ConsumerHelpHistoryModel sm_editInDialog(SM_ConsumerHelpHistoryModel consumerHelpHistory)
        {
            using (SM_DialogConsumerHelpHistoryEdit dialog = new SM_DialogConsumerHelpHistoryEdit())
            {
                dialog.sm_addictionData = sm_addictionData;
                if (sm_addictionData.sm_window != null)
                    dialog.sm_window = sm_addictionData.sm_window;
                dialog.translationNameSpace = translationNameSpace;
                dialog.sm_isUpdate = consumerHelpHistory != null;
                if (consumerHelpHistory != null)
                    dialog.sm_setConsumeBehavior(consumerHelpHistory);
                SM_ConsumerHelpHistoryModel result = dialog.ShowDialog(FindForm()) == DialogResult.OK ? dialog.sm_getConsumerBehavior() : null;
                if (result != null && consumerHelpHistory == null)
                    sm_addictionData.sm_addHelpHistory(result);
                else if (result != null)
                    sm_addictionData.sm_setHelpHistory(result);
                return result;
            }
        }

        protected override bool sm_removeFromData(SM_ConsumerHelpHistoryModel consumerHelpHistory)
        {
            return sm_addictionData.sm_removeHelpHistory(consumerHelpHistory);
        }

        /// <summary>
        /// Fills the list: one group per year (a base node named by the year), the entries of a
        /// year as its sub nodes in the order of their helps.
        /// </summary>
        protected override void sm_fillList()
        {
            System.Collections.ArrayList baseNodes = new System.Collections.ArrayList();
            Dictionary<short, System.Collections.ArrayList> subNodes = new Dictionary<short, System.Collections.ArrayList>();
            foreach (SM_ConsumerHelpHistoryModel consumerHelpHistory in _sm_consumerBehaviors)
            {
                if (!subNodes.ContainsKey(consumerHelpHistory.sm_year))
                {
                    subNodes[consumerHelpHistory.sm_year] = new System.Collections.ArrayList();
                    baseNodes.Add(new DevComponents.AdvTree.Node { Name = consumerHelpHistory.sm_year.ToString() });
                }
                subNodes[consumerHelpHistory.sm_year].Add(new DevComponents.AdvTree.Node { Tag = consumerHelpHistory });
            }
            baseNodes.Sort(new SM_ComparerHelpHistoryBaseNodes());
            foreach (DevComponents.AdvTree.Node baseNode in baseNodes)
            {
                ListViewGroup group = new ListViewGroup(baseNode.Name);
                _listView.Groups.Add(group);
                System.Collections.ArrayList yearNodes = subNodes[short.Parse(baseNode.Name)];
                yearNodes.Sort(new SM_ComparerHelpHistorySubNodes());
                foreach (DevComponents.AdvTree.Node subNode in yearNodes)
                {
                    SM_ConsumerHelpHistoryModel consumerHelpHistory = (SM_ConsumerHelpHistoryModel)subNode.Tag;
                    ListViewItem item = new ListViewItem(new string[]
                    {
                        consumerHelpHistory.sm_addictionHelp.sm_text,
                        consumerHelpHistory.sm_location,
                        consumerHelpHistory.sm_description
                    });
                    item.Tag = consumerHelpHistory;
                    item.ToolTipText = consumerHelpHistory.sm_description;
                    item.Group = group;
                    _listView.Items.Add(item);
                }
            }
        }

        #endregion
    }
}
