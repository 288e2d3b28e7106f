using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CALDARIX.Models;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Controls.Drawing;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Properties;

namespace SocialMap.SocialMapPerspective2.Remote
{
    /// <summary>
    /// Class witch represents a relation
    /// </summary>
    public sealed class SocialMapRelation : SocialMapElementsBase
    {
        /// <summary>
        /// The relation line
        /// </summary>
        private SM_RelationLine _Linie = null;

        /// <summary>
        /// The end objetc
        /// </summary>
        private SocialMapObjectsBase _endObject = null;

        /// <summary>
        /// The start objetc
        /// </summary>
        private SocialMapObjectsBase _startObject = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="SocialMapRelation"/> class.
        /// </summary>
        /// <param name="StartObject">The start objetc.</param>
        /// <param name="EndObject">The end objetc.</param>
        /// <param name="BaseClass">The base class.</param>
        public SocialMapRelation(SocialMapObjectsBase StartObject, SocialMapObjectsBase EndObject, SocialMapRemote BaseClass)
        {
            // The parent is set first because canCreate and the lookup below both rely on it.
            _Parent = BaseClass;
            SM_RelationDrawInformation RDI = canCreate(StartObject, EndObject);
            // A new line is built only when the check returns drawable information; otherwise this
            // instance reuses an existing line between the same two objects.
            if (RDI != null &&  RDI.sm_drawable)
            {
                _startObject = StartObject;
                _endObject = EndObject;
                _Linie = new SM_RelationLine();
                _Linie.sm_viewStyle = RDI.sm_viewStyle;
                _Linie.sm_startObjekt = StartObject.SM_Object;
                _Linie.sm_endObjekt = EndObject.SM_Object;
                base.created = true;
            }
            else
            {
                // The match ignores direction, so a relation from B to A reuses the line already
                // drawn from A to B.
                foreach (SocialMapRelation item in BaseClass.Relation)
                {
                    if (item.startObject == StartObject && item.endObject == EndObject ||
                        item.startObject == EndObject && item.endObject == StartObject)
                    {
                        // Start and end objects stay null on this path; only the shared line is
                        // taken over, and created stays false.
                        _Linie = item._Linie;
                        base.created = false;
                        break;
                    }
                }
            }

            // If neither a new line was built nor an existing one found, the ID is empty and every
            // member that uses the line will fail.
            if (_Linie!=null)
            {
                base._ID = _Linie.sm_guid;
            }
            else
            {
                base._ID = string.Empty;
            }
        }


        /// <summary>
        /// Gets or sets the custom id.
        /// </summary>
        /// <value>
        /// The custom id.
        /// </value>
        public override string ThirdPartyID
        {
            get
            {
                // The ID is fetched lazily once and cached until the setter clears it.
                if (_ThirdPartyID == null)
                {
                    
                    Parent.sm_perspectiveData.sm_relationLineData.sm_getThirdPartyId(this.Name, out _ThirdPartyID);
                }
                return _ThirdPartyID; 
                
            }
            set
            {
                // Clearing the cache makes the next read fetch the stored value again instead of
                // returning a stale one.
                _ThirdPartyID = null;
                Parent.sm_perspectiveData.sm_relationLineData.sm_setThirdPartyId(this.Name, value);
            }
        }

        /// <summary>
        /// Gets the end objetc
        /// </summary>
        /// <value>
        /// The end objetc
        /// </value>
        public SocialMapObjectsBase endObject
        {
            get
            {
                return _endObject;
            }
        }

        /// <summary>
        /// Gets the start objetc.
        /// </summary>
        /// <value>
        /// The start objetc.
        /// </value>
        public SocialMapObjectsBase startObject
        {
            get
            {
                return _startObject;
            }
        }

        /// <summary>
        /// Checks if can relate.
        /// </summary>
        /// <param name="StartObject">The start objetc.</param>
        /// <param name="EndObject">The end objetc.</param>
        public SM_RelationDrawInformation canCreate(SocialMapObjectsBase StartObject, SocialMapObjectsBase EndObject)
        {
            // The start object's model decides; a null result means no relation is allowed between
            // the two.
            return StartObject.SM_Object.sm_createableCheck(StartObject.SM_Object, EndObject.SM_Object);
        }





        /// <summary>
        /// Initializes a new instance of the <see cref="SocialMapRelation"/> class.
        /// </summary>
        /// <param name="Linie">The linie.</param>
        /// <param name="BaseClass">The base class.</param>
        public SocialMapRelation(SM_RelationLine Linie, SocialMapRemote BaseClass)
        {
            _Parent = BaseClass;
            // Find returns null when the line's end model has no matching object in the parent
            // list, so start or end may be null here.
            _startObject = BaseClass.sm_objekts.Find(match => Linie.sm_startObjekt == match.SM_Object);
            _endObject = BaseClass.sm_objekts.Find(match => Linie.sm_endObjekt == match.SM_Object);
            _ID = Linie.sm_guid;
            _Linie = Linie;
        }


