/*
 * Keeps a list of SocialMapHelper objects that belong to a SocialMapRemote and finds them by
 * position or by a 36-character ID string. Add also registers each helper in the parent's
 * sm_objekts. The CollectionBase hooks give each inserted helper this collection's Parent and, on
 * removal, take the helper's object out of the perspective's objects data. They also reject any
 * value whose type is not exactly SocialMapHelper. Parent must be set before helpers are added or
 * removed, since these paths use it.
 */
namespace SocialMap.SocialMapPerspective2.Remote
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using CALDARIX.Functions;

    using SocialMap;

    using SocialMap.SocialMapPerspective2;

    using SocialMap.SocialMapPerspective2.Models;

    #endregion

    public class SocialMapHelperCollection : CollectionBase
    {
        private SocialMapRemote _Parent;

        #region Propetries
        public SocialMapHelper this[int index]
        {
            get
            {
                return ((SocialMapHelper)List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Only IDs of length 36 that differ from the empty Guid string are searched. The scan is
        /// linear and returns the first match, or null otherwise.
        /// </summary>
        public SocialMapHelper this[string ID]
        {
            get
            {
                if( !( ID.Length != 36 ) )
                {
                    if( ID != Guid.Empty.ToString() )
                    {
                        for( int index = 0; index < List.Count; index++ )
                        {
                            if( List[index] is SocialMapHelper )
                            {
                                if( ( List[index] as SocialMapHelper ).ID == ID )
                                {
                                    return ( List[index] as SocialMapHelper );
                                }
                            }
                        }
                    }
                }

                return null;
            }
            // Every entry with a matching ID is replaced, not just the first. An invalid or
            // unknown ID changes nothing. A replacement goes through OnSet, not OnInsert, so its
            // Parent is not assigned here.
            set
            {
                if( !( ID.Length != 36 ) )
                {
                    if( ID != Guid.Empty.ToString() )
                    {
                        for( int index = 0; index < List.Count; index++ )
                        {
                            if( List[index] is SocialMapHelper )
                            {
                                if( ( List[index] as SocialMapHelper ).ID == ID )
                                {
                                    List[index] = value;
                                }
                            }
                        }
                    }
                }
            }
        }

        public SocialMapRemote Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// List.Add runs OnValidate and OnInsert first, so the helper gets its Parent before it is
        /// added to the parent's sm_objekts.
        /// </summary>
        public string Add( SocialMapHelper value )
        {
            List.Add( value );

            Parent.sm_objekts.Add( value );

            return value.ID;
        }

        /// <summary>
        /// Wraps the definition in a new helper bound to the SocialMapRemote singleton, and throws
        /// if there is no instance.
        /// </summary>
        public string Add( SocialMapDefinedHelper baseobjekt )
        {
            if( SocialMapRemote.GetInstance() != null )
            {
                return Add( new SocialMapHelper( baseobjekt, SocialMapRemote.GetInstance() ) );
            }
            throw new Exception( "SocialMapImage Instance is empty or not available!?" );
        }

        /// <summary>
        /// The out value is filled from the parent's objects data even when the result is false.
        /// The result is true only for a non-null value that is a valid GUID.
        /// </summary>
        public bool Contains( string ThirdPartyObjectsID, out string ObjectsCaseGuid )
        {
            ObjectsCaseGuid = Parent.sm_perspectiveData.sm_objektsData.sm_getObjektsGuidOnThirdPartyId( ThirdPartyObjectsID );

            return ( ( ObjectsCaseGuid != null ) && EveryDayFunctions.isValidGuid( ObjectsCaseGuid ) );
        }

        public int IndexOf( SocialMapHelper value )
        {
            return ( List.IndexOf( value ) );
        }

        /// <summary>
        /// Returns -1 when the ID is invalid or not found.
        /// </summary>
        public int IndexOf( string ID )
        {
            if( this[ID] != null )
            {
                return ( IndexOf( this[ID] ) );
            }

            return -1;
        }

        /// <summary>
        /// Unlike Add, this does not register the helper in the parent's sm_objekts.
        /// </summary>
        public void Insert( int index, SocialMapHelper value )
        {
            List.Insert( index, value );
        }

        public void Remove( SocialMapHelper value )
        {
            List.Remove( value );
        }

        /// <summary>
        /// Does nothing when no helper matches the ID.
        /// </summary>
        public void Remove( string ID )
        {
            if( this[ID] != null )
            {
                List.Remove( this[ID] );
            }
        }

        public bool Contains( SocialMapHelper value )
        {
            return List.Contains( value );
        }

        public bool Contains( string ID )
        {
            return this[ID] != null;
        }
        #endregion

        #region Internal Methodes
        /// <summary>
        /// Runs for both Add and Insert, so every helper put into the list shares the collection's
        /// Parent.
        /// </summary>
        protected override void OnInsert( int index, object value )
        {
            ( (SocialMapHelper)value ).Parent = Parent;
        }

        protected override void OnRemove( int index, object value )
        {
            // Only the object leaves the perspective data here; the list removes the helper itself.
            // Calling Dispose here would call Remove again while this Remove runs.
            ( (SocialMapHelper)value ).Parent.sm_perspectiveData.sm_objektsData.sm_remove( ( (SocialMapHelper)value ).SM_Object, false );
        }

        /// <summary>
        /// The exact type comparison also rejects subclasses of SocialMapHelper.
        /// </summary>
        protected override void OnValidate( object value )
        {
            if( value.GetType() != typeof( SocialMapHelper ) )
            {
                throw new ArgumentException( "value must be of type SocialMapObject.", "value" );
            }
        }
        #endregion
    }
}
