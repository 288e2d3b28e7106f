/*
 * A DotNetBar integer editor with three additions: it translates its watermark and tooltip, it
 * reports clipboard and paste abilities, and its spin buttons wrap around at the ends. OnMouseDown
 * compares Value before and after the base handling. A spin-button click that left the value
 * unchanged jumps from MinValue to MaxValue or back. Setting the key or namespace goes through
 * TranslateFunctions and calls translate(), which sets the watermark and then refreshes the
 * tooltip. CanPaste reads the clipboard on every access and accepts only integers strictly between
 * MinValue and MaxValue.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Helpers;
using DevComponents.Editors;

namespace CALDARIX.Controls.DotNetBar
{
    /// <summary>
	/// Represents the IntegerInput control.
	/// </summary>
    public class IntegerInputCALDARIX : DevComponents.Editors.IntegerInput, CALDARIX.Interfaces.ITranslate, CALDARIX.Interfaces.IClipboardHandler, CALDARIX.Interfaces.ISelectable, CALDARIX.Interfaces.IPasteable
	{
        #region Constructor

        /// <summary>
        /// Chains with a null container, so the control is not added to any container.
        /// </summary>
        public IntegerInputCALDARIX() : this(null)
		{
		}

        public IntegerInputCALDARIX(System.ComponentModel.IContainer container)
		{
			if(container != null)
			{
				container.Add(this);
			}
            // Wrap-around is switched on for every new instance, matching the DefaultValue(true)
            // on allowValueLoop.
            allowValueLoop=true;
		}

        #endregion
        [Category("Translation")]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        [DefaultValue(true)]
        public bool canUseTranslation
        {
            get
            {
                return CALDARIX.Functions.TranslateFunctions.canUsetranslation(this);
            }
        }

        #region " ITranslateControl Members "
        string _translationKey, _toolTipText;
        bool _isTranlated;
        string _translationNameSpace;
        ToolTip _toolTip;

        /// <summary>
        /// Value is captured before base.OnMouseDown so the code can tell whether the spinner
        /// actually moved. A wrap happens only if all of these hold: the up/down buttons are shown,
        /// the left button was pressed, the click lies in the spin-button band, allowValueLoop is
        /// true, and the value did not change.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            int curValue=Value;
            base.OnMouseDown(e);
            if (!ShowUpDown)
                return;

            if (e.Button != MouseButtons.Left)
                return;

            // Only the rightmost SmallCaptionButtonSize.Width pixels count as the spin-button
            // band; clicks further left are in the text area and are ignored.
            if (Width - SystemInformation.SmallCaptionButtonSize.Width > e.X)
                return;

            if (!allowValueLoop)
                return;

            // If the base handler already stepped the value, the value was not at a bound and no
            // wrap is needed.
            if (curValue != Value)
                return;

            // Example: MinValue 0, MaxValue 10, Value 10, click on the up arrow. The value stays
            // 10, so it becomes 0. Going down at 0 gives 10. Only the unchanged value and the
            // bound are checked, not which arrow was clicked.
            if (Value == MinValue)
                Value = MaxValue;
            else if (Value == MaxValue)
                Value = MinValue;
        }

        /// <summary>
        /// Turns the min/max wrap-around in OnMouseDown on or off.
        /// </summary>
        [Category("CatBehavior")]
        [DefaultValue(true)]
        public bool allowValueLoop { get; set; }

        /// <summary>
        /// The watermark is set only when translation is usable and WatermarkEnabled is true; the
        /// lookup key is the namespace joined with the key. setLangaugeToolTip runs on every call
        /// because it does its own checks. Value is never touched.
        /// </summary>
        public void translate()
        {
            if (canUseTranslation && this.WatermarkEnabled)
            {
                this.WatermarkText = Language.Instance().sm_getText2(Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
                _isTranlated = true;
            }
            setLangaugeToolTip();
        }

        /// <summary>
        /// Needs an attached toolTip and usable translation. The fetched text is always stored, but
        /// only non-empty text is pushed to the ToolTip, so an empty lookup leaves the earlier
        /// tooltip showing.
        /// </summary>
        private void setLangaugeToolTip()
        {
            if (toolTip != null && canUseTranslation)
            {
                _toolTipText = Language.Instance().sm_getTooltipText2(Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
                if (!string.IsNullOrEmpty(toolTipText))
                {
                    toolTip.SetToolTip(this, toolTipText);
                }
            }
        }

        [DefaultValue(null)]
        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        public string translationKey
        {
            get
            {
                return _translationKey;
            }
            set
            {
                // The helper writes the normalised key through the out parameter; retranslation
                // happens only when it returns true.
                if (Functions.TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
                    translate();
                }
            }
        }

        [Description("Muss dieses Control übersetzt werden")]
        [Category("Translation")]
        [DefaultValue(true)]
        public bool useTranslation
        {
            get
            {
                return _useTranslation;
            }
            set
            {
                // Only a real change of the flag triggers translate().
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }

        }

        /// <summary>
        /// Read-only. It stays null until setLangaugeToolTip has run with a tooltip attached.
        /// </summary>
        [Browsable(true)]
        [Description("Wurde dieses Control schon übersetzt")]
        [Category("Translation")]
        public string toolTipText
        {
            get
            {
                return _toolTipText;
            }
        }

        /// <summary>
        /// Set only by a watermark translation; a tooltip-only refresh does not set it.
        /// </summary>
        [Browsable(true)]
        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        public bool isTranslated
        {
            get
            {
                return _isTranlated;
            }
        }

        [Browsable(true)]
        [Category("Translation")]
        [Description("Der Namespace für die Übersetung")]
        [DefaultValue(null)]
        public string translationNameSpace
        {
            get
            {
                return _translationNameSpace;
            }
            set
            {
                if (Functions.TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
                {
                    translate();
                }
            }
        }

        /// <summary>
        /// The backing field for useTranslation above; translation is enabled by default.
        /// </summary>
        bool _useTranslation=true;

        [Description("Der tooltip")]
        [DefaultValue(null)]
        [Browsable(true)]
        [Category("Translation")]
        public ToolTip toolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                // Assigning the same component again does nothing. A different one gets the
                // translated tooltip at once.
                if (_toolTip != value)
                {
                    _toolTip = value;
                    setLangaugeToolTip();
                }
            }
        }
        #endregion

        #region " IClipboardHandler Members "

        /// <summary>
        /// CanCut and CanCopy are true whenever a value is present, whatever text is selected.
        /// </summary>
        public bool CanCut
        {
            get
            {
                return this.ValueObject != null;
            }
        }

        public bool CanCopy
        {
            get
            {
                return this.ValueObject != null;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanDelete
        {
            get
            {
                return this.ValueObject != null;
            }
        }

        /// <summary>
        /// Clears the editor to "no value". After this, CanCut, CanCopy and CanDelete all report
        /// false.
        /// </summary>
        public void Delete()
        {
            this.ValueObject=null;
        }
        
        #endregion

        #region " ISelectable Members "

        /// <summary>
        /// Select-all is not offered here: CanSelectAll is always false and SelectAll is empty.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool CanSelectAll
        {
            get
            {
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SelectAll()
        {
        }
        
        #endregion

        #region " IPasteable Member "
        /// <summary>
        /// Checks the clipboard for an int first, then for a string that int.TryParse accepts. The
        /// bounds are exclusive, so values equal to MinValue or MaxValue are refused. Example with
        /// MinValue 0 and MaxValue 10: "9" gives true, "10" gives false, "abc" gives false.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanPaste
        {
            get
            {
                if (Clipboard.GetDataObject().GetDataPresent(typeof(int)))
                {
                    IDataObject cd = Clipboard.GetDataObject();
                    int _value = (int)cd.GetData(typeof(int));
                    return _value > this.MinValue && _value < this.MaxValue;
                }
                else if (Clipboard.GetDataObject().GetDataPresent(typeof(string)))
                {
                    IDataObject cd = Clipboard.GetDataObject();
                    string _valueString = (string)cd.GetData(typeof(string));
                    int outValue;
                    if (int.TryParse(_valueString, out outValue))
                    {
                        return outValue > this.MinValue && outValue < this.MaxValue;
                    }
                }
                return false;
            }
        }

        #endregion
	}
}
