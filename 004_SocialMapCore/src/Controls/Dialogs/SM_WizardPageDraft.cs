using SocialMap.Core.Controls.Maincontrols;

namespace SocialMap.Core.Controls.Dialogs
{
	/// <summary>
	/// Basisklasse der Seiten des SM_DialogWizard: jede Seite kennt ihren Index und den Index der
	/// nächsten Seite.
	/// </summary>
	public class SM_WizardPageDraft : SM_ControlDraft
	{
		/// <summary>
		/// Der Index dieser Seite im Wizard.
		/// </summary>
		public int ThisPage { get; set; }

		/// <summary>
		/// Der Index der Seite, die auf diese folgt.
		/// </summary>
		public int sm_nextPage { get; set; }

		/// <summary>
		/// Ist dies die erste Seite.
		/// </summary>
		public bool sm_isFirstPage { get; set; }

		/// <summary>
		/// Wird die nächste Seite im eigenen Thread erstellt.
		/// </summary>
		public bool sm_inOwnThread { get; set; }

		/// <summary>
		/// Lädt den Inhalt der Seite neu; Unterklassen füllen es.
		/// </summary>
		public virtual void Load_Page()
		{
		}

		/// <summary>
		/// Zeigt im Wizard die Seite sm_nextPage als nächste Seite an.
		/// </summary>
		/// <param name="deleteFollowingPages">die bisher folgenden Seiten zuvor entfernen</param>
		/// <param name="ownThread">die Seite im eigenen Thread erstellen</param>
		public void Do_Next_Page(bool deleteFollowingPages, bool ownThread)
		{
			SM_DialogWizard wizard = this.ParentForm as SM_DialogWizard;
			if (wizard == null)
			{
				return;
			}
			if (deleteFollowingPages)
			{
				wizard.Delete_Pages(this.ThisPage);
			}
			wizard.Next_Page(this.sm_nextPage, ownThread);
		}
	}
}
