using System.Collections.Generic;
using CALDARIX.Helpers;
using SocialMap.Core.Interfaces;

namespace SocialMap.Core.Data.Tables.Managers
{
    /// <summary>
    /// Verwaltet je Perspektive einen eigenen CommandManager (Rückgängig/Wiederholen).
    /// </summary>
    public class SM_CommandManager
    {
        private readonly Dictionary<IPerspectivePlugin, CommandManagerCALDARIX> _sm_commandManagers = new Dictionary<IPerspectivePlugin, CommandManagerCALDARIX>();

        /// <summary>
        /// Liefert den CommandManager der Perspektive; beim ersten Aufruf wird er angelegt.
        /// </summary>
        /// <returns>null ohne Perspektive</returns>
        public CommandManagerCALDARIX sm_get(IPerspectivePlugin perspective)
        {
            if (perspective == null)
            {
                return null;
            }
            CommandManagerCALDARIX manager;
            if (!_sm_commandManagers.TryGetValue(perspective, out manager))
            {
                manager = new CommandManagerCALDARIX();
                _sm_commandManagers.Add(perspective, manager);
            }
            return manager;
        }
    }
}
