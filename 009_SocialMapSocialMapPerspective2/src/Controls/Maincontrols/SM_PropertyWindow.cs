using System.Collections.Generic;
using System.ComponentModel;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Commands;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Das Eigenschaftenfenster der Perspektive: das SM_PropertyPanel, das die Eigenschaften des
    /// angeklickten Elementes (Objekt, Linie, Dimensionspunkt) oder der Arbeitsfläche zeigt, ihre
    /// Werte aus den Daten der Perspektive holt und Änderungen als rückgängig machbare Befehle in
    /// die Daten schreibt.
    /// </summary>
    public class SM_PropertyWindow : SM_PropertyPanel
    {
        #region Felder

        private SM_SocialMapElementDraft _sm_clickedElement;
        private bool _sm_break;
        private SM_ElementValueChangeCommand _lastCommand;
        private SM_SocialMapElementDraft _lastCommandElement;

        #endregion

        #region CTOR

        public SM_PropertyWindow()
            : base()
        {
            this.sm_contentOfControlNeeded += new SM_PropertyPanelContentNeeded(this.EventHandler_ContentOfControlNeeded);
            this.sm_contentOfControlChangend += new SM_PropertyPanelContentChanged(this.EventHandler_ContentOfControlChanged);
        }

        #endregion

        #region Prop

        /// <summary>
        /// Das Element, dessen Eigenschaften gezeigt werden; null für die Arbeitsfläche.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SM_SocialMapElementDraft sm_clickedElement
        {
            get { return this._sm_clickedElement; }
            set { this._sm_clickedElement = value; }
        }

        /// <summary>
        /// true hält das Fenster an: neue Elemente werden nicht gezeigt, bis es wieder false ist.
        /// </summary>
        [DefaultValue(false)]
        [Category("SocialMap")]
        public bool sm_break
        {
            get { return this._sm_break; }
            set { this._sm_break = value; }
        }

        /// <summary>
        /// Das Fenster wird gezeigt (wie beim Objektexplorer hängt es an Enabled).
        /// </summary>
        [Browsable(false)]
        public bool sm_visible
        {
            get { return this.Enabled && this.Visible; }
        }

        /// <summary>
        /// Alle gezeigten Eigenschaften als Text (Tooltip, Export).
        /// </summary>
        [Browsable(false)]
        public string sm_asString
        {
            get { return this.ToString(); }
        }

        #endregion

        #region Anzeigen

        /// <summary>
        /// true, wenn das Fenster gerade die Eigenschaften dieses Elementes zeigt.
        /// </summary>
        public bool sm_isShowing(SM_SocialMapElementDraft element)
        {
            return element != null && this._sm_clickedElement == element;
        }

        /// <summary>
        /// Zeigt die Eigenschaften des Elementes in der Auswahl seiner Ansicht.
        /// </summary>
        public void sm_setControls(SM_SocialMapElementDraft element)
        {
            if (this.sm_break)
            {
                return;
            }
            if (!SM_SocialMapElementDraft.sm_isAlive(element) || this.sm_perspectiveData == null)
            {
                this.sm_clickedElement = null;
                this.sm_clearData();
                this.sm_clearControls();
                return;
            }
            SM_PropertywindowDataSelector selector = element.sm_viewStyle == SM_ViewStyles.Genogram ? SM_PropertywindowDataSelector.GenogramSmart : SM_PropertywindowDataSelector.SocialMapSmart;
            this.sm_setControls(this.sm_perspectiveData.sm_getProperties(element.sm_elementType, selector), element);
        }

        /// <summary>
        /// Zeigt die gegebenen Gruppen mit den Werten des Elementes.
        /// </summary>
        public void sm_setControls(List<SM_PropertyWindowGroupData> groups, SM_SocialMapElementDraft element)
        {
            if (this.sm_break || element == null)
            {
                return;
            }
            if (this.sm_perspectiveData != null && !this.sm_perspectiveData.sm_applicationControlling.sm_creatingPropertyPanel(this))
            {
                return;
            }
            // ein anderes Element bekommt neue Einträge: Einträge, denen kein Wert gegeben wird
            // (keiner gespeichert, anonymisiert), behalten sonst den des vorigen Elementes
            if (element != this.sm_clickedElement)
            {
                this.sm_clearData();
            }
            this.sm_clickedElement = element;
            this.sm_elementType = element.sm_elementType;
            this.sm_viewStyle = element.sm_viewStyle;
            this.sm_caseGuid = element.sm_caseGuid;
            this.sm_historyGuid = element.sm_historyGuid;
            this._sm_currentDisplayedControlGuid = element.sm_guid;
            this.sm_setControls(groups, element.Text);
        }

        /// <summary>
        /// Zeigt die Eigenschaften der Arbeitsfläche (die Fallhypothese und die Dokumente des
        /// Verlaufs).
        /// </summary>
        public void sm_setControls(SM_WorkArea workArea)
        {
            if (this.sm_break || workArea == null || this.sm_perspectiveData == null)
            {
                return;
            }
            if (!this.sm_perspectiveData.sm_applicationControlling.sm_creatingPropertyPanel(this))
            {
                return;
            }
            this.sm_clickedElement = null;
            this.sm_workArea = workArea;
            this.sm_elementType = SM_ElementTypes.arbeitsbereich;
            this.sm_caseGuid = workArea.sm_caseGuid;
            this.sm_historyGuid = workArea.sm_historyGuid;
            this._sm_currentDisplayedControlGuid = workArea.sm_historyGuid;
            this.sm_setControls(this.sm_perspectiveData.sm_getProperties(SM_ElementTypes.arbeitsbereich, SM_PropertywindowDataSelector.SocialMapSmart), workArea.Text);
        }

        #endregion

        #region Werte

        /// <summary>
        /// Füllt den Wert und die Rechte einer Eigenschaft des gezeigten Elementes.
        /// </summary>
        private void EventHandler_ContentOfControlNeeded(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueAccessData e)
        {
            if (e == null || e.sm_propertyWindowData == null || this.sm_perspectiveData == null)
            {
                return;
            }
            this.sm_getValue(this.sm_clickedElement, this.sm_elementType, e);
        }

        private void sm_getValue(SM_SocialMapElementDraft element, SM_ElementTypes type, SM_PropertyWindowValueAccessData e)
        {
            SM_Objekte objekt = element as SM_Objekte;
            SM_RelationLine line = element as SM_RelationLine;
            SM_DimensionPoint point = element as SM_DimensionPoint;
            if (point != null)
            {
                objekt = point.sm_parentObjekt;
                line = point.sm_parentRelationLine;
            }

            if (objekt != null)
            {
                this.sm_perspectiveData.sm_objektsData.sm_getValue(objekt, e);
            }
            else if (line != null)
            {
                this.sm_perspectiveData.sm_relationLineData.sm_getValue(line, e);
            }
            else if (type == SM_ElementTypes.arbeitsbereich)
            {
                SM_AccessRightViewModel access;
                object value = this.sm_perspectiveData.sm_historyData.SM_GetCaseValue(e.sm_propertyWindowData.sm_guid, this.sm_caseGuid, this.sm_historyGuid, out access);
                e.sm_accessRights = access;
                e.sm_valueData = new SM_PropertyWindowValueData(e.sm_propertyWindowData, value);
            }
        }

        /// <summary>
        /// Eine Eigenschaft wurde im Fenster geändert: die Änderung geht als Befehl (rückgängig
        /// machbar) in die Daten. Aufeinanderfolgende Änderungen derselben Eigenschaft desselben
        /// Elementes (Tippen) bleiben ein Befehl.
        /// </summary>
        private void EventHandler_ContentOfControlChanged(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueData e)
        {
            if (e == null || e.sm_propertyWindowData == null || this.sm_perspectiveData == null)
            {
                return;
            }
            if (this._lastCommand != null && !this._lastCommand.isDisposed && this.sm_commandManager != null
                && this.sm_commandManager.lastAddCommand == this._lastCommand
                && this._lastCommand.sm_propertyWindowData == e.sm_propertyWindowData
                && this._lastCommandElement == this.sm_clickedElement)
            {
                this._lastCommand.sm_updateParameter(e);
                this._lastCommand.execute();
                return;
            }

            SM_PropertyWindowValueAccessData old = new SM_PropertyWindowValueAccessData(e.sm_propertyWindowData);
            this.sm_getValue(this.sm_clickedElement, this.sm_elementType, old);

            SM_ElementValueChangeCommand command = new SM_ElementValueChangeCommand(this, this.sm_clickedElement, this.sm_elementType);
            command.sm_setParameter(e.sm_propertyWindowData, e, old.sm_valueData);
            if (this.sm_commandManager != null)
            {
                this.sm_commandManager.executeAndAdd(command);
                this._lastCommand = command;
                this._lastCommandElement = this.sm_clickedElement;
            }
            else
            {
                command.execute();
            }
        }

        /// <summary>
        /// Schreibt den Wert einer Eigenschaft des Elementes (oder der Arbeitsfläche) in die
        /// Daten; true, wenn sich die Daten geändert haben.
        /// </summary>
        public bool sm_setValue(SM_SocialMapElementDraft element, SM_ElementTypes type, SM_PropertyWindowValueData value)
        {
            if (value == null || this.sm_perspectiveData == null)
            {
                return false;
            }
            SM_DataChangeStates state = SM_DataChangeStates.ParameterError;
            if (element is SM_Objekte)
            {
                state = this.sm_perspectiveData.sm_objektsData.sm_setValue(element as SM_Objekte, value);
            }
            else if (element is SM_DimensionPoint && (element as SM_DimensionPoint).sm_parentObjekt != null)
            {
                state = this.sm_perspectiveData.sm_objektsData.sm_setValue(element as SM_DimensionPoint, value);
            }
            else if (element is SM_RelationLine || element is SM_DimensionPoint)
            {
                SM_RelationLine line = element as SM_RelationLine ?? (element as SM_DimensionPoint).sm_parentRelationLine;
                if (line == null)
                {
                    return false;
                }
                this.sm_perspectiveData.sm_relationLineData.sm_setValue(line, value, line.sm_synchronizeWithOriginal);
                return true;
            }
            else if (type == SM_ElementTypes.arbeitsbereich)
            {
                this.sm_perspectiveData.sm_historyData.SM_SetCaseValue(value.sm_propertyWindowData.sm_guid, this.sm_caseGuid, this.sm_historyGuid, value.sm_value ?? string.Empty);
                return true;
            }
            return (state & SM_DataChangeStates.DataChanged) == SM_DataChangeStates.DataChanged;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.sm_contentOfControlNeeded -= new SM_PropertyPanelContentNeeded(this.EventHandler_ContentOfControlNeeded);
                this.sm_contentOfControlChangend -= new SM_PropertyPanelContentChanged(this.EventHandler_ContentOfControlChanged);
                this._sm_clickedElement = null;
                this._lastCommand = null;
                this._lastCommandElement = null;
            }
            base.Dispose(disposing);
        }
    }
}
