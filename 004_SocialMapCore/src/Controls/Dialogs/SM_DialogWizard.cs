/*
 * Hosts a series of wizard pages in a single panel and moves between them with a sliding
 * animation. Pages are registered in a list, and only the first one is laid out at once. Later
 * pages are appended to the right of the last panel child on request, either directly or through a
 * background worker. A forward click snapshots every panel child into one wide bitmap and puts
 * that bitmap in their place. A timer then slides the bitmap left until it reaches the target
 * offset, and the real controls are put back shifted by that offset.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using SocialMap.Core.Controls.Dialogs.Drafts;

#endregion

namespace SocialMap.Core.Controls.Dialogs {
  public class SM_DialogWizard : SM_DialogDraft {
    #region Delegates

    /// <summary>
    /// Used with Invoke so that a worker thread can add a control to the panel on the UI thread.
    /// </summary>
    private delegate void PanelObenAddControl(Control AddControl);

    /// <summary>
    /// Used with Invoke so that NextControl's location is set on the UI thread.
    /// </summary>
    private delegate void NextControlAddLocation(Point AddLocation);

    #endregion

    #region Declarations

    /// <summary>
    /// Staging list of controls that ControlsToPanel lays out side by side. ControlsToPanel empties
    /// it after each layout, and BitmapToPanel refills it with the real controls while the snapshot
    /// is shown.
    /// </summary>
    private readonly List<Control> ObjControlArr = new List<Control>();
    /// <summary>
    /// Every registered page, in order. Each page's Name is its index here, which Create_Next_Page
    /// checks.
    /// </summary>
    private readonly List<Control> _WizardPages = new List<Control>();
    /// <summary>
    /// Cached snapshot of the panel children. It is reset to null after each layout, so the next
    /// forward click renders a fresh one.
    /// </summary>
    private Bitmap PanelPicture = null;
    /// <summary>
    /// Target X for the sliding snapshot, read by timer1_Tick.
    /// </summary>
    private int ToPosition = 0;

    public List<SM_WizardPageDraft> sm_panelList { get; set; }


    public SM_DialogWizard() {
      sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogWizard.lang.xml");
      InitializeComponent();
    }

    #region Events

    protected override void sm_onLoad() {
      Button_Enable(true);
      Scrolltimer.Stop();
      sm_showLoadingTime();
    }

    #endregion

    #endregion

    #region Public Member

    /// <summary>
    /// Null pages are ignored. Only the first page is staged, so only the first call lays anything
    /// out; later pages appear only through Next_Page.
    /// </summary>
    public void sm_addPage(SM_WizardPageDraft page) {
      if (page == null) {
        return;
      }
      page.sm_window = sm_window;
      page.Name = _WizardPages.Count.ToString();
      _WizardPages.Add(page);
      if (_WizardPages.Count == 1) {
        ObjControlArr.Add(page);
      }
      ControlsToPanel(SM_DiaglogWizard_PanelOben, ToPosition);
    }

    public void sm_addPages(List<SM_WizardPageDraft> pages) {
      for (int i = 0; i < pages.Count; i++) {
        sm_addPage(pages[i]);
      }
    }

    public void sm_removePage(SM_WizardPageDraft page) {
    }

    public void sm_removePages(SM_WizardPageDraft[] pages) {
    }

    /// <summary>
    /// Empties both lists but leaves whatever controls are already inside the panel.
    /// </summary>
    public void sm_removePages() {
      _WizardPages.Clear();
      ObjControlArr.Clear();
    }


    /// <summary>
    /// Replaces all pages, naming each by its index and staging only the first. Returns false for
    /// an empty list, or when the layout did not run.
    /// </summary>
    public bool AddPages(List<SM_WizardPageDraft> PanelListe) {
      sm_panelList = PanelListe;
      if (PanelListe.Count != 0) {
        ObjControlArr.Clear();
        _WizardPages.Clear();
        for (int i = 0; i < PanelListe.Count; i++) {
          Control ad1 = PanelListe[i];
          ad1.Name = i.ToString();
          _WizardPages.Add(ad1);
          if (i == 0) {
            ObjControlArr.Add(_WizardPages[i]);
          }
        }
        if (ControlsToPanel(SM_DiaglogWizard_PanelOben, ToPosition)) {
          return true;
        }
      }
      return false;
    }

    #endregion

    #region Private Member

    /// <summary>
    /// Draws each child into its own slot of one bitmap that is width × count pixels wide. For
    /// example, two children in a 634-wide panel give a 1268×400 bitmap, with the second child
    /// drawn at X=634. Returns null when the panel has no children.
    /// </summary>
    private Bitmap ControlToBitmap(Panel PanelControl) {
      if (PanelControl.Controls.Count > 0) {
        var Bild = new Bitmap(PanelControl.Width * PanelControl.Controls.Count,
                              PanelControl.Height, PixelFormat.Format32bppRgb);
        var rect = new Rectangle(0, 0, PanelControl.Width * PanelControl.Controls.Count,
                                 PanelControl.Height);
        for (int i = 0; i < PanelControl.Controls.Count; i++) {
          rect.X = PanelControl.Width * i;
          PanelControl.Controls[i].DrawToBitmap(Bild, rect);
        }
        return Bild;
      }
      return null;
    }

    /// <summary>
    /// Shows the snapshot at the first child's X and moves the real children into ObjControlArr in
    /// the same order. ControlsToPanel can then restore them after the slide.
    /// </summary>
    private bool BitmapToPanel(Bitmap Bild, Panel PanelControl, int _ToPosition) {
      if (Bild == null) {
        Bild = ControlToBitmap(PanelControl);
        PanelPicture = Bild;
      }
      if ((Bild != null) && (PanelControl != null) &&
          (PanelControl.Controls.Count > 0)) {
        var pb = new PictureBox {
                                  Location = new Point(PanelControl.Controls[0].Location.X, 0),
                                  Width = Bild.Width,
                                  Height = Bild.Height,
                                  Margin = Padding.Empty,
                                  BackgroundImage = Bild
                                };

        for (int i = 0; i < PanelControl.Controls.Count; i++) {
          ObjControlArr.Add(PanelControl.Controls[i]);
        }
        PanelControl.Controls.Clear();
        PanelControl.Controls.Add(pb);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Clears the panel and places staged control i at width × i + ToPosition. For example, two
    /// controls with ToPosition -634 go to -634 and 0, so the second one is visible.
    /// </summary>
    private bool ControlsToPanel(Panel PanelControl, int ToPosition) {
      if (ObjControlArr.Count > 0) {
        PanelControl.Controls.Clear();
        for (int i = 0; i < ObjControlArr.Count; i++) {
          Control UserControl = ObjControlArr[i];
          UserControl.Margin = Padding.Empty;
          UserControl.Location = new Point(PanelControl.Width * i + ToPosition, 0);
          PanelControl.Controls.Add(UserControl);
        }
        PanelPicture = null;
        ObjControlArr.Clear();
        ToPosition = 0;
        return true;
      }
      return false;
    }

    /// <summary>
    /// The tick handler reads the ToPosition field, which the forward click sets before this call.
    /// </summary>
    private void ScrollToPosition(int ToPosition) {
      Scrolltimer.Start();
    }

    /// <summary>
    /// Moves panel child 0 (the snapshot) toward ToPosition. The step is 100 while the distance is
    /// over 50, then 10, 5, 3 and 1 as it shrinks. For example, from 0 to -634 the X goes to -600
    /// in steps of 100, then -630 in steps of 10, then down to -634 in steps of 1. On arrival the
    /// real controls are restored and the buttons are re-enabled.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e) {
      Point p = SM_DiaglogWizard_PanelOben.Controls[0].Location;
      if (p.X != ToPosition) {
        int a1 = SM_DiaglogWizard_PanelOben.Controls[0].Location.X;
        int sec = 100;
        int x1 = Math.Max(ToPosition, a1);
        int x2 = Math.Min(ToPosition, a1);
        int diff = x1 - x2;
        if (diff <= 50) {
          sec = 10;
        }
        if (diff <= 25) {
          sec = 5;
        }
        if (diff <= 12) {
          sec = 3;
        }
        if (diff <= 5) {
          sec = 1;
        }

        if (ToPosition < a1) {
          SM_DiaglogWizard_PanelOben.Controls[0].Location = new Point(a1 - sec, 0);
        }
        if (ToPosition > a1) {
          SM_DiaglogWizard_PanelOben.Controls[0].Location = new Point(a1 + sec, 0);
        }
      }
      else {
        ControlsToPanel(SM_DiaglogWizard_PanelOben, ToPosition);
        Scrolltimer.Stop();
        Button_Enable(true);
      }
    }

    /// <summary>
    /// Raises the finish event and closes the form.
    /// </summary>
    protected override bool sm_onOkButtonClick() {
      OnGeheZu(EventArgs.Empty);
      return true;
    }

    /// <summary>
    /// Requires at least one panel child. Back is enabled only when the first child has moved left
    /// of 0. Forward is turned off once the last child is at or left of 0, or when there is at most
    /// one child. In that case OK is enabled only if there are two or more children. Otherwise
    /// forward follows Enable.
    /// </summary>
    private void Button_Enable(bool Enable) {
      sm_backButton.Enabled = SM_DiaglogWizard_PanelOben.Controls[0].Location.X < 0;
      this._buttonCancel.translationKey = "cancel";
      if ((SM_DiaglogWizard_PanelOben.Controls[SM_DiaglogWizard_PanelOben.Controls.Count - 1].
              Location.X <= 0) || (SM_DiaglogWizard_PanelOben.Controls.Count <= 1)) {
        sm_forwardButton.Enabled = false;
        if (SM_DiaglogWizard_PanelOben.Controls.Count - 1 > 0) {
          _buttonOk.Enabled = true;
        }
        else {
          _buttonOk.Enabled = false;
        }
      }
      else {
        sm_forwardButton.Enabled = Enable;
      }
    }

    public void sm_activedForwardButton(bool aktived) {
      Button_Enable(true);
    }

    /// <summary>
    /// Asks for confirmation with Cancel as the default button, and returns true only when the user
    /// picks OK.
    /// </summary>
    protected override bool sm_onCancelButtonClick() {
      if (_buttonCancel.translationKey == "cancel") {
        if (MessageBox.Show(sm_language.SM_GetText("socialmap.dialogwizard.cancelexport"),
                            sm_language.SM_GetToolTipText("socialmap.dialogwizard.cancelexport"),
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button2) == DialogResult.OK) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Calls itself again through Invoke when it is on a worker thread.
    /// </summary>
    private void AddControl(Control AddUserControl) {
      if (!InvokeRequired) {
        SM_DiaglogWizard_PanelOben.Controls.Add(AddUserControl);
      }
      else {
        Invoke(new PanelObenAddControl(AddControl), new object[] { AddUserControl });
      }
    }

    private void AddLocation(Point AddUserPoint) {
      if (!InvokeRequired) {
        NextControl.Location = AddUserPoint;
      }
      else {
        Invoke(new NextControlAddLocation(AddLocation), new object[] { AddUserPoint });
      }
    }

    /// <summary>
    /// The page is built only for a nonzero index. Its result is handed to the completion handler
    /// on the UI thread.
    /// </summary>
    private void WizardbackgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
      WizardbackgroundWorker.ReportProgress(25);
      if ((int)e.Argument != 0) {
        e.Result = Create_Next_Page((int)e.Argument);
      }
      WizardbackgroundWorker.ReportProgress(75);
    }

    private void WizardbackgroundWorker_ProgressChanged(object sender,
                                                        ProgressChangedEventArgs e) {
      WizardprogressBar.Visible = true;
      WizardprogressBar.Value = e.ProgressPercentage;
    }

    /// <summary>
    /// A page is inserted only when the work produced one and was not cancelled. The bar is hidden
    /// either way.
    /// </summary>
    private void WizardbackgroundWorker_RunWorkerCompleted(object sender,
                                                           RunWorkerCompletedEventArgs e) {
      if ((e.Result != null) && (e.Cancelled == false)) {
        Insert_Next_Page((Control)e.Result);
      }
      WizardprogressBar.Value = 100;
      WizardprogressBar.Visible = false;
    }

    #endregion

    #region Designercode

    /// <summary>
    /// Appends the page to the panel and lets the user move forward.
    /// </summary>
    private void Insert_Next_Page(Control Nextpage) {
      if (Nextpage != null) {
        AddControl(Nextpage);
        sm_forwardButton.Enabled = true;
      }
    }

    /// <summary>
    /// Positions the page directly right of the last panel child, at that child's X plus its Width.
    /// Returns it only when its Name still equals the index. Index 0 or less yields null.
    /// </summary>
    private Control Create_Next_Page(int NextPage) {
      if (NextPage > 0) {
        NextControl = _WizardPages[NextPage];
        AddLocation(new Point(
                      SM_DiaglogWizard_PanelOben.Controls[SM_DiaglogWizard_PanelOben.Controls.Count - 1].Location.X +
                      SM_DiaglogWizard_PanelOben.Controls[SM_DiaglogWizard_PanelOben.Controls.Count - 1].Width, 0));
        if (NextControl.Name == NextPage.ToString()) {
          return NextControl;
        }
      }
      return null;
    }

    /// <summary>
    /// With OwnThread the page is built on WizardbackgroundWorker, which must not be busy.
    /// Otherwise it is built and inserted right away.
    /// </summary>
    public void Next_Page(int NextPage, bool OwnThread) {
      if (OwnThread == true) {
        WizardbackgroundWorker.RunWorkerAsync(NextPage);
      }
      else {
        Insert_Next_Page(Create_Next_Page(NextPage));
      }
    }

    /// <summary>
    /// Removes every panel child after index ThisPage, working backward so that the remaining
    /// indices stay valid.
    /// </summary>
    public void Delete_Pages(int ThisPage) {
      for (int i = SM_DiaglogWizard_PanelOben.Controls.Count - 1; i > ThisPage; i--) {
        SM_DiaglogWizard_PanelOben.Controls.RemoveAt(i);
      }
    }

    /// <summary>
    /// Runs only when pages follow ThisPage. Starting at ThisPage, it follows each page's
    /// sm_nextPage link to the page with that ThisPage value, reloads it, and continues the chain
    /// from there. Every panel child must be a SM_WizardPageDraft.
    /// </summary>
    public void Refresh_Next_Pages(int ThisPage) {
      if (SM_DiaglogWizard_PanelOben.Controls.Count - 1 > ThisPage) {
        int NextPageCounter = ThisPage;
        foreach (Control item in SM_DiaglogWizard_PanelOben.Controls) {
          if ((item as SM_WizardPageDraft).ThisPage == NextPageCounter) {
            int NextPage = (item as SM_WizardPageDraft).sm_nextPage;
            foreach (Control item2 in SM_DiaglogWizard_PanelOben.Controls) {
              if (NextPage == (item2 as SM_WizardPageDraft).ThisPage) {
                NextPageCounter = (item2 as SM_WizardPageDraft).ThisPage;
                (item2 as SM_WizardPageDraft).Load_Page();
              }
            }
          }
        }
      }
    }

    #endregion

    #region Declarations

    public delegate void SM_FertigButton(Object sender, EventArgs e);

    #endregion

    #region Events

    protected override void sm_setButtonPosition() {
    }

    #endregion

    #region Protected Member

    /// <summary>
    /// The _closing flag stops a second call from running while the first is still raising the
    /// event or closing. Subscribers are called only while the form is created.
    /// </summary>
    protected virtual void OnGeheZu(EventArgs e) {
      if (!_closing) {
        _closing = true;
        if (df != null && Created) {
          df(this, e);
        }
        this.Close();
        _closing = false;
      }
    }

    /// <summary>
    /// Targets one panel width to the left of the current first child. It swaps in the snapshot,
    /// and starts the slide only if the swap succeeded.
    /// </summary>
    private void sm_forwardButton_Click(object sender, EventArgs e) {
      Button_Enable(false);
      ToPosition = SM_DiaglogWizard_PanelOben.Controls[0].Location.X - SM_DiaglogWizard_PanelOben.Width;
      if (BitmapToPanel(PanelPicture, SM_DiaglogWizard_PanelOben, ToPosition) == true) {
        ScrollToPosition(ToPosition);
      }
    }


    private IContainer components;
    private Panel SM_DiaglogWizard_PanelOben;
    private Timer Scrolltimer;
    private ProgressBar WizardprogressBar;
    public BackgroundWorker WizardbackgroundWorker;
    private ToolTip Wizard_toolTip;
    private ButtonCALDARIX sm_backButton;
    private ButtonCALDARIX sm_forwardButton;
    /// <summary>
    /// Backing delegate for SM_FertigButtonEventHandler, invoked by OnGeheZu.
    /// </summary>
    private SM_FertigButton df;
    private Control NextControl = null;

    public event SM_FertigButton SM_FertigButtonEventHandler {
      add { df += value; }
      remove { df -= value; }
    }

    private bool _closing;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    /// <summary>
    /// The panel is 634 wide, the same as the client width, so one page fills the view. Scrolltimer
    /// ticks every 1 ms into timer1_Tick, and the worker reports progress to the bar.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.WizardprogressBar = new System.Windows.Forms.ProgressBar();
      this.SM_DiaglogWizard_PanelOben = new System.Windows.Forms.Panel();
      this.Scrolltimer = new System.Windows.Forms.Timer(this.components);
      this.WizardbackgroundWorker = new System.ComponentModel.BackgroundWorker();
      this.Wizard_toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.sm_backButton = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
      this.sm_forwardButton = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
      this.SuspendLayout();
      // 
      // _LabelLoadingTime
      // 
      this._LabelLoadingTime.Location = new System.Drawing.Point(12, 422);
      // 
      // _buttonOk
      // 
      this._buttonOk.Enabled = false;
      this._buttonOk.Location = new System.Drawing.Point(462, 422);
      this._buttonOk.translationKey = "finish";
      this._buttonOk.translationNameSpace = "dialogwizard";
      this._buttonOk.Text = "finish";
      // 
      // _buttonCancel
      // 
      this._buttonCancel.Location = new System.Drawing.Point(543, 422);
      this._buttonCancel.translationNameSpace = "dialogwizard";
      this._buttonCancel.Text = "cancel";
      // 
      // WizardprogressBar
      // 
      this.WizardprogressBar.Location = new System.Drawing.Point(6, 419);
      this.WizardprogressBar.Name = "WizardprogressBar";
      this.WizardprogressBar.Size = new System.Drawing.Size(143, 15);
      this.WizardprogressBar.TabIndex = 2;
      this.WizardprogressBar.Visible = false;
      // 
      // SM_DiaglogWizard_PanelOben
      // 
      this.SM_DiaglogWizard_PanelOben.Location = new System.Drawing.Point(0, 0);
      this.SM_DiaglogWizard_PanelOben.Margin = new System.Windows.Forms.Padding(0);
      this.SM_DiaglogWizard_PanelOben.Name = "SM_DiaglogWizard_PanelOben";
      this.SM_DiaglogWizard_PanelOben.Size = new System.Drawing.Size(634, 400);
      this.SM_DiaglogWizard_PanelOben.TabIndex = 3;
      // 
      // Scrolltimer
      // 
      this.Scrolltimer.Interval = 1;
      this.Scrolltimer.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // WizardbackgroundWorker
      // 
      this.WizardbackgroundWorker.WorkerReportsProgress = true;
      this.WizardbackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.WizardbackgroundWorker_DoWork);
      this.WizardbackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.WizardbackgroundWorker_RunWorkerCompleted);
      this.WizardbackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.WizardbackgroundWorker_ProgressChanged);
      // 
      // sm_backButton
      // 
      this.sm_backButton.BackColor = System.Drawing.Color.Transparent;
      this.sm_backButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.sm_backButton.Enabled = false;
      this.sm_backButton.Location = new System.Drawing.Point(292, 417);
      this.sm_backButton.Name = "sm_backButton";
      this.sm_backButton.Size = new System.Drawing.Size(75, 23);
      this.sm_backButton.translationKey = "back";
      this.sm_backButton.translationNameSpace = "dialogwizard";
      this.sm_backButton.TabIndex = 0;
      this.sm_backButton.Text = "back";
      // 
      // sm_forwardButton
      // 
      this.sm_forwardButton.BackColor = System.Drawing.Color.Transparent;
      this.sm_forwardButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.sm_forwardButton.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.sm_forwardButton.Location = new System.Drawing.Point(381, 422);
      this.sm_forwardButton.Name = "sm_forwardButton";
      this.sm_forwardButton.Size = new System.Drawing.Size(75, 23);
      this.sm_forwardButton.translationKey = "forward";
      this.sm_forwardButton.translationNameSpace = "dialogwizard";
      this.sm_forwardButton.TabIndex = 10;
      this.sm_forwardButton.Text = "forward";
      this.sm_forwardButton.Click += new System.EventHandler(this.sm_forwardButton_Click);
      // 
      // SM_DialogWizard
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(634, 448);
      this.Controls.Add(this.sm_forwardButton);
      this.Controls.Add(this.WizardprogressBar);
      this.Controls.Add(this.SM_DiaglogWizard_PanelOben);
      this.Controls.Add(this.sm_backButton);
      this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
      this.ForeColor = System.Drawing.SystemColors.ControlText;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MinimumSize = new System.Drawing.Size(640, 480);
      this.Name = "SM_DialogWizard";
      this.translationKey = "dialogwizard";
      this.Controls.SetChildIndex(this._buttonOk, 0);
      this.Controls.SetChildIndex(this.sm_backButton, 0);
      this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
      this.Controls.SetChildIndex(this.SM_DiaglogWizard_PanelOben, 0);
      this.Controls.SetChildIndex(this._buttonCancel, 0);
      this.Controls.SetChildIndex(this.WizardprogressBar, 0);
      this.Controls.SetChildIndex(this.sm_forwardButton, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
