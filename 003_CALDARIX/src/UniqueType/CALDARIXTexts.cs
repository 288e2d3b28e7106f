namespace CALDARIX.UniqueType
{
    /// <summary>
    /// Language identifiers of general messages (namespace "caldarix.texts"), e.g. for
    /// MessageBoxFunctions.showMessageBox(CALDARIXTexts.xxx). The entries belong in a .lang.xml file
    /// that the program loads.
    /// </summary>
    public static class CALDARIXTexts
    {
        public const string Diese_Funktion_steht_in_dieser_Version_nicht_zur_Verfuegung = "caldarix.texts.functionnotavailable";

        public const string Das_Dokument_muss_zunaechst_geschlossen_werden = "caldarix.texts.closedocumentfirst";
    }
}
