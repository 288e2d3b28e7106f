#region

using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Data;
using SocialMap.Core.Functions.Registration;
using Language = CALDARIX.Helpers.Language;

#endregion

namespace SocialMap.Core.Controls.Maincontrols
{
	/// <summary>
	/// Basisklasse der SocialMap-Controls, das Gegenstück zu SM_DialogDraft für UserControls: sie
	/// erreichen über sm_window die Daten, die Sprache, die Lizenz und den CommandManager.
	/// </summary>
	public class SM_ControlDraft : UserControl
	{
		#region Felder

		private SM_Window _sm_window;
		protected string _sm_historyGuid;
		protected string _sm_caseGuid;
		protected bool _sm_useSystemLayoutSuspend;
		private bool? _sm_waitOnLayout;

		#endregion

		#region CTOR

		public SM_ControlDraft()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer , true);
		}

		#endregion

		#region Prop

		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual SM_Window sm_window
		{
			get { return this._sm_window; }
			set { this._sm_window = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("SocialMap")]
		[Browsable(false)]
		public virtual SM_Data sm_data
		{
			get
			{
				// Without a window there is no data.
				if (this.sm_window != null)
				{
					return this.sm_window.sm_data;
				}
				return null;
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
		[Browsable(false)]
		public LicenseHandler sm_license
		{
			get { return LicenseHandler.getInstance; }
		}

		/// <summary>
		/// Der CommandManager der aktuellen Perspektive, null ohne Fenster.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CommandManagerCALDARIX sm_commandManager
		{
			get
			{
				if (this.sm_window == null)
				{
					return null;
				}
				return this.sm_window.sm_commandManager.sm_get(this.sm_window.sm_currentPerspective);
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

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		[Category("SocialMap")]
		public bool sm_isDesigneMode
		{
			get { return SystemFunctions.isDesignMode; }
		}

		[Browsable(false)]
		[Localizable(true)]
		public bool sm_useWaitCursor
		{
			get
			{
				return this.UseWaitCursor;
			}
			set
			{
				if (!this.Disposing && !this.IsDisposed)
				{
					// Does nothing when the value is unchanged. The change is marshalled to the UI
					// thread.
					MethodInvoker action = delegate
					{
						if (this.UseWaitCursor == value)
						{
							return;
						}
						this.UseWaitCursor = value;
						this.Cursor = value ? Cursors.WaitCursor : Cursors.Default;
					};
					this.execute(action);
				}
			}
		}

		#endregion

		#region Other

		/// <summary>
		/// Führt die Aktion im Thread des Controls aus; nach dem Beginn des Dispose nicht mehr.
		/// </summary>
		public virtual void execute(MethodInvoker action)
		{
			if (action == null || this.Disposing || this.IsDisposed)
			{
				return;
			}
			if (this.InvokeRequired)
			{
				this.Invoke(action);
			}
			else
			{
				action.Invoke();
			}
		}

		protected void sm_addLanguageFile(string file)
		{
			if (this.sm_isDesigneMode)
			{
				return;
			}

			if (Language.Instance() != null)
			{
				Language.Instance().sm_loadFile(file);
			}
		}

		/// <summary>
		/// Lädt die Bestandteile des Controls; Unterklassen füllen es.
		/// </summary>
		public virtual void sm_loadComponents()
		{
		}

		#endregion

		#region Member_UserSetting

		[DefaultValue(false)]
		[Category("Darstellung")]
		public bool sm_useSystemLayoutSuspend
		{
			get { return this._sm_useSystemLayoutSuspend; }
			set { this._sm_useSystemLayoutSuspend = value; }
		}

		/// <summary>
		/// true hält das Layout an (mit Wartecursor), false setzt es fort. Jedes true braucht ein
		/// späteres false, damit SuspendLayout und ResumeLayout gepaart bleiben.
		/// </summary>
		[Category("CALDARIX")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool sm_waitOnLayout
		{
			get
			{
				return this._sm_waitOnLayout == true;
			}
			set
			{
				if (this.sm_isDesigneMode || this._sm_waitOnLayout == value)
				{
					return;
				}
				this._sm_waitOnLayout = value;
				this.sm_useWaitCursor = value;
				if (value)
				{
					this.execute(() => this.SuspendLayout());
					if (this.sm_useSystemLayoutSuspend)
					{
						SystemFunctions.suspendLayout(this);
					}
				}
				else
				{
					this.execute(() => this.ResumeLayout(true));
					if (this.sm_useSystemLayoutSuspend)
					{
						SystemFunctions.resumeLayout(this);
					}
				}
			}
		}

		#endregion
	}
}
