/*
 * Declares the event signature whose sender is a CommandManagerCALDARIX instance.
 */
namespace CALDARIX.Helpers
{
    using CALDARIX.Interfaces;
    using System;

    public delegate void CommandManagerChanged(CommandManagerCALDARIX sender, EventArgs e);

}
