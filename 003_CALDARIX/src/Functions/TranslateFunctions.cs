using System;
using System.Windows.Forms;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;

namespace CALDARIX.Functions
{
	/// <summary>
	/// Translation-Funktionen für jede Klasse
	/// </summary>
	public static class TranslateFunctions
	{
		/// <summary>
		/// Übersetzung benutzen?
		/// </summary>
		/// <param name="con"></param>
		/// <returns></returns>
		public static bool canUsetranslation(this ITranslate con)
		{
			// Translation is off in design mode, without a language instance, or when key or
			// namespace is empty; only then does the control's own flag decide.
			if (con == null)
			{ return false; }
			else if(SystemFunctions.isDesignMode)
			{ return false; }
			else if (!SystemFunctions.isDesignMode && Language.Instance() == null)
			{ return false; }
			else if (string.IsNullOrEmpty(con.translationKey) || string.IsNullOrEmpty(con.translationNameSpace))
			{ return false; }
			else
				return con.useTranslation;
		}
		/// <summary>
		/// Gibt den zusammengesetzten NameSpace+Key zurück
		/// </summary>
		/// <returns></returns>
		public static string combineNameSpaceAndKey(ITranslate con)
		{
			if (con == null)
				return string.Empty;

			return Language.combineNameSpaceAndKey(con.translationNameSpace, con.translationKey);
		}
		/// <summary>
		/// Gibt den Tooltip-Text dieser Sprache zurück
		/// </summary>
		/// <returns></returns>
		public static string getToolTip(this ITranslate con)
		{
			if (Language.Instance() == null)
				return combineNameSpaceAndKey(con);

			return Language.Instance().sm_getTooltipText2(combineNameSpaceAndKey(con));
		}
		/// <summary>
		/// Gibt den Text für diese Sprache zurück
		/// </summary>
		/// <returns></returns>
		public static string getText(this ITranslate con)
		{
			// Without a language instance the bare key is returned, while getToolTip returns
			// namespace plus key.
			if (Language.Instance() == null)
				return con.translationKey;

			return Language.Instance().sm_getText2(combineNameSpaceAndKey(con));
		}

		/// <summary>
		/// Gibt den alten Translation-key als neuen key zurück ansosnten false und die uebergebene Variable als out-Wert
		/// </summary>
		/// <param name="CheckableKey">zu prüfende variable</param>
		/// <param name="newKey">übergabe geprüfte variable</param>
		/// <returns>gibt den Wert true zurück wenn, die key-value unterschieden sind ansosnten false</returns>
		public static bool getTranslationKey(ITranslate con, string CheckableKey, out string newKey)
		{
			if (con == null)
				throw new NullReferenceException("ITranslate-control is null");

			if (string.IsNullOrEmpty(CheckableKey))
			{
				newKey = CheckableKey;
				return false;
			}

			// In design mode entered keys are lowercased and trimmed before comparison, and
			// leading and trailing dots are removed from the stored result.
			if (SystemFunctions.isDesignMode)
				CheckableKey = CheckableKey.ToLower().Trim();

			// True means the key differs from the control's current one and newKey should be
			// applied.
			if (CheckableKey != con.translationKey)
			{
				if (SystemFunctions.isDesignMode)
					newKey = CheckableKey.Trim(char.Parse("."));
				else
					newKey = CheckableKey;

				return true;
			}
			else
			{
				newKey = con.translationKey;
				return false;
			}
		}
		/// <summary>
		/// Gibt den alten Translation-key als neuen key zurück ansosnten false und die uebergebene Variable als out-Wert
		/// </summary>
		/// <param name="CheckableNamespace">zu prüfende variable</param>
		/// <param name="newNamespace">übergabe geprüfte variable</param>
		/// <returns>gibt den Wert true zurück wenn, die key-value unterschieden sind ansosnten false</returns>
		public static bool getTranslationNameSpace(ITranslate con, string CheckableNamespace, out string newNamespace)
		{
			if (con == null)
				throw new NullReferenceException("ITranslate-control is null");

			if (string.IsNullOrEmpty(CheckableNamespace))
			{
				newNamespace = CheckableNamespace;
				return false;
			}

			if (SystemFunctions.isDesignMode)
				CheckableNamespace = CheckableNamespace.ToLower().Trim();

			if (CheckableNamespace != con.translationNameSpace)
			{
				if (SystemFunctions.isDesignMode)
					newNamespace = CheckableNamespace.Trim(char.Parse("."));
				else
					newNamespace = CheckableNamespace;

				return true;
			}
			else
			{
				newNamespace = con.translationNameSpace;
				return false;
			}
		}
		/// <summary>
		/// Gibt einen teil bzw. den ganzen namespace des Entire textes zurück
		/// </summary>
		/// <param name="CheckableString"></param>
		/// <returns></returns>
		public static string getLanguageNamespace(string CheckableString)
		{
			if (string.IsNullOrEmpty(CheckableString))
				return string.Empty;

			// Without a separator the whole text is the namespace.
			int ind = CheckableString.LastIndexOf(Language.nameSpaceKeySeperator);
			return ind < 0 ? CheckableString : CheckableString.Substring(0, ind);
		}
		/// <summary>
		/// Gibt einen teil bzw. den ganzen key des Entire textes zurück
		/// </summary>
		/// <param name="CheckableString"></param>
		/// <returns></returns>
		public static string getLanguageKey(string CheckableString)
		{
			if (string.IsNullOrEmpty(CheckableString))
				return string.Empty;

			int ind = CheckableString.LastIndexOf(Language.nameSpaceKeySeperator);
			return CheckableString.Substring(ind + Language.nameSpaceKeySeperator.Length);
		}
	}
}
