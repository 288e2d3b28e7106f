using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;

namespace SocialMap.Core.Interfaces.Exporters {
    /// <summary>
    /// Interface für die Exportikonektoren das es
    /// ermöglicht die Zeichenmethoden relativ am Canvas
    /// auszuführen nicht an den real werten
    /// </summary>
    public interface IExportingAndPrinting : IDisposable {
        /// <summary>
        /// Zeichnen des Seitenheaders
        /// </summary>
        /// <param name="text">Text vom Header</param>
        /// <param name="center">Header ist mittig?</param>
        /// <returns>Erfolg der Zeichenmethode</returns>
        bool DrawHeader(string text, bool center);
        /// <summary>
        /// Zeichnen eines Titels
        /// </summary>
        /// <param name="text">Text vom Titel</param>
        /// <param name="bild">Image</param>
        /// <param name="groesse">Groesse vom Image</param>
        /// <param name="ebene">Abstandseinheit von der Linken Seite</param>
        /// <returns>Erfolg der Zeichenmethode</returns>
        bool DrawTitle(String text, Image bild, Size groesse, int ebene);
        /// <summary>
        /// Das Event welches einem durch den PrintPageEventHandler zugeführt
        /// wird muss gesetzt werden.
        /// </summary>
        /// <param name="printeventargs">Eventargs</param>
        void Set_PrintPageEventArgs(PrintPageEventArgs printeventargs);
        /// <summary>
        /// Gibt das gesetzte Event des PrintPageEventHandlers zurück.
        /// </summary>
        /// <returns>Eventargs</returns>
        PrintPageEventArgs Get_PrintPageEventArgs();
        /// <summary>
        /// Zeichnen eines Gruppennamens z.B. für die EcoMap-Gruppennamen
        /// </summary>
        /// <param name="text">Text vom Gruppennamen</param>
        /// <param name="bild">Image</param>
        /// <param name="groesse">Groesse vom Image</param>
        /// <param name="ebene">Abstandseinheit von der Linken Seite</param>
        /// <returns>Erfolg der Zeichenmethode</returns>
        bool DrawGroupname(String text, Image bild, Size groesse, int ebene);
        /// <summary>
        /// Zeichnen eines Gruppennamens z.B. für die EcoMap-Gruppennamen
        /// </summary>
        /// <param name="text">Text vom Gruppennamen</param>
        /// <param name="ebene">Abstandseinheit von der Linken Seite</param>
        /// <returns>Erfolg der Zeichenmethode</returns>
        bool DrawGroupname(String text, int ebene);
        /// <summary>
        /// Zeichnen eines Strings
        /// </summary>
        /// <param name="text">Text des Strings</param>
        /// <param name="schriftart">Schriftart</param>
        /// <param name="position">Position bzw. Rechteck in welchem der String enthalten sein muss</param>
        /// <param name="brush">Wenn der Text ausgefüllt werden soll den Brush welcher die Füllung vornehmen soll</param>
        /// <param name="WithDebug">Hilfslinien werden mitgezeichnet</param>
        /// <returns>Erfolg der Zeichenmethode</returns>
        bool DrawString(String text, Font schriftart, RectangleF position, Brush brush, bool WithDebug);
        /// <summary>
        /// Zeichnen eines Strings bei dem die Publish position der String bestimmt.
        /// Position ist die PositionVon der Obere Linke Titel ecke wenn der Title durch LeftRight somit rechtsbündig gelesen wird
        /// So ist Position auch diese rechte Ecke. Bei Crette bzw. Eco ist es die Mitte.
        /// </summary>
        /// <param name="text">Text des Strings</param>
        /// <param name="schriftart">Schriftart</param>
        /// <param name="position">Position von der oberen Linken Ecke wenn der Titel ausgerichtet ist.</param>
        /// <param name="brush">Wenn der Text ausgefüllt werden soll den Brush welcher die Füllung vornehmen soll</param>
        /// <param name="WithDebug">Hilfslinien werden mitgezeichnet</param>
        /// <returns>Erfolg der Zeichenmethode</returns>
        bool DrawString(String text, Font schriftart, PointF position, Brush brush, bool WithDebug);

