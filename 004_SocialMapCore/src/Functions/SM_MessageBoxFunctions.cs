/*
 * Reports an exception to the user, giving simple exceptions a plain error box with their own
 * title and all others a detail dialog. Debug-only reports are skipped unless logging is on or a
 * debugger is attached.
 */
using System;
using CALDARIX.Functions;
using SocialMap.Core.Helpers;
using CALDARIX.Controls.Dialogs;
using SocialMap.Core.Controls.Dialogs;
using CALDARIX.Helpers;
using System.Diagnostics;
using System.Windows.Forms;

namespace SocialMap.Core.Functions
{
    public class SM_MessageBoxFunctions : MessageBoxFunctions
    {
        public static DialogResult showMessageBox(Exception exception, Boolean OnlyDebug)
        {
            // Ignore signals that no dialog was shown, so callers can tell a suppressed report
            // from a user's answer.
            if (OnlyDebug)
            {
                if (!(DebugLogbook.useLog) && !Debugger.IsAttached)
                    return DialogResult.Ignore;
            }

            if (!(DialogExceptionCALDARIX.validException(exception)))
                return DialogResult.Ignore;

            if (exception is SM_SimpleException)
            {
                return MessageBoxFunctions.showMessageBoxA(exception.Message, (exception as SM_SimpleException).title, MessageBoxenTypes.ErrorOK);
            }

            // The dialog is disposed as soon as ShowDialog returns, whatever the user clicks.
            using (SM_DialogException diag = new SM_DialogException())
            {
                diag.sm_onlyOnDebug = OnlyDebug;
                diag.sm_exception = exception;
                return diag.ShowDialog();
            }
        }

        public static DialogResult showMessageBox(Exception exception)
        {
            return showMessageBox(exception, false);
        }
    }
}
