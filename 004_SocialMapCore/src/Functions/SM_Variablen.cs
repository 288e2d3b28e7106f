using System;
using System.Drawing;
using System.Threading;
using CALDARIX.Helpers;

namespace SocialMap.Core.Functions
{
    /// <summary>
    /// Holds process-wide defaults. Fields marked static and not const can be changed at run time,
    /// and every reader sees the change. Const values are compiled into every caller, so changing
    /// one needs a rebuild of those callers.
    /// </summary>
    public class SM_Variablen
    {
        public const String MANUELS_ADMIN_FILENAME = "SocialMap Administrationshandbuch.pdf";
        public const String MANUELS_USER_FILENAME = "SocialMap Handbuch.pdf";

        /// <summary>
        /// The private constructor prevents instances. All members are static or const.
        /// </summary>
        private SM_Variablen()
        {
        }

        #region settings_default

        public const Boolean DEFAULT_CREATE_COPY_RELATION_ON_PASTE_OBJEKT = false;


        public const Boolean DEFAULT_CHECK_APPLICATION_UPDATE_ON_START = true;



        /// <summary>
        /// This is kept as an ISO-style text date, so it sorts and compares as a string in
        /// year-month-day order.
        /// </summary>
        public const String      UNLIMITED_REGISTRATION_DATE                       = "9999-12-31";

        public const String      WINDOW_START_PERSPECTIVITY        = "socialmapperspectivewpf";                             //Standardperspektive


        public static Boolean     PROPERTYPANEL_USE_ROWCOLORS                                     = true;                            //Ob Zeilenfärben im Eigenschaftsfenster aktiv sind
        /// <summary>
        /// This colour only takes effect when PROPERTYPANEL_USE_ROWCOLORS is true.
        /// </summary>
        public static Color       PROPERTYPANEL_SECOND_ROWCOLOR                                   = Color.FromArgb(248, 247, 248);   //Zweite Zeilenfarbe (erst mit Option "PROPERTYPANEL_USE_ROWCOLORS true")

        public static Boolean     DEFAULT_ALLOW_THREADING                                         = false;   //(um andere SocialMap Instanzen nicht zu blockieren) - Ob SocialMap Vorgänge von anderen Instanzen blockieren darf
        public static Boolean     CURRENT_USE_THREADING                                           = false;   //(um andere SocialMap Instanzen nicht zu blockieren) - Ob SocialMap Vorgänge von anderen Instanzen blockieren darf
        public static ThreadPriority PROPERTYWINDOW_OWNTHREAD_PRIORITY                            = ThreadPriority.BelowNormal;

        /// <summary>
        /// This is a single shared Pen. Callers must not dispose it or change its colour or width,
        /// because every dialog draws with the same instance.
        /// </summary>
        public static Pen         DIALOGS_SEPERATORLINE                             = new Pen(SystemColors.ControlLight, 1);//Verwendet für Dialoge als Seperatorlinie (Beispiel: Anwendungseinstellungen/Eigenschaftenfenster)

        public static Size DEFAULT_ELEMENTS_ICON_SIZE = new Size(16, 16);



        public const Boolean     DEFAULT_SHOW_MENU_ACTIONS            = false;                                              //Ob Menüpunkt anzeigen für Aktionen (z.b zentriere object im Genogramm) angezeigt werden

        public static Boolean DEFAULT_ALLOW_CONTAINER_IN_CONTAINER = false;                      //Ob Container in Containern angelet werden dürfen
        public static Boolean DEFAULT_ALLOW_MULTIPLE_RELATION_DATA = true;                       //Erlaube mehrer Verbindungen zwichen Objekten (Genogrammdaten)

        public static Boolean DEFAULT_ALLOW_CONTAINER_IN_OBJEKTSGROUPS = true;                   //Ob Container im Objektgruppen verschoben darf

        //Größenautomatik von Bilder etc im Object
        public const float DEFAULT_OBJECTS_DRAWING_DATA_SCALE_FACTOR = 0.5f;                    //Größe von Bilder etc innerhalb von Objekte anpassen (im Verhältnis zur Genogramm-Container)

