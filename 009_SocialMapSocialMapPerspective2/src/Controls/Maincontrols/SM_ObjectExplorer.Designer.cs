using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using CALDARIX.Controls.Forms;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
	public partial class SM_ObjectExplorer
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponent-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SM_ObjectExplorer));
			_TreeView = new SM_ObjectTreeView();
			_ContextMenuStrip = new ContextMenuStrip(components);
			_ToolStripMenuItem_Gross = new ToolStripMenuItemCALDARIX();
			_ToolStripMenuItem_Mittel = new ToolStripMenuItemCALDARIX();
			_ToolStripMenuItem_Klein = new ToolStripMenuItemCALDARIX();
			_ContextMenuStrip.SuspendLayout();
			SuspendLayout();
			// 
			// _TreeView
			// 
			_TreeView.ContextMenuStrip = _ContextMenuStrip;
			_TreeView.Cursor = Cursors.Default;
			_TreeView.Dock = DockStyle.Fill;
			_TreeView.Location = new System.Drawing.Point(0, 20);
			_TreeView.Name = "_TreeView";
			_TreeView.sm_allowContainerInContainer = false;
			_TreeView.sm_dataSource = SM_ObjectTreeViewDataSource.Empty;
			_TreeView.sm_doDragDrop = true;
			_TreeView.sm_markCopyOriginalOnClick = false;
			_TreeView.sm_markRelationPartnerOnClick = false;
			_TreeView.sm_maxNodeImageSize = 50;
			_TreeView.sm_showAttachedUnderParent = false;
			_TreeView.sm_showCopies = false;
			_TreeView.sm_showGenogrammElements = false;
			_TreeView.sm_showInvisibles = false;
			_TreeView.sm_showMarkOnObjektsUsedInGenogram = false;
			_TreeView.sm_showRelations = false;
			_TreeView.sm_showWorkAreaElements = true;
			_TreeView.sm_useWaitCursor = false;
			_TreeView.sm_waitOnLayout = false;
			_TreeView.Size = new System.Drawing.Size(280, 332);
			_TreeView.TabIndex = 0;
			// 
			// _ContextMenuStrip
			// 
			_ContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            _ToolStripMenuItem_Gross,
            _ToolStripMenuItem_Mittel,
            _ToolStripMenuItem_Klein});
			_ContextMenuStrip.Name = "contextMenuStrip1";
			_ContextMenuStrip.Size = new System.Drawing.Size(122, 70);
			_ContextMenuStrip.Text = "nodecontextmenu";
			// 
			// _ToolStripMenuItem_Gross
			// 
			_ToolStripMenuItem_Gross.Name = "_ToolStripMenuItem_Gross";
			_ToolStripMenuItem_Gross.Size = new System.Drawing.Size(121, 22);
			_ToolStripMenuItem_Gross.Tag = "50";
			_ToolStripMenuItem_Gross.Text = "big";
			_ToolStripMenuItem_Gross.translationKey = "big";
			_ToolStripMenuItem_Gross.translationNameSpace = "objectexplorer.nodecontextmenu";
			// 
			// _ToolStripMenuItem_Mittel
			// 
			_ToolStripMenuItem_Mittel.Name = "_ToolStripMenuItem_Mittel";
			_ToolStripMenuItem_Mittel.Size = new System.Drawing.Size(121, 22);
			_ToolStripMenuItem_Mittel.Tag = "40";
			_ToolStripMenuItem_Mittel.Text = "medium";
			_ToolStripMenuItem_Mittel.translationKey = "medium";
			_ToolStripMenuItem_Mittel.translationNameSpace = "objectexplorer.nodecontextmenu";
			// 
			// _ToolStripMenuItem_Klein
			// 
			_ToolStripMenuItem_Klein.Name = "_ToolStripMenuItem_Klein";
			_ToolStripMenuItem_Klein.Size = new System.Drawing.Size(121, 22);
			_ToolStripMenuItem_Klein.Tag = "30";
			_ToolStripMenuItem_Klein.Text = "small";
			_ToolStripMenuItem_Klein.translationKey = "small";
			_ToolStripMenuItem_Klein.translationNameSpace = "objectexplorer.nodecontextmenu";
			// 
			// SM_ObjectExplorer
			// 
			AutoScroll = true;
			BackColor = System.Drawing.SystemColors.ControlLightLight;
			Controls.Add(_TreeView);
			Name = "SM_ObjectExplorer";
			Size = new System.Drawing.Size(280, 352);
			Controls.SetChildIndex(_TreeView, 0);
			_ContextMenuStrip.ResumeLayout(false);
			ResumeLayout(false);

		}

		public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				_TreeView.BackColor = base.BackColor = value;
			}
		}
		#endregion

		private SM_ObjectTreeView _TreeView;
		private ContextMenuStrip _ContextMenuStrip;
		private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Gross;
		private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Mittel;
		private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Klein;
	}
}
