using System;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.Core.Interfaces;

namespace SocialMap.SocialMapPerspective2.Controls.Commands
{
    /// <summary>
    /// Das befehlsobjekt zum setzen einer anderen karteikarte, für ein Soziogrammobjekt.
    /// </summary>
    public class SM_ObjektParentChangedCommand : ICommand, IxSocialMapPerspective
    {
        private SM_SocialMapTabPageDraft _newTabPage;
        private SM_SocialMapTabPageDraft _oldTabPage;

        private SM_Objekte _element;

        /// <summary>
        /// Der Soziogrammmanager.
        /// </summary>
        private IPerspectivePlugin _sm_perspective;

        private bool _isUndoable;

        private bool _isDisposed;

        private DateTime _doTime;

        private bool _isRedoable;

        /// <summary>
        /// Konstruktor für den Befehl zum Wechseln der Karteikarte.
        /// </summary>
        /// <param name="element">Das Object bei dem die Karteikarte gewechselt werden soll</param>
        public SM_ObjektParentChangedCommand(SM_Objekte element)
        {
            // The language file is loaded before any command text is shown. The false argument is
            // passed as the shown call gives it.
            Language.LoadFile("SocialMap.Core.Controls.Commands.lang.xml", false);
            _isUndoable   = true;
            _isRedoable   = true;
            _doTime       = DateTime.MinValue;
            // The perspective and the old tab are captured here, at construction. Undo later
            // returns the element to this tab, even if the parent changes between construction and
            // execute.
            sm_perspective     = element.sm_currentPerspective;
            _oldTabPage   = element.sm_parentTabpage;           
            _newTabPage   = null;
            _element      = element;
            sm_socialmapPerspective = element.sm_socialmapPerspective;
        }
        public bool disposeAfterExecute
        {
            get
            {
                // The command reports that it should be disposed once it has executed.
                return true;
            }
        }
        /// <summary>
        /// Perspektive für dieses befehlsobjekt
        /// </summary>
        public SM_SocialMapPerspective2 sm_socialmapPerspective
        { 
            get;
            set; 
        }
        /// <summary>
        /// Perspektivendaten für dieses befehlsobjekt
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (sm_socialmapPerspective != null)
                {
                    return sm_socialmapPerspective.sm_perspectiveData;
                }
                return null;
            }
        }
        /// <summary>
        /// Workarea für dieses befehlsobjekt
        /// </summary>
        public SM_WorkArea sm_workArea
        {
            get
            {
                if (sm_socialmapPerspective != null)
                {
                    return sm_socialmapPerspective.sm_workArea;
                }
                return null;
            }
        }
        /// <summary>
        /// Socialmapmanager aus dem Couplinglocator
        /// </summary>
        public IPerspectivePlugin sm_perspective
        {
            get { return _sm_perspective; }
            set { _sm_perspective = value; }
        }

        /// <summary>
        /// Gibt an, ob die Aktion rückgängig gemacht werden kann
        /// </summary>
        public bool canUndo
        {
            get
            {
                if (_isDisposed)
                {
                    return false;
                }
                return _isUndoable;
            }
        }
        /// <summary>
        /// Setzt die parameter für die Aktion
        /// </summary>
        /// <param name="newTabPage">Neue Karteikarte</param>
        public void sm_setParameter(SM_SocialMapTabPageDraft newTabPage)
        {
            _newTabPage = newTabPage;
        }
        /// <summary>
        /// Stellt die neue parentKartei her.
        /// </summary>
        public bool redo()
        {
            // The time is stamped only on the first run, so a redo after an undo keeps the
            // command's original place in the LIFO ordering by doTime.
            if (_doTime == DateTime.MinValue)
            {
                _doTime = DateTime.Now;
            }
            // Moving to the same tab is treated as no action. Both undo and redo are switched off
            // so the command stack does not keep an empty step.
            if (_oldTabPage == _newTabPage)
            {
                _isUndoable =  false;
                _isRedoable = false;
                return false;
            }

            _isUndoable = true;
            // After a successful redo only undo is allowed. Undo flips this pair the other way, so
            // the two calls must alternate.
            _isRedoable = false;
            // The flags are set before sm_setValue runs. A refused move still leaves the command
            // marked as undoable.
            return sm_setValue(_newTabPage);
        }
        /// <summary>
        /// Stellt die alte parentkartei wieder her.
        /// </summary>
        public bool undo()
        {
            // The flags flip even if restoring the old tab fails below.
            _isUndoable = false;
            _isRedoable = true;
            return sm_setValue(_oldTabPage);
        }
        /// <summary>
        /// Führt das KommandoObject aus.
        /// </summary>
        public bool execute()
        {
            return redo();
        }
        /// <summary>
        /// SetMethode für die Karteikarte des Soziogrammobjekts.
        /// </summary>
        /// <param name="value">Neuer wert</param>
        private bool sm_setValue(SM_SocialMapTabPageDraft value)
        {
            // A null target covers the case where sm_setParameter was never called before execute.
            if (value == null)
            {
                return false;
            }
            if (value.IsDisposed)
            {
                return false;
            }
            // The element may have been deleted from the map after the command was created. Moving
            // a dead element is refused.
            if (!SM_SocialMapElementDraft.sm_isAlive(_element))
            {
                return false;
            }
            // The element is already on this tab, so nothing is moved and false is returned.
            if (value == _element.sm_parentTabpage)
            {
                return false;
            }
            // The move goes through the perspective data rather than the control, so the data
            // model stays the source of the parent relation.
            sm_perspectiveData.sm_objektsData.sm_setParent(_element, value);                               
            return true;
        }
   

        /// <summary>
        /// Dieses Property zeigt an ob das Object entsorgt wurde.
        /// </summary>
        public bool isDisposed
        {
            get { return _isDisposed; }
        }
        /// <summary>
        /// Entsorgt das Objekt.
        /// </summary>
        public void Dispose()
        {
            // Once disposed, canUndo and canRedo always report false, whatever the flags hold.
            _isDisposed = true;

            _element = null;

            _sm_perspective   = null;
        }

        #region ICommand member

        /// <summary>
        /// Zeitpunkt als der die Operation das erste mal ausgeführt wurde
        /// wird für die LIFO Struktur vom Command verwendet.
        ///  10:30:55,1233 ist kleiner als 11:45:23,5666
        /// </summary>
        public DateTime doTime
        {
            get
            {
                return _doTime;
            }
        }
        public bool canRedo
        {
            get
            {
                if (_isDisposed)
                {
                    return false;
                }
                return _isRedoable;
            }
        }
        public string text
        {
            get { return "ParentMove"; }
        }
        public override string ToString()
        {
            return text;
        }
        #endregion ICommand member
    }
}
