/*
 * Maps a message kind onto a button set, icon and default button, and shows a standard Windows
 * Forms message box, returning the button the user chose. The overloads differ only in how they
 * get the text: they build a language identifier, fetch the text and title from Language,
 * optionally fill in placeholders, and all end in showMessageBoxA.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using CALDARIX.Helpers;

namespace CALDARIX.Functions
{
	public class MessageBoxFunctions
	{
		/// <summary>
		/// The constructor is protected and every member is static, so the class is used through
		/// its static methods.
		/// </summary>
		protected MessageBoxFunctions()
		{}

		/// <summary>
		/// Each question or warning kind with several buttons makes the last button the default (No
		/// for yes/no, Cancel for yes/no/cancel), so pressing Enter does not confirm. Any kind not
		/// listed here gets the final branch.
		/// </summary>
		private static void getMessageBoxUtils(MessageBoxenTypes typ, out MessageBoxButtons Messageboxbuttons, out MessageBoxIcon Messageboxicon, out MessageBoxDefaultButton Messageboxdefaultbutton)
		{
			if (typ == MessageBoxenTypes.QuestionYesNo)
			{
				Messageboxbuttons = MessageBoxButtons.YesNo;
				Messageboxicon = MessageBoxIcon.Question;
				Messageboxdefaultbutton = MessageBoxDefaultButton.Button2;
			}
			else if (typ == MessageBoxenTypes.QuestionYesNoCancel)
			{
				Messageboxbuttons = MessageBoxButtons.YesNoCancel;
				Messageboxicon = MessageBoxIcon.Question;
				Messageboxdefaultbutton = MessageBoxDefaultButton.Button3;
			}
			else if (typ == MessageBoxenTypes.QuestionOKCancel)
			{
				Messageboxbuttons = MessageBoxButtons.OKCancel;
				Messageboxicon = MessageBoxIcon.Question;
				Messageboxdefaultbutton = MessageBoxDefaultButton.Button2;
			}
			else if (typ == MessageBoxenTypes.ErrorOK)
			{
				Messageboxbuttons = MessageBoxButtons.OK;
				Messageboxicon = MessageBoxIcon.Error;
				Messageboxdefaultbutton = MessageBoxDefaultButton.Button1;
			}
			else if (typ == MessageBoxenTypes.WarningOk)
			{
				Messageboxbuttons = MessageBoxButtons.OK;
				Messageboxicon = MessageBoxIcon.Warning;
				Messageboxdefaultbutton = MessageBoxDefaultButton.Button1;
			}
			else if (typ == MessageBoxenTypes.WarningYesNo)
			{
				Messageboxbuttons = MessageBoxButtons.YesNo;
				Messageboxicon = MessageBoxIcon.Warning;
				Messageboxdefaultbutton = MessageBoxDefaultButton.Button2;
			}
			else
			{
				// Fallback for every other kind, including OK as passed by the short overloads:
				// one OK button with an information icon.
				Messageboxbuttons = MessageBoxButtons.OK;
				Messageboxicon = MessageBoxIcon.Information;
				Messageboxdefaultbutton = MessageBoxDefaultButton.Button1;
			}
		}

		public static DialogResult showMessageBoxA(string MessageBoxText, string MessageBoxTitle, MessageBoxenTypes MessageBoxType)
		{
			MessageBoxButtons Messageboxbuttons;
			MessageBoxIcon Messageboxicon;
			MessageBoxDefaultButton Messageboxdefaultbutton;

			getMessageBoxUtils(MessageBoxType, out Messageboxbuttons, out Messageboxicon, out Messageboxdefaultbutton);

			return MessageBox.Show(MessageBoxText, MessageBoxTitle, Messageboxbuttons, Messageboxicon, Messageboxdefaultbutton);
		}

		public static DialogResult showMessageBox(string LanguageKey, string LanguageNameSpace, MessageBoxenTypes MessageBoxType, Hashtable Replacements)
		{
			// The identifier is namespace, dot, key; for example, key Save in namespace Dialogs
			// becomes Dialogs.Save.
			return showMessageBox(LanguageNameSpace + "." + LanguageKey, MessageBoxType, Replacements);
		}

		public static DialogResult showMessageBox(string LanguageKey, string LanguageNameSpace, MessageBoxenTypes MessageBoxType)
		{
			return showMessageBox(LanguageNameSpace + "." + LanguageKey, MessageBoxType, new string[]{});
		}

		public static DialogResult showMessageBox(string LanguageIdentifier, MessageBoxenTypes MessageBoxType, Hashtable Replacements)
		{
			string MessageBoxText = Language.Instance().SM_GetText(LanguageIdentifier, Replacements);
			// The box title is the tooltip text stored under the same identifier as the message
			// text.
			string MessageBoxTitle = Language.Instance().SM_GetToolTipText(LanguageIdentifier, Replacements);

			return showMessageBoxA(MessageBoxText, MessageBoxTitle, MessageBoxType);
		}

		public static DialogResult showMessageBox(string LanguageIdentifier, MessageBoxenTypes MessageBoxType, params string[] Replacements)
		{
			string MessageBoxText = Language.GetText(LanguageIdentifier);
			string MessageBoxTitle = Language.GetToolTipText(LanguageIdentifier);
			
			// String.Format runs only when replacements are given, so text without arguments is
			// shown as it is. With arguments, both text and title are formatted; for example,
			// Delete {0}? with a.txt becomes Delete a.txt?.
			if (Replacements != null && Replacements.Length > 0)
				return showMessageBoxA(String.Format(MessageBoxText, Replacements), String.Format(MessageBoxTitle, Replacements), MessageBoxType);
			else
				return showMessageBoxA(MessageBoxText, MessageBoxTitle, MessageBoxType);
		}

		public static DialogResult showMessageBox(string LanguageIdentifier, MessageBoxenTypes MessageBoxType)
		{
			return showMessageBox(LanguageIdentifier, MessageBoxType, new string[] {});
		}

		public static DialogResult showMessageBox(int MessageId, MessageBoxenTypes MessageBoxType)
		{
			// A numeric id maps to the identifier message followed by the number, so 42 becomes
			// message42.
			return showMessageBox("message" + MessageId, MessageBoxType, new string[] { });
		}

		public static DialogResult showMessageBox(string LanguageIdentifier)
		{
			return showMessageBox(LanguageIdentifier, MessageBoxenTypes.OK, new string[] {});
		}

		public static DialogResult showMessageBox(int MessageId)
		{
			return showMessageBox("message" + MessageId, MessageBoxenTypes.OK, new string[] { });
		}
	}
}