        /// <summary>
        /// Gets the relation line.
        /// </summary>
        /// <value>
        /// The relation line.
        /// </value>
        public SM_RelationLine relationLine
        {
            get
            {
                return _Linie;
            }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>
        /// The image.
        /// </value>
        public override Image getImage
        {
            get
            {
                return _Linie.SM_GetImage(SM_QualityStates.LowQuality);
            }
        }


        /// <summary>
        /// Gets the thickness.
        /// </summary>
        /// <value>
        /// The thickness.
        /// </value>
        public int Thickness
        {
            get
            {
                return _Linie.sm_thickness;
            }
        }

        /// <summary>
        /// Gets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public Color Color
        {
            get
            {
                return _Linie.sm_color;
            }
        }

        /// <summary>
        /// Gets the relation types.
        /// </summary>
        public SM_RelationTypeResult[] relationTypes
        {
            get
            {
                // A copy is returned, so changing the array does not change the line's types.
                return _Linie.sm_relationtypes.ToArray();
            }
        }
        /// <summary>
        /// Adds the type of the relation type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>the added type</returns>
        public SM_RelationTypeResult addRelationType(SM_RelationTypeResult type)
        {
            _Parent.sm_perspectiveData.sm_relationLineData.sm_addRelationType(_Linie, type,true);
            return type;
        }
        /// <summary>
        /// Adds the type of the relation type.
        /// </summary>
        /// <param name="typedef">The typedef.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        public SM_RelationTypeResult addRelationType(int typedef, DateTime start, DateTime end, string info)
        {
             // An unknown id yields null here, which the overload below turns into a null result.
             SM_RelationTypeDefinition typeDef = this.relationTypeDefs.Find(match => match.sm_id == typedef);
             return addRelationType(typeDef, start, end, info);
        }
        /// <summary>
        /// Adds the type of the relation type.
        /// </summary>
        /// <param name="typeDef">The type def.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        public SM_RelationTypeResult addRelationType(SM_RelationTypeDefinition typeDef, DateTime start, DateTime end, string info)
        {
            if (typeDef == null)
                return null;
            
            // The GUID comparison ignores case; an existing type of the same definition is updated
            // rather than added twice.
            SM_RelationTypeResult type =  relationLine.sm_relationtypes.Find(match => string.Compare(match.sm_realtionTypeDef.sm_guid, typeDef.sm_guid, true) == 0);
            if (type == null)
                type = new SM_RelationTypeResult(typeDef);

            type.sm_description = info;
            // The end date is written only for definitions with a period; otherwise any earlier
            // end date is kept.
            if (type.sm_realtionTypeDef.sm_hasPeriod)
                type.sm_endDate = DateCALDARIX.sm_parse(end);
            type.sm_startDate = DateCALDARIX.sm_parse(start);
            return addRelationType(type);
        }
        /// <summary>
        /// Gets the possible relation types
        /// </summary>
        public List<SM_RelationTypeDefinition> relationTypeDefs
        {
            get
            {
                return Parent.sm_perspectiveData.sm_relationLineData.sm_relationTypeDefinitions;
            }
        }

        /// <summary>
        /// Gets or sets the relation hypothesis.
        /// </summary>
        /// <value>
        /// The relation hypothesis.
        /// </value>
        public string RelationHypothesis
        {
            get
            {
                // The relation hypothesis is stored as a generic property under this fixed
                // property ID.
                return GetValue("2ceb4ffc-1f9f-42c7-b407-cc921ba0f043");
            }
            set
            {
                SetValue("2ceb4ffc-1f9f-42c7-b407-cc921ba0f043",value);
            }
        }



        #region SocialMapElementsBase Members

        /// <summary>
        /// Führt anwendungsspezifische Aufgaben durch, die mit dem Freigeben, Zurückgeben oder Zurücksetzen von nicht verwalteten Ressourcen zusammenhängen.
        /// </summary>
        public override void Dispose()
        {
            _Linie.sm_dispose(false);
        }

        /// <summary>
        /// Ends the edit.
        /// </summary>
        public override void EndEdit()
        {
            // Clearing the flag re-enables the refresh that SetValue skips during an edit, then
            // redraws once.
            _StopRefresh = false;
            _Linie.Refresh();
        }

        /// <summary>
        /// Returns the value of a Property
        /// </summary>
        /// <param name="PropertyID">The property id.</param>
        /// <returns></returns>
        public override string GetValue(string PropertyID)
        {
            if (Parent != null)
            {
                return Parent.sm_perspectiveData.sm_relationLineData.sm_getValueAsString(ID,PropertyID,false);
            }
            // Without a parent there is no store, so reads give an empty string and writes do
            // nothing.
            return string.Empty;
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="PropertyID">The property id.</param>
        /// <param name="value">The value.</param>
        public override void SetValue(string PropertyID, object value)
        {
            if (Parent != null)
            {
                SM_PropertyWindowValueData dataInfo = new SM_PropertyWindowValueData(Parent.sm_perspectiveData.sm_getPropertyWindowData(PropertyID), value);
                // The value is written with the line's own synchronise flag, so whether the
                // original is updated follows the line.
                Parent.sm_perspectiveData.sm_relationLineData.sm_setValue(relationLine, dataInfo, _Linie.sm_synchronizeWithOriginal);

                //refresh
                if (_StopRefresh == false)
                {
                    _Linie.Refresh();
                }
            }
        }
        #endregion

    }
}
