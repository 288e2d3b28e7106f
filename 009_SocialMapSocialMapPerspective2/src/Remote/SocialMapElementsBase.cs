/*
 * Wraps a social-map object so callers can read and change it by property ID. The base class holds
 * the parent remote, the ID and an edit flag, and its value methods do nothing. The derived class
 * forwards reads and writes to the parent's objects data or to its SM_Object. Parent and SM_Object
 * must be set before most members are used. BeginnEdit and EndEdit bracket a batch of changes, and
 * EndEdit refreshes the object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.Core;
using SocialMap.Core.Controls.Drawing;
using SocialMap.SocialMapPerspective2.Controls;
using SocialMap.SocialMapPerspective2;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Remote {
    public class SocialMapElementsBase : IDisposable {
        protected SocialMapRemote _Parent;
        private bool _created = false;
        protected bool _StopRefresh = false;
        protected string _ThirdPartyID;
        public SocialMapRemote Parent {
            get { return _Parent; }
            // Parent can be set only once; while a parent is held, any later assignment is
            // ignored.
            set { if (_Parent == null) { _Parent = value; } }
        }
        public bool created {
            get { return _created; }
            set { _created = value; }
        }
        /// <summary>
        /// Name and ID both return _ID, which starts as an empty string; nothing in these classes
        /// assigns it.
        /// </summary>
        public string Name { get { return _ID; } }
        public string ID { get { return _ID; } }
        public virtual string ThirdPartyID {
            get { return _ThirdPartyID; }
            set {
                _ThirdPartyID = value;
            }
        }

        protected string _ID = string.Empty;


        /// <summary>
        /// Only sets the edit flag. The derived EndEdit clears it and refreshes the object.
        /// </summary>
        public void BeginnEdit() {
            _StopRefresh = true;
        }

        public virtual void EndEdit() { }
        public virtual void SetValue(string PropertyID, object value) { }

        public virtual string GetValue(string PropertyID) { return null; }

        public virtual Image getImage { get { return null; } }

        public virtual void Dispose() { }

    }

    public class SocialMapObjectsBase : SocialMapElementsBase {

        public SM_Objekte SM_Object { get; protected set; }
        /// <summary>
        /// Sealed, so every write goes through the objects data, passing the current MarkContent
        /// along with the value.
        /// </summary>
        public sealed override void SetValue(string PropertyID, object value) {
            Parent.sm_perspectiveData.sm_objektsData.sm_setValue(SM_Object, PropertyID, value, MarkContent);
        }

        public bool MarkContent { get; set; }

        public string WorkSpace {
            get {
                // An object without a container reports an empty workspace name.
                if (SM_Object.Parent != null) {
                    return SM_Object.Parent.Name;
                }
                return string.Empty;
            }
            set {
                // Moves only on a real change: if WorkSpace is "A", setting "A" does nothing.
                if (WorkSpace != value) {
                    MoveTo(value);
                }
            }
        }

        public virtual string Note {
            get { return string.Empty; }
            set { }
        }


        public void MoveTo(string TargetContainerID) {
            // An unknown target ID is silently ignored and the object keeps its current container.
            if (Parent.sm_socialmapPerspective.sm_workArea.sm_existsTabPage(TargetContainerID)) {
                Parent.sm_perspectiveData.
                     sm_objektsData.
                    sm_setParent(SM_Object,
                                Parent.sm_socialmapPerspective.
                                sm_workArea.sm_getTabPage(TargetContainerID));
            }
        }

        public Bitmap ThirdPartyIcon {
            get {
                return SM_Object.sm_thirdPartyIcon;
            }
            set {
                SM_Object.sm_thirdPartyIcon = value;
            }
        }

        public override string ThirdPartyID {
            get {
                // Lazily fetched by Name and cached in _ThirdPartyID until the setter clears it.
                if (_ThirdPartyID == null) {
                    Parent.sm_perspectiveData.sm_objektsData.sm_getThirdPartyId(Name, out _ThirdPartyID);
                }
                return _ThirdPartyID;
            }
            set {
                // Clearing the cache first makes the next read fetch the stored ID again rather
                // than trust the passed value.
                _ThirdPartyID = null;
                Parent.sm_perspectiveData.sm_objektsData.SM_SetThirdPartyObjectsID(Name, value);
                SM_Object.sm_checkThirdPartyState();
            }
        }

        public override string GetValue(string PropertyID) {
            return Parent.sm_perspectiveData.sm_objektsData.sm_getValueAsString(ID, PropertyID);
        }


        /// <summary>
        /// Gibt das Image zurück
        /// </summary>
        public override Image getImage {
            get {
                // default(SM_QualityStates) is the enum's zero value.
                return SM_Object.SM_GetImage(default(SM_QualityStates));
            }
        }


        public Point Location {
            get {
                return SM_Object.sm_getLocation(true);
            }
            // Setting Location goes through sm_setBottomLocation, while setTopLocation below goes
            // through sm_setLocation.
            set {
                SM_Object.sm_setBottomLocation(value);
            }
        }
        public void setTopLocation(Point p) {
            SM_Object.sm_setLocation(p, true);
        }

        public SM_ObjektDrawingModel ObjectDrawingData {
            get {
                return SM_Object.sm_objectDrawingData;
            }
            set {
                // Reads come from SM_Object directly, but writes go through the objects data.
                _Parent.sm_perspectiveData.sm_objektsData.sm_setObjectsDrawingData(SM_Object, value);
            }
        }

        public override void EndEdit() {
            _StopRefresh = false;
            // Clears the edit flag first, then refreshes the object.
            SM_Object.Refresh();
        }


    }
}
