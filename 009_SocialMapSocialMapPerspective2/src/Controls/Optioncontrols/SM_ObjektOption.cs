/*
 * Holds an options panel of check boxes for showing dates and dimension points on objects and
 * containers. When the panel loads, sm_create copies the current flags from the work area of
 * sm_socialmapPerspective, so that property must be set before the panel is shown. Any check box
 * change marks the panel as changed. sm_save then writes every setting as parallel name and value
 * lists to the base class, and skips writing when nothing changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Controls.Optioncontrols
{
    public partial class SM_ObjektOption : SM_OptionsPanel
    {
        /// <summary>
        /// Dirty flag set by any check box event and cleared at the end of the first sm_create, so
        /// only user edits count as changes.
        /// </summary>
        private bool _sm_isChanged;
        /// <summary>
        /// Guards sm_create so the work area values are copied only once and later calls do not
        /// overwrite the user's edits.
        /// </summary>
        private bool _sm_isCreated;

        public override bool sm_isChanged
        {
            get { return _sm_isChanged; }
        }

        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }

        public SM_ObjektOption(ToolTip t)
        {
            // Must come before InitializeComponent, because the designer code assigns _sm_tooltip
            // to every label's toolTip; set afterwards, the labels would hold the old field value.
            _sm_tooltip = t;
            Language.LoadFile("SocialMap.SocialMapPerspective.Optioncontrols.SM_ObjektOption.lang.xml", false);
            InitializeComponent();
        }

        public override bool sm_save()
        {
            // An untouched panel reports success without writing anything.
            if (!_sm_isChanged) { return true; }

            List<string> _names = new List<string>();
            List<object> _values = new List<object>();
            _names.Add(SM_SocialMapSettings.ShowDeathDateOnObjekts.ToString());
            _values.Add(_CheckBoxShowDeathDate.Checked);
            _names.Add(SM_SocialMapSettings.ShowBirthdateOnObjekts.ToString());
            _values.Add(_CheckBoxShowBirthDate.Checked);
            _names.Add(SM_SocialMapSettings.ShowAgeOnObjekts.ToString());
            _values.Add(_CheckBoxShowAge.Checked);

            // Each dimension point check box feeds two settings, the container key and the objects
            // key, with the same value, so saving makes both flags equal again.
            _names.Add(SM_SocialMapSettings.ShowEventsDimensionPointOnContainer.ToString());
            _values.Add(_CheckBoxShowEventsDimPoint.Checked);
            _names.Add(SM_SocialMapSettings.ShowEventsDimensionPointOnObjekts.ToString());
            _values.Add(_CheckBoxShowEventsDimPoint.Checked);
            _names.Add(SM_SocialMapSettings.ShowDataDimensionPointOnContainer.ToString());
            _values.Add(_CheckBoxShowDataDimPoint.Checked);
            _names.Add(SM_SocialMapSettings.ShowDataDimensionPointOnObjekts.ToString());
            _values.Add(_CheckBoxShowDataDimPoint.Checked);
            _names.Add(SM_SocialMapSettings.ShowHypothesisDimensionPointOnContainer.ToString());
            _values.Add(_CheckBoxShowHypothesisDimPoint.Checked);
            _names.Add(SM_SocialMapSettings.ShowHypothesisDimensionPointOnObjekts.ToString());
            _values.Add(_CheckBoxShowHypothesisDimPoint.Checked);
            _names.Add(SM_SocialMapSettings.ShowResultsDimensionPointOnContainer.ToString());
            _values.Add(_CheckBoxShowResultsDimPoint.Checked);
            _names.Add(SM_SocialMapSettings.ShowResultsDimensionPointOnObjekts.ToString());
            _values.Add(_CheckBoxShowResultsDimPoint.Checked);

            // Names and values are matched by index, so each name must be added right before its
            // value.
            return base.sm_save(_names.ToArray(), _values.ToArray(), true);
        }

        private void EventHandler_CheckedChanged(object sender, EventArgs e)
        {
            _sm_isChanged = true;
        }

        private void EventHandler_Load(object sender, EventArgs e)
        {
            sm_create();
        }

        /// <summary>
        /// Returns true on every call; only the first call copies values, whether it comes from the
        /// Load event or from outside.
        /// </summary>
        public override bool sm_create()
        {
            if (!_sm_isCreated)
            {
                _CheckBoxShowAge.Checked = sm_socialmapPerspective.sm_workArea.sm_showObjektAge;
                _CheckBoxShowDeathDate.Checked = sm_socialmapPerspective.sm_workArea.sm_showObjektDeathDate;
                _CheckBoxShowBirthDate.Checked = sm_socialmapPerspective.sm_workArea.sm_showObjektBirthDate;

                // The check box shows one value only when the objects and container flags agree;
                // for example, objects true and container false gives the indeterminate state.
                if (sm_socialmapPerspective.sm_workArea.sm_showDataDimensionPointOnObjekts
                    == sm_socialmapPerspective.sm_workArea.sm_showDataDimensionPointOnContainer)
                    _CheckBoxShowDataDimPoint.Checked = sm_socialmapPerspective.sm_workArea.sm_showDataDimensionPointOnObjekts;
                else
                    _CheckBoxShowDataDimPoint.CheckState = CheckState.Indeterminate;

                // The check box is disabled unless both the objects and the container module are
                // registered; it still shows the loaded state.
                if (!sm_data.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_data.ToString()) ||
                    !sm_data.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_data.ToString()))
                    _CheckBoxShowDataDimPoint.Enabled = false;

                // Same pattern as the data point; when the flags are equal, reading the container
                // flag gives the same value as reading the objects flag.
                if(sm_socialmapPerspective.sm_workArea.sm_showResultsDimensionPointOnObjekts
                   == sm_socialmapPerspective.sm_workArea.sm_showResultsDimensionPointOnContainer)
                    _CheckBoxShowResultsDimPoint.Checked = sm_socialmapPerspective.sm_workArea.sm_showResultsDimensionPointOnContainer;
                else
                    _CheckBoxShowResultsDimPoint.CheckState = CheckState.Indeterminate;

                if (!sm_data.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_results.ToString()) ||
                    !sm_data.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_results.ToString()))
                    _CheckBoxShowResultsDimPoint.Enabled = false;

                if(sm_socialmapPerspective.sm_workArea.sm_showEventsDimensionPointOnObjekts
                   == sm_socialmapPerspective.sm_workArea.sm_showEventsDimensionPointOnContainer)
                    _CheckBoxShowEventsDimPoint.Checked = sm_socialmapPerspective.sm_workArea.sm_showEventsDimensionPointOnContainer;
                else
                    _CheckBoxShowEventsDimPoint.CheckState = CheckState.Indeterminate;

                if (!sm_data.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_events.ToString()) ||
                    !sm_data.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_events.ToString()))
                    _CheckBoxShowEventsDimPoint.Enabled = false;

                if (sm_socialmapPerspective.sm_workArea.sm_showHypothesisDimensionPointOnObjekts
                    == sm_socialmapPerspective.sm_workArea.sm_showHypothesisDimensionPointOnContainer)
                    _CheckBoxShowHypothesisDimPoint.Checked = sm_socialmapPerspective.sm_workArea.sm_showHypothesisDimensionPointOnObjekts;
                else
                    _CheckBoxShowHypothesisDimPoint.CheckState = CheckState.Indeterminate;

                if (!sm_data.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_hypothesis.ToString()) ||
                    !sm_data.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_hypothesis.ToString()))
                    _CheckBoxShowHypothesisDimPoint.Enabled = false;

                // The assignments above can raise CheckedChanged and set the dirty flag, so it is
                // cleared here, and a freshly loaded panel saves nothing.
                _sm_isChanged = false;
            }
            // Set outside the if, so every later call skips the copy step.
            _sm_isCreated = true;
            return true;
        }
    }
}
