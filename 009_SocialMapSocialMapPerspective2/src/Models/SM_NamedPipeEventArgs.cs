/*
 * Carries a tab page, together with a suggested file name, an extension and a path, to event
 * handlers.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using System;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_NamedPipeEventArgs : EventArgs
    {
        public SM_NamedPipeEventArgs(SM_SocialMapTabPageDraft TabPage, string FileNameSuggestion, string FileExtension, string FilePath)
        {
            sm_tabPage = TabPage;
            sm_fileExtension = FileExtension;
            sm_fileName = FileNameSuggestion;
            sm_filePath = FilePath;
        }

        /// <summary>
        /// Only the file name has a public setter, so handlers can replace the suggestion; the
        /// other values are fixed at construction.
        /// </summary>
        public string sm_fileName { get; set; }
        public string sm_filePath { get; private set; }
        public string sm_fileExtension { get; private set; }
        public SM_SocialMapTabPageDraft sm_tabPage { get; private set; }
    }
}