        public const Boolean POPUP_HIDE_ON_OK                = false;                            //Popupfenster beim bestätigen nicht schließen

        #endregion

        #region General

           public const String WWW_SOCIALMAP_ADDRESS     = "http://www.vendor.example";
           public const String WWW_SOCIALMAP_BUY_ADDRESS = "http://www.vendor.example/buy.php";

        #endregion General

        //Default Standardvariablen
        #region Common (CALDARIX)

         public const int DEFAULT_OBJECTEXPLORER_IMAGESIZE                                           = 50;                                                 //50x50 Bild
         /// <summary>
         /// Given in hours. 48 means cases opened within the last two days are marked.
         /// </summary>
         public const int DEFAULT_MARK_LAST_CASES_IN_OPEN_WINDOW_TIMESPAN                            = 48;                                               //48 Stunden (2 Tage)



        #endregion Common

        //Farben
        #region Colors
        public static Color COLOR_MOUSEOVER = Color.FromArgb(239, 202, 171);  //Hellorange
        public static Color COLOR_OVERLAY = Color.FromArgb(177, 54, 45);  //Weinrot
        public static Color COLOR_MOUSEDOWN = Color.FromArgb(224, 155, 98);  //Orange

        public static Color COLOR_THIRDPARTY_CONTENT = Color.DarkRed;                                   //(Dunkelrot) Hervorhebung für Inhalte, die nicht vom Herausgeber der Onlineveröffentlichung stammen               
        /// <summary>
        /// This is plain blue with alpha 255, so it is fully opaque.
        /// </summary>
        public static Color COLOR_TREEVIEW_NEWNODES   = Color.FromArgb(255, 0, 0, 255);                       //Blau - sind hauptsächlich für den (Connector.ExportTreeView)
        public static Color COLOR_TREEVIEW_HIDENODES  = Color.Green;                                    //Grün - Farben sind hauptsächlich für den (Connector.ExportTreeView)
        public static Color COLOR_TREEVIEW_IMPORTEDNODES = Color.Orange;                                  //Orange - Farben sind hauptsächlich für den (Connector.ExportTreeView)
             
        public static Color COLOR_OBJEKTE_DIMPOINT_DATA_DARK = Color.Red;                                 //Roter Dimensionspunkt
        public static Color COLOR_OBJEKTE_DIMPOINT_HYPOTHESIS_DARK = Color.Blue;                                //Blauer Dimensionspunkt
        public static Color COLOR_OBJEKTE_DIMPOINT_RESULTS_DARK = Color.Green;                                 //Grüner Dimensionspunkt
        public static Color COLOR_OBJEKTE_DIMPOINT_EVENTS_DARK = Color.Brown;                                       //Brauner Dimensionspunkt


        /// <summary>
        /// This is an opaque dark blue, 0,0,176, which is the end marker of a dimension line.
        /// </summary>
        public static Color COLOR_LINES_DIMPOINT_END_DARK = Color.FromArgb(255, 0, 0, 176);         // Dunkel Blau - Ende von Dimension
        /// <summary>
        /// This is an opaque olive, 121,121,0, which is the start marker of a dimension line.
        /// </summary>
        public static Color COLOR_LINES_DIMPOINT_START_DARK = Color.FromArgb(255, 121, 121, 0);           // Beginn von Dimension

        public static Color COLOR_HELPER_DIMPOINT_MISSON_DARK = Color.CornflowerBlue;                       //Blauer Hilfsdimensionspunkt

        public static Color COLOR_WORKAREA_BACKGROUND = Color.FromArgb(250, 250, 250);                             //Hintergrundfarbe des Genogramms (workarea)
        public static Color COLOR_PROPERTYWINDOW_BACKGROUND = Color.FromArgb(250, 250, 250);                             //Hintergrundfarbe des Eigenschaftsfensters (propertywindow)
        public static Color COLOR_OBJECTEXPLORER_BACKGROUND = Color.FromArgb(250, 250, 250);                             //Hintergrundfarbe des Objektexplorer (objectexplorer)
        public static Color COLOR_GENOGRAM_BACKGROUND       = Color.FromArgb(250, 250, 250);                             //Hintergrundfarbe des Genogramm (genogram)

