/*
 * Describes a printing plugin that carries case data and a window, and can be shown normally or as
 * a dialog.
 */
using System;
using CALDARIX.Interfaces;
using SocialMap.Core.Interfaces;
using System.Windows.Forms;

namespace SocialMap.SocialMapPerspective2.Interfaces
{
    public interface IExtendedPrinting : IPlugin, ICaseData,  IDisposable, IxSocialMapPerspective, IWindow
    {
        void sm_show();

        DialogResult sm_showDialog();
    }
}
