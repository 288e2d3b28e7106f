/*
 * Base selection dialog with a checkable tree on the left and two preview panels on the right.
 * Subclasses fill it in through the virtual hooks sm_languageFiles, sm_onSetElement,
 * sm_fillTreeView, sm_onAfterSelectTreeNode and sm_selectedItems. The user can check only
 * second-level nodes, and the BeforeCheck handler enforces the two flags sm_allowMultiSelection
 * and sm_allowNoSelection. Selecting a node by mouse or keyboard can also check it. After a user
 * check change, AfterCheck replays AfterSelect with an Unknown action, so the subclass hook runs
 * without the node being toggled again. sm_element must be set before the dialog loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Helpers;
using CALDARIX.Controls.Forms;

using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Functions;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
	public class SM_DialogSelector : SM_DialogDraft
	{
		protected TreeNode _LastSelectedNode;

		private IContainer components;
		protected Panel panel3;
		protected LabelCALDARIX _labelPreviewInfo1;
		protected LabelCALDARIX _labelPreview2;
		protected Panel _previewPanel2;
		protected Panel _previewPanel1;
		protected LabelCALDARIX _labelPreview1;
		protected TreeView _TreeView;
		protected InformationPanelCALDARIX _InformationPanel;

		//Hier stehen jetzt alle Properties die auch im Designer einsehbar sind
		bool _sm_allowMultiSelection = true;
		bool _sm_allowNoSelection = true;

		//Hier stehen alle Properties die nicht im Designer einsehbar sind 
		SM_SocialMapElementDraft _sm_element;

		//Hier stehen alle Properties die über GET und SET verfügen
		public SM_DialogSelector()
		{
			// The virtual sm_languageFiles is read before InitializeComponent, so a subclass
			// override runs before that subclass's own constructor body.
			Language.LoadFile(sm_languageFiles);
			InitializeComponent();
			// Adding the panels to components means they are disposed together with the container.
			components.Add(panel3);
			components.Add(_previewPanel2);
			components.Add(_previewPanel1);
		}

		protected virtual string[] sm_languageFiles { get { return null; } }

		[Category("SocialMap")]
		[DefaultValue(true)]
		public bool sm_allowMultiSelection
		{
			get { return _sm_allowMultiSelection; }
			set { _sm_allowMultiSelection = value; }
		}

		[Category("SocialMap")]
		[DefaultValue(true)]
		public bool sm_allowNoSelection
		{
			get { return _sm_allowNoSelection; }
			set { _sm_allowNoSelection = value; }
		}

		public virtual object sm_selectedItems { get { return null; } }

		[Category("SocialMap")]
		[DefaultValue(null)]
		public SM_SocialMapElementDraft sm_element
		{
			get { return _sm_element; }

			set 
			{
				DebugLogbook.write(LogbookActions.MethodStart);
				
				// Assigning the current element again, or null, returns early, so sm_onSetElement
				// runs only on a real change.
				if (_sm_element == value || value == null) return;
				_sm_element = value;
				sm_onSetElement();

				DebugLogbook.write(LogbookActions.MethodEnd);
			}
		}

		#region SOCIALMAP funktionen
		protected virtual void sm_onSetElement() {  }
		#endregion

		#region Designer
		private void InitializeComponent()
		{
			components = new Container();
			_InformationPanel = new InformationPanelCALDARIX(components);
			panel3 = new Panel();
			_labelPreviewInfo1 = new LabelCALDARIX(components);
			_labelPreview2 = new LabelCALDARIX(components);
			_previewPanel2 = new Panel();
			_previewPanel1 = new Panel();
			_labelPreview1 = new LabelCALDARIX(components);
			_TreeView = new TreeView();
			panel3.SuspendLayout();
			SuspendLayout();
			// 
			// _LabelLoadingTime
			// 
			_LabelLoadingTime.Location = new Point(12, 420);
			// 
			// _buttonOk
			// 
			_buttonOk.DialogResult = DialogResult.OK;
			_buttonOk.Location = new Point(536, 420);
			_buttonOk.Size = new Size(85, 23);
			_buttonOk.Text = "apply";
			// 
			// _buttonCancel
			// 
			_buttonCancel.Location = new Point(629, 420);
			_buttonCancel.toolTip = _sm_toolTip;
			// 
			// _InformationPanel
			// 
			_InformationPanel.BackColor = Color.White;
			_InformationPanel.Dock = DockStyle.Top;
			_InformationPanel.informationType = InformationPanelTypes.Info;
			_InformationPanel.Location = new Point(0, 0);
			_InformationPanel.Margin = new Padding(0);
			_InformationPanel.MaximumSize = new Size(4000, 500);
			_InformationPanel.MinimumSize = new Size(200, 50);
			_InformationPanel.Name = "_InformationPanel";
			_InformationPanel.Size = new Size(712, 62);
			_InformationPanel.TabIndex = 11;
			_InformationPanel.translationKey = "infotext";
			_InformationPanel.translationNameSpace = null;
			// 
			// panel3
			// 
			panel3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			panel3.BackColor = Color.Transparent;
			panel3.Controls.Add(_labelPreviewInfo1);
			panel3.Controls.Add(_labelPreview2);
			panel3.Controls.Add(_previewPanel2);
			panel3.Controls.Add(_previewPanel1);
			panel3.Controls.Add(_labelPreview1);
			panel3.Location = new Point(425, 69);
			panel3.Margin = new Padding(0);
			panel3.Name = "panel3";
			panel3.Size = new Size(270, 334);
			panel3.TabIndex = 13;
			// 
			// _labelPreviewInfo1
			// 
			_labelPreviewInfo1.AutoEllipsis = true;
			_labelPreviewInfo1.Location = new Point(3, 143);
			_labelPreviewInfo1.Name = "_labelPreviewInfo1";
			_labelPreviewInfo1.Size = new Size(257, 13);
			_labelPreviewInfo1.TabIndex = 13;
			_labelPreviewInfo1.Text = "_labelPreviewInfo1";
			_labelPreviewInfo1.translationKey = "previewinfo";
			// 
			// _labelPreview2
			// 
			_labelPreview2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_labelPreview2.AutoEllipsis = true;
			_labelPreview2.Location = new Point(6, 176);
			_labelPreview2.Name = "_labelPreview2";
			_labelPreview2.Size = new Size(254, 13);
			_labelPreview2.TabIndex = 11;
			_labelPreview2.Text = "_labelPreview2";
			_labelPreview2.translationKey = "preview";
			// 
			// _previewPanel2
			// 
			_previewPanel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_previewPanel2.BackColor = Color.White;
			_previewPanel2.BorderStyle = BorderStyle.Fixed3D;
			_previewPanel2.Location = new Point(0, 196);
			_previewPanel2.Name = "_previewPanel2";
			_previewPanel2.Size = new Size(267, 137);
			_previewPanel2.TabIndex = 10;
			// 
			// _previewPanel1
			// 
			_previewPanel1.BackColor = Color.White;
			_previewPanel1.BorderStyle = BorderStyle.Fixed3D;
			_previewPanel1.Location = new Point(0, 22);
			_previewPanel1.Name = "_previewPanel1";
			_previewPanel1.Size = new Size(267, 118);
			_previewPanel1.TabIndex = 9;
			// 
			// _labelPreview1
			// 
			_labelPreview1.AutoSize = true;
			_labelPreview1.Location = new Point(0, 6);
			_labelPreview1.Name = "_labelPreview1";
			_labelPreview1.Size = new Size(79, 13);
			_labelPreview1.TabIndex = 8;
			_labelPreview1.Text = "_labelPreview1";
			_labelPreview1.translationKey = "previewlabel1";
			// 
			// _TreeView
			// 
			_TreeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_TreeView.CheckBoxes = true;
			_TreeView.FullRowSelect = true;
			_TreeView.HideSelection = false;
			_TreeView.ItemHeight = 18;
			_TreeView.Location = new Point(12, 69);
			_TreeView.Name = "_TreeView";
			_TreeView.Size = new Size(406, 334);
			_TreeView.TabIndex = 12;
			_TreeView.BeforeCheck += new TreeViewCancelEventHandler(EventHandler_TreeView_BeforeCheck);
			_TreeView.AfterCheck += new TreeViewEventHandler(EventHandler_TreeView_AfterCheck);
			_TreeView.AfterSelect += new TreeViewEventHandler(EventHandler_TreeView_AfterSelect);
			// 
			// SM_DialogSelector
			// 
			AcceptButton = _buttonOk;
			this.BackColor = Color.FromArgb(250, 250, 250);
			ClientSize = new Size(712, 451);
			Controls.Add(panel3);
			Controls.Add(_TreeView);
			Controls.Add(_InformationPanel);
			this.ForeColor = SystemColors.ControlText;
			this.MinimumSize = new Size(620, 480);
			Name = "SM_DialogSelector";
			Controls.SetChildIndex(_LabelLoadingTime, 0);
			Controls.SetChildIndex(_InformationPanel, 0);
			Controls.SetChildIndex(_buttonOk, 0);
			Controls.SetChildIndex(_buttonCancel, 0);
			Controls.SetChildIndex(_TreeView, 0);
			Controls.SetChildIndex(panel3, 0);
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

		#region RDTP
		protected override void sm_onLoad()
		{
			DebugLogbook.write(LogbookActions.MethodStart);

			if (!sm_isDesigneMode)
			{
				// Outside design mode, loading without an element throws; the wait cursor is shown
				// only around base.sm_onLoad.
				if (_sm_element == null) throw new NullReferenceException("the objekt-variable is null");
				sm_useWaitCursor = true;
				base.sm_onLoad();
				sm_useWaitCursor = false;
			}

			DebugLogbook.write(LogbookActions.MethodEnd);
		}
		#endregion

		#region TreeView management
		protected TreeNode sm_createTreeNode(string name, object data, string text, bool checksate)
		{
			TreeNode node = new TreeNode();
			node.Name = name;

			// In debug mode the tooltip prefixes the node name, e.g. name "n1" and text "Anna"
			// give "n1 Anna".
			if (sm_data.sm_isDebug)
				node.ToolTipText = name + " " + text;
			else
				node.ToolTipText = text;
			
			// Tag carries the caller's data so subclasses can read it back from the selected or
			// checked nodes.
			node.Tag = data;
			node.Text = text;
			node.Checked = checksate;
			return node;
		}

		protected virtual bool sm_createGroups() { return true; }
		protected virtual void sm_fillTreeView() { sm_expandTreeView(); }

		protected void sm_expandTreeView()
		{
			_TreeView.ExpandAll();
			// Selecting the first root does not check it, because AfterSelect ignores level-0
			// nodes.
			if (_TreeView.SelectedNode == null && _TreeView.Nodes.Count > 0)
				_TreeView.SelectedNode = _TreeView.Nodes[0];
			_TreeView.Select();
		}

		/// <summary>
		/// Returns false only when multi-selection is off and some second-level node is already
		/// checked; deeper levels are not scanned.
		/// </summary>
		bool sm_isCheckable()
		{
			if (!sm_allowMultiSelection)
			{
				foreach (TreeNode rootNode in _TreeView.Nodes)
				{
					for (int i = 0; i < rootNode.Nodes.Count; i++)
						if (rootNode.Nodes[i].Checked) return false;
				}
			}
			return true;
		}
		#endregion

		#region EVENTS

		protected virtual void sm_onAfterSelectTreeNode(TreeViewEventArgs e){ }

		void EventHandler_TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			//add to check logic item
			if (e.Node.Level == 0) return;

			try
			{
				// Reselecting the last selected node does nothing, so neither the toggle nor the
				// hook repeats.
				if (_LastSelectedNode == null || _LastSelectedNode != e.Node)
				{
					_LastSelectedNode = e.Node;
					// Mouse or keyboard selection checks an unchecked node only while it is checkable.
					if (!e.Node.Checked && sm_isCheckable() && (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard))
						e.Node.Checked = !e.Node.Checked;
					sm_onAfterSelectTreeNode(e);
				}
			}
			catch (Exception ex){
				SM_MessageBoxFunctions.showMessageBox(ex);
				DebugLogbook.write(ex);
			}
		}

		void EventHandler_TreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			// Only user actions are filtered; setting Checked in code passes through unchecked.
			if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
			{
				if (e.Node.Level == 0)
				{
					e.Cancel = true;
					return;
				}

				if (!sm_allowMultiSelection)
				{
					foreach (TreeNode rootNode in _TreeView.Nodes)
					{
						for (int i = 0; i < rootNode.Nodes.Count; i++)
						{
							// Example: with multi-selection off and A checked, checking B is
							// cancelled, while unchecking A is allowed because only A itself is
							// found.
							if (rootNode.Nodes[i].Checked && rootNode.Nodes[i] != e.Node)
							{
								e.Cancel = true;
								return;
							}
						}
					}
				}
				// With no-selection disallowed, unchecking is cancelled unless another
				// second-level node stays checked.
				if (!sm_allowNoSelection && (e.Node.Checked == true))
				{
					foreach (TreeNode rootNode in _TreeView.Nodes)
						for (int i = 0; i < rootNode.Nodes.Count; i++)
							if ((rootNode.Nodes[i].Checked == true) && (rootNode.Nodes[i] != e.Node))
							{
								e.Cancel = false;
								return;
							}
					e.Cancel = true;
				}
			}
		}

		void EventHandler_TreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
			{
				// The Unknown action keeps AfterSelect from toggling the node a second time.
				TreeViewEventArgs tempEventArgs = new TreeViewEventArgs(e.Node, TreeViewAction.Unknown);
				EventHandler_TreeView_AfterSelect(sender,tempEventArgs);	
			}
		}
		#endregion
	}
}