        public static Color COLOR_LINES_PROVISORILY = Color.DarkGray;                                       //Provisorische Verbindung (gestrichelt) von Objekten - DarkGray

  
        public static Color COLOR_WINDOWCONTROLS_BACKCOLOR = Color.FromArgb(233, 147, 55);                         //Orange - Hintergrunf von WindowControlle (TopBar) 
        public static Color COLOR_WINDOWCONTROLS_MOUSEOVER = Color.FromArgb(255, 146, 36);                          //Dunkelorange - Hover eines WindowControls (WindowTitlebar-Button)
        public static Color COLOR_WINDOWCONTROLS_BUTTON = Color.FromArgb(255, 236, 217);                          //Hellorange - Hintergrundfarbe des TaskbarButtons (bei einem Window selektiert) 
        public static Color COLOR_WINDOWCONTROLS_TITLE = Color.FromArgb(255, 230, 230, 230);                     //Standardfarbe der TaskbarButtons
        public static Color COLOR_WINDOWCONTROLS_TITLE_SELECTED = Color.White;             //Farbe des Taskbar-Buttons (wenn dieser selektiert wird) 

        //Farben, die für die Linien verwendet werden
        public static Pen DEFAULT_OBJEKTS_INDEX_PEN
        {
            // The pen is created lazily on first access and then cached for the life of the
            // process. There is no lock, so two threads reading it at the same time could each
            // create one.
            get
            {
                if (_DEFAULT_OBJEKTS_INDEX_PEN == null)
                {
                    _DEFAULT_OBJEKTS_INDEX_PEN = new Pen(Color.Black, 2);
                    // With Inset alignment the 2-pixel stroke is drawn inside the shape's bounds,
                    // so the outline does not grow the drawn area.
                    _DEFAULT_OBJEKTS_INDEX_PEN.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                    _DEFAULT_OBJEKTS_INDEX_PEN.MiterLimit = 0;
                }
                // Callers must not dispose this pen. A later read would return the disposed
                // instance, because the field is only refilled when it is null.
                return _DEFAULT_OBJEKTS_INDEX_PEN;
            }
        }
        private static Pen _DEFAULT_OBJEKTS_INDEX_PEN = null;

        public static Pen DEFAULT_DIMENSION_POINT_PEN
        {
            get
            {
                // Pens.Black is a system-owned stock pen and must not be disposed or modified.
                return Pens.Black;
            }
        }


         #endregion Colors

        //Größe eines Objektes (im Verhältnis zur Generatuonale Größe. Wenn Faktor 1 ist, sind Generationsgröße und Objektsgröße gleich!
        public const float OBJEKTS_INDEX_SCALE_FACTOR = 1.2f;

        #region Linien

            public static int GENERATIONLINES_DISTANCE = 270;                               //Größe der Linien
            /// <summary>
            /// Added to GENERATIONLINES_DISTANCE when two lines share a Y value. With 270 + 4, the
            /// second line is drawn at 274, so it stays fully visible.
            /// </summary>
            public static int GENERATIONLINES_ADD_DISTANCE_IF_SAME_Y = 4;                       //Wenn Linien am gleichen Y-Value angezeigt werden (GENERATION_SAME_SPOUSES) muss diese Größer sein, da diese sonst nicht ganz angezeigt wird (also 1. Linie ist X=270 und 2. Y=270. Wenn die 2. den Wert 274 bekommt, ist sie WIRLICH angezeigt
            public static bool GENERATIONLINES_CREATE_STANDARDLINES = true;                       //Standardlines anlegen
            public static bool GENERATIONLINES_CREATE_STANDARDLINES_FROM_OBJEKT = true;                       //Standardlines nur von Objekt anlegen

