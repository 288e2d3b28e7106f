namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols {
    public partial class SM_SocialMapMainPanel {
        void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(SM_SocialMapMainPanel));
            this.SM_PrintDialog = new global::System.Windows.Forms.PrintDialog();
            this.SM_PrintDocument = new global::System.Drawing.Printing.PrintDocument();
            this.SM_PageSetupDialog = new global::System.Windows.Forms.PageSetupDialog();
            this.SM_PrintPreviewDialog = new global::System.Windows.Forms.PrintPreviewDialog();
            this._dotNetBarManager = new global::DevComponents.DotNetBar.DotNetBarManager(this.components);
            this._dockSiteBottom = new global::DevComponents.DotNetBar.DockSite();
            this._dockSiteFill = new global::DevComponents.DotNetBar.DockSite();
            this._barWorkArea = new global::DevComponents.DotNetBar.Bar();
            this._dockSiteLeft = new global::DevComponents.DotNetBar.DockSite();
            this._barObjectExplorer = new global::DevComponents.DotNetBar.Bar();
            this._panelDockContainerObjectExplorer = new global::DevComponents.DotNetBar.PanelDockContainer();
            this._sm_objektExplorer = new global::SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_ObjectExplorer();
            this._sm_propertyWindow = new global::SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_PropertyWindow();
            this._sm_workArea = new global::SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_WorkArea();
            this._tabControl = new global::CALDARIX.Controls.DotNetBar.TabControlCALDARIX(this.components);
            this._dockContainerItemObjectExplorer = new global::CALDARIX.Controls.DotNetBar.DockContainerItemCALDARIX(this.components);
            this._barPropertyWindow = new global::DevComponents.DotNetBar.Bar();
            this._panelDockContainerPropertyWindow = new global::DevComponents.DotNetBar.PanelDockContainer();
            this._dockContainerItemPropertyWindow = new global::CALDARIX.Controls.DotNetBar.DockContainerItemCALDARIX(this.components);
            this._dockSiteRight = new global::DevComponents.DotNetBar.DockSite();
            this._dockSiteBottomToolBar = new global::DevComponents.DotNetBar.DockSite();
            this._dockSiteLeftToolBar = new global::DevComponents.DotNetBar.DockSite();
            this._dockSiteRightToolBar = new global::DevComponents.DotNetBar.DockSite();
            this._dockSiteTopToolBar = new global::DevComponents.DotNetBar.DockSite();
            this._dockSiteTop = new global::DevComponents.DotNetBar.DockSite();
            this._dockSiteFill.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this._barWorkArea)).BeginInit();
            this._dockSiteLeft.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this._barObjectExplorer)).BeginInit();
            this._barObjectExplorer.SuspendLayout();
            this._panelDockContainerObjectExplorer.SuspendLayout();
            this._sm_workArea.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this._tabControl)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._barPropertyWindow)).BeginInit();
            this._barPropertyWindow.SuspendLayout();
            this._panelDockContainerPropertyWindow.SuspendLayout();
            this.SuspendLayout();
            // 
            // SM_PrintDialog
            // 
            this.SM_PrintDialog.AllowSomePages = true;
            this.SM_PrintDialog.Document = this.SM_PrintDocument;
            this.SM_PrintDialog.UseEXDialog = true;
            // 
            // SM_PrintDocument
            // 
            this.SM_PrintDocument.EndPrint += new global::System.Drawing.Printing.PrintEventHandler(this.EventHandler_PrintDocument_EndPrint);
            this.SM_PrintDocument.PrintPage += new global::System.Drawing.Printing.PrintPageEventHandler(this.EventHandler_PrintDocument_PrintPage);
            // 
            // SM_PageSetupDialog
            // 
            this.SM_PageSetupDialog.Document = this.SM_PrintDocument;
            // 
            // SM_PrintPreviewDialog
            // 
            this.SM_PrintPreviewDialog.AutoScrollMargin = new global::System.Drawing.Size(0, 0);
            this.SM_PrintPreviewDialog.AutoScrollMinSize = new global::System.Drawing.Size(0, 0);
            this.SM_PrintPreviewDialog.ClientSize = new global::System.Drawing.Size(400, 300);
            this.SM_PrintPreviewDialog.Enabled = true;
            this.SM_PrintPreviewDialog.Icon = ((global::System.Drawing.Icon)(resources.GetObject("SM_PrintPreviewDialog.Icon")));
            this.SM_PrintPreviewDialog.Name = "SM_PrintPreviewDialog";
            this.SM_PrintPreviewDialog.Visible = false;
            // 
            // _dotNetBarManager
            // 
            this._dotNetBarManager.AutoDispatchShortcuts.Add(global::DevComponents.DotNetBar.eShortcut.F1);
            this._dotNetBarManager.AutoDispatchShortcuts.Add(global::DevComponents.DotNetBar.eShortcut.CtrlC);
            this._dotNetBarManager.AutoDispatchShortcuts.Add(global::DevComponents.DotNetBar.eShortcut.CtrlA);
            this._dotNetBarManager.AutoDispatchShortcuts.Add(global::DevComponents.DotNetBar.eShortcut.CtrlV);
            this._dotNetBarManager.AutoDispatchShortcuts.Add(global::DevComponents.DotNetBar.eShortcut.CtrlX);
            this._dotNetBarManager.AutoDispatchShortcuts.Add(global::DevComponents.DotNetBar.eShortcut.CtrlZ);
            this._dotNetBarManager.AutoDispatchShortcuts.Add(global::DevComponents.DotNetBar.eShortcut.CtrlY);
            this._dotNetBarManager.AutoDispatchShortcuts.Add(global::DevComponents.DotNetBar.eShortcut.Del);
            this._dotNetBarManager.AutoDispatchShortcuts.Add(global::DevComponents.DotNetBar.eShortcut.Ins);
            this._dotNetBarManager.BottomDockSite = this._dockSiteBottom;
            this._dotNetBarManager.EnableFullSizeDock = false;
            this._dotNetBarManager.FillDockSite = this._dockSiteFill;
            this._dotNetBarManager.LeftDockSite = this._dockSiteLeft;
            this._dotNetBarManager.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this._dotNetBarManager.ParentForm = this.sm_window;
            this._dotNetBarManager.ParentUserControl = this;
            this._dotNetBarManager.RightDockSite = this._dockSiteRight;
            this._dotNetBarManager.Style = global::DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._dotNetBarManager.ToolbarBottomDockSite = this._dockSiteBottomToolBar;
            this._dotNetBarManager.ToolbarLeftDockSite = this._dockSiteLeftToolBar;
            this._dotNetBarManager.ToolbarRightDockSite = this._dockSiteRightToolBar;
            this._dotNetBarManager.ToolbarTopDockSite = this._dockSiteTopToolBar;
            this._dotNetBarManager.TopDockSite = this._dockSiteTop;
            // 
            // _dockSiteBottom
            // 
            this._dockSiteBottom.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Window;
            this._dockSiteBottom.BackColor = global::System.Drawing.Color.White;
            this._dockSiteBottom.BackColor2 = global::System.Drawing.Color.White;
            this._dockSiteBottom.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            this._dockSiteBottom.DocumentDockContainer = new global::DevComponents.DotNetBar.DocumentDockContainer();
            this._dockSiteBottom.Location = new global::System.Drawing.Point(0, 750);
            this._dockSiteBottom.Name = "_dockSiteBottom";
            this._dockSiteBottom.Size = new global::System.Drawing.Size(1024, 0);
            this._dockSiteBottom.TabIndex = 3;
            this._dockSiteBottom.TabStop = false;
            // 
            // _dockSiteFill
            // 
            this._dockSiteFill.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Window;
            this._dockSiteFill.BackColor = global::System.Drawing.Color.White;
            this._dockSiteFill.BackColor2 = global::System.Drawing.Color.White;
            this._dockSiteFill.Controls.Add(this._barWorkArea);
            this._dockSiteFill.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this._dockSiteFill.DocumentDockContainer = new global::DevComponents.DotNetBar.DocumentDockContainer(new global::DevComponents.DotNetBar.DocumentBaseContainer[] {
            new global::DevComponents.DotNetBar.DocumentBarContainer(this._barWorkArea, 804, 750)}, global::DevComponents.DotNetBar.eOrientation.Horizontal);
            this._dockSiteFill.Location = new global::System.Drawing.Point(220, 0);
            this._dockSiteFill.Name = "_dockSiteFill";
            this._dockSiteFill.Size = new global::System.Drawing.Size(804, 750);
            this._dockSiteFill.TabIndex = 8;
            this._dockSiteFill.TabStop = false;
            // 
            // _barWorkArea
            // 
            this._barWorkArea.AccessibleDescription = "DotNetBar Bar (_barWorkArea)";
            this._barWorkArea.AccessibleName = "DotNetBar Bar";
            this._barWorkArea.AccessibleRole = global::System.Windows.Forms.AccessibleRole.ToolBar;
            this._barWorkArea.CanAutoHide = false;
            this._barWorkArea.CanDockBottom = false;
            this._barWorkArea.CanDockLeft = false;
            this._barWorkArea.CanDockRight = false;
            this._barWorkArea.CanDockTab = false;
            this._barWorkArea.CanDockTop = false;
            this._barWorkArea.CanReorderTabs = false;
            this._barWorkArea.CanUndock = false;
            this._barWorkArea.DockTabAlignment = global::DevComponents.DotNetBar.eTabStripAlignment.Bottom;
            this._barWorkArea.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._barWorkArea.Location = new global::System.Drawing.Point(0, 0);
            this._barWorkArea.Name = "_barWorkArea";
            this._barWorkArea.Size = new global::System.Drawing.Size(804, 2);
            this._barWorkArea.Stretch = true;
            this._barWorkArea.Style = global::DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this._barWorkArea.TabIndex = 0;
            this._barWorkArea.TabStop = false;
            // 
            // _dockSiteLeft
            // 
            this._dockSiteLeft.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Window;
            this._dockSiteLeft.BackColor = global::System.Drawing.Color.White;
            this._dockSiteLeft.BackColor2 = global::System.Drawing.Color.White;
            this._dockSiteLeft.Controls.Add(this._barObjectExplorer);
            this._dockSiteLeft.Controls.Add(this._barPropertyWindow);
            this._dockSiteLeft.Dock = global::System.Windows.Forms.DockStyle.Left;
            this._dockSiteLeft.DocumentDockContainer = new global::DevComponents.DotNetBar.DocumentDockContainer(new global::DevComponents.DotNetBar.DocumentBaseContainer[] {
            new global::DevComponents.DotNetBar.DocumentBarContainer(this._barObjectExplorer, 217, 367),
            new global::DevComponents.DotNetBar.DocumentBarContainer(this._barPropertyWindow, 217, 380)}, global::DevComponents.DotNetBar.eOrientation.Vertical);
            this._dockSiteLeft.Location = new global::System.Drawing.Point(0, 0);
            this._dockSiteLeft.Name = "_dockSiteLeft";
            this._dockSiteLeft.Size = new global::System.Drawing.Size(220, 750);
            this._dockSiteLeft.TabIndex = 0;
            this._dockSiteLeft.TabStop = false;
            // 
            // _barObjectExplorer
            // 
            this._barObjectExplorer.AccessibleDescription = "DotNetBar Bar (_barObjectExplorer)";
            this._barObjectExplorer.AccessibleName = "DotNetBar Bar";
            this._barObjectExplorer.AccessibleRole = global::System.Windows.Forms.AccessibleRole.ToolBar;
            this._barObjectExplorer.AutoHideAnimationTime = 50;
            this._barObjectExplorer.AutoSyncBarCaption = true;
            this._barObjectExplorer.CanUndock = false;
            this._barObjectExplorer.CloseSingleTab = true;
            this._barObjectExplorer.Controls.Add(this._panelDockContainerObjectExplorer);
            this._barObjectExplorer.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._barObjectExplorer.GrabHandleStyle = global::DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this._barObjectExplorer.Items.AddRange(new global::DevComponents.DotNetBar.BaseItem[] {
            this._dockContainerItemObjectExplorer});
            this._barObjectExplorer.LayoutType = global::DevComponents.DotNetBar.eLayoutType.DockContainer;
            this._barObjectExplorer.Location = new global::System.Drawing.Point(0, 0);
            this._barObjectExplorer.Name = "_barObjectExplorer";
            this._barObjectExplorer.Size = new global::System.Drawing.Size(217, 367);
            this._barObjectExplorer.Stretch = true;
            this._barObjectExplorer.Style = global::DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this._barObjectExplorer.TabIndex = 0;
            this._barObjectExplorer.TabStop = false;
            // 
            // _panelDockContainerObjectExplorer
            // 
            this._panelDockContainerObjectExplorer.Controls.Add(this._sm_objektExplorer);
            this._panelDockContainerObjectExplorer.Location = new global::System.Drawing.Point(3, 26);
            this._panelDockContainerObjectExplorer.Name = "_panelDockContainerObjectExplorer";
            this._panelDockContainerObjectExplorer.Size = new global::System.Drawing.Size(211, 338);
            this._panelDockContainerObjectExplorer.Style.Alignment = global::System.Drawing.StringAlignment.Center;
            this._panelDockContainerObjectExplorer.Style.BackColor1.ColorSchemePart = global::DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this._panelDockContainerObjectExplorer.Style.BorderColor.ColorSchemePart = global::DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this._panelDockContainerObjectExplorer.Style.ForeColor.ColorSchemePart = global::DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this._panelDockContainerObjectExplorer.Style.GradientAngle = 90;
            this._panelDockContainerObjectExplorer.TabIndex = 0;
            // 
            // _sm_objektExplorer
            // 
            this._sm_objektExplorer.AutoScroll = true;
            this._sm_objektExplorer.BackColor = global::System.Drawing.SystemColors.ControlLightLight;
            this._sm_objektExplorer.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this._sm_objektExplorer.Enabled = false;
            this._sm_objektExplorer.Location = new global::System.Drawing.Point(0, 0);
            this._sm_objektExplorer.Name = "_sm_objektExplorer";
            this._sm_objektExplorer.sm_dataSource = global::SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_ObjectTreeViewDataSource.Empty;
            this._sm_objektExplorer.sm_ecoMapView = true;
            this._sm_objektExplorer.sm_pictureSize = 16;
            this._sm_objektExplorer.sm_propertyWindow = this._sm_propertyWindow;
            this._sm_objektExplorer.sm_socialmapPerspective = this.sm_socialmapPerspective;
            this._sm_objektExplorer.sm_synchronised = global::CALDARIX.Functions.Bit.True;
            this._sm_objektExplorer.sm_useSystemLayoutSuspend = true;
            this._sm_objektExplorer.sm_window = this.sm_window;
            this._sm_objektExplorer.Size = new global::System.Drawing.Size(211, 338);
            this._sm_objektExplorer.TabIndex = 0;
            // 
            // _sm_propertyWindow
            // 
            this._sm_propertyWindow.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this._sm_propertyWindow.Location = new global::System.Drawing.Point(0, 0);
            this._sm_propertyWindow.Name = "_sm_propertyWindow";
            this._sm_propertyWindow.sm_break = false;
            this._sm_propertyWindow.sm_disableAnamnesis = false;
            this._sm_propertyWindow.sm_socialmapPerspective = this.sm_socialmapPerspective;
            this._sm_propertyWindow.sm_useSystemLayoutSuspend = true;
            this._sm_propertyWindow.sm_viewStyle = global::SocialMap.Core.Interfaces.SM_ViewStyles.EcoMap;
            this._sm_propertyWindow.sm_window = this.sm_window;
            this._sm_propertyWindow.Size = new global::System.Drawing.Size(211, 351);
            this._sm_propertyWindow.TabIndex = 0;
            // 
            // _sm_workArea
            // 
            this._sm_workArea.Controls.Add(this._tabControl);
            this._sm_workArea.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this._sm_workArea.Location = new global::System.Drawing.Point(220, 0);
            this._sm_workArea.Name = "_sm_workArea";
            this._sm_workArea.sm_isGenogramCloseable = false;
            this._sm_workArea.sm_objectExplorer = this._sm_objektExplorer;
            this._sm_workArea.sm_propertyWindow = this._sm_propertyWindow;
            this._sm_workArea.sm_useSystemLayoutSuspend = true;
            this._sm_workArea.sm_useThirdPartyBox = false;
            this._sm_workArea.sm_window = this.sm_window;
            this._sm_workArea.Size = new global::System.Drawing.Size(804, 750);
            this._sm_workArea.TabIndex = 9;
            // 
            // _tabControl
            // 
            this._tabControl.AllowDrop = true;
            this._tabControl.CloseButtonOnTabsVisible = true;
            this._tabControl.ControlBox.CloseBox.Name = "CloseBox";
            this._tabControl.ControlBox.CloseBox.Visible = true;
            this._tabControl.ControlBox.MenuBox.Name = "";
            this._tabControl.ControlBox.Name = "";
            this._tabControl.ControlBox.SubItems.AddRange(new global::DevComponents.DotNetBar.BaseItem[] {
            this._tabControl.ControlBox.MenuBox,
            this._tabControl.ControlBox.CloseBox});
            this._tabControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this._tabControl.Location = new global::System.Drawing.Point(0, 0);
            this._tabControl.Margin = new global::System.Windows.Forms.Padding(0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.ReorderTabsEnabled = true;
            this._tabControl.SelectedTabFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Bold);
            this._tabControl.SelectedTabIndex = -1;
            this._tabControl.Size = new global::System.Drawing.Size(804, 750);
            this._tabControl.TabFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._tabControl.TabHorizontalSpacing = 2;
            this._tabControl.TabIndex = 0;
            this._tabControl.TabStyle = global::DevComponents.DotNetBar.eSuperTabStyle.Office2003;
            this._tabControl.TabVerticalSpacing = 2;
            // 
            // _dockContainerItemObjectExplorer
            // 
            this._dockContainerItemObjectExplorer.Control = this._panelDockContainerObjectExplorer;
            this._dockContainerItemObjectExplorer.GlobalItem = true;
            this._dockContainerItemObjectExplorer.GlobalName = "objectexplorer";
            this._dockContainerItemObjectExplorer.Name = "_dockContainerItemObjectExplorer";
            this._dockContainerItemObjectExplorer.translationKey = "text";
            this._dockContainerItemObjectExplorer.translationNameSpace = "objectexplorer";
            // 
            // _barPropertyWindow
            // 
            this._barPropertyWindow.AccessibleDescription = "DotNetBar Bar (_barPropertyWindow)";
            this._barPropertyWindow.AccessibleName = "DotNetBar Bar";
            this._barPropertyWindow.AccessibleRole = global::System.Windows.Forms.AccessibleRole.ToolBar;
            this._barPropertyWindow.AutoHideAnimationTime = 50;
            this._barPropertyWindow.AutoSyncBarCaption = true;
            this._barPropertyWindow.CanUndock = false;
            this._barPropertyWindow.CloseSingleTab = true;
            this._barPropertyWindow.Controls.Add(this._panelDockContainerPropertyWindow);
            this._barPropertyWindow.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._barPropertyWindow.GrabHandleStyle = global::DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this._barPropertyWindow.Items.AddRange(new global::DevComponents.DotNetBar.BaseItem[] {
            this._dockContainerItemPropertyWindow});
            this._barPropertyWindow.LayoutType = global::DevComponents.DotNetBar.eLayoutType.DockContainer;
            this._barPropertyWindow.Location = new global::System.Drawing.Point(0, 370);
            this._barPropertyWindow.Name = "_barPropertyWindow";
            this._barPropertyWindow.Size = new global::System.Drawing.Size(217, 380);
            this._barPropertyWindow.Stretch = true;
            this._barPropertyWindow.Style = global::DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this._barPropertyWindow.TabIndex = 1;
            this._barPropertyWindow.TabStop = false;
            // 
            // _panelDockContainerPropertyWindow
            // 
            this._panelDockContainerPropertyWindow.Controls.Add(this._sm_propertyWindow);
            this._panelDockContainerPropertyWindow.Location = new global::System.Drawing.Point(3, 26);
            this._panelDockContainerPropertyWindow.Name = "_panelDockContainerPropertyWindow";
            this._panelDockContainerPropertyWindow.Size = new global::System.Drawing.Size(211, 351);
            this._panelDockContainerPropertyWindow.Style.Alignment = global::System.Drawing.StringAlignment.Center;
            this._panelDockContainerPropertyWindow.Style.BackColor1.ColorSchemePart = global::DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this._panelDockContainerPropertyWindow.Style.BorderColor.ColorSchemePart = global::DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this._panelDockContainerPropertyWindow.Style.ForeColor.ColorSchemePart = global::DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this._panelDockContainerPropertyWindow.Style.GradientAngle = 90;
            this._panelDockContainerPropertyWindow.TabIndex = 0;
            // 
            // _dockContainerItemPropertyWindow
            // 
            this._dockContainerItemPropertyWindow.Control = this._panelDockContainerPropertyWindow;
            this._dockContainerItemPropertyWindow.GlobalItem = true;
            this._dockContainerItemPropertyWindow.GlobalName = "propertywindow";
            this._dockContainerItemPropertyWindow.Name = "_dockContainerItemPropertyWindow";
            this._dockContainerItemPropertyWindow.translationKey = "text";
            this._dockContainerItemPropertyWindow.translationNameSpace = "propertywindow";
            // 
            // _dockSiteRight
            // 
            this._dockSiteRight.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Window;
            this._dockSiteRight.BackColor = global::System.Drawing.Color.White;
            this._dockSiteRight.BackColor2 = global::System.Drawing.Color.White;
            this._dockSiteRight.Dock = global::System.Windows.Forms.DockStyle.Right;
            this._dockSiteRight.DocumentDockContainer = new global::DevComponents.DotNetBar.DocumentDockContainer();
            this._dockSiteRight.Location = new global::System.Drawing.Point(1024, 0);
            this._dockSiteRight.Name = "_dockSiteRight";
            this._dockSiteRight.Size = new global::System.Drawing.Size(0, 750);
            this._dockSiteRight.TabIndex = 1;
            this._dockSiteRight.TabStop = false;
            // 
            // _dockSiteBottomToolBar
            // 
            this._dockSiteBottomToolBar.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Window;
            this._dockSiteBottomToolBar.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            this._dockSiteBottomToolBar.Location = new global::System.Drawing.Point(0, 750);
            this._dockSiteBottomToolBar.Name = "_dockSiteBottomToolBar";
            this._dockSiteBottomToolBar.Size = new global::System.Drawing.Size(1024, 0);
            this._dockSiteBottomToolBar.TabIndex = 7;
            this._dockSiteBottomToolBar.TabStop = false;
            // 
            // _dockSiteLeftToolBar
            // 
            this._dockSiteLeftToolBar.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Window;
            this._dockSiteLeftToolBar.Dock = global::System.Windows.Forms.DockStyle.Left;
            this._dockSiteLeftToolBar.Location = new global::System.Drawing.Point(0, 0);
            this._dockSiteLeftToolBar.Name = "_dockSiteLeftToolBar";
            this._dockSiteLeftToolBar.Size = new global::System.Drawing.Size(0, 750);
            this._dockSiteLeftToolBar.TabIndex = 4;
            this._dockSiteLeftToolBar.TabStop = false;
            // 
            // _dockSiteRightToolBar
            // 
            this._dockSiteRightToolBar.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Window;
            this._dockSiteRightToolBar.Dock = global::System.Windows.Forms.DockStyle.Right;
            this._dockSiteRightToolBar.Location = new global::System.Drawing.Point(1024, 0);
            this._dockSiteRightToolBar.Name = "_dockSiteRightToolBar";
            this._dockSiteRightToolBar.Size = new global::System.Drawing.Size(0, 750);
            this._dockSiteRightToolBar.TabIndex = 5;
            this._dockSiteRightToolBar.TabStop = false;
            // 
            // _dockSiteTopToolBar
            // 
            this._dockSiteTopToolBar.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Window;
            this._dockSiteTopToolBar.Dock = global::System.Windows.Forms.DockStyle.Top;
            this._dockSiteTopToolBar.Location = new global::System.Drawing.Point(0, 0);
            this._dockSiteTopToolBar.Name = "_dockSiteTopToolBar";
            this._dockSiteTopToolBar.Size = new global::System.Drawing.Size(1024, 0);
            this._dockSiteTopToolBar.TabIndex = 6;
            this._dockSiteTopToolBar.TabStop = false;
            // 
            // _dockSiteTop
            // 
            this._dockSiteTop.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Window;
            this._dockSiteTop.BackColor = global::System.Drawing.Color.White;
            this._dockSiteTop.BackColor2 = global::System.Drawing.Color.White;
            this._dockSiteTop.Dock = global::System.Windows.Forms.DockStyle.Top;
            this._dockSiteTop.DocumentDockContainer = new global::DevComponents.DotNetBar.DocumentDockContainer();
            this._dockSiteTop.Location = new global::System.Drawing.Point(0, 0);
            this._dockSiteTop.Name = "_dockSiteTop";
            this._dockSiteTop.Size = new global::System.Drawing.Size(1024, 0);
            this._dockSiteTop.TabIndex = 2;
            this._dockSiteTop.TabStop = false;
            // 
            // SM_SocialMapMainPanel
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.SystemColors.Control;
            this.Controls.Add(this._sm_workArea);
            this.Controls.Add(this._dockSiteFill);
            this.Controls.Add(this._dockSiteRight);
            this.Controls.Add(this._dockSiteLeft);
            this.Controls.Add(this._dockSiteTop);
            this.Controls.Add(this._dockSiteBottom);
            this.Controls.Add(this._dockSiteLeftToolBar);
            this.Controls.Add(this._dockSiteRightToolBar);
            this.Controls.Add(this._dockSiteTopToolBar);
            this.Controls.Add(this._dockSiteBottomToolBar);
            this.Name = "SM_SocialMapMainPanel";
            this.Size = new global::System.Drawing.Size(1024, 750);
            this._dockSiteFill.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this._barWorkArea)).EndInit();
            this._dockSiteLeft.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this._barObjectExplorer)).EndInit();
            this._barObjectExplorer.ResumeLayout(false);
            this._panelDockContainerObjectExplorer.ResumeLayout(false);
            this._sm_workArea.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this._tabControl)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this._barPropertyWindow)).EndInit();
            this._barPropertyWindow.ResumeLayout(false);
            this._panelDockContainerPropertyWindow.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Designer fields

        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.PrintDialog SM_PrintDialog;
        private global::System.Drawing.Printing.PrintDocument SM_PrintDocument;
        private global::System.Windows.Forms.PageSetupDialog SM_PageSetupDialog;
        private global::System.Windows.Forms.PrintPreviewDialog SM_PrintPreviewDialog;
        private global::DevComponents.DotNetBar.DotNetBarManager _dotNetBarManager;
        private global::DevComponents.DotNetBar.DockSite _dockSiteBottom;
        private global::DevComponents.DotNetBar.DockSite _dockSiteFill;
        private global::DevComponents.DotNetBar.DockSite _dockSiteLeft;
        private global::DevComponents.DotNetBar.DockSite _dockSiteRight;
        private global::DevComponents.DotNetBar.DockSite _dockSiteTop;
        private global::DevComponents.DotNetBar.DockSite _dockSiteBottomToolBar;
        private global::DevComponents.DotNetBar.DockSite _dockSiteLeftToolBar;
        private global::DevComponents.DotNetBar.DockSite _dockSiteRightToolBar;
        private global::DevComponents.DotNetBar.DockSite _dockSiteTopToolBar;
        private global::DevComponents.DotNetBar.Bar _barWorkArea;
        private global::DevComponents.DotNetBar.Bar _barObjectExplorer;
        private global::DevComponents.DotNetBar.Bar _barPropertyWindow;
        private global::DevComponents.DotNetBar.PanelDockContainer _panelDockContainerObjectExplorer;
        private global::DevComponents.DotNetBar.PanelDockContainer _panelDockContainerPropertyWindow;
        private global::CALDARIX.Controls.DotNetBar.DockContainerItemCALDARIX _dockContainerItemObjectExplorer;
        private global::CALDARIX.Controls.DotNetBar.DockContainerItemCALDARIX _dockContainerItemPropertyWindow;
        private global::CALDARIX.Controls.DotNetBar.TabControlCALDARIX _tabControl;
        private global::SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_ObjectExplorer _sm_objektExplorer;
        private global::SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_PropertyWindow _sm_propertyWindow;
        private global::SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_WorkArea _sm_workArea;

        #endregion

        #region Menu and toolbar items (created by the menu builders, read by the perspective)

        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripButton_New;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripButton_Open;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripButton_Save;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripButton_Print;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripButton_CaseHypothesis;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripButton_Action_Move;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripButton_Action_Couple;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripButton_View_Anonym;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripButton_View_Genogram;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripButton_View_GenogramAutomatic;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_New;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_Open;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_Save;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_Close;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_Print;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_PageSetup;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_ApplicationExit;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_CurrentProject_Rename;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_ImportExport;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_ImportExport_Import;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Project_ImportExport_Export;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Case_Open_Local;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Case_Open_Network;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Case_Save_Local;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Case_Save_LocalUnder;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Case_Save_Network;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_Undo;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_Redo;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_Cut;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_Copy;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_Paste;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_Delete;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_SelectAll;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_Settings;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_Settings_Options;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_Settings_DataSource;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Edit_Settings_Userdata;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Action;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Action_Move;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Action_Couple;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Info_UserManuel;
        internal global::CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX _ToolStripMenuItem_Info_AdminManuel;

        #endregion
    }
}
