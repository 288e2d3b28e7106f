/*
 * Edits one entry of the consumption history. sm_onLoad binds the rate list and the addiction-type
 * list from sm_addictionData. Choosing a type rebinds the addiction list to that type's
 * addictions, and choosing an addiction sets the unit text and decimal format of the amount input.
 * An existing entry comes in through sm_setConsumerBehaviorHistory, which fills the controls only
 * once the form exists; before that, sm_onLoad applies it after the lists are bound. Each
 * selection change reruns sm_checkOkButton, and sm_getConsumerBehaviorHistory writes the controls
 * back into the stored entry or into a new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Helpers;
using SocialMap.AddictionAnamnesis.Data;
using SocialMap.AddictionAnamnesis.Interfaces;
using SocialMap.AddictionAnamnesis.Models;

namespace SocialMap.AddictionAnamnesis.Controls.Dialogs
{
  /// <summary>
  /// Edit dialog for one entry of the consumption history. The user picks an addiction type, then
  /// an addiction, and enters the age at the start, the amount, the rate, and whether there were
  /// withdrawal symptoms and a loss of control.
  /// </summary>
  public class SM_DialogConsumerBehaviorHistoryEdit : SocialMap.Core.Controls.Dialogs.Drafts.SM_DialogDraft, IAddictionData
  {
    /// <summary>
    /// The entry being edited. It is set by sm_setConsumerBehaviorHistory, or created on the first
    /// successful read, and later reads overwrite this same object.
    /// </summary>
    private SM_ControllerConsumerBehaviorHistory _consumerBehaviorHistory = null;

    /// <summary>
    /// Holds the child controls created in InitializeComponent, so that Dispose releases them
    /// together.
    /// </summary>
    private IContainer components = null;
    private LabelCALDARIX _labelAddictionType;
    private ComboBoxCALDARIX2 _comboBoxAddictionType;
    private LabelCALDARIX _labelAddiction;
    private ComboBoxCALDARIX2 _comboBoxAddiction;
    private LabelCALDARIX _labelAge;
    private IntegerInputCALDARIX _integerInputAge;
    private LabelCALDARIX _labelAmount;
    private DoubleInputCALDARIX _doubleInputAmount;
    private LabelCALDARIX _labelRate;
    private ComboBoxCALDARIX2 _comboBoxRate;
    private CheckBoxCALDARIX _checkBoxAbstinenceSymptoms;
    private CheckBoxCALDARIX _checkBoxReduceControl;

    public SM_DialogConsumerBehaviorHistoryEdit() : base()
    {
      this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// A non-empty, different value is combined with "editdialog" and then passed to every label,
    /// combo box, check box, the age input and both buttons. The amount input is not given it
    /// because it has useTranslation set to false.
    /// </summary>
    public override string translationNameSpace
    {
      get { return base.translationNameSpace; }
      set
      {
        if (!String.IsNullOrEmpty(value) && value != base.translationNameSpace)
        {
          base.translationNameSpace = Language.combineNameSpaceAndKey(value, "editdialog");

          this._labelAddictionType.translationNameSpace = base.translationNameSpace;
          this._comboBoxAddictionType.translationNameSpace = base.translationNameSpace;
          this._labelAddiction.translationNameSpace = base.translationNameSpace;
          this._comboBoxAddiction.translationNameSpace = base.translationNameSpace;
          this._labelAge.translationNameSpace = base.translationNameSpace;
          this._integerInputAge.translationNameSpace = base.translationNameSpace;
          this._labelAmount.translationNameSpace = base.translationNameSpace;
          this._labelRate.translationNameSpace = base.translationNameSpace;
          this._comboBoxRate.translationNameSpace = base.translationNameSpace;
          this._checkBoxAbstinenceSymptoms.translationNameSpace = base.translationNameSpace;
          this._checkBoxReduceControl.translationNameSpace = base.translationNameSpace;

          this._buttonOk.translationNameSpace = base.translationNameSpace;
          this._buttonCancel.translationNameSpace = base.translationNameSpace;
        }
      }
    }

    private SM_DataAddiction _sm_addictionData = null;
    [Browsable(true)]
    [Category("SocialMap")]
    [DefaultValue(null)]
    public SM_DataAddiction sm_addictionData
    {
      set { this._sm_addictionData = value; }
      get { return this._sm_addictionData; }
    }

    /// <summary>
    /// Only the caption key and the OK key depend on this flag; it does not change how the entry is
    /// read or written.
    /// </summary>
    private bool _sm_isUpdate = false;
    [Browsable(true)]
    [Category("SocialMap")]
    [DefaultValue(false)]
    public bool sm_isUpdate
    {
      set
      {
        // Switches the OK button and the caption between the update and the new-entry wording.
        if (value)
        {
          this._buttonOk.translationKey = "update";
          base.translationKey = "text.update";
        }
        else
        {
          this._buttonOk.translationKey = "ok";
          base.translationKey = "text.new";
        }
        this._sm_isUpdate = value;
      }
      get { return this._sm_isUpdate; }
    }

    /// <summary>
    /// The entry as entered; null while no addiction is selected. An entry given to
    /// sm_setConsumerBehaviorHistory is changed in place.
    /// </summary>
    public SM_ControllerConsumerBehaviorHistory sm_getConsumerBehaviorHistory()
    {
      if (this._comboBoxAddiction.SelectedItem is SM_AddictionModel)
      {
        if (this._consumerBehaviorHistory == null)
        {
          // With no entry handed in, the first read creates one, and later reads fill that same
          // object.
          this._consumerBehaviorHistory = new SM_ControllerConsumerBehaviorHistory();
        }
        this._consumerBehaviorHistory.sm_addiction = this._comboBoxAddiction.SelectedItem as SM_AddictionModel;
        // The rate is null when none is selected, but OK stays disabled in that case, so a
        // confirmed dialog always carries a rate.
        this._consumerBehaviorHistory.sm_addictionRate = this._comboBoxRate.SelectedItem as SM_AddictionRateController;
        // The age input is limited to 0..120 in InitializeComponent, so the value always fits into
        // sbyte, whose maximum is 127.
        this._consumerBehaviorHistory.sm_age = (sbyte)this._integerInputAge.Value;
        this._consumerBehaviorHistory.sm_amount = this._doubleInputAmount.Value;
        this._consumerBehaviorHistory.sm_abstinenceSymptoms = this._checkBoxAbstinenceSymptoms.Checked;
        this._consumerBehaviorHistory.sm_reduceControl = this._checkBoxReduceControl.Checked;
        return this._consumerBehaviorHistory;
      }
      return null;
    }

    /// <summary>
    /// Shows an existing entry; before the form exists it is only stored and shown by sm_onLoad.
    /// </summary>
    public bool sm_setConsumerBehaviorHistory(SM_ControllerConsumerBehaviorHistory consumerBehaviorHistory)
    {
      // An entry that is null or has no addiction type is not taken, and the result is false.
      if (consumerBehaviorHistory != null && consumerBehaviorHistory.sm_addictionType != null)
      {
        this._consumerBehaviorHistory = consumerBehaviorHistory;
        // Before the form is created, the entry is only stored and the result is false; sm_onLoad
        // calls this method again.
        if (this.Created)
        {
          // The type is set first because its change handler rebinds the addiction list. The
          // addiction is set afterwards so that it is picked from the right list.
          this._comboBoxAddictionType.SelectedItem = consumerBehaviorHistory.sm_addictionType;
          this._comboBoxAddiction.SelectedItem = consumerBehaviorHistory.sm_addiction;
          this._comboBoxRate.SelectedItem = consumerBehaviorHistory.sm_addictionRate;
          this._integerInputAge.Value = consumerBehaviorHistory.sm_age;
          this._doubleInputAmount.Value = consumerBehaviorHistory.sm_amount;
          this._checkBoxAbstinenceSymptoms.Checked = consumerBehaviorHistory.sm_abstinenceSymptoms;
          this._checkBoxReduceControl.Checked = consumerBehaviorHistory.sm_reduceControl;
          sm_checkOkButton();
          return true;
        }
      }
      return false;
    }

    protected override void sm_onLoad()
    {
      base.sm_onLoad();
      // A catalogue counts as usable only when it has at least one addiction type.
      if (this.sm_addictionData != null && this.sm_addictionData.sm_controllerAddictionTypes != null
        && this.sm_addictionData.sm_controllerAddictionTypes.Count > 0)
      {
        // Rates are bound first and then deselected, so the user has to choose a rate and OK stays
        // off until one is chosen.
        this._comboBoxRate.DataSource = this.sm_addictionData.sm_controllerAddictionRates;
        this._comboBoxRate.SelectedIndex = -1;
        this._comboBoxAddictionType.DataSource = this.sm_addictionData.sm_controllerAddictionTypes;
        if (this._consumerBehaviorHistory != null)
        {
          // The stored entry is applied only now, when its type, addiction and rate can be found
          // in the bound lists.
          this.sm_setConsumerBehaviorHistory(this._consumerBehaviorHistory);
        }
      }
      else
      {
        // Without a catalogue nothing can be entered.
        this._comboBoxAddictionType.Enabled = this._comboBoxAddiction.Enabled = this._comboBoxRate.Enabled = false;
      }
      // This sets the OK state after loading, including the case where the catalogue is missing
      // and OK stays disabled.
      sm_checkOkButton();
    }

    /// <summary>
    /// OK needs an addiction and a rate: history rows without them are not read back.
    /// </summary>
    private void sm_checkOkButton()
    {
      this._buttonOk.Enabled = this._comboBoxAddiction.SelectedItem is SM_AddictionModel
        && this._comboBoxRate.SelectedItem is SM_AddictionRateController;
    }

    /// <summary>
    /// Binding the addictions of the chosen type keeps the automatic selection when there is
    /// exactly one addiction. With three addictions, the index is set to -1, and OK stays off until
    /// one is picked.
    /// </summary>
    private void EventHandler_comboBoxAddictionType_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this._comboBoxAddictionType.SelectedItem is SM_ControllerAddictionType)
      {
        this._comboBoxAddiction.DataSource = (this._comboBoxAddictionType.SelectedItem as SM_ControllerAddictionType).sm_addictions;
        // With more than one addiction to choose from, none is preselected.
        if ((this._comboBoxAddiction.DataSource as List<SM_AddictionModel>).Count > 1)
        {
          this._comboBoxAddiction.SelectedIndex = -1;
        }
      }
      sm_checkOkButton();
    }

    /// <summary>
    /// The unit of the addiction controls the amount input. With sm_hasComma an amount of 2.5 is
    /// shown as "2.50"; without it, no decimals are shown.
    /// </summary>
    private void EventHandler_comboBoxAddiction_SelectedIndexChanged(object sender, EventArgs e)
    {
      SM_AddictionModel addiction = this._comboBoxAddiction.SelectedItem as SM_AddictionModel;
      if (addiction != null && addiction.sm_addictionUnit != null)
      {
        this._doubleInputAmount.WatermarkText = addiction.sm_addictionUnit.sm_text;
        this._doubleInputAmount.DisplayFormat = addiction.sm_addictionUnit.sm_hasComma ? "#.00" : "#";
      }
      else
      {
        // With no addiction or no unit, the watermark and the format are cleared, so the text of
        // the previous addiction does not remain.
        this._doubleInputAmount.WatermarkText = string.Empty;
        this._doubleInputAmount.DisplayFormat = string.Empty;
      }
      sm_checkOkButton();
    }

    /// <summary>
    /// A rate change only affects whether OK is enabled.
    /// </summary>
    private void EventHandler_comboBoxRate_SelectedIndexChanged(object sender, EventArgs e)
    {
      sm_checkOkButton();
    }

    /// <summary>
    /// Layout of the form. OK starts disabled, age is limited to 0..120, amount is limited to
    /// 0..1000 in steps of 1, and the three combo boxes are wired to their selection handlers.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this._labelAddictionType = new LabelCALDARIX(this.components);
      this._comboBoxAddictionType = new ComboBoxCALDARIX2(this.components);
      this._labelAddiction = new LabelCALDARIX(this.components);
      this._comboBoxAddiction = new ComboBoxCALDARIX2(this.components);
      this._labelAge = new LabelCALDARIX(this.components);
      this._integerInputAge = new IntegerInputCALDARIX(this.components);
      this._labelAmount = new LabelCALDARIX(this.components);
      this._doubleInputAmount = new DoubleInputCALDARIX(this.components);
      this._labelRate = new LabelCALDARIX(this.components);
      this._comboBoxRate = new ComboBoxCALDARIX2(this.components);
      this._checkBoxAbstinenceSymptoms = new CheckBoxCALDARIX(this.components);
      this._checkBoxReduceControl = new CheckBoxCALDARIX(this.components);
      ((ISupportInitialize)(this._integerInputAge)).BeginInit();
      ((ISupportInitialize)(this._doubleInputAmount)).BeginInit();
      this.SuspendLayout();
      // 
      // _LabelLoadingTime
      // 
      this._LabelLoadingTime.Location = new System.Drawing.Point(12, 204);
      this._LabelLoadingTime.TabIndex = 0;
      // 
      // _buttonOk
      // 
      this._buttonOk.Enabled = false;
      this._buttonOk.Location = new System.Drawing.Point(128, 204);
      this._buttonOk.TabIndex = 9;
      // 
      // _buttonCancel
      // 
      this._buttonCancel.Location = new System.Drawing.Point(211, 204);
      this._buttonCancel.TabIndex = 10;
      // 
      // _labelAddictionType
      // 
      this._labelAddictionType.AutoEllipsis = true;
      this._labelAddictionType.Location = new System.Drawing.Point(9, 12);
      this._labelAddictionType.Name = "_labelAddictionType";
      this._labelAddictionType.Size = new System.Drawing.Size(131, 20);
      this._labelAddictionType.Text = "addictiontype";
      this._labelAddictionType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._labelAddictionType.toolTip = this._sm_toolTip;
      this._labelAddictionType.translationKey = "addictiontype";
      // 
      // _comboBoxAddictionType
      // 
      this._comboBoxAddictionType.DisplayMember = "Text";
      this._comboBoxAddictionType.Location = new System.Drawing.Point(140, 12);
      this._comboBoxAddictionType.Name = "_comboBoxAddictionType";
      this._comboBoxAddictionType.Size = new System.Drawing.Size(138, 20);
      this._comboBoxAddictionType.TabIndex = 1;
      this._comboBoxAddictionType.toolTip = this._sm_toolTip;
      this._comboBoxAddictionType.translationKey = "addictiontype.watermark";
      this._comboBoxAddictionType.WatermarkText = "Type";
      this._comboBoxAddictionType.SelectedIndexChanged += new EventHandler(this.EventHandler_comboBoxAddictionType_SelectedIndexChanged);
      // 
      // _labelAddiction
      // 
      this._labelAddiction.AutoEllipsis = true;
      this._labelAddiction.Location = new System.Drawing.Point(9, 37);
      this._labelAddiction.Name = "_labelAddiction";
      this._labelAddiction.Size = new System.Drawing.Size(131, 20);
      this._labelAddiction.Text = "addiction";
      this._labelAddiction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._labelAddiction.toolTip = this._sm_toolTip;
      this._labelAddiction.translationKey = "addiction";
      // 
      // _comboBoxAddiction
      // 
      this._comboBoxAddiction.DisplayMember = "Text";
      this._comboBoxAddiction.Location = new System.Drawing.Point(140, 37);
      this._comboBoxAddiction.Name = "_comboBoxAddiction";
      this._comboBoxAddiction.Size = new System.Drawing.Size(138, 20);
      this._comboBoxAddiction.TabIndex = 2;
      this._comboBoxAddiction.toolTip = this._sm_toolTip;
      this._comboBoxAddiction.translationKey = "addiction.watermark";
      this._comboBoxAddiction.WatermarkText = "Addiction";
      this._comboBoxAddiction.SelectedIndexChanged += new EventHandler(this.EventHandler_comboBoxAddiction_SelectedIndexChanged);
      // 
      // _labelAge
      // 
      this._labelAge.AutoEllipsis = true;
      this._labelAge.Location = new System.Drawing.Point(9, 67);
      this._labelAge.Name = "_labelAge";
      this._labelAge.Size = new System.Drawing.Size(131, 20);
      this._labelAge.Text = "age";
      this._labelAge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._labelAge.toolTip = this._sm_toolTip;
      this._labelAge.translationKey = "age.label";
      // 
      // _integerInputAge
      // 
      this._integerInputAge.BackgroundStyle.Class = "DateTimeInputBackground";
      this._integerInputAge.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this._integerInputAge.Location = new System.Drawing.Point(140, 67);
      this._integerInputAge.MaxValue = 120;
      this._integerInputAge.MinValue = 0;
      this._integerInputAge.Name = "_integerInputAge";
      this._integerInputAge.ShowUpDown = true;
      this._integerInputAge.Size = new System.Drawing.Size(55, 20);
      this._integerInputAge.TabIndex = 3;
      this._integerInputAge.toolTip = this._sm_toolTip;
      this._integerInputAge.translationKey = "age.input";
      this._integerInputAge.WatermarkText = "Age";
      // 
      // _labelAmount
      // 
      this._labelAmount.AutoEllipsis = true;
      this._labelAmount.Location = new System.Drawing.Point(9, 93);
      this._labelAmount.Name = "_labelAmount";
      this._labelAmount.Size = new System.Drawing.Size(131, 20);
      this._labelAmount.Text = "amount";
      this._labelAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._labelAmount.toolTip = this._sm_toolTip;
      this._labelAmount.translationKey = "amount.label";
      // 
      // _doubleInputAmount
      // 
      this._doubleInputAmount.BackgroundStyle.Class = "DateTimeInputBackground";
      this._doubleInputAmount.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this._doubleInputAmount.Increment = 1D;
      this._doubleInputAmount.Location = new System.Drawing.Point(140, 93);
      this._doubleInputAmount.MaxValue = 1000D;
      this._doubleInputAmount.MinValue = 0D;
      this._doubleInputAmount.Name = "_doubleInputAmount";
      this._doubleInputAmount.Size = new System.Drawing.Size(55, 20);
      this._doubleInputAmount.TabIndex = 4;
      this._doubleInputAmount.toolTip = this._sm_toolTip;
      this._doubleInputAmount.useTranslation = false;
      this._doubleInputAmount.WatermarkText = "Amount";
      // 
      // _labelRate
      // 
      this._labelRate.AutoEllipsis = true;
      this._labelRate.Location = new System.Drawing.Point(9, 119);
      this._labelRate.Name = "_labelRate";
      this._labelRate.Size = new System.Drawing.Size(131, 20);
      this._labelRate.Text = "rate";
      this._labelRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._labelRate.toolTip = this._sm_toolTip;
      this._labelRate.translationKey = "rate";
      // 
      // _comboBoxRate
      // 
      this._comboBoxRate.DisplayMember = "Text";
      this._comboBoxRate.Location = new System.Drawing.Point(140, 119);
      this._comboBoxRate.Name = "_comboBoxRate";
      this._comboBoxRate.Size = new System.Drawing.Size(138, 20);
      this._comboBoxRate.TabIndex = 5;
      this._comboBoxRate.toolTip = this._sm_toolTip;
      this._comboBoxRate.translationKey = "rate.watermark";
      this._comboBoxRate.WatermarkText = "Rate";
      this._comboBoxRate.SelectedIndexChanged += new EventHandler(this.EventHandler_comboBoxRate_SelectedIndexChanged);
      // 
      // _checkBoxAbstinenceSymptoms
      // 
      this._checkBoxAbstinenceSymptoms.Location = new System.Drawing.Point(9, 145);
      this._checkBoxAbstinenceSymptoms.Name = "_checkBoxAbstinenceSymptoms";
      this._checkBoxAbstinenceSymptoms.Size = new System.Drawing.Size(269, 20);
      this._checkBoxAbstinenceSymptoms.TabIndex = 6;
      this._checkBoxAbstinenceSymptoms.Text = "abstinence_symptoms";
      this._checkBoxAbstinenceSymptoms.toolTip = this._sm_toolTip;
      this._checkBoxAbstinenceSymptoms.translationKey = "abstinence_symptoms";
      // 
      // _checkBoxReduceControl
      // 
      this._checkBoxReduceControl.Location = new System.Drawing.Point(9, 170);
      this._checkBoxReduceControl.Name = "_checkBoxReduceControl";
      this._checkBoxReduceControl.Size = new System.Drawing.Size(269, 20);
      this._checkBoxReduceControl.TabIndex = 7;
      this._checkBoxReduceControl.Text = "reduce_control";
      this._checkBoxReduceControl.toolTip = this._sm_toolTip;
      this._checkBoxReduceControl.translationKey = "reduce_control";
      // 
      // SM_DialogConsumerBehaviorHistoryEdit
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(294, 235);
      this.Controls.Add(this._labelAddictionType);
      this.Controls.Add(this._comboBoxAddictionType);
      this.Controls.Add(this._labelAddiction);
      this.Controls.Add(this._comboBoxAddiction);
      this.Controls.Add(this._labelAge);
      this.Controls.Add(this._integerInputAge);
      this.Controls.Add(this._labelAmount);
      this.Controls.Add(this._doubleInputAmount);
      this.Controls.Add(this._labelRate);
      this.Controls.Add(this._comboBoxRate);
      this.Controls.Add(this._checkBoxAbstinenceSymptoms);
      this.Controls.Add(this._checkBoxReduceControl);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "SM_DialogConsumerBehaviorHistoryEdit";
      ((ISupportInitialize)(this._integerInputAge)).EndInit();
      ((ISupportInitialize)(this._doubleInputAmount)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
