/*
 * Shows a dialog with one tab for each property group of a clicked map element, and builds each
 * tab's editing panel only when that tab is first selected. A caller sets the perspective and
 * clicked element and calls sm_setControls, which creates an empty panel per group; on load the
 * initially selected tab's panel is built directly. A queued pass on the UI thread then recolors
 * the tab text and overlays a yellow, corner-marked image on every tab whose group has defined
 * content for the clicked element. Tab names, panel names and group guids are shared keys: the
 * selection handler finds a panel's group by matching the panel name to sm_guid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using CALDARIX.Controls.DotNetBar;
using DevComponents.DotNetBar;
using CALDARIX.Functions;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;
namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    /// <summary>
    /// Dialog hosting lazily built property windows, one per tab; it also exposes the perspective's
    /// data and work area through sm_socialmapPerspective.
    /// </summary>
    public class SM_DialogAnamnesis : SM_DialogDraft, IxWorkArea, IDisposable, IxSocialMapPerspective
    {
        #region Variablendefinitionen
        /// <summary>
        /// Groups passed to sm_setControls, one per tab; the selection handler searches this list
        /// by guid, so it must be set before any tab is selected.
        /// </summary>
        private List<SM_PropertyWindowGroupData> _propertyWindowGroupData;
        private string _guidinelementdaten;
        private string _ueberschrift;
        private SM_ElementTypes sm_elementType;
        private TabControlCALDARIX _tabControl;
        /// <summary>
        /// Container that owns the tab control and every tab item and panel added in
        /// sm_setControls.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SM_PropertyWindowTitleLabel socialMapTitelLabel1;
        private ColorScheme _sm_colorScheme;
        
        #region "Anamnesis"
        /// <summary>
        /// Set at the start of Dispose(true) so the selection handler stops building panels while
        /// controls are being torn down.
        /// </summary>
        private bool _sm_disposing;
        #endregion
        private SM_SocialMapElementDraft _AngeklicktesObjekt;
        #endregion

        /// <summary>
        /// The OK button starts disabled and hidden, and SelectedTabIndex -1 leaves no tab selected
        /// until tabs are added.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _tabControl = new TabControlCALDARIX(components);
            ((System.ComponentModel.ISupportInitialize)_tabControl).BeginInit();
            SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            _LabelLoadingTime.Location = new System.Drawing.Point(12, 438);
            // 
            // _buttonOk
            // 
            _buttonOk.Enabled = false;
            _buttonOk.Location = new System.Drawing.Point(526, 438);
            _buttonOk.Visible = false;
            // 
            // _buttonCancel
            // 
            _buttonCancel.Location = new System.Drawing.Point(609, 438);
            _buttonCancel.TabIndex = 2;
            _buttonCancel.translationKey = "save";
            _buttonCancel.translationNameSpace = "dialoganamnesis";
            // 
            // _tabControl
            // 
            _tabControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                                  | AnchorStyles.Left)
                                 | AnchorStyles.Right;
            _tabControl.CloseButtonOnTabsAlwaysDisplayed = false;
            _tabControl.ControlBox.CloseBox.Name = "";
            _tabControl.ControlBox.MenuBox.Name = "";
            _tabControl.ControlBox.Name = "";
            _tabControl.ControlBox.SubItems.AddRange(new BaseItem[]
            {
                _tabControl.ControlBox.MenuBox,
                _tabControl.ControlBox.CloseBox
            });
            _tabControl.FixedTabSize = new System.Drawing.Size(0, 18);
            _tabControl.Location = new System.Drawing.Point(12, 32);
            _tabControl.Name = "_tabControl";
            _tabControl.ReorderTabsEnabled = true;
            _tabControl.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold);
            _tabControl.SelectedTabIndex = -1;
            _tabControl.Size = new System.Drawing.Size(668, 394);
            _tabControl.TabHorizontalSpacing = 4;
            _tabControl.TabIndex = 1;
            _tabControl.TabLayoutType = eSuperTabLayoutType.MultiLineFit;
            _tabControl.SelectedTabChanged += EventHandler_tabControl_SelectedIndexChanged;
            // 
            // SM_DialogAnamnesis
            // 
            ClientSize = new System.Drawing.Size(692, 469);
            Controls.Add(_tabControl);
            MinimumSize = new System.Drawing.Size(600, 400);
            Name = "SM_DialogAnamnesis";
            translationKey = "text";
            translationNameSpace = "dialoganamnesis";
            Controls.SetChildIndex(_tabControl, 0);
            Controls.SetChildIndex(_buttonOk, 0);
            Controls.SetChildIndex(_buttonCancel, 0);
            Controls.SetChildIndex(_LabelLoadingTime, 0);
            ((System.ComponentModel.ISupportInitialize)_tabControl).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region "Konstruktoren"
        /// <summary>
        /// Language files are registered before InitializeComponent. The title label is created
        /// afterwards and, with the tab control, handed to sm_components, which Dispose(true)
        /// disposes.
        /// </summary>
        public SM_DialogAnamnesis()
            : base()
        {
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogAnamnesis.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.Preschool.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.School.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.Diseases.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.Disablity.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.Children.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.Addiction.lang.xml");
            InitializeComponent();
            sm_createTitleLabel();
            sm_settingGroupName = "dialoganamnesis";
            sm_components.Add(socialMapTitelLabel1);
            sm_components.Add(_tabControl);
        }
        public ColorScheme colorScheme
        {
            get
            {
                return _sm_colorScheme;
            }
            set
            {
                _sm_colorScheme = value;
            }
        }
        /// <summary>
        /// Unhooking SelectedTabChanged before disposing keeps tab changes raised during teardown
        /// from reaching the handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _sm_disposing = true;
                if (_tabControl != null)
                {
                    _tabControl.SelectedTabChanged -= EventHandler_tabControl_SelectedIndexChanged;
                }

                if (sm_components != null)
                {
                    sm_components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The finalizer passes false, so only base cleanup runs and the managed branch above is
        /// skipped.
        /// </summary>
        ~SM_DialogAnamnesis()
        {
            Dispose(false);
        }
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #region "Methoden"
        /// <summary>
        /// The label stays hidden until sm_setControls gives it a window and text; SetChildIndex 0
        /// places it at the front of the z-order.
        /// </summary>
        private void sm_createTitleLabel()
        {
            socialMapTitelLabel1 = new Controls.Propertywindow.SM_PropertyWindowTitleLabel();
            socialMapTitelLabel1.sm_init();
            socialMapTitelLabel1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                                           | AnchorStyles.Right);
            socialMapTitelLabel1.BackColor = System.Drawing.SystemColors.Control;
            socialMapTitelLabel1.Location = new System.Drawing.Point(10, 9);
            socialMapTitelLabel1.Margin = new System.Windows.Forms.Padding(0);
            socialMapTitelLabel1.MinimumSize = new System.Drawing.Size(10, 20);
            socialMapTitelLabel1.Name = "socialMapTitelLabel1";
            socialMapTitelLabel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            socialMapTitelLabel1.Size = new System.Drawing.Size(666, 20);
            socialMapTitelLabel1.SM_IsSelectable = false;
            socialMapTitelLabel1.sm_orientation = Orientation.Vertical;
            socialMapTitelLabel1.sm_showBorder = false;
            socialMapTitelLabel1.sm_showLabelPanel = true;
            socialMapTitelLabel1.TabIndex = 0;
            socialMapTitelLabel1.Visible = false;
            Controls.Add(socialMapTitelLabel1);
            Controls.SetChildIndex(socialMapTitelLabel1, 0);
        }
        public SM_SocialMapElementDraft sm_clickedElement
        {
            get
            {
                return _AngeklicktesObjekt;
            }
            // A null value clears the element but leaves sm_elementType at its previous value.
            set
            {
                _AngeklicktesObjekt = value;
                if (value != null)
                {
                    sm_elementType = _AngeklicktesObjekt.sm_elementType;
                }
            }
        }

        public string SM_PropertyGroupGuid { get; set; }

        /// <summary>
        /// Must run once before the dialog loads. Each group becomes a tab plus a fill-docked
        /// panel, both named with the group guid, and the tab's Tag keeps the group for the content
        /// check. Panels start empty; property windows are added on selection.
        /// </summary>
        public void sm_setControls(List<SM_PropertyWindowGroupData> DatenStruktur, string GUIDInElementDaten,
                                   string ueberschrift, SM_ElementTypes typ)
        {
            _guidinelementdaten = GUIDInElementDaten;
            _propertyWindowGroupData = DatenStruktur;
            sm_elementType = typ;

            _ueberschrift = ueberschrift;
            socialMapTitelLabel1.sm_window = sm_window;
            socialMapTitelLabel1.sm_text = _ueberschrift;

            socialMapTitelLabel1.Visible = true;
            sm_useWaitCursor = true;
            sm_waitOnLayout = true;
            // TabPages erstellen

            System.Drawing.Bitmap bitmap = null;

            SuperTabItemCALDARIX _Tab;
            SuperTabControlPanel _Panel;
            for (int i = 0; i < _propertyWindowGroupData.Count; i++)
            {
                //' Tab-panel erstellen, Value zuweisen
                if (_propertyWindowGroupData[i].sm_icon != null)
                {
                    bitmap = new System.Drawing.Bitmap(_propertyWindowGroupData[i].sm_icon, new System.Drawing.Size(16, 16));
                }
                else
                {
                    bitmap = null;
                }

                _Panel = new SuperTabControlPanel();
                components.Add(_Panel);

                _Tab = new SuperTabItemCALDARIX(components);
                _Tab.AttachedControl = _Panel;
                _Panel.TabItem = _Tab;
                _Tab.GlobalItem = false;
                _Tab.Name = _propertyWindowGroupData[i].sm_guid;
                _Tab.Text = _propertyWindowGroupData[i].sm_text;
                _Tab.Tooltip = _propertyWindowGroupData[i].sm_toolTipText;
                _Tab.EnableMarkup = true;
                _Tab.Style = eDotNetBarStyle.StyleManagerControlled;
                _Tab.Image = (System.Drawing.Image)GraphicFunctions.getIcon(bitmap, 16, System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom, HorizontalAlignment.Center);
                _Tab.Tag = _propertyWindowGroupData[i];

                // ' Setze der Name der Panel auf die GUID des Tabs
                _Panel.Name = _propertyWindowGroupData[i].sm_guid;
                _Panel.Dock = DockStyle.Fill;
                // Panel zu Tab-Control hinzufügen
                _tabControl.Tabs.Add(_Tab);
                _tabControl.Controls.Add(_Panel);
            }
            bitmap = null;
            
             _Panel = null;
            _Tab = null;
            sm_waitOnLayout = false;
            sm_useWaitCursor = false;
        }

        /// <summary>
        /// BeginInvoke queues the check on the tab control's UI thread, so it runs after the
        /// current load handling returns; the state argument is unused.
        /// </summary>
        private void sm_checkContentAvailableAsync()
        {
            _tabControl.BeginInvoke(new WaitCallback(sm_checkContentAvailable), (object)null);
        }

        /// <summary>
        /// For each tab whose group sm_isDefinedContent reports as defined for the clicked element,
        /// the tab text becomes dark orange and, when the tab has an image, the image is replaced
        /// by a marked copy. It needs sm_socialmapPerspective set, since sm_perspectiveData is
        /// otherwise null.
        /// </summary>
        private void sm_checkContentAvailable(object stateInfo)
        {
            System.Drawing.Bitmap newbitmap = null;
            SuperTabItem tab = null;
            System.Drawing.Pen stift = new System.Drawing.Pen(System.Drawing.Color.DarkOrange, 2f);
            // Built once and reused for every tab; it reads whatever tab and newbitmap hold at the
            // time it runs.
            MethodInvoker methodInvokerDelegate = new MethodInvoker(() =>
            {
                if (tab!=null)
                 {
                        tab.TabColor.Default.SelectedMouseOver.Text = tab.TabColor.Default.MouseOver.Text = tab.TabColor.Default.Selected.Text = tab.TabColor.Default.Normal.Text = stift.Color;
                        if (newbitmap!=null)
                        {
                        tab.Image = newbitmap;
                        }
                 }
            });
            // Length of each corner mark in pixels. For a 16x16 image the four lines run
            // (2,1)-(8,1), (1,2)-(1,8), (14,15)-(8,15) and (15,14)-(15,8): two L-shaped marks at
            // opposite corners.
            int zeichenabstand = 8;
            SM_PropertyWindowGroupData _tempgroupdata;

            for (int i = 0; i < _tabControl.Tabs.Count; i++)
            {
                tab = _tabControl.Tabs[i] as SuperTabItem;
                if (tab!=null)
                {
                    _tempgroupdata = tab.Tag as SM_PropertyWindowGroupData;
                    if(_tempgroupdata!=null)
                    {
                        // The clicked element is cast to SM_Objekte; any other element type
                        // arrives as null.
                        if (sm_perspectiveData.sm_objektsData.sm_isDefinedContent(_tempgroupdata, _AngeklicktesObjekt as SM_Objekte))
                  {
                            // Reset per tab so a bitmap made for a previous tab is never applied
                            // to a tab without an image.
                            newbitmap = null;
						
								if (tab.Image!=null)
								{
									// Bitmap neu erstellen, daher zu löschen Alte nicht, 
									// da für die Bilder der Tabs hinterlegt werden
									newbitmap = new System.Drawing.Bitmap(tab.Image.Width,tab.Image.Height);

									using (System.Drawing.Graphics _g = System.Drawing.Graphics.FromImage(newbitmap))
									{
										// Rechteck zeichnen, Hintergrundbild zeichnen
										_g.FillRectangle(System.Drawing.Brushes.Yellow,0, 0, tab.Image.Width, tab.Image.Height); 
										// The original image is drawn over the yellow fill at its
										// natural size, so transparent areas show yellow.
										_g.DrawImage(tab.Image,0,0);
										// Hacken zeichnen
										_g.DrawLine(stift, new System.Drawing.Point(2,1), new System.Drawing.Point(zeichenabstand, 1));
										_g.DrawLine(stift,new System.Drawing.Point(1,2), new System.Drawing.Point(1, zeichenabstand));
										_g.DrawLine(stift, new System.Drawing.Point(tab.Image.Width-2,tab.Image.Height-1), new System.Drawing.Point(tab.Image.Width-zeichenabstand, tab.Image.Height-1)); 
										_g.DrawLine(stift, new System.Drawing.Point(tab.Image.Height-1,tab.Image.Width-2), new System.Drawing.Point( tab.Image.Height-1, tab.Image.Width-zeichenabstand));
									}
								}
                            		

                            // This method is posted to the UI thread, so tab color and image are
                            // set there; the delegate reads the shared tab and newbitmap
                            // variables, so it completes before the loop moves on.
                            if (_tabControl.InvokeRequired)
                            {
                                _tabControl.Invoke(methodInvokerDelegate);
                            }
                            else
                            {
                                methodInvokerDelegate();    
                            }
                        }
                        
                            
                    }
                    
                }
                
            }
            _tempgroupdata = null;
            tab = null;
            newbitmap = null;
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Must be set before the dialog loads; the two properties below return null without it.
        /// </summary>
        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }

        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (sm_socialmapPerspective != null)
                {
                    return sm_socialmapPerspective.sm_perspectiveData;
                }
                else
                {
                    return null;
                }
            }
        }

        public SM_WorkArea sm_workArea
        {
            get
            {
                if (sm_socialmapPerspective != null)
                {
                    return sm_socialmapPerspective.sm_workArea;
                }
                else
                {
                    return null;
                }
            }
        }

        public static string _titel = "";

        #endregion

        #region "Events"

        /// <summary>
        /// Builds a property window in the selected panel the first time that tab is shown. The
        /// handler returns early while disposing or disposed, when _sm_disposing is set, before the
        /// handle is created, or when no panel is selected.
        /// </summary>
        private void EventHandler_tabControl_SelectedIndexChanged(object sender,SuperTabStripSelectedTabChangedEventArgs e)
        {
            

            if (Disposing)
            {
                return;
            }

            if (IsDisposed)
            {
                return;
            }

             if (_sm_disposing)
                {
                    return;
                }

                if (!Created)
                {
                    return;
                }

                
                SuperTabControlPanel _tabpanel = _tabControl.SelectedPanel;

                if (_tabpanel == null)
                    {
                        return;
                    }

                SM_PropertyWindow _Anamnesepanel;
                List<SM_PropertyWindowGroupData> _list;
                // Only the group whose guid equals the panel name is handled, and the method
                // returns after it.
                for (int i = 0; i < _propertyWindowGroupData.Count; i++)
			    {
			        if(_propertyWindowGroupData[i].sm_guid!=_tabpanel.Name)
                    {
                        continue;
                    }

                        // A panel that already has controls was built on an earlier selection, so
                        // reselecting a tab reuses it.
                        if (_tabpanel.Controls.Count > 0)
                        {
                            return;
                        }

                        sm_useWaitCursor = true;
                        _tabpanel.suspendLayout();
                        // The progress bar is started with 5 and then stepped five times before
                        // end, matching the five build stages below.
                        sm_window.sm_progressBar.start(5, "dialoganamnesis.progress");
                        _Anamnesepanel = new SM_PropertyWindow();
                        sm_components.Add(_Anamnesepanel);
                        sm_window.sm_progressBar.step("dialoganamnesis.progress");

                        _Anamnesepanel.sm_clickedElement = sm_clickedElement;
                        _Anamnesepanel.sm_socialmapPerspective = sm_socialmapPerspective;
                        _Anamnesepanel.sm_window = sm_window;
                        _Anamnesepanel.sm_socialmapPerspective = sm_socialmapPerspective;
                        _Anamnesepanel.sm_showHeaders = false;
                        _Anamnesepanel.sm_showTitleLabel = false;
                        // Anamnesis is disabled in the nested window, and headers and title are
                        // hidden, since the dialog's own title label and tabs already provide
                        // them.
                        _Anamnesepanel.sm_disableAnamnesis = true;
                        _Anamnesepanel.sm_showStatus = true;

                        // The nested window receives a one-element list, so it shows only this
                        // tab's group.
                        _list = new List<SM_PropertyWindowGroupData>();
                        _list.Add(_propertyWindowGroupData[i]);
                        sm_window.sm_progressBar.step("dialoganamnesis.progress");

                        _Anamnesepanel.Dock = DockStyle.Fill;
                        // Width is set from the tab control before sm_setControls, so layout
                        // inside the window is computed at the dialog's width.
                        _Anamnesepanel.Width = _tabControl.Width;
                        _Anamnesepanel.sm_setControls(_list, sm_clickedElement);
                        sm_window.sm_progressBar.step("dialoganamnesis.progress");

                        _tabpanel.Controls.Add(_Anamnesepanel);
                        sm_window.sm_progressBar.step("dialoganamnesis.progress");

                        _tabpanel.resumeLayout();
                        sm_useWaitCursor = false;
                        _Anamnesepanel.Focus();
                        sm_window.sm_progressBar.step("dialoganamnesis.progress");

                        sm_window.sm_progressBar.end("dialoganamnesis.progress");
                        return;
			    }
         }

        protected override void sm_onLoad()
		{
            // Update repaints the dialog before the first panel is built.
            base.sm_onLoad();
            Update();
			// The event does not fire for the tab selected when the dialog opens, so the handler
			// is called directly to build that first panel, before content marking is queued on
			// the UI thread.
			EventHandler_tabControl_SelectedIndexChanged(_tabControl, new SuperTabStripSelectedTabChangedEventArgs(null,null,eEventSource.Code));
            sm_checkContentAvailableAsync();
        }

		
        #endregion

    }
}
