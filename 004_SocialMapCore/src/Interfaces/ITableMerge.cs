namespace SocialMap.Core.Interfaces
{
    /// <summary>
    /// Interface wird verwendet um Datatables bzw. Sets miteinander zu verknüpfungen
    /// </summary>
    public interface ITableMerge
    {
        /// <summary>
        /// Gibt die zusammengefügte tabelle zurück
        /// </summary>
        /// <returns></returns>
        System.Data.DataSet sm_getMergedTable(string caseGuid, string historyGuid);
        /// <summary>
        /// Gibt die zusammengefügte tabelle zurück
        /// </summary>
        /// <returns></returns>
        System.Data.DataSet sm_getMergedTable(string caseGuid);
        /// <summary>
        /// Gibt die zusammengefügte tabelle zurück
        /// </summary>
        /// <returns></returns>
        System.Data.DataSet sm_getMergedTable();
    }
}
