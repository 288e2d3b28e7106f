namespace SocialMap.SocialMapPerspective2.Controls.Commands
{
    using System;
    using System.Collections.Generic;
    using CALDARIX.Interfaces;
    using SocialMap.Core.Interfaces;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
    using CALDARIX.Helpers;
    using System.Drawing;

    /// <summary>
    /// ein Comand mit dem ein oder mehrere Objekte verschoben werden können
    /// </summary>
    public class SM_ObjektLocationMoveCommand : ICommand, IDisposable
    {
        /// <summary>
        /// Holds one object together with the position it had before the move and the position it
        /// gets; undo writes back the old one, redo the new one.
        /// </summary>
        private class SM_ObjektsLocationStruct
        {
            private SM_Objekte _sm_objekt;
            private Point _sm_oldLocation;
            private Point _sm_newLocation;

            public SM_ObjektsLocationStruct(SM_Objekte objekt)
            {
                _sm_objekt = objekt;
                _sm_oldLocation = objekt.Location;
            }

            public SM_Objekte sm_objekt
            {
                get { return _sm_objekt; }
                set { _sm_objekt = value; }
            }

            public Point sm_oldLocation
            {
                get { return _sm_oldLocation; }
                set { _sm_oldLocation = value; }
            }

            public Point sm_newLocation
            {
                get { return _sm_newLocation; }
                set { _sm_newLocation = value; }
            }
        }

        /// <summary>
        /// die Elemente für die Historie
        /// </summary>
        private List<SM_ObjektsLocationStruct> _elements;

        /// <summary>
        /// die perspektive
        /// </summary>
        private IPerspectivePlugin _sm_perspective;

        /// <summary>
        /// kann das Ausgführte wieder gerückgängig gemacht werden
        /// </summary>
        private bool _isUnExecuteable;

        /// <summary>
        /// wurde das Object zerstört
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Ausführungszeit des Comands
        /// </summary>
        private DateTime _executionTime;

        /// <summary>
        /// kann der Befehl ausgeführt werden
        /// </summary>
        private bool _isExecuteable;

        private string _text;

        /// <summary>
        /// ein Command der das Objekt verschieben kann
        /// </summary>
        public SM_ObjektLocationMoveCommand(SM_Objekte objekt)
            : this()
        {
            if (objekt == null)
            {
                // The single-object constructor rejects null with the same exception type as the
                // list constructor, so callers can handle both alike.
                throw new ArgumentException("no objekt is given", "objekts");
            }
            // The perspective is taken from the object's window at construction time, not at
            // execution time.
            sm_perspective = objekt.sm_window.sm_currentPerspective;

            _elements.Add(new SM_ObjektsLocationStruct(objekt));
        }

        public bool disposeAfterExecute
        {
            get { return false; }
        }

        /// <summary>
        /// nur intern benutzbar um eine sinnvolle Defaulteinstellung standardmäßig zu benutzen
        /// </summary>
        private SM_ObjektLocationMoveCommand()
        {
            // Loads the texts used by the text property before any element is added, so the
            // description can be built later.
            Language.LoadFile("SocialMap.Core.Controls.Commands.lang.xml", false);

            _isUnExecuteable = true;
            _isExecuteable = true;
            // DateTime.MinValue marks "never executed"; redo replaces it once and keeps the first
            // execution time on later redos.
            _executionTime = DateTime.MinValue;
            _elements = new List<SM_ObjektsLocationStruct>();
        }

        /// <summary>
        /// Command für Objektverschieben
        /// </summary>
        /// <param name="objekts">Liste von objekten die undo gemacht bzw. redo werden kann</param>
        public SM_ObjektLocationMoveCommand(List<SM_Objekte> objekts)
            : this()
        {
            // An empty list is rejected as well, because the text property and sm_perspective both
            // depend on at least one element.
            if (objekts == null || objekts.Count == 0)
            {
                throw new ArgumentException("no objekts are given", "objekts");
            }
            // All objects are assumed to belong to the same perspective as the first one.
            sm_perspective = objekts[0].sm_window.sm_currentPerspective;

            for (int i = 0; i < objekts.Count; i++)
            {
                _elements.Add(new SM_ObjektsLocationStruct(objekts[i]));
            }
        }

        /// <summary>
        /// die perspektive
        /// </summary>
        public IPerspectivePlugin sm_perspective
        {
            get { return _sm_perspective; }
            set { _sm_perspective = value; }
        }

        /// <summary>
        /// kann das Ausgeführte undo gemacht werden
        /// </summary>
        public bool canUndo
        {
            get
            {
                if (_isDisposed)
                {
                    return false;
                }

                return _isUnExecuteable;
            }
        }

        /// <summary>
        /// setzt den neune Wert im ersten Element der Liste (für individuelle Verschiebungen)
        /// </summary>
        /// <param name="newLocation">die neue Position</param>
        public void sm_setParameter(Point newLocation)
        {
            // Only the first element gets a new position, so with several objects the others keep
            // their default new location of Point.Empty unless the offset overload is used.
            if (_elements.Count > 0)
            {
                _elements[0].sm_newLocation = newLocation;
            }
        }

        /// <summary>
        /// setzt eine Verschiebung (glabold für mehrere Elemente)
        /// </summary>
        /// <param name="xChange">Verschiebung auf der X-Achse</param>
        /// <param name="yChange">Verschiebung auf der Y-Achse</param>
        public void sm_setParameter(int xChange, int yChange)
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                // The offset is applied to the stored old location, not to the current one.
                // Example: an old location of (10, 20) with a change of (5, -3) gives (15, 17).
                _elements[i].sm_newLocation = new Point(_elements[i].sm_oldLocation.X + xChange, _elements[i].sm_oldLocation.Y + yChange);
            }
        }

        /// <summary>
        /// erneute Ausführung des Befehls
        /// </summary>
        /// <returns>konnte der Befehl ausgeführt werden</returns>
        public bool redo()
        {
            if (_executionTime == DateTime.MinValue)
            {
                _executionTime = DateTime.Now;
            }

            // save old location
            for (int i = 0; i < _elements.Count; i++)
            {
                // The old location is overwritten from the current object position on every redo,
                // so after an undo it becomes the position the undo just restored.
                _elements[i].sm_oldLocation = _elements[i].sm_objekt.Location;
            }
            // set new Location
            _isUnExecuteable = true;
            // After a redo only undo is allowed; undo flips both flags back again.
            _isExecuteable = false;
            return sm_setLocation(true);
        }

        /// <summary>
        /// bewegt das/die Objekt(e)
        /// </summary>
        /// <param name="setNewLocation">soll die neue Position genommen werden</param>
        /// <returns>konnte die Position gesetzt werden</returns>
        private bool sm_setLocation(bool setNewLocation)
        {
            Point xLocation;
            for (int i = 0; i < _elements.Count; i++)
            {
                if (setNewLocation)
                {
                    xLocation = _elements[i].sm_newLocation;
                }
                else
                {
                    xLocation = _elements[i].sm_oldLocation;
                }
                // The control is moved first, then the perspective data is updated from the moved
                // object, so the stored data follows the visible position.
                _elements[i].sm_objekt.Location = xLocation;
                // die Änderung der Daten mitspeichern
                _elements[i].sm_objekt.sm_perspectiveData.sm_objektsData.sm_setLocation(_elements[i].sm_objekt);
            }
            // Returns false only when there is nothing to move; the individual assignments are not
            // checked.
            return (_elements.Count > 0);
        }

        /// <summary>
        /// undo den ausgeführten Befehl
        /// </summary>
        /// <returns>konnte undo ausgeführt werden</returns>
        public bool undo()
        {
            _isUnExecuteable = false;
            _isExecuteable = true;
            return sm_setLocation(false);
        }

        public bool execute()
        {
            return redo();
        }

        /// <summary>
        /// wurde das Object zerstört
        /// </summary>
        public bool isDisposed
        {
            get { return _isDisposed; }
        }

        /// <summary>
        /// Object zerstören
        /// </summary>
        public void Dispose()
        {
            _isDisposed = true;
            // After disposal the element list is null, so undo, redo and text must not be called;
            // canUndo and canRedo already return false.
            _elements.Clear();
            _elements = null;
            _sm_perspective = null;
        }

        /// <summary>
        /// gebe die Zeit wieder zu der der Befehl ausgeführt wurde
        /// </summary>
        public DateTime doTime
        {
            get { return _executionTime; }
        }

        /// <summary>
        /// kann der Befehl (wieder) ausgeführt werden
        /// </summary>
        public bool canRedo
        {
            get
            {
                if (_isDisposed)
                {
                    return false;
                }

                return _isExecuteable;
            }
        }

        /// <summary>
        /// gebe die Textbotschaft wieder die den Befehl beschreibt
        /// </summary>
        public string text
        {
            get
            {
                // The text is built once and then cached, so later changes to the element list do
                // not change it.
                if (string.IsNullOrEmpty(_text))
                {
                    if (_elements.Count == 1)
                    {
                        _text = Language.GetText("move", "socialmap.commands.objekt", _elements[0].sm_objekt.Text);
                    }
                    else if (_elements.Count > 0)
                    {
                        _text = Language.GetText("move", "socialmap.commands.objekts", _elements.Count.ToString());
                    }
                    else
                    {
                        // This branch is only reachable when the list is empty, which both public
                        // constructors rule out.
                        _text = "ERROR";
                    }
                }
                return _text;
            }
        }
    }
}
