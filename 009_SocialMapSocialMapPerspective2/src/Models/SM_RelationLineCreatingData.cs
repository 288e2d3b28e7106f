/*
 * Holds the data for one relation line row. sm_loadData copies the start, end and parent-line
 * guids, the line's own guid, its view style and its visibility from a DataRow. The object
 * properties resolve those guids lazily through the perspective data and cache what they find. A
 * line starts either at an object or at a parent relation line: sm_startObjekt resolves only when
 * no parent-line guid is set, and sm_parentRelationLine only when no start guid is set. sm_tabpage
 * is the tab page of the end object.
 */
using CALDARIX.Helpers;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using System;
using System.Data;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_RelationLineCreatingData : SM_ModelBase , IGenogram
    {
        #region private
        private SM_SocialMapPerspectiveData _perspectiveData;

        private string _sm_startGuid;
        private SM_Objekte _sm_startObjekt;
        private string _sm_endGuid;
        private SM_Objekte _sm_endObjekt;
        private string _sm_parentRelationLineGuid;
        private SM_RelationLine _sm_parentRelationLine;
        private bool _sm_visible = true;
        private SM_ViewStyles _sm_viewStyle; 
        #endregion private

        #region ctor 
        public SM_RelationLineCreatingData(SM_SocialMapPerspectiveData perspectiveData)
        {
            _perspectiveData = perspectiveData;
        }
        #endregion ctor 

        /// <summary>
        /// Returns null whenever a parent-line guid is set, even if a start guid was loaded as
        /// well. A null lookup result is not cached, so the next read tries again.
        /// </summary>
        public SM_Objekte sm_startObjekt 
        {
            get 
            {
                if (String.IsNullOrEmpty(_sm_parentRelationLineGuid) &&
                    _sm_startObjekt == null && !String.IsNullOrEmpty(_sm_startGuid))
                {
                    _sm_startObjekt = _perspectiveData.sm_objektsData.sm_getAsObjekt(_sm_startGuid);
                }
                return _sm_startObjekt;
            }
        }
        /// <summary>
        /// Resolves whenever an end guid is loaded; as with the start, a null result is looked up
        /// again on the next read.
        /// </summary>
        public SM_Objekte sm_endObjekt
        {
            get 
            {
                if (_sm_endObjekt == null && !String.IsNullOrEmpty(_sm_endGuid))
                {
                    _sm_endObjekt = _perspectiveData.sm_objektsData.sm_getAsObjekt(_sm_endGuid);
                }
                return _sm_endObjekt;
            }
        }
        /// <summary>
        /// returns the end objekt tabpage
        /// </summary>
        public SM_SocialMapTabPageDraft sm_tabpage
        {
            get
            {
                if (sm_endObjekt != null)
                {
                    return sm_endObjekt.sm_parentTabpage;
                }
                else
                    return null;
            }
        }
        /// <summary>
        /// Resolves only for lines with no start object guid; the two start kinds exclude each
        /// other.
        /// </summary>
        public SM_RelationLine sm_parentRelationLine
        {
            get 
            {
                if (_sm_parentRelationLine == null && String.IsNullOrEmpty(_sm_startGuid) &&
                     !String.IsNullOrEmpty(_sm_parentRelationLineGuid))
                {
                    _sm_parentRelationLine = _perspectiveData.sm_relationLineData.sm_get(_sm_parentRelationLineGuid);
                }
                return _sm_parentRelationLine; 
            }
        }
        public bool sm_visible
        {
            get { return _sm_visible; }
        }

 #region methoden
        /// <summary>
        /// lädt die Perspektiv-Beziehungslinien-Daten in Attribute.
        /// </summary>
        public bool sm_loadData(DataRow LinesCaseRow)
        {
            try
            {
                // A null row returns false without logging or showing a message.
                if (LinesCaseRow == null)
                {
                    return false;
                }
                else
                {
                    // For optional columns, null or DBNull leaves the field as it was, so loading
                    // a second row into the same object can keep values from the first.
                    if (LinesCaseRow["fk_startobjectscase"] != null && LinesCaseRow["fk_startobjectscase"] != DBNull.Value)
                    {
                        _sm_startGuid = (string)LinesCaseRow["fk_startobjectscase"];
                    }
                    if (LinesCaseRow["fk_parentlinescase"] != null && LinesCaseRow["fk_parentlinescase"] != DBNull.Value)
                    {
                        _sm_parentRelationLineGuid = (string)LinesCaseRow["fk_parentlinescase"];
                    }
                    // End and guid are required; DBNull here fails the cast and ends in the catch
                    // block. Fields already assigned stay set.
                    _sm_endGuid = (string)LinesCaseRow["fk_endobjectscase"];
                    // The row guid also serves as the model's name.
                    this._sm_name = this._sm_guid = (string)LinesCaseRow["guid"];

                    if (LinesCaseRow["viewstyle"] != null && LinesCaseRow["viewstyle"] != DBNull.Value)
                    {
                        // The stored value must be boxed as a short; unboxing any other numeric
                        // type, such as an int, throws before the enum cast.
                        this._sm_viewStyle = (SM_ViewStyles)(short)LinesCaseRow["viewstyle"];
                    }

                    if (LinesCaseRow["visible"] != null && LinesCaseRow["visible"] != DBNull.Value)
                    {
                        _sm_visible = (bool)LinesCaseRow["visible"];
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown to the user, and the load reports false.
                DebugLogbook.write(ex);
                Core.Functions.SM_MessageBoxFunctions.showMessageBox(ex, true);
                return false;
            }
        }
        #endregion

        #region IGenogram Member

        /// <summary>
        /// Only sm_loadData sets the view style; values assigned through this setter have no
        /// effect.
        /// </summary>
        public SM_ViewStyles sm_viewStyle
        {
            get
            {
                return this._sm_viewStyle;
            }
            set
            {

            }
        }
        #endregion
    }
}
