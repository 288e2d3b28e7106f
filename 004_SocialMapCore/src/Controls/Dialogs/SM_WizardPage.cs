using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SocialMap.Core.Controls.Maincontrols;
using SocialMap.Core.Interfaces.Wizard;

namespace SocialMap.Core.Controls.Dialogs
{
	/// <summary>
	/// Basisklasse aller SocialMap-Wizard-Seiten.
	/// </summary>
	public class SM_WizardPage : SM_ControlDraft
	{
		private System.ComponentModel.IContainer components = null;
		private List<IWizardFinishListener> listeners;
		private SM_Wizard _parentWizard;
		private bool _canFinish;
		private SM_WizardPage _nextPage;
		private SM_WizardPage _previousPage;

		/// <summary>
		/// Freigabe aller verwendeten Ressourcen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			// components is set only in InitializeComponent, so the null check covers a page
			// disposed without it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			base.AutoScaleMode = AutoScaleMode.Font;
		}
		#endregion Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public SM_WizardPage()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="wizard">Mutter-Wizard, das diese Klasse verwendet.</param>
		public SM_WizardPage(SM_Wizard wizard) : this()
		{
			// Chaining to this() runs InitializeComponent before the wizard is stored.
			this._parentWizard = wizard;
		}

		/// <summary>
		/// Ermittlung und Festlegung des Mutter-Wizards, in welchem 
		/// die Seiten platziert werden sollen.
		/// </summary>
		public SM_Wizard sm_parentWizard
		{
			get 
			{ 
				return this._parentWizard; 
			}
			set 
			{ 
				this._parentWizard = value; 
			}
		}

		/// <summary>
		/// Teilt den Listenern des <see cref="SM_WizardPage"/> mit, dass der Nutzer 
		/// den Wizard abgeschlossen hat.
		/// </summary>
		public virtual bool sm_finish()
		{
			// With no listeners registered, finishing counts as successful.
			bool result = true;
			if (this.listeners != null)
			{
				for (int i = 0; i < this.listeners.Count; i++)
				{
					// The && short-circuits, so once a listener returns false, later listeners are
					// no longer asked to finish. Listeners that implement IDisposable are
					// disposed below only when every listener finished.
					result = result && this.listeners[i].sm_finishWizard();
				}
				// Disposable listeners are disposed only after all of them finished successfully,
				// so they remain usable when finishing is attempted again.
				for (int i = 0; result && i < this.listeners.Count; i++)
				{
					if (this.listeners[i] is IDisposable)
					{
						(this.listeners[i] as IDisposable).Dispose();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Gibt <code>true</code> zurück, sofern der Nutzer den Wizard 
		/// ohne Anwenderinteraktion verlassen darf.
		/// </summary>
		public bool sm_canFinish
		{
			get
			{
				return this._canFinish;
			}
			set
			{
				this._canFinish = value;
			}
		}

		/// <summary>
		/// Gibt die nachfolgende Wizard-Seite zurück.
		/// </summary>
		public SM_WizardPage sm_nextPage
		{
			get
			{
				return this._nextPage;
			}
			set
			{
				this._nextPage = value;
			}
		}

		/// <summary>
		/// Gibt die vorhergehende Wizard-Seite zurück.
		/// </summary>
		public SM_WizardPage sm_previousPage
		{
			get
			{
				return this._previousPage;
			}
			set
			{
				this._previousPage = value;
			}
		}

		/// <summary>
		/// Hinzufügen eines weiteren <see cref="IWizardFinishListener"/> 
		/// für diesen <see cref="SM_WizardPage"/>.
		/// </summary>
		/// <param name="listener">Listener, der ergänzt werden soll.</param>
		public void sm_addWizardFinishListener(IWizardFinishListener listener)
		{
			// The list is created on the first registration; null means no listener has been added
			// yet.
			if (this.listeners == null)
			{
				this.listeners = new List<IWizardFinishListener>();
			}
			// Adding the same listener twice has no effect, so each one is notified and disposed
			// at most once per call.
			if (!this.listeners.Contains(listener))
			{
				this.listeners.Add(listener);
			}
		}

		/// <summary>
		/// Entfernt einen <see cref="IWizardFinishListener"/> von dieser Seite.
		/// </summary>
		/// <param name="listener">Listener, der entfernt werden soll.</param>
		public void sm_removeWizardinishListener(IWizardFinishListener listener)
		{
			// Before any registration the list is null, so there is nothing to remove.
			if (this.listeners != null && this.listeners.Contains(listener))
			{
				this.listeners.Remove(listener);
			}
		}
	}
}