            /// <summary>
            /// With Winding fill, overlapping sub-paths are filled completely. Alternate fill would
            /// leave holes where they overlap.
            /// </summary>
            public static System.Drawing.Drawing2D.FillMode DEFAULT_GRAPHICSPATH_FILLMODE = System.Drawing.Drawing2D.FillMode.Winding;

        #endregion Linien

      
        public const int DEFAULT_ATTACHED_DISTANCE_TO_OBJEKT = 10;
        public const float DEFAULT_EXPORT_TENSION = 0.1f;
        

        public const bool WORKAREA_USE_TOOLTIPS = true;       //SM, Anzeigen von Informationsanzeigen, wenn der Mauszeiger auf einem Element steht.
        /// <summary>
        /// The value is in milliseconds, so 10000 is 10 seconds. UInt16 caps it at 65535 ms.
        /// </summary>
        public const UInt16 WORKAREA_TOOLTIP_SHOWTIME = 10000;                             //10000     ms - Normale Anzeigedauer der Tooltips (siehe WORKAREA_USE_TOOLTIPS)



      
        //Normalisierung
        public const float DEFAULT_OBJEKTS_DRAWING_TRANSFORM_FACTOR = 1.5f;
        /// <summary>
        /// In .NET format strings "mm" means minutes, not month.
        /// </summary>
        public const String DEFAULT_DATEFORMAT = "yyyy-MM";
        public const Boolean DEFAULT_OBJEKTS_SHOW_AGE = true;                                             //Standardmäßig Alter anzeigen
        public const Boolean DEFAULT_OBJEKTS_SHOW_BIRTHDATE = true;                                             //Standardmäßig Geburtsdatum anzeigen
        public const Boolean DEFAULT_OBJEKTS_SHOW_DEATHDATE = true;                                             //Standardmäßig Todesdatum anzeigen



        //(weitere Grafikdefinitionen - nicht bei Grafiksettings in die Datenbank schreiben!)---------------------------------------------
        //Einstellung - Größe des Objektes im Verhältnis zum Container
        public const float                        DEFAULT_OBJEKTS_MARK_SCALE_FACTOR = 1.09F;

        //Einstellungen - Text

        public const Boolean DEFAULT_RELATIONS_SHOW_EMOTIONAL_RELATIONS_ON_GENOGRAM = true;         //Die Default-Einstellung wird vorgenommen, wenn eine neue SocialMap geöffnet wird
        //Markierungen / Formatierungen (workarea, Kontextmenü)
        public const Boolean DEFAULT_WORKAREA_MARK_ON_OVERFLOW   = true;     //SM - Überlagerung von Objekten (Text - Überlagerung) im Genogramm (dient als Markierung, die der Benutzer im Kontextmenü ein- oder ausblenden kann) soll markiert werden 
        public const Boolean DEFAULT_WORKAREA_MARK_ON_ACTIVATE   = true;     //SM - Verwendetete Objekte im aktuellen Pfad werden markiert (hervorgehoben)
        /// <summary>
        /// Content shown in the worksheet is limited to 30 characters.
        /// </summary>
        public const int     DEFAULT_WORKAREA_CONTENT_MAX_CHARACTER_LENGTH = 30;                                    //Mit wievielen Zeichen dürfen Inhalte im worksheet ausgegeben werden? (Feet, Mails, Tel) 
        public const Boolean DEFAULT_WORKAREA_MARK_ON_OVERLAY    = true;                               // SM Podukten, die im Zeitfilter nicht im workarea angezeigt werden sollten oder nicht angezeigt werden (weil im beginn/ende-Zeitraum außerhalb von filterbeginn/filterende)


        //Cursor - Grafiksettings, die nicht abgespeichert werden (und bei jedem Start neu gesetzte werden)
        public static Boolean DEFAULT_SHOW_CONTAINERDATA_ON_TABPAGE_CLICK = false;                     //SM



        //Interne Dateinamen, standardpfad etc.
        public static String                        FILE_DISEASES_ARCHIV                                = "Krankheitsbilder.xml";         //Dateiname "Krankheitsbilder.xml" SocialMap Krankheitarchiv

