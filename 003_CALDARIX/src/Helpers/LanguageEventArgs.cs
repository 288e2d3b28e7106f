using System;

namespace CALDARIX.Helpers
{
	public class LanguageEventArgs : EventArgs
	{
		private string _languageKey;

		/// <summary>
		/// Eventhandling für Sprachänderungen.
		/// </summary>
		/// <param name="LanguageKey">Der Schlüssel der Sprache</param>
		public LanguageEventArgs(string LanguageKey)
		{
			// Stored unchanged, null included.
			this._languageKey = LanguageKey;
		}

		public string languageKey
		{
			get
			{
				return _languageKey;
			}
		}
	}
}
