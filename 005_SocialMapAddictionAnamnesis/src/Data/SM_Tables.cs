namespace SocialMap.AddictionAnamnesis.Data
{
    /// <summary>
    /// Liste der in SoMaShisMa verwendeten Tabellen
    /// </summary>
    enum SM_Tables : byte
    {
        /// <summary>
        /// The members are numbered from zero in this order, so inserting or reordering one changes
        /// the byte values of those after it.
        /// </summary>
        addiction_groups,      
        addiction_types,
        addictions,
        addiction_units,
        addiction_history,
        addiction_rates,
        addiction_level,
        addiction_helps,
        addiction_help_history
    }

}