        /// <summary>
        /// Zeichnen eines Images
        /// </summary>
        /// <param name="bild">Image</param>
        /// <param name="position">Position bzw. Rechteck in welchem das Image enthalten sein muss</param>
        /// <param name="WithDebug">Hilfslinien werden mitgezeichnet</param>
        bool DrawImage(Image bild, RectangleF position, bool WithDebug);
        /// <summary>
        /// Jede Zeichnung welche durch diese Schnittstelle ausgeführt wird müsste
        /// An genau einer Stelle begrenzt werden können. Sei es durch den Text der in der Druckseite imer bleiben muss.
        /// Oder die Canvas Ränder der EcoMaps oder aber Sei es ein Bild oder die Zentrierung eines Titels hierfür
        /// gilt es ein Rechteck und die Einschränkungsverfahrensvorschrift zu setzen.
        /// OnlyFirstSite: Die Einschränkung wird nur auf die Erste Druckseite die aktuell zu zeichneten ist angewendet.
        /// AllSitesExpectFirstSite: Auf den nachfolgenden Seiten.
        /// AllSites: In beiden Fällen
        /// </summary>
        /// <param name="Begrenzung">die Begrenzung</param>
        /// <param name="limitation">Die EInschränkungsvorschrift</param>
        /// <param name="WithDebug">Hilfslinien werden mitgezeichnet</param>
        /// <returns>Erfolg der Zeichenmethode</returns>
        bool Set_LimitationRectangle(RectangleF Begrenzung, LimitationRectangle limitation, bool WithDebug);
        /// <summary>
        /// Erzeugt einen neue Positionsreferenz welcher relativ zur Linken Seiten mit 0 und deren 1 durch 
        /// Wertbereiche gekennzeichnet wird. InProcentX 0 ist am Anfang der Seite und +1 am Ende der Seite
        /// in Y Richtung (InProcentY) ist der Nullpunkt das Oberen Seite.
        /// </summary>
        /// <param name="InProcentX">Distanz vom linken Seitenrand also in Prozent</param>
        /// <param name="InProcentY">Distanz vom oberen Seitenrand also in Prozent</param>
        /// <param name="Location">Positionsreferenz</param>
        /// <returns>Erfolg der Zeichenmethode</returns>
        bool CreateLocation(object InProcentX, object InProcentY, out PointF Location);
        /// <summary>
        /// Strings müssen Aligeniert werden in der Regel Zentriert. Da das ganze jedoch zueiterst distributiv erfolgt
        /// So muss man für das RightLayouten oder Crette also zum Zwecke der Center bzw. LeftRights Titelüberschriften
        /// einen Verantwortlichen berechnen welchen Dann durch diese Methode die gewünschten X - Koordinaten erhält
        /// </summary>
        /// <param name="location">Alte Positionsreferenz</param>
        /// <param name="text">Text dessen Länge bestimmt wird</param>
        /// <param name="schriftart">Schriftart</param>
        /// <param name="alignment">StringAligent bzw. Textformatflags in der Anwendungsmaschiene als String gesendet</param>
        /// <returns>Neue Positionsreferenz</returns>
        PointF AligmentToLocation(PointF location, string text, Font schriftart, object alignment);
        /// <summary>
        /// Zeichnungsmethode für eine Linie vom Koordinatenpunkt start zum Koorinaten
        /// punkt Ende mit einem Stift in englisch pen
        /// </summary>
        /// <param name="stift">Der Zeichner bzw. Stift mit welchem die Linie zu zeichnen ist</param>
        /// <param name="start">SelbstErkärend</param>
        /// <param name="ende">SelbstErkärend</param>
        /// <param name="WithDebug">Hilfslinien werden mitgezeichnet</param>
        /// <returns>Erfolg der Zeichenmethode</returns>
        bool DrawLine(Pen stift, PointF start, PointF ende, bool WithDebug);
        /// <summary>
        /// Sets the point where body content starts. The Draw* methods that flow down the page
        /// continue from it.
        /// </summary>
        void Set_ContentStartPosition(PointF Start);
        /// <summary>
        /// Font and color used for the flowing content calls that follow, such as DrawStringPair
        /// and DrawDataTable.
        /// </summary>
        void Set_ContentFont(Font font, Color fontcolor);

        /// <summary>
        /// Draws one description and value row indented by ebene. ThirdPartyContent marks values
        /// that come from an external system.
        /// </summary>
        bool DrawStringPair(string description, string value, int ebene, bool ThirdPartyContent);
        /// <summary>
        /// Moves the content position down by the given number of empty lines; fractions such as
        /// 0.5 are allowed.
        /// </summary>
        void DrawBlankLine(float WieViele);
        /// <summary>
        /// Draws a horizontal separator line across the content area.
        /// </summary>
        void DrawStripLine();
        /// <summary>
        /// Prints a table under a description. AktuelleSeite passes in the current page so the
        /// output can continue onto new pages.
        /// </summary>
        void DrawDataTable(string description, string parentguid, DataTable dt, int AktuelleSeite, int ebene);
        /// <summary>
        /// Beginnt ein neue Seite und wirft die Neue Seiten Eventargs.
        /// Dazu springt der XPosition pointer wieder zurück auf den Anfang der Seite.
        /// </summary>
        void NexSite();
        /// <summary>
        /// Current page number. It goes up with each NexSite call.
        /// </summary>
        int Get_CurrentSite();
    }
    /// <summary>
    /// Zeichnungseinschränkung..
    /// </summary>
    public enum LimitationRectangle {
        /// <summary>
        /// Nur auf der ersten Seite
        /// </summary>
        OnlyFirstSite,
        /// <summary>
        /// Auf allen Seiten ausschießlich auf der ersten Seite
        /// </summary>
        AllSitesExpectFirstSite,
        /// <summary>
        /// Nur auf allen Seiten
        /// </summary>
        AllSites,
        /// <summary>
        /// Im Grunde nur eine Faszade.
        /// </summary>
        None
    }
}