        //Verbindungsdaten für den XML-Connector
        public static ConnectionFileArgument BaseConnectionArgs
        {
            // Every read loads the language file and builds a new argument object, so each caller
            // gets its own copy and a fresh lastConnected time.
            get
            {
                // The language file must be loaded before the GetText calls below, or the
                // description and name cannot be resolved.
                Language.Instance().sm_loadFile("SocialMap.Core.Interfaces.Connector.XMLConnector.lang.xml");
                ConnectionFileArgument args = new ConnectionFileArgument();
                args.dataBaseName = "";
                args.serverAddress = "";
                // The server type identifies the file-based XML connector. The database, server,
                // user and password fields are left empty because that connector does not use
                // them.
                args.serverType = "SM_XMLConnector";
                args.userId = "";
                args.password = "";
                args.description = Language.GetText("connector.xmlconnector.description");
                args.name = Language.GetText("connector.xmlconnector.name");
                // This is a fixed key, so every call produces the same connector identity.
                args.key = "44a3a4fb-0f55-448f-8fec-c83a0d312e68";
                args.lastConnected = DateTime.Now;
                return args;
            }
        }

        //Grafikeinstellungen für die Thirdparty-Views
        public const float LINE_MINIMUM_LENGTH = 180;      //Die minimale Länge einer Linie
        public const byte  LINE_STATESIZE             = 25;                                                 //Die Größe des Liniestatus

        public static Boolean LINE_DISTANCE_CHECK     = false;         //Bei der Eingabe von Eckpunkten die Mindestlänge einer Linie bereits überprüfen
        public static int            LINE_TICKNESS_ECOMAP     = 2;             //Die Dicke der Linien im Ecomap
        public static Boolean LINE_ALLOW_MULTIPLE_RELATIONS   = false;         //Es können mehrer Linien zwischen zwei Objekten erstellt werden
        /// <summary>
        /// If LINE_DISTANCE_CHECK is true, the property window is not shown when a line is created,
        /// even when this flag is set.
        /// </summary>
        public static Boolean LINE_ONCREATE_SHOW_DATA_IN_PROPERTYWINDOW = true;          //Beim Erzeugen von Linien und Projekten Eigenschaften anzeigen. Allerdings wird beim Erstellen einer Linie das Eigenschaftsfenster nicht angezeigt, wenn LINE_DISTANCE_CHECK - true ist



         /// <summary>
         /// Out of 255, so 195 is about 76% opaque.
         /// </summary>
         public const byte                     BUTTON_ALPHA_CHANNEL                            = 195;                           //Alpha Informationen von Buttons an SocialMap



        //Variablen für eine SocialMap-Datei am Anfang bzw Ende
        public const String NameSpaceXML_SocialMap = "http://www.w3.org/2001/04/xmlenc#";                  //Namespace für SocialMap (encrypted)
        /// <summary>
        /// Files are told apart by namespace: this one marks unencrypted files, and
        /// NameSpaceXML_SocialMap marks encrypted ones.
        /// </summary>
        public const String NameSpaceXML_SocialMap_Unenc = "http://www.w3.org/2001/XMLSchema";             //Namespace für SocialMap (unencrypted)



        public const sbyte DEFAULT_ELEMENTS_ICON_MAX_COLUMNS = 2;      //Anzahl max. Spalten in Hindergund
        public const sbyte DEFAULT_ELEMENTS_ICON_DISTANCE = 3;      //Abstand zw. Objekt und Bild


        #region object

        public const int DEFAULT_DIMESIONPOINT_SIZE = 14;                                      //Der Größe eines Dimensionspunkte (wenn eine Dimension mehrfach im Zeitstrahl angezeigt wird
        /// <summary>
        /// Gap in X between repeated dimension points. With a point size of 14 and a gap of 6, each
        /// repeat starts 20 units after the one before.
        /// </summary>
        public const int DEFAULT_DISTANZ_BETWEEN_DIMESIONS_POINTS                               = 6;                                   //Der X-Abstand zwischen zwei Dimensionspunkte, wenn die Dimension mehrfachgraphisch angezeigt werden

        #endregion object
    }
}
