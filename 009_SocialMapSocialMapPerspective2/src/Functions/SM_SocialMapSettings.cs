namespace SocialMap.SocialMapPerspective2.Functions
{
    /// <summary>
    /// Ein EnumTyp, mit dem systeminterne Einstellungen abgefragt oder gesetzt werden können
    /// </summary>
    public enum SM_SocialMapSettings : byte
    {
        /// <summary>
        /// Der Standardschriftartenname, welcher für die Objekte verwendet wird
        /// </summary>
        WorkAreaFontName,
        /// <summary>
        /// Der Standardschriftartengröße, welcher für die Objekte verwendet wird
        /// </summary>
        WorkAreaFontSize,
        /// <summary>
        /// Der Standardschriftartenstyle, welcher für die Objekte verwendet wird
        /// </summary>
        WorkAreaFontStyle,
        /// <summary>
        /// Zeigt das Todesdatum an den Objekten im Arbeitsbereich an
        /// </summary>
        ShowDeathDateOnObjekts,
        /// <summary>
        /// Zeigt das Geburtsdatum an den Objekten im Arbeitsbereich an
        /// </summary>
        ShowBirthdateOnObjekts,
        /// <summary>
        /// Zeigt das Alter im Arbeitsbereich an
        /// </summary>
        ShowAgeOnObjekts,
        /// <summary>
        /// Zeigt das 3. Statefeld an den Relationslinien im Arbeitsbereich an
        /// </summary>
        RelationLineStateSize,
        /// <summary>
        /// Aktiviert das Einfügen von Containern in Container
        /// </summary>
        UseContainerInContainer,
        /// <summary>
        /// Automatisch Export schreiben beim speichern eines Dokuments
        /// </summary>
        ExportOnSave,
        /// <summary>
        /// Zeige das Zeichen ** an einem Objekt, wenn es Hypothese zu diesem gibt
        /// </summary>
        ShowHypothesisDimensionPointOnObjekts,
        /// <summary>
        /// Zeige das Zeichen ** an einem Container, wenn es Hypothese zu diesem gibt
        /// </summary>
        ShowHypothesisDimensionPointOnContainer,
        /// <summary>
        /// Zeige das Zeichen ** an einem Objekt, wenn es Ergebnis zu diesem gibt
        /// </summary>
        ShowResultsDimensionPointOnObjekts,
        /// <summary>
        /// Zeige das Zeichen ** an einem Container, wenn es Ergebnisse zu diesem gibt
        /// </summary>
        ShowResultsDimensionPointOnContainer,
        /// <summary>
        /// Zeige das Zeichen ** an einem Objekt, wenn es Ereignisse zu diesem gibt
        /// </summary>
        ShowEventsDimensionPointOnObjekts,
        /// <summary>
        /// Zeige das Zeichen ** an einem Container, wenn es Ereignisse zu diesem gibt
        /// </summary>
        ShowEventsDimensionPointOnContainer,
        /// <summary>
        /// Zeige das Zeichen ** an einem Objekt, wenn es Daten zu diesem gibt
        /// </summary>
        ShowDataDimensionPointOnObjekts,
        /// <summary>
        /// Zeige das Zeichen ** an einem Container, wenn es Daten zu diesem gibt
        /// </summary>
        ShowDataDimensionPointOnContainer,
        /// <summary>
        /// Bei dieser Option können emotionale beziehungen im Arbeitsfenster als Linie im Genogram und beim Drucken angezeigt werden
        /// </summary>
        ShowEmotionalRelationOnGenogram,
        /// <summary>
        /// Blendet beim Löschen ein Objekt auch die Beziehungen für dieses Objekt aus
        /// </summary>
        HideRelationsOnDelete,
        /// <summary>
        /// Bei dieser Option kann seetzt man das Verhalten beim Löschen eines Objektes im Arbeitsfenster
        /// </summary>
        ElementDeleteOption,
        /// <summary>
        /// Aktiviert das Thread Verfahren in der Anwendung
        /// </summary>
        AllowThreading,
        /// <summary>
        /// Zeigt die Anzeige der Datumsangaben im Arbeitsfenster an
        /// </summary>
        DateFormat,
        /// <summary>
        /// Erstellt eine BeziehungsKopie, wenn ein Objekt eingefügt wird
        /// </summary>
        CreateCopyRelationOnPasteObjekt,
        /// <summary>
        /// Diese Option kann festlegen, ob und wie Daten für eine Beziehung angezeigt werden sollen oder nicht
        /// </summary>
        MultipleRelationData,

        /// <summary>
        /// Durch diese Option kann das KontextMenü, das im Eigenschaftenfenster angezeigt wird, definiert werden
        /// </summary>
        ShowActionMenuItems
    }
}
