/*
 * Shows the data sources dialog modally and sends it the Escape key from a WinForms timer, which
 * ticks inside the dialog's message loop. ShowDialog is expected to return Cancel, and the cancel
 * button is expected to carry its text from the loaded language.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Functions;
using Xunit;

namespace SocialMap.Tests.Core
{
    public class DataSourcesDialogTests
    {
        [Fact]
        public void EscapePressesTheWizardsCancelWhichClosesTheDataSourcesDialog()
        {
            // the texts in the program's folder (bin/, beside bin/tests)
            SM_Enviroment.setFolderLanguage(System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Language")));
            // Loads the texts before the dialog is created; the cancel text asserted at the end
            // depends on them.
            Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), true);
            using (SM_DialogDataSources2 dialog = new SM_DialogDataSources2())
            using (Timer timer = new Timer())
            {
                string cancelText = null;
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    // The timer may tick before the dialog shows, so it waits for Visible and then
                    // stops, so Escape is sent once.
                    if (dialog.Visible)
                    {
                        timer.Stop();
                        cancelText = ((Control)dialog.CancelButton).Text;
                        // ProcessDialogKey is not public, so it is called through reflection. On
                        // Escape the form presses its CancelButton.
                        typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { Keys.Escape });
                    }
                };
                timer.Start();
                // ShowDialog blocks until the timer's Escape closes the dialog, so both assertions
                // run after the tick.
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.Equal("Abbrechen", cancelText);
            }
        }
    }
}
