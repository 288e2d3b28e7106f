/*
 * Base dialog form: derived dialogs override sm_onLoad, sm_onOkButtonClick and
 * sm_onCancelButtonClick, while this class paints a button strip along the bottom, keeps the OK
 * and cancel buttons right-aligned in it, and routes Enter, Escape, the buttons and window closing
 * through those hooks. Loading copies font, colour and icon from the first open form, runs
 * sm_onLoad and then raises sm_isLoaded. Assigning sm_window restores saved size and position from
 * that window's user data, or centres the dialog over that window; confirming or closing saves
 * them again. The title comes from the language lookup in translate; plain Text assignments are
 * ignored while translation is on.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using Language = CALDARIX.Helpers.Language;
using MessageBox = System.Windows.Forms.MessageBox;

#endregion

namespace SocialMap.Core.Controls.Dialogs.Drafts
{
	public class SM_DialogDraft : Form , ITranslate , IPlugin , ICaseData
	{
		#region Felder

		/// <summary>
		/// Duration passed to both the show and the hide blend animation.
		/// </summary>
		private const int SHOW_AND_HIDE_TIME = 120;
		private SM_Window _sm_window;

		/// <summary>
		/// Read by the OK handler: when false, a successful sm_onOkButtonClick still leaves the
		/// dialog open.
		/// </summary>
		private bool _sm_closeOnOkButtonClick = true;
		private bool _sm_showOKButton = true;
		private bool _sm_showCloseButton = true;
		private bool _sm_closeOnError = true;
		protected Label _LabelLoadingTime;


		protected string _sm_historyGuid;
		/// <summary>
		/// Height of the painted button strip at the bottom of the client area; also used to centre
		/// the buttons vertically in it.
		/// </summary>
		private int _sm_buttonFieldHeight = 40;


		protected string _sm_caseGuid;
		private bool _sm_animateOnHide;
		private bool _sm_animateOnShow;

		/// <summary>
		/// Built in OnResize for the upper half of the button strip; stays null until the first
		/// resize with a non-empty strip, and OnPaintBackground then fills the whole strip flat.
		/// </summary>
		private System.Drawing.Drawing2D.LinearGradientBrush _gradientBrush;

		private int _sm_separatorLineBorderDistance = 12;
		protected string _Text = string.Empty;
		protected bool _useDialogDraftTextMethod = true;
		protected string _zusatzText = string.Empty;
		/// <summary>
		/// Taken when the instance is constructed; sm_showLoadingTime reports the time elapsed
		/// since then.
		/// </summary>
		private DateTime _loadingTime = DateTime.Now;
		private bool _sm_useEnterToConfirm = true;
		private bool _sm_useEscToCancel = true;

		private string _sm_translationKey = String.Empty;
		private bool _sm_useTranslation = true;
		private string _sm_translationNameSpace = String.Empty;

		#endregion

		#region Prop

		[Description("Beim drücken des ok-button: soll das fenster geschlossen werden")]
		[Browsable(true)]
		[Category("SocialMap")]
		[DefaultValue(true)]
		public bool sm_closeOnOkButtonClick
		{
			get { return this._sm_closeOnOkButtonClick; }
			set { this._sm_closeOnOkButtonClick = value; }
		}

		[Browsable(true)]
		[Description("Soll der OKButton angezeigt werden")]
		[DefaultValue(true)]
		[Category("SocialMap")]
		public bool sm_showOKButton
		{
			get { return this._sm_showOKButton; }
			// Hiding also disables the button, so a hidden OK button cannot be clicked; the Enter
			// key still calls the OK handler directly.
			set { this._buttonOk.Visible = this._buttonOk.Enabled = this._sm_showOKButton = value; }
		}

		[Description("Soll der CloseButton angezeigt werden")]
		[Browsable(true)]
		[DefaultValue(true)]
		[Category("SocialMap")]
		public bool sm_showCloseButton
		{
			get { return this._sm_showCloseButton; }
			set { this._buttonCancel.Visible = this._buttonCancel.Enabled = this._sm_showCloseButton = value; }
		}

		[Browsable(true)]
		[Description("Beim drücken der ok-btton, wird ein spezifische funktion ausgeführt, bei deren scheitern, fenster trotzdem schliessen")]
		[Category("SocialMap")]
		public bool sm_closeOnError
		{
			get { return this._sm_closeOnError; }
			set { this._sm_closeOnError = value; }
		}

		[Browsable(false)]
		[Localizable(true)]
		public bool sm_useWaitCursor
		{
			// Reports the form's own UseWaitCursor flag, not the stored cursor.
			get
			{
				return this.UseWaitCursor;
			}
			set
			{
				// Skipped on a disposed form; otherwise the change runs on the UI thread, using a
				// blocking Invoke when called from another thread.
				if (!this.Disposing && !this.IsDisposed)
				{
					MethodInvoker action = delegate
					{
						// Setting the same value twice does nothing, so the cursor is not
						// reassigned.
						if (this.UseWaitCursor == value)
						{
							return;
						}
						this.UseWaitCursor = value;
						if (value)
						{
							this.Cursor = Cursors.WaitCursor;
						}
						else
						{
							this.Cursor = Cursors.Default;
						}
					};
					if (this.InvokeRequired)
					{
						this.Invoke(action);
					}
					else
					{
						action.Invoke();
					}
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		[Category("SocialMap")]
		public bool sm_isDesigneMode
		{
			// Reads a global flag instead of the form's DesignMode; translate uses DesignMode
			// instead.
			get { return SystemFunctions.isDesignMode; }
		}

		[DefaultValue(40)]
		[Browsable(true)]
		[Category("Darstellung")]
		[Localizable(true)]
		public int sm_buttonFieldHeight
		{
			get { return this._sm_buttonFieldHeight; }
			set
			{
				// Values of 30 or less are silently ignored; for example 30 keeps the old height,
				// 31 is accepted.
				if (value > 30)
				{
					this._sm_buttonFieldHeight = value;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(true)]
		protected Rectangle sm_buttonField
		{
			get
			{
				// With the designer size 294x141 and height 40 the strip is the rectangle at y
				// 101, 294 wide and 40 high.
				return new Rectangle(new Point(0 , this.ClientSize.Height - this.sm_buttonFieldHeight) , new Size(this.ClientSize.Width , this.sm_buttonFieldHeight));
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(true)]
		protected Rectangle sm_buttonFieldTop
		{
			get
			{
				// Upper half of the strip, filled with the gradient; with height 40 it covers y
				// 101 to 120.
				return new Rectangle(new Point(0 , this.ClientSize.Height - this.sm_buttonFieldHeight) , new Size(this.ClientSize.Width , this.sm_buttonFieldHeight/2));
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(true)]
		protected Rectangle sm_buttonFieldBottom
		{
			get
			{
				// Lower half of the strip, filled with the plain control colour; with height 40 it
				// covers y 121 to 140.
				return new Rectangle(new Point(0 , this.ClientSize.Height - this.sm_buttonFieldHeight/2) , new Size(this.ClientSize.Width , this.sm_buttonFieldHeight/2));
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(true)]
		[Browsable(false)]
		[Category("SocialMap")]
		protected Point sm_buttonFieldLineRightPoint
		{
			get
			{
				Size size = this.ClientSize;

				// Right end of the separator line drawn along the top edge of the button strip.
				return new Point(size.Width , this.ClientSize.Height - this.sm_buttonFieldHeight);
			}
		}

		[Category("SocialMap")]
		[Localizable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected Point sm_buttonFieldLineLeftPoint
		{
			get
			{
				return new Point(0 , this.ClientSize.Height - this.sm_buttonFieldHeight);
			}
		}


		[Localizable(true)]
		[Category("Darstellung")]
		[DefaultValue(12)]
		[Browsable(true)]
		public int sm_separatorLineBorderDistance
		{
			get { return this._sm_separatorLineBorderDistance; }
			set { this._sm_separatorLineBorderDistance = value; }
		}

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual SM_Window sm_window
		{
			get { return this._sm_window; }
			set
			{
				// Setting the window triggers sm_loadWindowSettings, so sm_settingGroupName,
				// sm_useUserSettings and sm_ownerPlugIn must be set before this; otherwise the
				// dialog is only centred over the window and saved settings are not applied.
				this._sm_window = value;

				this.sm_loadWindowSettings();
			}
		}


		[Category("SocialMap")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Language sm_language
		{
			get { return Language.Instance(); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SocialMap")]
		[Browsable(false)]
		public virtual SM_Data sm_data
		{
			get
			{
				// Without an owning window there is no data, and saving or restoring window
				// settings is skipped.
				if (this.sm_window != null)
				{
					return this.sm_window.sm_data;
				}
				else
				{
					return null;
				}
			}
		}

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual string sm_historyGuid
		{
			get { return this._sm_historyGuid; }
			set { this._sm_historyGuid = value; }
		}


		[DefaultValue(null)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string sm_caseGuid
		{
			get { return this._sm_caseGuid; }
			set { this._sm_caseGuid = value; }
		}


		[Category("Darstellung")]
		[Browsable(true)]
		[Localizable(true)]
		[DefaultValue(true)]
		public bool sm_animateOnHide
		{
			get { return this._sm_animateOnHide; }
			set { this._sm_animateOnHide = value; }
		}

		[DefaultValue(true)]
		[Browsable(true)]
		[Localizable(true)]
		[Category("Darstellung")]
		public bool sm_animateOnShow
		{
			get { return this._sm_animateOnShow; }
			set { this._sm_animateOnShow = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected IContainer sm_components
		{
			// Exposes the designer container so derived dialogs can register components that
			// Dispose releases together with it.
			get { return this.components; }
		}
		#endregion

		#region CTOR

		public SM_DialogDraft()
		{
			// ResizeRedraw makes a resize repaint the whole form, so the strip, gradient and
			// separator line follow the new size.
			this.SetStyle(ControlStyles.ResizeRedraw , true);
			this.SetStyle(ControlStyles.UserPaint , true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor , false);
			this.SetStyle(ControlStyles.ContainerControl , true);
			this.DoubleBuffered = true;
			// Written on the base property because the overridden BackColor setter ignores every
			// assignment.
			base.BackColor = Core.Functions.SM_Variablen.COLOR_WORKAREA_BACKGROUND;
			this.InitializeComponent();
			// Registering the label in the container makes Dispose release it along with the
			// buttons and the tooltip.
			this.sm_components.Add(this._LabelLoadingTime);
		}

		#endregion

		#region Other

		/// <summary>
		/// The background colour is fixed after construction: the setter discards values, including
		/// the ControlLightLight assignment in InitializeComponent.
		/// </summary>
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { }
		}

		protected void sm_refresh()
		{
			// Refresh repaints synchronously, so a call from a worker thread waits until the UI
			// thread has painted.
			MethodInvoker action = () => this.Refresh();
			if (this.InvokeRequired)
			{
				this.Invoke(action);
			}
			else
			{
				action.Invoke();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			if (this.sm_animateOnShow)
			{
				// Runs before base.OnLoad, so the Load handler and sm_onLoad start only after the
				// blend-in animation call.
				SystemFunctions.showWindow(this , SHOW_AND_HIDE_TIME , CALDARIX.Functions.WindowAnimateModes.Blend);
			}
			base.OnLoad(e);
		}

		/// <summary>
		/// The hide animation runs only if no Closing or FormClosing handler cancelled.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The base call raises FormClosing, so EventHandler_FormClosing has already had its
			// chance to set Cancel before the check below.
			base.OnFormClosing(e);
			if (!e.Cancel)
			{
				if (this.sm_animateOnHide)
				{
					SystemFunctions.hideWindow(this , SHOW_AND_HIDE_TIME , CALDARIX.Functions.WindowAnimateModes.Blend);
				}
			}
		}

		/// <summary>
		/// Runs the action synchronously on the UI thread; on a disposing or disposed form the
		/// action is dropped without notice.
		/// </summary>
		public virtual void execute(MethodInvoker action)
		{
			if (!this.Disposing && !this.IsDisposed)
			{
				if (this.InvokeRequired)
				{
					this.Invoke(action);
				}
				else
				{
					action.Invoke();
				}
			}
		}

		#endregion


		#region Component_Designer

		protected override void Dispose(bool disposing)
		{
			// Releases the container, which holds both buttons, the tooltip and the loading-time
			// label.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;

		protected CALDARIX.Controls.DotNetBar.ButtonCALDARIX _buttonOk;
		protected CALDARIX.Controls.DotNetBar.ButtonCALDARIX _buttonCancel;
		protected System.Windows.Forms.ToolTip _sm_toolTip;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._buttonOk = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
			this._sm_toolTip = new System.Windows.Forms.ToolTip(this.components);
			this._buttonCancel = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
			this._LabelLoadingTime = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _buttonOk
			// 
			this._buttonOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this._buttonOk.ForeColor = System.Drawing.SystemColors.ControlText;
			this._buttonOk.Location = new System.Drawing.Point(126, 111);
			this._buttonOk.Margin = new System.Windows.Forms.Padding(3, 3, 4, 13);
			this._buttonOk.Name = "_buttonOk";
			this._buttonOk.Size = new System.Drawing.Size(75, 23);
			this._buttonOk.TabIndex = 0;
			this._buttonOk.Text = "ok";
			this._buttonOk.toolTip = this._sm_toolTip;
			this._buttonOk.translationKey = "ok";
			this._buttonOk.Click += new System.EventHandler(this.EventHander_ButtonOK_Click);
			// 
			// _buttonCancel
			// 
			this._buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this._buttonCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this._buttonCancel.Location = new System.Drawing.Point(207, 111);
			this._buttonCancel.Margin = new System.Windows.Forms.Padding(4, 3, 8, 12);
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.Size = new System.Drawing.Size(75, 23);
			this._buttonCancel.TabIndex = 1;
			this._buttonCancel.Text = "cancel";
			this._buttonCancel.toolTip = this._sm_toolTip;
			this._buttonCancel.translationKey = "cancel";
			this._buttonCancel.Click += new System.EventHandler(this.EventHandler_ButtonCancel_Click);
			// 
			// _LabelLoadingTime
			// 
			this._LabelLoadingTime.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._LabelLoadingTime.AutoSize = true;
			this._LabelLoadingTime.BackColor = System.Drawing.SystemColors.Window;
			this._LabelLoadingTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._LabelLoadingTime.Enabled = false;
			this._LabelLoadingTime.ForeColor = System.Drawing.Color.Red;
			this._LabelLoadingTime.Location = new System.Drawing.Point(12, 116);
			this._LabelLoadingTime.Name = "_LabelLoadingTime";
			this._LabelLoadingTime.Size = new System.Drawing.Size(2, 15);
			this._LabelLoadingTime.TabIndex = 9;
			this._LabelLoadingTime.Visible = false;
			// 
			// SM_DialogDraft
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F , 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(294 , 141);
			this.Controls.Add(this._buttonCancel);
			this.Controls.Add(this._buttonOk);
			this.Controls.Add(this._LabelLoadingTime);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SM_DialogDraft";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SM_DialogVorlage";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EventHandler_FormClosing);
			this.Load += new System.EventHandler(this.EventHandler_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EventHandler_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion


		#region Controlpainting_Mehtoden

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Clearing first leaves the area above the button strip in BackColor before the strip
			// and the line are drawn on top.
			e.Graphics.Clear(this.BackColor);
			base.OnPaintBackground(e);

			// Gradient brush only after a resize with a non-empty strip; until then the whole
			// strip is filled flat.
			if (this._gradientBrush != null)
			{
				e.Graphics.FillRectangle(this._gradientBrush , this.sm_buttonFieldTop);
				e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Control , this.sm_buttonFieldBottom);
			}
			else
			{
				e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Control , this.sm_buttonField);
			}
			this.OnDrawingLine(e.Graphics);
		}

		protected void OnDrawingLine(Graphics g)
		{
			// Drawn after the fills so the line stays visible on the strip's top edge.
			g.DrawLine(Core.Functions.SM_Variablen.DIALOGS_SEPERATORLINE , this.sm_buttonFieldLineLeftPoint , this.sm_buttonFieldLineRightPoint);
		}

		#endregion


		#region Window_Events

		protected void sm_addLanguageFile(string file)
		{
			// In the designer no language file is loaded.
			if (this.sm_isDesigneMode)
			{
				return;
			}

			if (Language.Instance() != null)
			{
				Language.Instance().sm_loadFile(file);
			}
		}

		event EventHandler _sm_isLoaded;


		public event EventHandler sm_isLoaded
		{
			add
			{
				EventHandler handler;
				// Lock-free add: the combined delegate is swapped in only if the field still holds
				// the delegate that was read, otherwise the loop retries with the newer value.
				EventHandler eventTemp = this._sm_isLoaded;
				do
				{
					handler = eventTemp;
					var handler2 = (EventHandler) System.Delegate.Combine(handler , value);
					eventTemp = System.Threading.Interlocked.CompareExchange(ref this._sm_isLoaded , handler2 , handler);
				} while(eventTemp != handler);
			}
			remove
			{
				EventHandler handler;
				EventHandler eventTemp = this._sm_isLoaded;
				do
				{
					handler = eventTemp;
					// Same retry loop as add, removing the handler instead of combining it.
					var handler2 = (EventHandler) System.Delegate.Remove(handler , value);
					eventTemp = System.Threading.Interlocked.CompareExchange(ref this._sm_isLoaded , handler2 , handler);
				} while(eventTemp != handler);
			}
		}


		/// <summary>
		/// Hook for derived dialogs, called during Load after font, colour and icon are copied and
		/// before sm_isLoaded is raised.
		/// </summary>
		protected virtual void sm_onLoad()
		{
		}


		private void EventHandler_Load(object sender , EventArgs e)
		{
			if (this.sm_isDesigneMode)
			{
				return;
			}

			try
			{
				// The first open form supplies the look; with no open form the exception below
				// skips sm_onLoad, the loading time and sm_isLoaded.
				if (System.Windows.Forms.Application.OpenForms.Count > 0)
				{
					this.ForeColor = System.Windows.Forms.Application.OpenForms[0].ForeColor;
					this.Font = System.Windows.Forms.Application.OpenForms[0].Font;
					this.Icon = System.Windows.Forms.Application.OpenForms[0].Icon;
				}
				else
				{
					throw new Exception("parent window not available");
				}
				this.sm_onLoad();
				this.sm_showLoadingTime();
				if (this._sm_isLoaded != null)
				{
					this._sm_isLoaded.Invoke(this , EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				DebugLogbook.write(ex);
				SM_MessageBoxFunctions.showMessageBox(ex);
			}
		}

		protected void sm_showLoadingTime()
		{
			// The label is visible only while logging is on.
			this._LabelLoadingTime.Visible = this._LabelLoadingTime.Enabled = DebugLogbook.useLog;
			if (DebugLogbook.useLog)
			{
				// Painting pending updates first makes the measured time include drawing the form;
				// the text is the TimeSpan form, for example 00:00:00.2500000.
				this.Update();
				this._LabelLoadingTime.Text = DateTime.Now.Subtract(this._loadingTime).ToString();
				DebugLogbook.write(LogbookActions.MethodContent , LogbookStates.Information , "Loding = {0}, Time = {1}" , this.Text , this._LabelLoadingTime.Text);
				this._LabelLoadingTime.Update();
				// Sent to the back so the buttons cover it where they overlap.
				this._LabelLoadingTime.SendToBack();
			}
		}

		#endregion

		#region WartenCursor

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Buttons are placed before the brush is built, since both follow the new client size.
			this.sm_setButtonPosition();
			if (this.sm_buttonFieldTop.Width > 0)
			{
				if (this.sm_buttonFieldTop.Height > 0)
				{
					// The gradient runs vertically from BackColor at the top of the strip to the
					// control colour at its middle, where the flat lower half begins.
					this._gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.sm_buttonFieldTop , this.BackColor , System.Drawing.SystemColors.Control , System.Drawing.Drawing2D.LinearGradientMode.Vertical);
				}
			}
		}

		/// <summary>
		/// Scaling for the font (AutoScaleMode.Font) first resizes the form, which places the
		/// buttons in OnResize, and then moves every child by the same factor, which would push the
		/// buttons out of the window; the layout that follows places them again.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			this.sm_setButtonPosition();
		}

		protected override void OnPaddingChanged(EventArgs e)
		{
			base.OnPaddingChanged(e);
			this.sm_setButtonPosition();
		}

		protected virtual void sm_setButtonPosition()
		{
			// Vertical gap that centres the buttons in the strip: (40 - 23) / 2 = 8 with the
			// default sizes.
			var obereHöhe = (this.sm_buttonFieldHeight - this._buttonCancel.Height)/2;
			// Cancel sits against the right edge minus its right margin; with 294x141: x = 294 - 8
			// - 75 = 211, y = 141 - 8 - 23 = 110.
			this._buttonCancel.Location = new Point(this.ClientSize.Width - this._buttonCancel.Margin.Right - this._buttonCancel.Width , this.ClientSize.Height - obereHöhe - this._buttonCancel.Height);
			// OK sits left of cancel, separated by both margins: x = 211 - 4 - 4 - 75 = 128, same
			// top 110.
			this._buttonOk.Location = new Point(this._buttonCancel.Left - this._buttonCancel.Margin.Left - this._buttonOk.Margin.Right - this._buttonOk.Width , this._buttonCancel.Top);
			// The loading-time label starts at the separator border distance, level with the
			// buttons.
			this._LabelLoadingTime.Location = new Point(this.sm_separatorLineBorderDistance , this._buttonCancel.Top);
		}

		#endregion

		#region Button_Event

		/// <summary>
		/// Hook for derived dialogs: returning false keeps the dialog open after OK.
		/// </summary>
		protected virtual bool sm_onOkButtonClick()
		{
			return true;
		}

		/// <summary>
		/// Hook for every close that is not an OK close; returning false cancels the close.
		/// </summary>
		protected virtual bool sm_onCancelButtonClick()
		{
			return true;
		}

		protected void EventHander_ButtonOK_Click(object sender , EventArgs e)
		{
			DebugLogbook.write(LogbookActions.EventHandlerStart);
			var dialogReady = this.sm_onOkButtonClick();
			DebugLogbook.write(LogbookActions.EventHandlerContent , LogbookStates.Information , "DialogReady = {0}" , dialogReady);
			// Both conditions are needed: a ready dialog with sm_closeOnOkButtonClick off stays
			// open and keeps DialogResult unchanged.
			if (dialogReady && this.sm_closeOnOkButtonClick)
			{
				// Setting OK first makes the closing handler skip the cancel hook.
				this.DialogResult = DialogResult.OK;
				// Settings are written here and again in the closing handler once the close goes
				// ahead.
				this.sm_saveWindowSettings();
				this.Close();
			}
			DebugLogbook.write(LogbookActions.EventHandlerEnd);
		}

		protected void EventHandler_ButtonCancel_Click(object sender , EventArgs e)
		{
			// The cancel hook still runs in the closing handler and can keep the dialog open.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void EventHandler_FormClosing(object sender , FormClosingEventArgs e)
		{
			// The title-bar close button, Alt+F4 and cancel all come through here, so each
			// consults sm_onCancelButtonClick.
			if (this.DialogResult != DialogResult.OK)
			{
				e.Cancel = !this.sm_onCancelButtonClick();
			}
			if (!e.Cancel)
			{
				// A close without any result counts as cancel for the caller.
				if (this.DialogResult == DialogResult.None)
				{
					this.DialogResult = DialogResult.Cancel;
				}
				this.sm_saveWindowSettings();
			}
		}

		#endregion

		#region IPlugin-Member

		public virtual Version minimumCoreVersion
		{
			// A new Version object is built on each read.
			get { return new System.Version("2.1.3.1700"); }
		}

		public virtual string name
		{
			get { return "windowdialogcontrol"; }
		}

		#endregion

		#region Funktion_1

		[DefaultValue(true)]
		[Category("CALDARIX")]
		public bool sm_useEnterToConfirm
		{
			get { return this._sm_useEnterToConfirm; }
			set { this._sm_useEnterToConfirm = value; }
		}

		[DefaultValue(true)]
		[Category("CALDARIX")]
		public bool sm_useEscToCancel
		{
			get { return this._sm_useEscToCancel; }
			set { this._sm_useEscToCancel = value; }
		}

		private void EventHandler_KeyDown(object sender , KeyEventArgs e)
		{
			// KeyData includes modifiers, so Shift+Escape or Ctrl+Enter do not match.
			if (this.sm_useEscToCancel && (e.KeyData == System.Windows.Forms.Keys.Escape))
			{
				this.EventHandler_ButtonCancel_Click(this , EventArgs.Empty);
			}

			if (this.sm_useEnterToConfirm && (e.KeyData == System.Windows.Forms.Keys.Enter))
			{
				this.EventHander_ButtonOK_Click(this , EventArgs.Empty);
			}
		}

		#endregion

		#region ITranslate

		public void translate()
		{
			if (!this.DesignMode)
			{
				// Needs translation on and both a key and a namespace set; otherwise the current
				// title is kept and isTranslated is not set.
				if (this._sm_useTranslation && !String.IsNullOrEmpty(this.translationKey) && !String.IsNullOrEmpty(this._sm_translationNameSpace))
				{
					base.Text = Language.GetText(this._sm_translationKey , this._sm_translationNameSpace);
					if (this._useDialogDraftTextMethod)
					{
						// The title becomes the looked-up text followed by " :: " and the
						// application name.
						base.Text = base.Text + " :: " + SM_Application.Name;
					}
					this._sm_isTranlated = true;
				}
			}
		}

		[Category("Translation")]
		[Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
		[DefaultValue(true)]
		public bool canUseTranslation
		{
			get { return TranslateFunctions.canUsetranslation(this); }
		}

		public override string Text
		{
			get { return base.Text; }
			// While useTranslation is true every assignment is ignored, including the designer
			// title, so only translate sets the title.
			set
			{
				if (!this.useTranslation)
				{
					base.Text = value;
				}
			}
		}

		[Category("Translation")]
		[Description("Wurde dieses Control schon übersetzt")]
		[DefaultValue("")]
		public string translationKey
		{
			get { return this._sm_translationKey; }
			set
			{
				// The key is stored lower-cased and trimmed and must not be null; an unchanged key
				// does not translate again.
				value = value.ToLower().Trim();
				if (value != this._sm_translationKey)
				{
					this._sm_translationKey = value;
					this.translate();
				}
			}
		}

		[Category("Translation")]
		[Description("Muss dieses Control übersetzt werden")]
		[DefaultValue(true)]
		public bool useTranslation
		{
			get { return this._sm_useTranslation; }
			set
			{
				if (this._sm_useTranslation != value)
				{
					this._sm_useTranslation = value;
					this.translate();
					// Only in the designer the change can be pushed to all child controls after a
					// confirmation.
					if (this.DesignMode && MessageBox.Show("Rekursiv auf alle ChildControls übernehmen?" , "Frage" , MessageBoxButtons.YesNo , MessageBoxIcon.Question) == DialogResult.Yes)
					{
						this.sm_resetTranslation(this.Controls);
					}
				}
			}
		}

		/// <summary>
		/// Walks the control tree depth first, copying this dialog's useTranslation to every
		/// ITranslate control, also inside containers that are not ITranslate.
		/// </summary>
		public void sm_resetTranslation(Control.ControlCollection col)
		{
			for (var i = 0 ; i < col.Count ; i++)
			{
				if (col[i] is ITranslate)
				{
					(col[i] as ITranslate).useTranslation = this.useTranslation;
				}
				if (col[i].Controls.Count > 0)
				{
					this.sm_resetTranslation(col[i].Controls);
				}
			}
		}

		private bool _sm_isTranlated;

		[Browsable(true)]
		[Category("Translation")]
		[Description("Wurde dieses Control schon übersetzt")]
		public bool isTranslated
		{
			get { return this._sm_isTranlated; }
		}

		[Category("Translation")]
		[Description("Der Namespace für die Übersetung")]
		[DefaultValue("")]
		public virtual string translationNameSpace
		{
			get { return this._sm_translationNameSpace; }
			set
			{
				// Leading and trailing dots are removed before spaces; for example
				// "..Dialogs.Main." becomes "Dialogs.Main".
				value = value.Trim(char.Parse(".")).Trim();
				if (this._sm_translationNameSpace != value)
				{
					this._sm_translationNameSpace = value;
					this.translate();
				}
			}
		}

		[Description("ToolTip Control dieses Control")]
		[Browsable(true)]
		[Category("Translation")]
		public ToolTip toolTip
		{
			get
			{
				return this._sm_toolTip;
			}
			// The tooltip is fixed; assignments are ignored and both buttons share it.
			set { }
		}

		[Browsable(false)]
		public string toolTipText
		{
			get { return String.Empty; }
		}

		#endregion

		#region Member_UserSetting

		protected bool _sm_useSystemLayoutSuspend;

		/// <summary>
		/// Null until the first assignment, so the first value given is always applied, even false.
		/// </summary>
		private bool? _sm_waitOnLayout;

		[DefaultValue(false)]
		[Category("Darstellung")]
		public bool sm_useSystemLayoutSuspend
		{
			get { return this._sm_useSystemLayoutSuspend; }
			set { this._sm_useSystemLayoutSuspend = value; }
		}

		[Category("CALDARIX")]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool sm_waitOnLayout
		{
			get
			{
				var waiting = this._sm_waitOnLayout;
				// True only when a value exists and it is true; null reads as false.
				return waiting.GetValueOrDefault() && waiting.HasValue;
			}
			set
			{
				// Ignored in design mode.
				if (!this.sm_isDesigneMode)
				{
					var sm_waitingOld = this._sm_waitOnLayout;
					// Repeating the current value does nothing, so a second true does not suspend
					// layout twice.
					if (sm_waitingOld.GetValueOrDefault() != value || sm_waitingOld.HasValue == false)
					{
						this._sm_waitOnLayout = value;
						var sm_waiting = this._sm_waitOnLayout;
						if (sm_waiting.GetValueOrDefault() && sm_waiting.HasValue)
						{
							// True shows the wait cursor and suspends layout; the matching false
							// resumes layout with a pending layout pass.
							this.sm_useWaitCursor = value;
							MethodInvoker suspendAction = () => this.SuspendLayout();
							if (this.InvokeRequired)
							{
								this.Invoke(suspendAction);
							}
							else
							{
								suspendAction.Invoke();
							}
							// Only with sm_useSystemLayoutSuspend is the additional system-level
							// suspend applied; the false branch releases it under the same
							// condition.
							if (this.sm_useSystemLayoutSuspend)
							{
								SystemFunctions.suspendLayout(this);
							}
						}
						else
						{
							this.sm_useWaitCursor = value;
							MethodInvoker resumeAction = () => this.ResumeLayout(true);
							if (this.InvokeRequired)
							{
								this.Invoke(resumeAction);
							}
							else
							{
								resumeAction.Invoke();
							}
							if (this.sm_useSystemLayoutSuspend)
							{
								SystemFunctions.resumeLayout(this);
							}
						}
					}
				}
			}
		}

		#endregion

		protected string _sm_settingGroupName;

		private IPlugin _sm_ownerPlugIn;



		[Description("Unter welchem Gruppennamen werden die Settings gespeichert")]
		[Browsable(true)]
		[Category("SocialMap")]
		[Localizable(true)]
		[DefaultValue(null)]
		public virtual string sm_settingGroupName
		{
			get { return this._sm_settingGroupName; }
			set { this._sm_settingGroupName = value; }
		}

		[Category("SocialMap")]
		[Localizable(true)]
		[Browsable(true)]
		[DefaultValue(null)]
		[Description("zu welchem plugin gehört der Dialog")]
		public IPlugin sm_ownerPlugIn
		{
			get { return this._sm_ownerPlugIn; }
			set { this._sm_ownerPlugIn = value; }
		}

		/// <summary>
		/// Makes the restore in sm_loadWindowSettings happen once per instance, even if sm_window
		/// is assigned again.
		/// </summary>
		private bool _userSettingsLoaded;
		private bool _sm_useUserSettings;

		#region Functions

		protected virtual void sm_saveWindowSettings()
		{
			// Saving needs data, a group name and sm_useUserSettings; if any is missing nothing is
			// written.
			if (this.sm_data == null)
			{
				return;
			}

			if (String.IsNullOrEmpty(this.sm_settingGroupName))
			{
				return;
			}

			if (!this.sm_useUserSettings)
			{
				return;
			}

			// Four integers are written under the group's names, for example "contacts.height",
			// "contacts.width", "contacts.left" and "contacts.top" for group "contacts".
			this.sm_data.sm_userData.SM_Set(this.sm_windowHeightSettingName , this.Height , this.sm_ownerPlugIn , false);
			this.sm_data.sm_userData.SM_Set(this.sm_windowWidthSettingName , this.Width , this.sm_ownerPlugIn , false);

			this.sm_data.sm_userData.SM_Set(this.sm_windowLeftSettingName , this.Location.X , this.sm_ownerPlugIn , false);
			this.sm_data.sm_userData.SM_Set(this.sm_windowTopSettingName , this.Location.Y , this.sm_ownerPlugIn , false);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string sm_windowHeightSettingName
		{
			get
			{
				return String.Format("{0}.height" , this.sm_settingGroupName);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string sm_windowWidthSettingName
		{
			get
			{
				return String.Format("{0}.width" , this.sm_settingGroupName);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string sm_windowLeftSettingName
		{
			get
			{
				return String.Format("{0}.left" , this.sm_settingGroupName);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string sm_windowTopSettingName
		{
			get
			{
				return String.Format("{0}.top" , this.sm_settingGroupName);
			}
		}


		protected virtual void sm_loadWindowSettings()
		{
			// The restore branch needs the same three conditions as saving; otherwise the dialog
			// is only centred over its window.
			if (this.sm_data != null && !String.IsNullOrEmpty(this.sm_settingGroupName) && this.sm_useUserSettings)
			{
				if (this._userSettingsLoaded)
				{
					return;
				}

				this._userSettingsLoaded = true;

				int width = -1 , heigth = -1 , left = -1 , top = -1;
				// isHeightOk covers width and height together; isHPosOk covers left and top
				// together.
				bool isHeightOk = false , isHPosOk = false;

				// Union of all screens, grown by 4 pixels on every side so a window sitting
				// slightly off-screen still passes.
				var sSret = SystemInformation.VirtualScreen;
				sSret.Inflate(4 , 4);

				// Size is accepted only when both values are read and each lies within the form's
				// minimum and maximum, where a zero limit means no limit.
				if (this.sm_data.sm_userData.sm_getAsInt(this.sm_windowHeightSettingName , this.sm_ownerPlugIn , out heigth) && this.sm_data.sm_userData.sm_getAsInt(this.sm_windowWidthSettingName , this.sm_ownerPlugIn , out width))
				{
					isHeightOk = true;
					if (this.MinimumSize.Width > 0)
					{
						if (width < this.MinimumSize.Width)
						{
							isHeightOk = false;
						}
					}
					if (this.MaximumSize.Width > 0)
					{
						if (width > this.MaximumSize.Width)
						{
							isHeightOk = false;
						}
					}
					if (this.MinimumSize.Height > 0)
					{
						if (heigth < this.MinimumSize.Height)
						{
							isHeightOk = false;
						}
					}
					if (this.MaximumSize.Height > 0)
					{
						if (heigth > this.MaximumSize.Height)
						{
							isHeightOk = false;
						}
					}
				}
				// Position is accepted only when both values are read and neither lies left of or
				// above the enlarged screen area.
				if (this.sm_data.sm_userData.sm_getAsInt(this.sm_windowLeftSettingName , this.sm_ownerPlugIn , out left) && this.sm_data.sm_userData.sm_getAsInt(this.sm_windowTopSettingName , this.sm_ownerPlugIn , out top))
				{
					isHPosOk = true;
					if (left < sSret.X)
					{
						isHPosOk = false;
					}
					if (top < sSret.Y)
					{
						isHPosOk = false;
					}
				}

				if (isHPosOk)
				{
					if (isHeightOk)
					{
						Rectangle newPosition = new Rectangle(left , top , width , heigth);

						// The whole saved rectangle must fit: with screens 0,0,1920x1080 (enlarged
						// to -4,-4,1928x1088), left -3, top 10, 800x600 is used; left -10 is
						// rejected. If any check fails the form keeps its default start position.
						if (sSret.Contains(newPosition))
						{
							this.StartPosition = FormStartPosition.Manual;
							this.Location = new Point(left , top);
							this.Size = new Size(width , heigth);
						}
					}
				}
			}
			else
			{
				if ((this.sm_window != null) && this.sm_window.Created)
				{
					// Centres inside the owning window's client area: width 1000, border 4 and
					// dialog width 294 give (1000 - 8 - 294) / 2 = 349, then x = window left + 4 +
					// 349.
					var x = (this.sm_window.Width - SystemInformation.FrameBorderSize.Width*2 - this.Width)/2;
					var y = (this.sm_window.Height - SystemInformation.FrameBorderSize.Height*2 - this.Height)/2;
					x = this.sm_window.Left + SystemInformation.FrameBorderSize.Width + x;
					y = this.sm_window.Top + SystemInformation.FrameBorderSize.Height + y;
					this.StartPosition = FormStartPosition.Manual;
					this.Location = new Point(x , y);
				}
			}
			// Runs in every case, including when nothing was restored or centred.
			this.BringToFront();
		}

		[Category("SocialMap")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool sm_useUserSettings
		{
			// Off by default, so window settings are neither restored nor saved unless a dialog
			// switches this on before sm_window is set.
			get { return this._sm_useUserSettings; }
			set { this._sm_useUserSettings = value; }
		}

		#endregion
	}
}
