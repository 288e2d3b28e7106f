#region Namespaces

using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

#endregion

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
	/// <summary>
	/// neues Steuerelement
	/// </summary>
	public partial class SM_Objekte : SM_SocialMapElementDraft, IGenogram
	{
		#region filling the contextmenu

		/// <summary>
		/// Erzeugt die ToolStripMenuItems für das ContextMenu im Form-Layout
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(SM_Objekte));

			_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			// erstellen des ToolStripMenuItems für Objekte klonen 
			_ToolStripMenuItem_Objekte_CloneTo = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Objekte verschieben 
			_ToolStripMenuItem_Objekte_MoveTo = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Gruppen
			_ToolStripMenuItem_Groups = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für erstellen von einem Gruppenentwurf
			_ToolStripMenuItem_CreateGroupFrom = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für hinzufügen zu Gruppenentwurf
			_ToolStripMenuItem_AddToGroup = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// Trennlinie
			toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			// erstellen des ToolStripMenuItems für aus Gruppenentwurf entfernen
			_ToolStripMenuItem_RemoveFromGroup = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// Trennlinie
			toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			// erstellen des ToolStripMenuItems für Gruppenentwurfsverwaltung
			_ToolStripMenuItem_GroupDraftManagment = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();

			// erstellen des ToolStripMenuItems für Hilfslines
			_ToolStripMenuItem_Objekte_Helplines = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für zum Klon gehen
			_ToolStripMenuItem_Objekte_GoToClone = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für zum Genogramm hinzufügen
			_ToolStripMenuItem_Objekte_AddToGenogram = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Anzeige von Anamnesefenster
			_ToolStripMenuItem_Objekte_ShowAnamnesis = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Inhalt anzeigen
			_ToolStripMenuItem_Container_ShowContent = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für an Linie anbinden
			_ToolStripMenuItem_AttachTo = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			
			// erstellen des ToolStripMenuItems für Konvertieren nach Mann/Frau
			_ToolStripMenuItem_Bearing_ConvertTo = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Konvertieren nach Mann
			_ToolStripMenuItem_ConvertToBoy = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Konvertieren nach Frau
			_ToolStripMenuItem_ConvertToGirl = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			_ToolStripMenuItem_ConvertToAbbort = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Konvertieren nach dem Tod geboren
			_ToolStripMenuItem_ConvertToDeathBirth = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Unsichtbar (Tooltip: verbergen)
			_ToolStripMenuItem_Objekte_Invisible = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Aus dem Diagramm entfernen
			_ToolStripMenuItem_Objekte_Remove = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Testfenster
			_ToolStripMenuItem_Debug = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Debug->Refresh
			_ToolStripMenuItem_Debug_Refresh = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Debug->SaveImage
			_ToolStripMenuItem_Debug_SaveImage = new System.Windows.Forms.ToolStripMenuItem();
			// erstellen des ToolStripMenuItems für Objekte ausschneiden
			_ToolStripMenuItem_Objekte_Cut = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Objekte kopieren
			_ToolStripMenuItem_Objekte_Copy = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Objekte einfügen
			_ToolStripMenuItem_Objekte_Paste = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Eigenschaften
			_ToolStripMenuItem_Properties = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();
			// erstellen des ToolStripMenuItems für Pflegepersonen
			_ToolStripMenuItem_IsCareGiver = new CALDARIX.Controls.Forms.ToolStripMenuItemCALDARIX();

			// _LabelText
			this._LabelText = new System.Windows.Forms.Label();

			// _LabelBirthDate
			this._labelBirthDate = new System.Windows.Forms.Label();

			// _LabelDeathDate
			this._labelDeathDate = new System.Windows.Forms.Label();

			// _LabelAlter
			this._labelAlter = new System.Windows.Forms.Label();

			_contextMenuStrip.SuspendLayout();
			this.SuspendLayout();

			#region _contextMenuStrip
			// 
			// _contextMenuStrip
			// 
			this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
												  {
													  // ToolStripMenuItems für Objekte klonen 
													  this._ToolStripMenuItem_Objekte_CloneTo,
													  // ToolStripMenuItems für Objekte verschieben 
													  this._ToolStripMenuItem_Objekte_MoveTo,
													  // ToolStripMenuItem für Gruppenentwurfsverwaltung
													  this._ToolStripMenuItem_Groups,
													  // ToolStripMenuItems für Hilfslines
													  this._ToolStripMenuItem_Objekte_Helplines,
													  // ToolStripMenuItems für zum Klon gehen
													  this._ToolStripMenuItem_Objekte_GoToClone,
													  // ToolStripMenuItems für zum Genogramm hinzufügen
													  this._ToolStripMenuItem_Objekte_AddToGenogram,
													  // ToolStripMenuItems für Anzeige von Anamnesefenster
													  this._ToolStripMenuItem_Objekte_ShowAnamnesis,
													  // ToolStripMenuItems für Inhalt anzeigen
													  this._ToolStripMenuItem_Container_ShowContent,
													  // ToolStripMenuItems für an Linien anbinden
													  this._ToolStripMenuItem_AttachTo,
													  
													  this._ToolStripMenuItem_Bearing_ConvertTo,								  
													  // ToolStripMenuItem für Unsichtbar Objekte ausblenden (Tooltip: verbergen)
													  this._ToolStripMenuItem_Objekte_Invisible,
													  // ToolStripMenuItem für  Objekte entfernen Aus dem Diagramm entfernen
													  this._ToolStripMenuItem_Objekte_Remove,
													  // ToolStripMenuItems für Debug
													  this._ToolStripMenuItem_Debug,
													  // ToolStripMenuItem für Objekte Ausschneiden
													  this._ToolStripMenuItem_Objekte_Cut,
													  // ToolStripMenuItem für Objekte Kopieren
													  this._ToolStripMenuItem_Objekte_Copy,
													  // ToolStripMenuItem für Objekte Einfügen
													  this._ToolStripMenuItem_Objekte_Paste,
													  // ToolStripMenuItem für Objekte Eigenschaften
													  this._ToolStripMenuItem_Properties
												  });
			this._contextMenuStrip.Name = "SM_ContextMenuStrip";
			this._contextMenuStrip.ShowCheckMargin = true;
			this._contextMenuStrip.Size = new System.Drawing.Size(204, 400);
			this._contextMenuStrip.Text = "contextmenu";
			#endregion

			#region toolStripMenuItem_Objekte_CloneTo
			// 
			// toolStripMenuItem_Objekte_CloneTo
			// 
			this._ToolStripMenuItem_Objekte_CloneTo.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_Clone;
			this._ToolStripMenuItem_Objekte_CloneTo.Name = "_ToolStripMenuItem_Objekte_CloneTo";
			this._ToolStripMenuItem_Objekte_CloneTo.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_CloneTo.Text = "cloneto";
			this._ToolStripMenuItem_Objekte_CloneTo.translationKey = "cloneto";
			this._ToolStripMenuItem_Objekte_CloneTo.translationNameSpace = "socialmap.objekte.contextmenu";
			#endregion

			#region toolStripMenuItem_Objekte_MoveTo
			// 
			// toolStripMenuItem_Objekte_MoveTo
			// 
			this._ToolStripMenuItem_Objekte_MoveTo.Name = "_ToolStripMenuItem_Objekte_MoveTo";
			this._ToolStripMenuItem_Objekte_MoveTo.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_MoveTo.Text = "moveto";
			this._ToolStripMenuItem_Objekte_MoveTo.translationKey = "moveto";
			this._ToolStripMenuItem_Objekte_MoveTo.translationNameSpace = "socialmap.objekte.contextmenu";
			#endregion

			#region toolStripMenuItem_Groups
			//
			//toolStripMenuItem_Groups
			//
			{
				this._ToolStripMenuItem_Groups.DropDownItems.AddRange(
					new System.Windows.Forms.ToolStripItem[]
					{
						this._ToolStripMenuItem_CreateGroupFrom,
						this._ToolStripMenuItem_AddToGroup,
						toolStripMenuItem3,
						this._ToolStripMenuItem_RemoveFromGroup,
						toolStripMenuItem2,
						this._ToolStripMenuItem_GroupDraftManagment
					});
				this._ToolStripMenuItem_Groups.Name = "_ToolStripMenuItem_Groups";
				this._ToolStripMenuItem_Groups.Size = new System.Drawing.Size(203, 22);
				this._ToolStripMenuItem_Groups.Text = "groups";
				this._ToolStripMenuItem_Groups.translationKey = "group";
				this._ToolStripMenuItem_Groups.translationNameSpace = "socialmap.objekte.contextmenu";
			}

			//
			//toolStripMenuItem_CreateGroupFrom
			//
			{
				this._ToolStripMenuItem_CreateGroupFrom.Name = "_ToolStripMenuItem_CreateGroupFrom";
				this._ToolStripMenuItem_CreateGroupFrom.Size = new System.Drawing.Size(171, 22);
				this._ToolStripMenuItem_CreateGroupFrom.Text = "creategroupfrom";
				this._ToolStripMenuItem_CreateGroupFrom.translationKey = "createfromdraft";
				this._ToolStripMenuItem_CreateGroupFrom.translationNameSpace = "socialmap.objekte.contextmenu.group";
				this._ToolStripMenuItem_CreateGroupFrom.DropDownItemClicked +=
					new System.Windows.Forms.ToolStripItemClickedEventHandler(EventHandler_ToolStripMenuItem_CreateGroupFrom_DropDownItemClicked);

			}
			//
			//toolStripMenuItem_AddToGroup
			//
			{
				this._ToolStripMenuItem_AddToGroup.Name = "_ToolStripMenuItem_AddToGroup";
				this._ToolStripMenuItem_AddToGroup.Size = new System.Drawing.Size(171, 22);
				this._ToolStripMenuItem_AddToGroup.Text = "addtogroup";
				this._ToolStripMenuItem_AddToGroup.translationKey = "addtogroup";
				this._ToolStripMenuItem_AddToGroup.translationNameSpace = "socialmap.objekte.contextmenu.group";
				this._ToolStripMenuItem_AddToGroup.DropDownItemClicked +=
					new System.Windows.Forms.ToolStripItemClickedEventHandler(EventHandler_ToolStripMenuItem_AddToGroup_DropDownItemClicked);
				//
				//toolStripMenuItem3
				//
				toolStripMenuItem3.Name = "toolStripMenuItem3";
				toolStripMenuItem3.Size = new System.Drawing.Size(168, 6);

			}
			//
			//toolStripMenuItem_RemoveFromGroup
			//
			{
				this._ToolStripMenuItem_RemoveFromGroup.Name = "_ToolStripMenuItem_RemoveFromGroup";
				this._ToolStripMenuItem_RemoveFromGroup.Size = new System.Drawing.Size(171, 22);
				this._ToolStripMenuItem_RemoveFromGroup.Text = "removefromgroup";
				this._ToolStripMenuItem_RemoveFromGroup.translationKey = "removefromgroup";
				this._ToolStripMenuItem_RemoveFromGroup.translationNameSpace = "socialmap.objekte.contextmenu.group";
				this._ToolStripMenuItem_RemoveFromGroup.DropDownItemClicked +=
					new System.Windows.Forms.ToolStripItemClickedEventHandler(
						EventHandler_ToolStripMenuItem_RemoveFromGroup_DropDownItemClicked);
			}
			//
			//toolStripMenuItem2
			//
			{
				toolStripMenuItem2.Name = "toolStripMenuItem2";
				toolStripMenuItem2.Size = new System.Drawing.Size(168, 6);
				toolStripMenuItem2.Visible = false;
			}
			//
			//toolStripMenuItem_GroupDraftManagment
			//
			{
				this._ToolStripMenuItem_GroupDraftManagment.Enabled = false;
				this._ToolStripMenuItem_GroupDraftManagment.Name = "_ToolStripMenuItem_GroupDraftManagment";
				this._ToolStripMenuItem_GroupDraftManagment.Size = new System.Drawing.Size(171, 22);
				this._ToolStripMenuItem_GroupDraftManagment.Text = "draftmanagment";
				this._ToolStripMenuItem_GroupDraftManagment.translationKey = "draftmanagment";
				this._ToolStripMenuItem_GroupDraftManagment.translationNameSpace = "socialmap.objekte.contextmenu.group";
				this._ToolStripMenuItem_GroupDraftManagment.Visible = false;
				this._ToolStripMenuItem_GroupDraftManagment.Click += new System.EventHandler(EventHandler_ToolStripMenuItem_creategroupdraft_Click);
			}

			#endregion

			#region toolStripMenuItem_Objekte_Helplines
			// 
			// toolStripMenuItem_Objekte_Helplines
			// 
			this._ToolStripMenuItem_Objekte_Helplines.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_Line17x17;
			this._ToolStripMenuItem_Objekte_Helplines.Name = "_ToolStripMenuItem_Objekte_Helplines";
			this._ToolStripMenuItem_Objekte_Helplines.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_Helplines.Text = "addtogenerationline";
			this._ToolStripMenuItem_Objekte_Helplines.translationKey = "addtogenerationline";
			this._ToolStripMenuItem_Objekte_Helplines.translationNameSpace = "socialmap.objekte.contextmenu";
			this._ToolStripMenuItem_Objekte_Helplines.DropDownItemClicked +=
				new System.Windows.Forms.ToolStripItemClickedEventHandler(EventHandler_ToolStripMenuItem_Objekte_Helplines_DropDownItemClicked);
			#endregion

			#region toolStripMenuItem_Objekte_GoToClone
			// 
			// toolStripMenuItem_Objekte_GoToClone
			// 
			this._ToolStripMenuItem_Objekte_GoToClone.Name = "_ToolStripMenuItem_Objekte_GoToClone";
			this._ToolStripMenuItem_Objekte_GoToClone.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_GoToClone.Text = "gotoclone";
			this._ToolStripMenuItem_Objekte_GoToClone.translationKey = "gotoclone";
			this._ToolStripMenuItem_Objekte_GoToClone.translationNameSpace = "socialmap.objekte.contextmenu";
			this._ToolStripMenuItem_Objekte_GoToClone.Click += new System.EventHandler(EventHandler_ToolStripMenuItem_GoToClone_Click);
			#endregion

			#region toolStripMenuItem_Objekte_AddToGenogram
			// 
			// toolStripMenuItem_Objekte_AddToGenogram
			// 
			this._ToolStripMenuItem_Objekte_AddToGenogram.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_Genogramm24x24;
			this._ToolStripMenuItem_Objekte_AddToGenogram.Name = "_ToolStripMenuItem_Objekte_AddToGenogram";
			this._ToolStripMenuItem_Objekte_AddToGenogram.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_AddToGenogram.Text = "addtogenogram";
			this._ToolStripMenuItem_Objekte_AddToGenogram.translationKey = "addtogenogram";
			this._ToolStripMenuItem_Objekte_AddToGenogram.translationNameSpace = "socialmap.objekte.contextmenu";
			this._ToolStripMenuItem_Objekte_AddToGenogram.Click += new System.EventHandler(EventHandler_ToolStripMenuItem_AddToGenogram_Click);
			#endregion

			#region toolStripMenuItem_Objekte_ShowAnamnesis
			// 
			// toolStripMenuItem_Objekte_ShowAnamnesis
			// 
			this._ToolStripMenuItem_Objekte_ShowAnamnesis.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_Window16x16;
			this._ToolStripMenuItem_Objekte_ShowAnamnesis.Name = "_ToolStripMenuItem_Objekte_ShowAnamnesis";
			this._ToolStripMenuItem_Objekte_ShowAnamnesis.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_ShowAnamnesis.Text = "showanamnesis";
			this._ToolStripMenuItem_Objekte_ShowAnamnesis.translationKey = "showanamnesis";
			this._ToolStripMenuItem_Objekte_ShowAnamnesis.translationNameSpace = "socialmap.objekte.contextmenu";
			this._ToolStripMenuItem_Objekte_ShowAnamnesis.Click +=
				new System.EventHandler(EventHandler_ToolStripMenuItem_ShowEigenschaftenfenster_Click);
			#endregion

			#region toolStripMenuItem_Container_ShowContent
			// 
			// toolStripMenuItem_Container_ShowContent
			// 
			this._ToolStripMenuItem_Container_ShowContent.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_Search24x24;
			this._ToolStripMenuItem_Container_ShowContent.Name = "_ToolStripMenuItem_Container_ShowContent";
			this._ToolStripMenuItem_Container_ShowContent.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Container_ShowContent.Text = "showcontent";
			this._ToolStripMenuItem_Container_ShowContent.translationKey = "showcontent";
			this._ToolStripMenuItem_Container_ShowContent.translationNameSpace = "socialmap.objekte.contextmenu";
			this._ToolStripMenuItem_Container_ShowContent.Click += new System.EventHandler(EventHandler_DoubleClick);
			#endregion

			#region toolStripMenuItem_AttachTo
			// 
			// toolStripMenuItem_AttachTo
			// 
			this._ToolStripMenuItem_AttachTo.Name = "_ToolStripMenuItem_AttachTo";
			this._ToolStripMenuItem_AttachTo.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_AttachTo.Text = "toattach";
			this._ToolStripMenuItem_AttachTo.translationKey = "attachto";
			this._ToolStripMenuItem_AttachTo.translationNameSpace = "socialmap.objekte.contextmenu";
			this._ToolStripMenuItem_AttachTo.DropDownItemClicked +=
				new System.Windows.Forms.ToolStripItemClickedEventHandler(EventHandler_ToolStripMenuItem_AttachTo_DropDownItemClicked);
			#endregion

			#region toolstripmenuitem_Bearing_convertto
			this._ToolStripMenuItem_Bearing_ConvertTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this._ToolStripMenuItem_ConvertToBoy, this._ToolStripMenuItem_ConvertToGirl, this._ToolStripMenuItem_ConvertToAbbort, this._ToolStripMenuItem_ConvertToDeathBirth });
			this._ToolStripMenuItem_Bearing_ConvertTo.Name = "_ToolStripMenuItem_Bearing_ConvertTo";
			this._ToolStripMenuItem_Bearing_ConvertTo.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Bearing_ConvertTo.Text = "convertto";
			this._ToolStripMenuItem_Bearing_ConvertTo.translationKey = "convertto";
			this._ToolStripMenuItem_Bearing_ConvertTo.translationNameSpace = "socialmap.objekte.contextmenu";

			#region toolstripmenuitem_convert_to_boy
			// 
			// toolStripMenuItem_convert_to_boy
			// 
			this._ToolStripMenuItem_ConvertToBoy.Name = "_ToolStripMenuItem_ConvertToBoy";
			this._ToolStripMenuItem_ConvertToBoy.Size = new System.Drawing.Size(135, 22);
			this._ToolStripMenuItem_ConvertToBoy.Text = "boy";
			this._ToolStripMenuItem_ConvertToBoy.translationKey = "boy";
			this._ToolStripMenuItem_ConvertToBoy.translationNameSpace = "socialmap.objekte.contextmenu.convertto";

			#endregion

			#region toolstripmenuitem_convert_to_girl
			// 
			// toolStripMenuItem_convert_to_girl
			// 
			this._ToolStripMenuItem_ConvertToGirl.Name = "_ToolStripMenuItem_ConvertToGirl";
			this._ToolStripMenuItem_ConvertToGirl.Size = new System.Drawing.Size(135, 22);
			this._ToolStripMenuItem_ConvertToGirl.Text = "girl";
			this._ToolStripMenuItem_ConvertToGirl.translationKey = "girl";
			this._ToolStripMenuItem_ConvertToGirl.translationNameSpace = "socialmap.objekte.contextmenu.convertto";
			#endregion

			#region toolstripmenuitem_convert_to_abbort
			_ToolStripMenuItem_ConvertToAbbort.Name = "_ToolStripMenuItem_ConvertToAbbort";
			_ToolStripMenuItem_ConvertToAbbort.Size = new System.Drawing.Size(135, 22);
			_ToolStripMenuItem_ConvertToAbbort.Text = "abortion";
			this._ToolStripMenuItem_ConvertToAbbort.translationKey = "abortion";
			this._ToolStripMenuItem_ConvertToAbbort.translationNameSpace = "socialmap.objekte.contextmenu.convertto";
			#endregion

			#region toolstripmenuitem_convert_deathbirth
			// 
			// toolstripmenuitem_convert_deathbirth
			// 
			this._ToolStripMenuItem_ConvertToDeathBirth.Name = "_ToolStripMenuItem_ConvertToDeathBirth";
			this._ToolStripMenuItem_ConvertToDeathBirth.Size = new System.Drawing.Size(135, 22);
			this._ToolStripMenuItem_ConvertToDeathBirth.Text = "deathbirth";
			this._ToolStripMenuItem_ConvertToDeathBirth.translationKey = "deathbirth";
			this._ToolStripMenuItem_ConvertToDeathBirth.translationNameSpace = "socialmap.objekte.contextmenu.convertto";
			#endregion
			#endregion

			#region toolStripMenuItem_Objekte_Invisible
			// 
			// toolStripMenuItem_Objekte_Invisible
			// 
			this._ToolStripMenuItem_Objekte_Invisible.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_Ghost32x32;
			this._ToolStripMenuItem_Objekte_Invisible.Name = "_ToolStripMenuItem_Objekte_Invisible";
			this._ToolStripMenuItem_Objekte_Invisible.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_Invisible.Text = "hide";
			this._ToolStripMenuItem_Objekte_Invisible.translationKey = "hide";
			this._ToolStripMenuItem_Objekte_Invisible.translationNameSpace = "socialmap.objekte.contextmenu";
			this._ToolStripMenuItem_Objekte_Invisible.Click += new System.EventHandler(EventHandler_ToolStripMenuItem_Invisible_Click);
			#endregion

			#region toolstripmenuitem_Objekte_Remove

			this._ToolStripMenuItem_Objekte_Remove.Image = ((System.Drawing.Image)(resources.GetObject("_ToolStripMenuItem_Objekte_Remove.Image")));

			// 
			// _toolStripMenuItem_Objekte_Remove
			// 
			this._ToolStripMenuItem_Objekte_Remove.Name = "_ToolStripMenuItem_Objekte_Remove";
			this._ToolStripMenuItem_Objekte_Remove.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_Remove.Text = "remove";
			this._ToolStripMenuItem_Objekte_Remove.translationKey = "remove";
			this._ToolStripMenuItem_Objekte_Remove.translationNameSpace = "socialmap.objekte.contextmenu";
			this._ToolStripMenuItem_Objekte_Remove.Click += new System.EventHandler(EventHandler_ToolStripMenuItem_Remove_Click);
			#endregion

			// 
			// _toolStripMenuItem_Debug
			// 
			this._ToolStripMenuItem_Debug.BackColor = System.Drawing.Color.SkyBlue;
			this._ToolStripMenuItem_Debug.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this._ToolStripMenuItem_Debug_Refresh,
								this._ToolStripMenuItem_Debug_SaveImage});
			this._ToolStripMenuItem_Debug.Name = "_ToolStripMenuItem_Debug";
			this._ToolStripMenuItem_Debug.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Debug.Text = "Debug";
			this._ToolStripMenuItem_Debug.translationKey = "debug";
			this._ToolStripMenuItem_Debug.useTranslation = false;
			// 
			// _toolStripMenuItem_Debug_Refresh
			// 
			this._ToolStripMenuItem_Debug_Refresh.BackColor = System.Drawing.Color.SkyBlue;
			this._ToolStripMenuItem_Debug_Refresh.Name = "_ToolStripMenuItem_Debug_Refresh";
			this._ToolStripMenuItem_Debug_Refresh.Size = new System.Drawing.Size(139, 22);
			this._ToolStripMenuItem_Debug_Refresh.Text = "Refresh";
			this._ToolStripMenuItem_Debug_Refresh.translationKey = "refresh";
			this._ToolStripMenuItem_Debug_Refresh.useTranslation = false;
			this._ToolStripMenuItem_Debug_Refresh.Click += new System.EventHandler(EventHandler_ToolStripMenuItem_Debug_Refresh_Click);
			// 
			// toolstripmenuitem_Debug_SaveImage
			// 
			this._ToolStripMenuItem_Debug_SaveImage.Name = "_ToolStripMenuItem_Debug_SaveImage";
			this._ToolStripMenuItem_Debug_SaveImage.Size = new System.Drawing.Size(139, 22);
			this._ToolStripMenuItem_Debug_SaveImage.Text = "SaveImage";
			this._ToolStripMenuItem_Debug_SaveImage.Click += new System.EventHandler(EventHandler_Debug_SaveImage_ToolStripMenuItem_Click);
			#region toolstripmenuitem_Objekte_Cut

			this._ToolStripMenuItem_Objekte_Cut.Image = ((System.Drawing.Image)(resources.GetObject("_ToolStripMenuItem_Objekte_Cut.Image")));

			// 
			// _toolstripmenuitem_Objekte_Cut
			// 
			this._ToolStripMenuItem_Objekte_Cut.Name = "_ToolStripMenuItem_Objekte_Cut";
			this._ToolStripMenuItem_Objekte_Cut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this._ToolStripMenuItem_Objekte_Cut.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_Cut.Text = "cut";
			this._ToolStripMenuItem_Objekte_Cut.translationKey = "cut";
			this._ToolStripMenuItem_Objekte_Cut.translationNameSpace = "caldarix.contextmenu";
			this._ToolStripMenuItem_Objekte_Cut.Click += new System.EventHandler(EventHandler_ToolStripMenuItem_Objekte_Cut_Click);
			#endregion

			#region toolstripmenuitem_Objekte_Copy

			this._ToolStripMenuItem_Objekte_Copy.Image = ((System.Drawing.Image)(resources.GetObject("_ToolStripMenuItem_Objekte_Copy.Image")));

			// 
			// _toolstripmenuitem_Objekte_Copy
			// 
			this._ToolStripMenuItem_Objekte_Copy.Name = "_ToolStripMenuItem_Objekte_Copy";
			this._ToolStripMenuItem_Objekte_Copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this._ToolStripMenuItem_Objekte_Copy.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_Copy.Text = "copy";
			this._ToolStripMenuItem_Objekte_Copy.translationKey = "copy";
			this._ToolStripMenuItem_Objekte_Copy.translationNameSpace = "caldarix.contextmenu";
			this._ToolStripMenuItem_Objekte_Copy.Click += new System.EventHandler(EventHandler_ToolStripMenuItem_Objekte_Copy_Click);
			#endregion

			#region toolstripmenuitem_Objekte_Paste

			this._ToolStripMenuItem_Objekte_Paste.Image = ((System.Drawing.Image)(resources.GetObject("_ToolStripMenuItem_Objekte_Paste.Image")));


			// 
			// _toolstripmenuitem_Objekte_Paste
			// 
			this._ToolStripMenuItem_Objekte_Paste.Name = "_ToolStripMenuItem_Objekte_Paste";
			this._ToolStripMenuItem_Objekte_Paste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this._ToolStripMenuItem_Objekte_Paste.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Objekte_Paste.Text = "Paste";
			this._ToolStripMenuItem_Objekte_Paste.translationKey = "paste";
			this._ToolStripMenuItem_Objekte_Paste.translationNameSpace = "caldarix.contextmenu";
			this._ToolStripMenuItem_Objekte_Paste.Click += new System.EventHandler(EventHandler_ToolStripMenuItem_Objekte_Paste_Click);
			#endregion

			#region Properties Context-Menu Item
			// Context - Menu Item

			// 
			// toolStripMenuItem_Properties
			// 
			this._ToolStripMenuItem_Properties.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._ToolStripMenuItem_IsCareGiver});
			this._ToolStripMenuItem_Properties.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_Properties16x16;
			this._ToolStripMenuItem_Properties.Name = "_ToolStripMenuItem_Properties";
			this._ToolStripMenuItem_Properties.Size = new System.Drawing.Size(203, 22);
			this._ToolStripMenuItem_Properties.Text = "properties";
			this._ToolStripMenuItem_Properties.translationKey = "properties";
			this._ToolStripMenuItem_Properties.translationNameSpace = "socialmap.objekte.contextmenu";

			// Subitems of the Context-Menu Item

			// caregiver
			this._ToolStripMenuItem_IsCareGiver.Name = "_ToolStripMenuItem_IsCareGiver";
			this._ToolStripMenuItem_IsCareGiver.Size = new System.Drawing.Size(152, 22);
			this._ToolStripMenuItem_IsCareGiver.Text = "caregiver";
			this._ToolStripMenuItem_IsCareGiver.translationKey = "caregiver";
			this._ToolStripMenuItem_IsCareGiver.translationNameSpace = "socialmap.objekte.contextmenu";
			this._ToolStripMenuItem_IsCareGiver.Click += new System.EventHandler(this.EventHandler_ToolStripMenuItem_IsCareGiver_Click);

			#endregion

			#region label Text
			//
			// _LabelText
			// 
			// The labels keep the top left anchor: SM_Information places them itself on every paint.
			_LabelText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this._LabelText.AutoSize = true;
			this._LabelText.BackColor = System.Drawing.Color.Transparent;
			this._LabelText.Location = new System.Drawing.Point(139, 229);
			this._LabelText.Name = "_LabelText";
			this._LabelText.Size = new System.Drawing.Size(28, 13);
			this._LabelText.TabIndex = 1;
			this._LabelText.Text = "Text";
			#endregion

			#region _LabelBirthDate
			// 
			// _LabelBirthDate
			// 
			this._labelBirthDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this._labelBirthDate.AutoEllipsis = true;
			this._labelBirthDate.AutoSize = true;
			this._labelBirthDate.BackColor = System.Drawing.Color.Transparent;
			this._labelBirthDate.Enabled = false;
			this._labelBirthDate.Location = new System.Drawing.Point(0, 0);
			this._labelBirthDate.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this._labelBirthDate.Name = "_labelBirthDate";
			this._labelBirthDate.Size = new System.Drawing.Size(27, 13);
			this._labelBirthDate.TabIndex = 3;
			this._labelBirthDate.Text = "birth";
			this._labelBirthDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._labelBirthDate.Visible = false;
			#endregion

			#region _LabelDeathDate
			// 
			// _LabelDeathDate
			// 
			this._labelDeathDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this._labelDeathDate.AutoEllipsis = true;
			this._labelDeathDate.AutoSize = true;
			this._labelDeathDate.BackColor = System.Drawing.Color.Transparent;
			this._labelDeathDate.Enabled = false;
			this._labelDeathDate.Location = new System.Drawing.Point(106, 0);
			this._labelDeathDate.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this._labelDeathDate.Name = "_labelDeathDate";
			this._labelDeathDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._labelDeathDate.Size = new System.Drawing.Size(34, 13);
			this._labelDeathDate.TabIndex = 4;
			this._labelDeathDate.Text = "death";
			this._labelDeathDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._labelDeathDate.Visible = false;
			#endregion

			#region _LabelAlter
			// 
			// _LabelAlter
			// 
			this._labelAlter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this._labelAlter.AutoSize = true;
			this._labelAlter.BackColor = System.Drawing.Color.Transparent;
			this._labelAlter.Enabled = false;
			this._labelAlter.Location = new System.Drawing.Point(46, 0);
			this._labelAlter.Name = "_labelAlter";
			this._labelAlter.Size = new System.Drawing.Size(27, 13);
			this._labelAlter.TabIndex = 6;
			this._labelAlter.Text = "alter";
			this._labelAlter.Visible = false;
			#endregion


			this.AllowDrop = true;
			// 
			// SM_Objekte
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this._labelAlter);
			this.Controls.Add(this._labelDeathDate);
			this.Controls.Add(this._labelBirthDate);
			this.Controls.Add(this._LabelText);
			this.Name = "SM_Objekte";
			this.Size = new System.Drawing.Size(500, 500);
			this.Load += new System.EventHandler(EventHandler_Load);
			this.DoubleClick += new System.EventHandler(EventHandler_DoubleClick);
			this.MouseLeave += new System.EventHandler(EventHandler_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(EventHandler_MouseMove);
			this.Leave += new System.EventHandler(SM_Objekte_Leave);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(EventHandler_DragDrop);
			this.ParentChanged += new System.EventHandler(EventHandler_ParentChanged);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(EventHandler_MouseDown);
			this.Enter += new System.EventHandler(SM_Objekte_Enter);
			this.MouseHover += new System.EventHandler(EventHandler_MouseHover);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(EventHandler_MouseUp);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(EventHandler_DragEnter);
			this.MouseEnter += new System.EventHandler(EventHandler_MouseEnter);
			this._contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
