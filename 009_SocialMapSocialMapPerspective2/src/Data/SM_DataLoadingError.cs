/*
 * Handler signature that passes the loading action, both guids, the thrown Exception and a
 * CancelEventArgs.
 */
using System;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_DataLoadingError(SM_LoadingActions LoadingActions, string caseguid, string historyguid, Exception error, System.ComponentModel.CancelEventArgs e);
}
