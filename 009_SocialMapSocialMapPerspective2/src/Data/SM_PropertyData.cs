/*
 * Gives lazily loaded, cached access to a fixed set of SM_PropertyWindowModel entries that the
 * perspective data looks up by identifier string. Each property asks the
 * SM_SocialMapPerspectiveData passed to the constructor for its entry on first read and keeps the
 * result in a private backing field. Later reads return the stored instance without another
 * lookup. The class shares no state with other objects besides that perspective data reference,
 * and needs no call order beyond construction.
 */
using CALDARIX.Helpers;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data {
    public class SM_PropertyData {
        /// <summary>
        /// Source of every lookup. It is set once by the constructor and never replaced, so all ten
        /// properties resolve against the same perspective data.
        /// </summary>
        private SM_SocialMapPerspectiveData sm_perspectiveData;

        /// <summary>
        /// Stores the reference without checking it. If null is passed, the first read of any
        /// property throws a NullReferenceException when its lookup is attempted.
        /// </summary>
        public SM_PropertyData(SM_SocialMapPerspectiveData perspectiveData) {
            this.sm_perspectiveData = perspectiveData;
        }

        #region Dictionary mit dem Namen für die Objektbearbeitung

        /// <summary>
        /// Backing field for sm_objektGender. It stays null until the first read, and stays null
        /// afterwards if the lookup returned null.
        /// </summary>
        SM_PropertyWindowModel _sm_objektGender;
        public SM_PropertyWindowModel sm_objektGender {
            get {
                // The identifier string is passed to sm_getPropertyWindowData only while the field
                // is null. For example, the first read performs one lookup and stores the result,
                // and a second read returns that same instance. If the lookup gives null, nothing
                // is cached and every later read repeats the lookup.
                if (this._sm_objektGender == null) {
                    this._sm_objektGender = this.sm_perspectiveData.sm_getPropertyWindowData("7cbeaedf-33d9-45b2-b558-bcd272f06bd1");
                }
                return this._sm_objektGender;
            }
        }
        /// <summary>
        /// Name Erwartung im Eigenschaftsfenster.
        /// </summary>
        SM_PropertyWindowModel _sm_expectingName;
        public SM_PropertyWindowModel sm_expectingName {
            get {
                // This follows the same pattern as sm_objektGender, with its own identifier and
                // backing field. Each property caches independently, so reading one never loads
                // another.
                if (this._sm_expectingName == null) {
                    this._sm_expectingName = this.sm_perspectiveData.sm_getPropertyWindowData("236d9884-62f5-40a5-a854-e58042b14d0e");
                }
                return this._sm_expectingName;
            }
        }
        /// <summary>
        /// Name Objekt im Eigenschaftsfenster.
        /// </summary>
        SM_PropertyWindowModel _sm_objektName;
        public SM_PropertyWindowModel sm_objektName {
            get {
                if (this._sm_objektName == null) {
                    this._sm_objektName = this.sm_perspectiveData.sm_getPropertyWindowData("2a155d76-87e5-44aa-b11d-85aa9c147b32");
                }
                return this._sm_objektName;
            }
        }
        /// <summary>
        /// Name Hilfsperson im Eigenschaftsfenster.
        /// </summary>                        
        SM_PropertyWindowModel _sm_helperName;
        public SM_PropertyWindowModel sm_helperName {
            get {
                if (this._sm_helperName == null) {
                    this._sm_helperName = this.sm_perspectiveData.sm_getPropertyWindowData("df9a8f98-6586-4a07-9779-e8ed9a0d916e");
                }
                return this._sm_helperName;
            }
        }
        /// <summary>
        /// Name Objektbetreuung im Eigenschaftsfenster
        /// </summary>
        SM_PropertyWindowModel _sm_objektExpecting;
        public SM_PropertyWindowModel sm_objektExpecting {
            get {
                if (this._sm_objektExpecting == null) {
                    this._sm_objektExpecting = this.sm_perspectiveData.sm_getPropertyWindowData("adf15a08-9b22-49e4-9c67-fe50c9989939");
                }
                return this._sm_objektExpecting;
            }
        }
        /// <summary>
        /// Name Vermittler im Eigenschaftsfenster
        /// </summary>
        SM_PropertyWindowModel _sm_containerName;
        public SM_PropertyWindowModel sm_containerName {
            get {
                if (this._sm_containerName == null) {
                    this._sm_containerName = this.sm_perspectiveData.sm_getPropertyWindowData("96cd1b24-6c1e-473d-8b50-172530299807");
                }
                return this._sm_containerName;
            }
        }
        /// <summary>
        /// Name Mitarbeiter im Eigenschaftsfenster
        /// </summary>
        SM_PropertyWindowModel _sm_objektCareGiver;
        public SM_PropertyWindowModel sm_objektCareGiver {
            get {
                if (this._sm_objektCareGiver == null) {
                    this._sm_objektCareGiver = this.sm_perspectiveData.sm_getPropertyWindowData("FDDD4DB6-AB58-41E2-AC5D-601010C9F4A4");
                }
                return this._sm_objektCareGiver;
            }
        }
        /// <summary>
        /// Name Verbindungsdicke im Eigenschaftsfenster.
        /// </summary>
        SM_PropertyWindowModel _sm_relationThickness;
        public SM_PropertyWindowModel sm_relationThickness {
            get {
                // Like the object entries above, the relation entries are loaded on first read.
                // None is fetched at construction, so the cost of each lookup falls on its first
                // caller.
                if (this._sm_relationThickness == null) {
                    this._sm_relationThickness = this.sm_perspectiveData.sm_getPropertyWindowData("2e57ed2f-5ac5-462e-8400-bf42f51ed90e");
                }
                return this._sm_relationThickness;
            }
        }
        /// <summary>
        /// Name Verbindungsfarbe im Eigenschaftsfenster. 
        /// </summary>
        SM_PropertyWindowModel _sm_relationColor;
        public SM_PropertyWindowModel sm_relationColor {
            get {
                if (this._sm_relationColor == null) {
                    this._sm_relationColor = this.sm_perspectiveData.sm_getPropertyWindowData("50203daa-80c8-4240-a5fd-390463110a00");
                }
                return this._sm_relationColor;
            }
        }
        /// <summary>
        /// Name Hypothese im Eigenschaftsfenster
        /// </summary>
        SM_PropertyWindowModel _sm_relationHypothesis;
        public SM_PropertyWindowModel sm_relationHypothesis {
            get {
                if (this._sm_relationHypothesis == null) {
                    this._sm_relationHypothesis = this.sm_perspectiveData.sm_getPropertyWindowData("2ceb4ffc-1f9f-42c7-b407-cc921ba0f043");
                }
                return this._sm_relationHypothesis;
            }
        }
        /// <summary>
        /// Name Verbindungsbeschreibung im Eigenschaftsfenster
        /// </summary>
        SM_PropertyWindowModel _sm_relationInfo;
        public SM_PropertyWindowModel sm_relationInfo {
            get {
                if (this._sm_relationInfo == null) {
                    // This is the last entry in the region. Adding another needs a new backing
                    // field, a new identifier string and the same check-null-then-store getter.
                    this._sm_relationInfo = this.sm_perspectiveData.sm_getPropertyWindowData("8e9f4918-f9a2-45b2-82ea-ebde971e4c0d");
                }
                return this._sm_relationInfo;
            }
        }
        #endregion

    }
}
