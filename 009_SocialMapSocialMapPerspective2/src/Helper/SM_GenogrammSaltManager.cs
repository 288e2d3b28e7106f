using System.Collections.Generic;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Helper
{
    /// <summary>
    /// Die Klasse vergibt die korrekten WERTE eines Salts.
    /// Eine Generation hat hier einen SaltstackStock wo alle Salts für die Generation dieses PersonenBeziehungsobjektes liegen.
    /// Ein Salt ist immer die verschiebung von einer aktiven Originalposition(der Startpunkt des PersonenBeziehungsobjektes) und einer Positiverschiebung von 42px (X-Achsen-Richtung) 
    /// dies nachfolgenden PersonenBeziehungsobjekte in einer Salt Liste.
    /// Die Salt Struktur sind die PersonenBeziehungsobjekte die sich in einer Generation befinden.
    /// Es kann als eine Methode zur Überschneidung genannt werden.
    /// </summary>
    public class SM_GenogrammSaltManager
    {
        /// <summary>
        /// Der Wert der sich zum base addiert (Mann breite = 42)
        /// </summary>
        private const int SALT_PLUS = 42;

        /// <summary>
        /// Der Stock der verschiedenen Generationen.
        /// Generation = Keys
        /// values = Relationen und deren Wert
        /// </summary>
        private Dictionary<SM_GenerationLine, Dictionary<SM_RelationLine, int>> _saltStock;
        /// <summary>
        /// Konstruktor für den Manager.
        /// </summary>
        public SM_GenogrammSaltManager()
        {
            // Definition einer Gezählten Dictionary da es immer pro Generation ist, deshalb 3
            _saltStock = new Dictionary<SM_GenerationLine, Dictionary<SM_RelationLine, int>>(3);   
        }
        /// <summary>
        /// Clearmethode um zu bereinigen
        /// </summary>
        public void sm_clear()
        {
            // The inner dictionaries are cleared before the outer one is emptied, so any reference
            // still held to one of them is emptied too.
            foreach (var stock in _saltStock.Values)
            {
                stock.Clear();
            }
            _saltStock.Clear();
        }

        /// <summary>
        /// Gibt den Salt für diese Relation einer Generation zurück.
        /// </summary>
        /// <param name="Relation">Personenbeziehungsobjekt</param>
        /// <returns>Wert (Vielfaches von 42, -1 bei ungültiger Relation)</returns>
        public int sm_getSalt(SM_RelationLine Relation)
        {
            // Ist die Relation auch gültigh?
            if (Relation == null || !Relation.sm_isalive)
            {
                // -1 marks a null or dead relation. Every valid result is 0 or a multiple of 42.
                return -1; 
            }
            // Generation ist identisch mit der Generation vom Ausgangspunkt der Linie aus, da Housenummer sonst falsch wäre.
            SM_GenerationLine gline = Relation.sm_startObjekt.sm_generationLine;
            // The first relation seen in a generation gets 0. It only creates the stock and is not
            // compared with anything.
            int result = 0;
            // Ist der In der Generation vorhanden?
            if (gline != null)
            {
                // Die aktiven Relationen der Generation gline
                if (_saltStock.ContainsKey(gline))
                {
                    // Dictionary von dieser Generation
                    var saltstock = _saltStock[gline];
                    // Gibt die Anzahl der gleichen auf x Position HouseNummer
                    // dabei werden alle berücksichtigt die beide ungleichen Strukturen
                    int maxcount   = 0;
                    int equalscout = 0;
                    // Ist eine gleiche X Linie zu finden in dieser Relationsgruppe?
                    int start = System.Math.Min(Relation.sm_startControlLocation.X, Relation.sm_endControlLocation.X);
                    int ende  = System.Math.Max(Relation.sm_startControlLocation.X, Relation.sm_endControlLocation.X);
                    foreach (var saltobj in saltstock)
                    {
                        // The relation itself is skipped, so asking twice does not count it
                        // against itself.
                        if (saltobj.Key != Relation)
                        {
                            int relstart = saltobj.Key.sm_getStartControlLocation().X;
                            int relende  = saltobj.Key.sm_getEndControlLocation().X;
                            int startobj = System.Math.Min(relstart, relende);
                            int endobj = System.Math.Max(relstart, relende);
                            // Lines with the same start are counted only if they end earlier.
                            // Longer lines sit above shorter ones.
                            if (startobj == start)
                            {
                                if (endobj < ende)
                                {
                                    equalscout++;
                                }
                                maxcount = System.Math.Max(maxcount, saltobj.Value);
                            }
                            else if (endobj == ende)
                            {
                                if (start < startobj)
                                {
                                    equalscout++;
                                }
                                maxcount = System.Math.Max(maxcount, saltobj.Value);
                            }
                            else if ((start > startobj && start < endobj) || (ende > startobj && ende < endobj) || (startobj > start && endobj < ende))
                            {
                                equalscout++;
                                maxcount = System.Math.Max(maxcount, saltobj.Value);
                            }
                        }
                    }
                    // korrektur für den richtigen lagensatz, wenn gleich und eine Überschneidung ist!
                    if (maxcount != 0 && maxcount == equalscout)
                    {
                        equalscout++;
                    }
                    // texturierung von richtigen SaltPositionen
                    result = equalscout * SALT_PLUS;
                    // The slot index is stored, not the pixel value. Later calls compare their
                    // counts against these stored indices.
                    if (_saltStock[gline].ContainsKey(Relation))
                    {
                        _saltStock[gline][Relation] = equalscout;
                    }
                    else
                    {
                        _saltStock[gline].Add(Relation, equalscout);
                    }
                }
                else
                {
                    // A new generation starts with this relation at slot 0 and an offset of 0.
                    var newsaltstock = new Dictionary<SM_RelationLine, int>(3);
                    newsaltstock.Add(Relation, 0);
                    _saltStock.Add(gline, newsaltstock);
                }
            }
            return result;
        }
    }
}
