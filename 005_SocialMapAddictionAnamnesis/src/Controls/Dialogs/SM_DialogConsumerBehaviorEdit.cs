/*
 * A Windows Forms dialog for entering one consumer behavior record. The user picks an addiction
 * type, then an addiction from that type's list, then enters days without consumption and the days
 * and amounts for middle and maximum consumption. sm_addictionData supplies the type list on load
 * and answers the duplicate check when the addiction combo loses focus. sm_setConsumeBehavior
 * preloads an existing model, and sm_getConsumerBehavior writes the control values back into a
 * model. Event handlers keep the three day counts from summing past MONTH_DAYS, warn when the
 * maximum amount is not above the middle amount, and enable inputs according to the chosen
 * addiction's flags.
 */
using DevComponents.Editors;
using DevComponents.DotNetBar.Controls;
using CALDARIX.Helpers;
using SocialMap.AddictionAnamnesis.Data;
using CALDARIX.Functions;
using System;
using SocialMap.AddictionAnamnesis.Interfaces;
using SocialMap.AddictionAnamnesis.Models;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SocialMap.AddictionAnamnesis.Controls.Dialogs
{
  public class SM_DialogConsumerBehaviorEdit : SocialMap.Core.Controls.Dialogs.Drafts.SM_DialogDraft, IAddictionData
  {
    /// <summary>
    /// Serves as the upper bound of each day input and of the sum of all three, which
    /// EventHandler_integerInputDays_ValueChanged enforces.
    /// </summary>
    public const int MONTH_DAYS = 30;

    private SM_ConsumerBehaviorModel _consumerBehavior = null;
    /// <summary>
    /// Set only by the addiction combo's LostFocus handler in new mode. While it is true,
    /// sm_enableControls(bool, bool) keeps OK disabled, and it stays true until that handler runs
    /// again.
    /// </summary>
    private bool _allreadyExists = false;

    private System.ComponentModel.IContainer components = null;
    private CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 _comboBoxAddiction;
    private CALDARIX.Controls.Forms.LabelCALDARIX _labelAddiction;
    private CALDARIX.Controls.Forms.LabelCALDARIX _labelMiddle;
    private DevComponents.DotNetBar.LabelX labelX1;
    private CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX _integerInputMiddleDays;
    private CALDARIX.Controls.DotNetBar.DoubleInputCALDARIX _doubleInputMiddleAmout;
    private DevComponents.DotNetBar.LabelX labelX2;
    private CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX _integerInputMaxDays;
    private CALDARIX.Controls.DotNetBar.DoubleInputCALDARIX _doubleInputMaxAmount;
    private CALDARIX.Controls.Forms.LabelCALDARIX _labelMax;
    private CALDARIX.Controls.Forms.LabelCALDARIX _labelDaysWithout;
    private CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX _integerInputWithoutDays;
    private CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 _comboBoxAddictionType;
    private CALDARIX.Controls.Forms.LabelCALDARIX _labelAddictionType;

    public SM_DialogConsumerBehaviorEdit() : base()
    {
      this.InitializeComponent();
      
      // labelX1 and labelX2 are created without the container in InitializeComponent, so adding
      // them here lets Dispose release them together with the other components.
      components.Add(this.labelX2);
      components.Add(this.labelX1);

      // The comparison of the two amounts runs when either amount field loses focus, not on every
      // value change. The duplicate check runs when the addiction combo loses focus.
      this._doubleInputMiddleAmout.LostFocus += new EventHandler(EventHandler_integerInputAmout_ValueChanged);
      this._doubleInputMaxAmount.LostFocus += new EventHandler(EventHandler_integerInputAmout_ValueChanged);
      this._comboBoxAddiction.LostFocus += new EventHandler(EventHandler_comboBoxAddiction_LostFocus);

    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    public override string translationNameSpace
    {
        get { return base.translationNameSpace; }
        // Ignores a null, empty or unchanged value. Otherwise it stores the value combined with
        // "editdialog" and passes the combined namespace to the combos, labels, day inputs and
        // buttons. The amount inputs are skipped because they have useTranslation set to false.
        set
        {
            if (!String.IsNullOrEmpty(value) && value != base.translationNameSpace)
            {
                base.translationNameSpace = Language.combineNameSpaceAndKey(value, "editdialog");
              
              this._comboBoxAddictionType.translationNameSpace = base.translationNameSpace;
              this._comboBoxAddiction.translationNameSpace = base.translationNameSpace;

              this._labelAddiction.translationNameSpace = base.translationNameSpace;
              this._labelAddictionType.translationNameSpace = base.translationNameSpace;
              this._labelDaysWithout.translationNameSpace = base.translationNameSpace;
              this._labelMiddle.translationNameSpace = base.translationNameSpace;
              this._labelMax.translationNameSpace = base.translationNameSpace;

              this._integerInputWithoutDays.translationNameSpace = base.translationNameSpace;
              this._integerInputMiddleDays.translationNameSpace = base.translationNameSpace;
              this._integerInputMaxDays.translationNameSpace = base.translationNameSpace;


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
    /// Returns null when no SM_AddictionModel is selected. Otherwise it updates the model given to
    /// sm_setConsumeBehavior in place, or creates a new one when none is held, then copies all five
    /// input values into it.
    /// </summary>
    public SM_ConsumerBehaviorModel sm_getConsumerBehavior()
    {
      if (this._comboBoxAddiction.SelectedItem is SM_AddictionModel)
      {
        if (this._consumerBehavior == null)
        {
          this._consumerBehavior = new SM_ConsumerBehaviorModel(this._comboBoxAddiction.SelectedItem as SM_AddictionModel);
        }
        else
        {
          this._consumerBehavior.sm_addiction = this._comboBoxAddiction.SelectedItem as SM_AddictionModel;
        }

        this._consumerBehavior.sm_amountWithMaxConsume = this._doubleInputMaxAmount.Value;
        this._consumerBehavior.sm_daysWithMaxConsume = this._integerInputMaxDays.Value;

        this._consumerBehavior.sm_amountWithMiddleConsume = this._doubleInputMiddleAmout.Value;
        this._consumerBehavior.sm_daysWithMiddleConsume = this._integerInputMiddleDays.Value;

        this._consumerBehavior.sm_daysWithOutConsume = this._integerInputWithoutDays.Value;
        return this._consumerBehavior;
      }

      return null;
    }

    /// <summary>
    /// Accepts only a model whose sm_addictionType is an SM_ControllerAddictionType. The model is
    /// stored even before the form is Created, but the method then returns false and sm_onLoad
    /// calls it again. It returns true only after the controls have been filled.
    /// </summary>
    public bool sm_setConsumeBehavior(SM_ConsumerBehaviorModel consumerBehavior)
    {
        if (consumerBehavior is SM_ConsumerBehaviorModel && consumerBehavior.sm_addictionType is SM_ControllerAddictionType)
        {
          this._consumerBehavior = consumerBehavior;

          if (this.Created)
          {
            this._comboBoxAddictionType.SelectedItem = this._consumerBehavior.sm_addictionType;

            // The type combo is locked, so editing an existing record can only switch to another
            // addiction of the same type.
            this._comboBoxAddictionType.Enabled = false;
            this._comboBoxAddiction.SelectedItem = this._consumerBehavior.sm_addiction;

            this._comboBoxAddiction.Text = this._consumerBehavior.sm_addiction.sm_text;

            this._integerInputWithoutDays.ValueObject = this._consumerBehavior.sm_daysWithOutConsume;

            this._integerInputMaxDays.ValueObject = this._consumerBehavior.sm_daysWithMaxConsume;
            this._doubleInputMaxAmount.ValueObject = this._consumerBehavior.sm_amountWithMaxConsume;

            this._integerInputMiddleDays.ValueObject = this._consumerBehavior.sm_daysWithMiddleConsume;
            this._doubleInputMiddleAmout.ValueObject = this._consumerBehavior.sm_amountWithMiddleConsume;

            // The order matters here. The first call enables all inputs, and OK unless a duplicate
            // was flagged; the second call then disables the groups the addiction has no data for.
            sm_enableControls(true, true);

            sm_enableControls(this._consumerBehavior.sm_addiction);
            return true;
          }
        }

      return false;
    }

    /// <summary>
    /// Resets the dialog for a new entry. Dropping the model makes the next sm_getConsumerBehavior
    /// create a fresh one, and selecting the first type goes through its SelectedIndexChanged
    /// handler to rebind the addiction list.
    /// </summary>
    public void sm_clear()
    {
      this._consumerBehavior = null;

      // Selecting index 0 is attempted only when the type list has items.
      if (this._comboBoxAddictionType.Items.Count > 0)
        this._comboBoxAddictionType.SelectedIndex = 0;
      this._comboBoxAddictionType.Enabled = true;
      this._comboBoxAddictionType.ResetText();

      this._comboBoxAddiction.SelectedIndex = -1;
      this._comboBoxAddiction.ResetText();
      
      this._doubleInputMiddleAmout.ValueObject = null;
      this._integerInputMiddleDays.ValueObject = null;

      this._doubleInputMaxAmount.WatermarkText = string.Empty;
      this._doubleInputMaxAmount.ValueObject = null;
      this._integerInputMaxDays.ValueObject = null;

      this._doubleInputMiddleAmout.WatermarkText = string.Empty;

      this._integerInputWithoutDays.ValueObject = null;
    }

    /// <summary>
    /// Binds the type list only when sm_addictionData holds at least one type. Setting DataSource
    /// selects a type, and that selection's handler fills the addiction combo. A model passed in
    /// before the form existed is then applied.
    /// </summary>
    protected override void sm_onLoad()
    {
      base.sm_onLoad();
      if (this.sm_addictionData is SM_DataAddiction && this.sm_addictionData.sm_controllerAddictionTypes is List<SM_ControllerAddictionType> 
        && this.sm_addictionData.sm_controllerAddictionTypes.Count > 0)
      {
        this._comboBoxAddictionType.DataSource = this.sm_addictionData.sm_controllerAddictionTypes;

        if (this._consumerBehavior is SM_ConsumerBehaviorModel)
        {
          this.sm_setConsumeBehavior(this._consumerBehavior);
        }
      }
      else
      {
        // sm_enableControls returns its enable argument, false here, so the type combo is disabled
        // together with the inputs, the addiction combo and OK.
        this._comboBoxAddictionType.Enabled = this.sm_enableControls(false, false);
        this._comboBoxAddiction.Text = string.Empty;
      }
    }

    private bool _sm_isUpdate = false;
    [Browsable(true)]
    [Category("SocialMap")]
    [DefaultValue(false)]
    public bool sm_isUpdate
    {
      // Switches the OK button text key and the dialog title key between update and new. The flag
      // also turns off the duplicate check in the addiction LostFocus handler.
      set
      {
        if (value == true)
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
    /// Enables each label-and-input group from the addiction's sm_hasWithoutData, sm_hasAvgData and
    /// sm_hasMaxData flags. A null addiction leaves every control unchanged.
    /// </summary>
    public void sm_enableControls(SM_AddictionModel addiction)
    {
      if (addiction == null)
      {
        return;
      }

      this._labelDaysWithout.Enabled = this._integerInputWithoutDays.Enabled = addiction.sm_hasWithoutData;
      this._labelMiddle.Enabled = this._integerInputMiddleDays.Enabled = this._doubleInputMiddleAmout.Enabled = addiction.sm_hasAvgData;
      this._labelMax.Enabled = this._integerInputMaxDays.Enabled = this._doubleInputMaxAmount.Enabled = addiction.sm_hasMaxData;
    }

    /// <summary>
    /// Sets the addiction combo from addictionCombobox, and OK from enable unless a duplicate is
    /// flagged. It sets all five inputs but no labels, and returns enable so a caller can chain the
    /// result.
    /// </summary>
    private bool sm_enableControls(bool enable, bool addictionCombobox)
    {
      this._comboBoxAddiction.Enabled = addictionCombobox;
      this._buttonOk.Enabled = enable && !this._allreadyExists;

      return this._integerInputWithoutDays.Enabled = this._integerInputMiddleDays.Enabled = 
        this._integerInputMaxDays.Enabled = this._doubleInputMaxAmount.Enabled = this._doubleInputMiddleAmout.Enabled = enable;


    }

    /// <summary>
    /// Day inputs are limited to 0 through MONTH_DAYS and amounts to 0 through 1000. OK starts
    /// disabled and is enabled only by an addiction selection or a passed duplicate check.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._comboBoxAddiction = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
      this._labelDaysWithout = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
      this._integerInputWithoutDays = new CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX(this.components);
      this._labelAddiction = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
      this.labelX2 = new DevComponents.DotNetBar.LabelX();
      this.labelX1 = new DevComponents.DotNetBar.LabelX();
      this._integerInputMaxDays = new CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX(this.components);
      this._labelMax = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
      this._doubleInputMaxAmount = new CALDARIX.Controls.DotNetBar.DoubleInputCALDARIX(this.components);
      this._integerInputMiddleDays = new CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX(this.components);
      this._doubleInputMiddleAmout = new CALDARIX.Controls.DotNetBar.DoubleInputCALDARIX(this.components);
      this._labelMiddle = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
      this._comboBoxAddictionType = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
      this._labelAddictionType = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
      ((System.ComponentModel.ISupportInitialize)(this._integerInputWithoutDays)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._integerInputMaxDays)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._doubleInputMaxAmount)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._integerInputMiddleDays)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._doubleInputMiddleAmout)).BeginInit();
      this.SuspendLayout();
      // 
      // _LabelLoadingTime
      // 
      this._LabelLoadingTime.Location = new System.Drawing.Point(12, 154);
      this._LabelLoadingTime.TabIndex = 0;
      // 
      // _buttonOk
      // 
      this._buttonOk.Enabled = false;
      this._buttonOk.Location = new System.Drawing.Point(128, 154);
      this._buttonOk.TabIndex = 8;
      // 
      // _buttonCancel
      // 
      this._buttonCancel.Location = new System.Drawing.Point(211, 154);
      this._buttonCancel.TabIndex = 9;
      // 
      // _comboBoxAddiction
      // 
      this._comboBoxAddiction.DisplayMember = "Text";
      this._comboBoxAddiction.FormattingEnabled = true;
      this._comboBoxAddiction.ItemHeight = 14;
      this._comboBoxAddiction.Location = new System.Drawing.Point(140, 37);
      this._comboBoxAddiction.Name = "_comboBoxAddiction";
      this._comboBoxAddiction.Size = new System.Drawing.Size(138, 20);
      this._comboBoxAddiction.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this._comboBoxAddiction.TabIndex = 2;
      this._comboBoxAddiction.toolTip = this._sm_toolTip;
      this._comboBoxAddiction.translationKey = "addiction.watermark";
      this._comboBoxAddiction.translationNameSpace = "";
      this._comboBoxAddiction.WatermarkText = "Addiction";
      this._comboBoxAddiction.SelectedIndexChanged += new System.EventHandler(this.EventHandler_comboBoxAddiction_SelectedIndexChanged);
      // 
      // _labelDaysWithout
      // 
      this._labelDaysWithout.AutoEllipsis = true;
      this._labelDaysWithout.Location = new System.Drawing.Point(9, 67);
      this._labelDaysWithout.Name = "_labelDaysWithout";
      this._labelDaysWithout.Size = new System.Drawing.Size(161, 20);
      this._labelDaysWithout.TabIndex = 0;
      this._labelDaysWithout.Text = "days_without";
      this._labelDaysWithout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._labelDaysWithout.toolTip = this._sm_toolTip;
      this._labelDaysWithout.translationKey = "days_without.label";
      this._labelDaysWithout.translationNameSpace = "";
      // 
      // _integerInputWithoutDays
      // 
      this._integerInputWithoutDays.BackgroundStyle.Class = "DateTimeInputBackground";
      this._integerInputWithoutDays.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this._integerInputWithoutDays.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
      this._integerInputWithoutDays.Location = new System.Drawing.Point(233, 67);
      this._integerInputWithoutDays.MaxValue = MONTH_DAYS;
      this._integerInputWithoutDays.MinValue = 0;
      this._integerInputWithoutDays.Name = "_integerInputWithoutDays";
      this._integerInputWithoutDays.Size = new System.Drawing.Size(45, 20);
      this._integerInputWithoutDays.TabIndex = 3;
      this._integerInputWithoutDays.toolTip = this._sm_toolTip;
      this._integerInputWithoutDays.translationKey = "days_without.input";
      this._integerInputWithoutDays.translationNameSpace = "";
      this._integerInputWithoutDays.WatermarkText = "Days";
      this._integerInputWithoutDays.ValueChanged += new System.EventHandler(this.EventHandler_integerInputDays_ValueChanged);
      // 
      // _labelAddiction
      // 
      this._labelAddiction.AutoEllipsis = true;
      this._labelAddiction.Location = new System.Drawing.Point(9, 37);
      this._labelAddiction.Name = "_labelAddiction";
      this._labelAddiction.Size = new System.Drawing.Size(131, 20);
      this._labelAddiction.TabIndex = 0;
      this._labelAddiction.Text = "addiction";
      this._labelAddiction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._labelAddiction.toolTip = this._sm_toolTip;
      this._labelAddiction.translationKey = "addiction";
      this._labelAddiction.translationNameSpace = "";
      // 
      // labelX2
      // 
      this.labelX2.BackgroundStyle.Class = "";
      this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.labelX2.Location = new System.Drawing.Point(221, 119);
      this.labelX2.Name = "labelX2";
      this.labelX2.Size = new System.Drawing.Size(6, 20);
      this.labelX2.TabIndex = 0;
      this.labelX2.Text = "/";
      // 
      // labelX1
      // 
      this.labelX1.BackgroundStyle.Class = "";
      this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.labelX1.Location = new System.Drawing.Point(221, 93);
      this.labelX1.Name = "labelX1";
      this.labelX1.Size = new System.Drawing.Size(6, 20);
      this.labelX1.TabIndex = 0;
      this.labelX1.Text = "/";
      // 
      // _integerInputMaxDays
      // 
      this._integerInputMaxDays.BackgroundStyle.Class = "DateTimeInputBackground";
      this._integerInputMaxDays.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this._integerInputMaxDays.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
      this._integerInputMaxDays.Location = new System.Drawing.Point(233, 119);
      this._integerInputMaxDays.MaxValue = MONTH_DAYS;
      this._integerInputMaxDays.MinValue = 0;
      this._integerInputMaxDays.Name = "_integerInputMaxDays";
      this._integerInputMaxDays.Size = new System.Drawing.Size(45, 20);
      this._integerInputMaxDays.TabIndex = 7;
      this._integerInputMaxDays.toolTip = this._sm_toolTip;
      this._integerInputMaxDays.translationKey = "max_days.input";
      this._integerInputMaxDays.translationNameSpace = "";
      this._integerInputMaxDays.WatermarkText = "Days";
      this._integerInputMaxDays.ValueChanged += new System.EventHandler(this.EventHandler_integerInputDays_ValueChanged);
      // 
      // _labelMax
      // 
      this._labelMax.AutoEllipsis = true;
      this._labelMax.Location = new System.Drawing.Point(9, 119);
      this._labelMax.Name = "_labelMax";
      this._labelMax.Size = new System.Drawing.Size(161, 20);
      this._labelMax.TabIndex = 0;
      this._labelMax.Text = "high_amount";
      this._labelMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._labelMax.toolTip = this._sm_toolTip;
      this._labelMax.translationKey = "high_amount.label";
      this._labelMax.translationNameSpace = "";
      // 
      // _doubleInputMaxAmount
      // 
      this._doubleInputMaxAmount.BackgroundStyle.Class = "DateTimeInputBackground";
      this._doubleInputMaxAmount.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this._doubleInputMaxAmount.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
      this._doubleInputMaxAmount.Increment = 1D;
      this._doubleInputMaxAmount.Location = new System.Drawing.Point(172, 119);
      this._doubleInputMaxAmount.MaxValue = 1000D;
      this._doubleInputMaxAmount.MinValue = 0D;
      this._doubleInputMaxAmount.Name = "_doubleInputMaxAmount";
      this._doubleInputMaxAmount.Size = new System.Drawing.Size(45, 20);
      this._doubleInputMaxAmount.TabIndex = 6;
      this._doubleInputMaxAmount.toolTip = this._sm_toolTip;
      this._doubleInputMaxAmount.toolTipText = null;
      this._doubleInputMaxAmount.translationNameSpace = "";
      this._doubleInputMaxAmount.useTranslation = false;
      this._doubleInputMaxAmount.WatermarkText = "Amount";
      // 
      // _integerInputMiddleDays
      // 
      this._integerInputMiddleDays.BackgroundStyle.Class = "DateTimeInputBackground";
      this._integerInputMiddleDays.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this._integerInputMiddleDays.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
      this._integerInputMiddleDays.Location = new System.Drawing.Point(233, 93);
      this._integerInputMiddleDays.MaxValue = MONTH_DAYS;
      this._integerInputMiddleDays.MinValue = 0;
      this._integerInputMiddleDays.Name = "_integerInputMiddleDays";
      this._integerInputMiddleDays.Size = new System.Drawing.Size(45, 20);
      this._integerInputMiddleDays.TabIndex = 5;
      this._integerInputMiddleDays.toolTip = this._sm_toolTip;
      this._integerInputMiddleDays.translationKey = "avg_days.input";
      this._integerInputMiddleDays.translationNameSpace = "";
      this._integerInputMiddleDays.WatermarkText = "Days";
      this._integerInputMiddleDays.ValueChanged += new System.EventHandler(this.EventHandler_integerInputDays_ValueChanged);
      // 
      // _doubleInputMiddleAmout
      // 
      this._doubleInputMiddleAmout.BackgroundStyle.Class = "DateTimeInputBackground";
      this._doubleInputMiddleAmout.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this._doubleInputMiddleAmout.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
      this._doubleInputMiddleAmout.Increment = 1D;
      this._doubleInputMiddleAmout.Location = new System.Drawing.Point(172, 93);
      this._doubleInputMiddleAmout.MaxValue = 1000D;
      this._doubleInputMiddleAmout.MinValue = 0D;
      this._doubleInputMiddleAmout.Name = "_doubleInputMiddleAmout";
      this._doubleInputMiddleAmout.Size = new System.Drawing.Size(45, 20);
      this._doubleInputMiddleAmout.TabIndex = 4;
      this._doubleInputMiddleAmout.toolTip = this._sm_toolTip;
      this._doubleInputMiddleAmout.toolTipText = null;
      this._doubleInputMiddleAmout.useTranslation = false;
      this._doubleInputMiddleAmout.WatermarkText = "Amount";
      // 
      // _labelMiddle
      // 
      this._labelMiddle.AutoEllipsis = true;
      this._labelMiddle.Location = new System.Drawing.Point(9, 93);
      this._labelMiddle.Name = "_labelMiddle";
      this._labelMiddle.Size = new System.Drawing.Size(161, 20);
      this._labelMiddle.TabIndex = 0;
      this._labelMiddle.Text = "middle_amount";
      this._labelMiddle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._labelMiddle.toolTip = this._sm_toolTip;
      this._labelMiddle.translationKey = "middle_amount.label";
      this._labelMiddle.translationNameSpace = "";
      // 
      // _comboBoxAddictionType
      // 
      this._comboBoxAddictionType.DisplayMember = "Text";
      this._comboBoxAddictionType.FormattingEnabled = true;
      this._comboBoxAddictionType.ItemHeight = 14;
      this._comboBoxAddictionType.Location = new System.Drawing.Point(140, 12);
      this._comboBoxAddictionType.Name = "_comboBoxAddictionType";
      this._comboBoxAddictionType.Size = new System.Drawing.Size(138, 20);
      this._comboBoxAddictionType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this._comboBoxAddictionType.TabIndex = 1;
      this._comboBoxAddictionType.toolTip = this._sm_toolTip;
      this._comboBoxAddictionType.translationKey = "addictiontype.watermark";
      this._comboBoxAddictionType.translationNameSpace = "";
      this._comboBoxAddictionType.WatermarkText = "Type";
      this._comboBoxAddictionType.SelectedIndexChanged += new System.EventHandler(this.EventHandler_comboBoxAddictionType_SelectedIndexChanged);
      // 
      // _labelAddictionType
      // 
      this._labelAddictionType.AutoEllipsis = true;
      this._labelAddictionType.Location = new System.Drawing.Point(9, 12);
      this._labelAddictionType.Name = "_labelAddictionType";
      this._labelAddictionType.Size = new System.Drawing.Size(131, 20);
      this._labelAddictionType.TabIndex = 0;
      this._labelAddictionType.Text = "addictiontype";
      this._labelAddictionType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._labelAddictionType.toolTip = this._sm_toolTip;
      this._labelAddictionType.translationKey = "addictiontype";
      this._labelAddictionType.translationNameSpace = "";
      // 
      // SM_DialogConsumerBehaviorEdit
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(294, 185);
      this.Controls.Add(this._labelAddictionType);
      this.Controls.Add(this._comboBoxAddictionType);
      this.Controls.Add(this._labelMax);
      this.Controls.Add(this._integerInputMiddleDays);
      this.Controls.Add(this._integerInputMaxDays);
      this.Controls.Add(this._labelAddiction);
      this.Controls.Add(this._doubleInputMiddleAmout);
      this.Controls.Add(this._labelDaysWithout);
      this.Controls.Add(this._comboBoxAddiction);
      this.Controls.Add(this._labelMiddle);
      this.Controls.Add(this.labelX1);
      this.Controls.Add(this._doubleInputMaxAmount);
      this.Controls.Add(this._integerInputWithoutDays);
      this.Controls.Add(this.labelX2);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "SM_DialogConsumerBehaviorEdit";
      this.Controls.SetChildIndex(this.labelX2, 0);
      this.Controls.SetChildIndex(this._integerInputWithoutDays, 0);
      this.Controls.SetChildIndex(this._doubleInputMaxAmount, 0);
      this.Controls.SetChildIndex(this.labelX1, 0);
      this.Controls.SetChildIndex(this._labelMiddle, 0);
      this.Controls.SetChildIndex(this._comboBoxAddiction, 0);
      this.Controls.SetChildIndex(this._labelDaysWithout, 0);
      this.Controls.SetChildIndex(this._doubleInputMiddleAmout, 0);
      this.Controls.SetChildIndex(this._labelAddiction, 0);
      this.Controls.SetChildIndex(this._integerInputMaxDays, 0);
      this.Controls.SetChildIndex(this._integerInputMiddleDays, 0);
      this.Controls.SetChildIndex(this._labelMax, 0);
      this.Controls.SetChildIndex(this._buttonOk, 0);
      this.Controls.SetChildIndex(this._buttonCancel, 0);
      this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
      this.Controls.SetChildIndex(this._comboBoxAddictionType, 0);
      this.Controls.SetChildIndex(this._labelAddictionType, 0);
      ((System.ComponentModel.ISupportInitialize)(this._integerInputWithoutDays)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._integerInputMaxDays)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._doubleInputMaxAmount)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._integerInputMiddleDays)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._doubleInputMiddleAmout)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Requires sm_addictionData to be set when a new record is being entered. On a duplicate it
    /// warns with the type and addiction names, then disables the inputs and OK but leaves the
    /// addiction combo usable so another addiction can be chosen.
    /// </summary>
    private void EventHandler_comboBoxAddiction_LostFocus(object sender, EventArgs e)
    {
      if (this._comboBoxAddiction.SelectedItem is SM_AddictionModel && !this.sm_isUpdate)
      {
        this._allreadyExists = this.sm_addictionData.sm_exitsConsumerBehavior(this._comboBoxAddiction.SelectedItem as SM_AddictionModel);
        if (this._allreadyExists)
        {
          MessageBoxFunctions.showMessageBox(translationNameSpace + ".messages.allreadyexists", MessageBoxenTypes.WarningOk, (this._comboBoxAddiction.SelectedItem as SM_AddictionModel).sm_addictionType.sm_text, (this._comboBoxAddiction.SelectedItem as SM_AddictionModel).sm_text);
          sm_enableControls(!this._allreadyExists, true);
        }
        else
        {
          // Only OK is enabled here, because the inputs were already enabled by the selection
          // handler.
          this._buttonOk.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Rebinds the addiction combo to the chosen type's list and expects that DataSource to be a
    /// List&lt;SM_AddictionModel&gt;. With more than one addiction, the text is cleared and the
    /// inputs and OK are disabled so the user must choose explicitly. A single-entry list keeps its
    /// bound selection.
    /// </summary>
    private void EventHandler_comboBoxAddictionType_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this._comboBoxAddictionType.SelectedItem is SM_ControllerAddictionType)
      {
        this._comboBoxAddiction.DataSource = (this._comboBoxAddictionType.SelectedItem as SM_ControllerAddictionType).sm_addictions;
      }

      if ((this._comboBoxAddiction.DataSource as List<SM_AddictionModel>).Count > 1)
      {
        this._comboBoxAddiction.Text = string.Empty;
        sm_enableControls(false, true);
      }
    }
    
    /// <summary>
    /// A valid selection enables everything, narrows the enabled groups by the addiction's flags,
    /// then labels and formats the amount fields from its unit. No selection disables the inputs
    /// and OK.
    /// </summary>
    private void EventHandler_comboBoxAddiction_SelectedIndexChanged(object sender, EventArgs e)
    {

      if (this._comboBoxAddiction.SelectedItem is SM_AddictionModel)
      {
        SuspendLayout();

          sm_enableControls(true, true);

          SM_AddictionModel addiction = this._comboBoxAddiction.SelectedItem as SM_AddictionModel;
          if (addiction is SM_AddictionModel)
          {
            this.sm_enableControls(addiction);

            if (addiction.sm_addictionUnit is SM_AddictionUnitModel)
            {

              // The unit text becomes both the watermark and the tooltip of the two amount fields.
              this._doubleInputMaxAmount.WatermarkText = this._doubleInputMiddleAmout.WatermarkText = addiction.sm_addictionUnit.sm_text;

              this._doubleInputMaxAmount.toolTipText = this._doubleInputMiddleAmout.toolTipText = addiction.sm_addictionUnit.sm_text;

              if (addiction.sm_addictionUnit.sm_hasComma)
              {
                // A unit with a comma shows two decimals, so 1.2 displays as "1.20"; otherwise "#"
                // displays it as "1".
                this._doubleInputMiddleAmout.DisplayFormat = this._doubleInputMaxAmount.DisplayFormat = "#.00";
              }
              else
              {
                this._doubleInputMiddleAmout.DisplayFormat = this._doubleInputMaxAmount.DisplayFormat = "#";
              }

            }
            else 
            {
                // Without a unit, the watermark, format and tooltip of both amount fields are
                // cleared.
                this._doubleInputMaxAmount.WatermarkText = string.Empty;
                this._doubleInputMaxAmount.DisplayFormat = string.Empty;
                this._doubleInputMaxAmount.toolTipText = string.Empty;

                this._doubleInputMiddleAmout.WatermarkText = string.Empty;
                this._doubleInputMiddleAmout.DisplayFormat = string.Empty;
                this._doubleInputMiddleAmout.toolTipText = string.Empty;
            }
          }
          addiction = null;
      }
      else
      {
          
          this.sm_enableControls(false, true);
      }
      PerformLayout();
    }

    /// <summary>
    /// Only the day input that raised the event is cut back. For example, max 10 and middle 15 with
    /// without-days changed to 10 gives 35, which is over 30, so a message is shown and
    /// without-days becomes 30 - 10 - 15 = 5. Setting it raises ValueChanged again, but the sum is
    /// then 30 and no second message appears.
    /// </summary>
    private void EventHandler_integerInputDays_ValueChanged(object sender, EventArgs e)
    {
      int  days = this._integerInputMaxDays.Value + this._integerInputMiddleDays.Value + this._integerInputWithoutDays.Value;
      if (days > MONTH_DAYS && sender is CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX)
      {

        MessageBoxFunctions.showMessageBox(translationNameSpace + ".messages.maxdays", MessageBoxenTypes.OK, MONTH_DAYS.ToString());

        if ((sender as CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX) == this._integerInputMaxDays)
        {
          this._integerInputMaxDays.Value = MONTH_DAYS - this._integerInputMiddleDays.Value - this._integerInputWithoutDays.Value;
        }
        else if ((sender as CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX) == this._integerInputMiddleDays)
        {
          this._integerInputMiddleDays.Value = MONTH_DAYS - this._integerInputMaxDays.Value - this._integerInputWithoutDays.Value;
        }
        else if ((sender as CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX) == this._integerInputWithoutDays)
        {
          this._integerInputWithoutDays.Value = MONTH_DAYS - this._integerInputMaxDays.Value - this._integerInputMiddleDays.Value;
        }
      }
    }

    /// <summary>
    /// Runs only when both amounts hold a value. It warns when the maximum is not strictly greater
    /// than the middle amount, so equal values also warn, and the values themselves are left
    /// unchanged.
    /// </summary>
    private void EventHandler_integerInputAmout_ValueChanged(object sender, EventArgs e)
    {
      if (this._doubleInputMaxAmount.ValueObject == null || this._doubleInputMiddleAmout.ValueObject == null)
      {
        return;
      }

      if (this._doubleInputMaxAmount.Value <= this._doubleInputMiddleAmout.Value)
      {
        MessageBoxFunctions.showMessageBox(translationNameSpace + ".messages.max_normal_consume", MessageBoxenTypes.OK);
      }
    }
  }
}
