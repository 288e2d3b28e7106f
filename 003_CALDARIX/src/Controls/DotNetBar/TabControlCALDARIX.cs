/*
 * A DevComponents SuperTabControl that takes its colors from the StyleManager theme when its Style
 * is StyleManagerControlled. It paints the tab strip, the tab items and the tab panels from an
 * Office 2007 color table. The Style setter fetches that table and colors every tab already
 * present. OnControlAdded then colors panels added later, with their tab items, through the two
 * addStyle overloads. The cached table is the shared state: it is non-null only while the control
 * is in style-manager mode, and both addStyle overloads do nothing without it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using System.Drawing;


using CALDARIX.Functions;


namespace CALDARIX.Controls.DotNetBar
{
    public class TabControlCALDARIX : SuperTabControl
    {
        private IContainer components;
        /// <summary>
        /// Color table from DotNetBarFunctions.getColorTable for the current StyleManager style.
        /// The Style setter fills it and sets it back to null when any other style is chosen.
        /// </summary>
        private Office2007ColorTable _currentColorTable;
        private eDotNetBarStyle _Style = eDotNetBarStyle.Office2000;

        /// <summary>
        /// Adds the control to the given container so it is disposed with it. A null container is
        /// allowed and skipped.
        /// </summary>
        public TabControlCALDARIX(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }
        public TabControlCALDARIX() : this(null)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.superTabItem1 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabItem2 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabItem3 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.superTabItem4 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel2 = new DevComponents.DotNetBar.SuperTabControlPanel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // superTabItem1
            // 
            this.superTabItem1.GlobalItem = false;
            this.superTabItem1.Name = "superTabItem1";
            this.superTabItem1.TabStripItem = null;
            this.superTabItem1.Text = "superTabItem1";
            // 
            // superTabItem2
            // 
            this.superTabItem2.GlobalItem = false;
            this.superTabItem2.Name = "superTabItem2";
            this.superTabItem2.Text = "superTabItem2";
            // 
            // superTabItem3
            // 
            this.superTabItem3.AttachedControl = this.superTabControlPanel1;
            this.superTabItem3.GlobalItem = false;
            this.superTabItem3.Name = "superTabItem3";
            this.superTabItem3.Text = "superTabItem3";
            // 
            // superTabControlPanel1
            // 
            this.superTabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel1.Location = new System.Drawing.Point(0, 28);
            this.superTabControlPanel1.Name = "superTabControlPanel1";
            this.superTabControlPanel1.Size = new System.Drawing.Size(529, 245);
            this.superTabControlPanel1.TabIndex = 1;
            this.superTabControlPanel1.TabItem = this.superTabItem3;
            // 
            // superTabItem4
            // 
            this.superTabItem4.AttachedControl = this.superTabControlPanel2;
            this.superTabItem4.GlobalItem = false;
            this.superTabItem4.Name = "superTabItem4";
            this.superTabItem4.Text = "superTabItem4";
            // 
            // superTabControlPanel2
            // 
            this.superTabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel2.Location = new System.Drawing.Point(0, 28);
            this.superTabControlPanel2.Name = "superTabControlPanel2";
            this.superTabControlPanel2.Size = new System.Drawing.Size(529, 245);
            this.superTabControlPanel2.TabIndex = 2;
            this.superTabControlPanel2.TabItem = this.superTabItem4;
            this.ControlBox.CloseBox.Name = "";
            this.ControlBox.MenuBox.Name = "";
            this.ControlBox.Name = "";
            this.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.ControlBox.MenuBox,
            this.ControlBox.CloseBox});
            this.Controls.Add(this.superTabControlPanel2);
            this.Controls.Add(this.superTabControlPanel1);
            this.Name = "UserControl1";
            this.SelectedTabIndex = 0;
            this.Size = new System.Drawing.Size(529, 273);
            this.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabItem4,
            this.superTabItem3});
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private SuperTabItem superTabItem1;
        private SuperTabItem superTabItem2;
        private SuperTabItem superTabItem3;
        private SuperTabControlPanel superTabControlPanel1;
        private SuperTabItem superTabItem4;
        private SuperTabControlPanel superTabControlPanel2;

        /// <summary>
        /// Panels added after Style was set would otherwise keep their default colors. Each new
        /// SuperTabControlPanel, and the tab item it belongs to, gets the current table's colors
        /// before the base handling runs.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            if ((e.Control as SuperTabControlPanel) != null)
            {
                if (this._currentColorTable != null && this.Style == eDotNetBarStyle.StyleManagerControlled)
                {
                    this.addStyle(e.Control as SuperTabControlPanel);
                    if ((e.Control as SuperTabControlPanel).TabItem != null)
                    {
                        this.addStyle((e.Control as SuperTabControlPanel).TabItem);
                    }
                }
            }
            base.OnControlAdded(e);
        }
        /// <summary>
        /// Both overloads throw ArgumentNullException on null. They apply the table's colors only
        /// while a table is cached and Style is StyleManagerControlled; in any other mode the call
        /// has no effect.
        /// </summary>
        public void addStyle(SuperTabItem Item)
        {
            if (Item == null)
            {
                throw new ArgumentNullException("Item");
            }
            if (this._currentColorTable != null && this.Style == eDotNetBarStyle.StyleManagerControlled)
            {
                Item.TabColor = this._currentColorTable.SuperTabItem;
            }
        }
        public void addStyle(SuperTabControlPanel Panel)
        {
            if (Panel == null)
            {
                throw new ArgumentNullException("Panel");
            }
            if (this._currentColorTable != null && this.Style == eDotNetBarStyle.StyleManagerControlled)
            {
                Panel.PanelColor = this._currentColorTable.SuperTabPanel;
            }
        }
 
        [DevCoBrowsable(true), Category("Style"), Browsable(true)]

        public eDotNetBarStyle Style
        {
            get
            {
                return _Style;
            }
            set
            {
                _Style = value;
                // Registering with StyleManager and reading its current style makes the table
                // match the application-wide theme. Tabs that are not SuperTabItem are skipped,
                // and a panel is colored only when it is an item's attached control.
                if (value == eDotNetBarStyle.StyleManagerControlled)
                {

                    StyleManager.Register(this);
                    this._currentColorTable =  DotNetBarFunctions.getColorTable(StyleManager.Style);
                    base.TabStripColor = this._currentColorTable.SuperTab;

                    foreach (BaseItem baseItem in base.Tabs)
                    {
                        SuperTabItem item = baseItem as SuperTabItem;
                        if (item == null)
                        {
                            continue;
                        }
                        this.addStyle(item);
                        if (item.AttachedControl != null && item.AttachedControl  is SuperTabControlPanel)
                        {
                            this.addStyle(item.AttachedControl as SuperTabControlPanel);
                        }
                    }
                }
                else
                {
                    // Leaving style-manager mode unregisters the control and drops the table,
                    // which turns later addStyle and OnControlAdded calls into no-ops.
                    StyleManager.Unregister(this);
                    this._currentColorTable = null;
                }
            }
        }
    }
}
