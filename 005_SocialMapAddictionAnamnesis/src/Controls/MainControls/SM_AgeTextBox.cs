/*
 * Combines a numeric age input limited to 0 to 120 with a free-text box in one control, and
 * converts both to and from a single XML string through SM_ControllerAgeTextBox. Writing sm_value
 * parses the string and pushes age and text into the child controls while a filling flag is set.
 * Reading sm_value copies the current values into the controller and returns its XML. Edits in
 * either child raise sm_valueChanged, except during that fill or before the control exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.Editors;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Helpers;
using SocialMap.AddictionAnamnesis.Models;

namespace SocialMap.AddictionAnamnesis.Controls.MainControls
{
  [DefaultEvent("sm_valueChanged")]
  public class SM_AgeTextBox : UserControlCALDARIX, IDisposable
  {
    #region Field(s)

    /// <summary>
    /// Created lazily by the sm_value getter and replaced on every sm_value write; nothing else
    /// uses it.
    /// </summary>
    private SM_ControllerAgeTextBox _controller;

    #endregion Field(s)

    #region Event(s)

    [Category("SocialMap")]
    public event EventHandler sm_valueChanged;

    protected void sm_onValueChanged()
    {
      if (sm_valueChanged != null)
      {
        sm_valueChanged(this, EventArgs.Empty);
      }
    }

    #endregion Event(s)

    #region Constructor & Destructor

    public SM_AgeTextBox()
      : this(null)
    {
    }

    /// <summary>
    /// Initialisiert eine neue Instanz des <see cref="SM_AgeTextBox"/> Klasse.
    /// </summary>
    /// <param name="container">Die Komponenten.</param>
    public SM_AgeTextBox(IContainer container)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      if (container != null)
      {
        container.Add(this);
      }
      

      // default language file before selected
      sm_addLanguageFile("SocialMap.AddictionAnamnesis.Main.lang.xml");

      InitializeComponent();
    }

    ~SM_AgeTextBox()
    {
      Dispose(false);
    }

    #endregion Constructor & Destructor

    #region Propert(y|ies)

    public string sm_value
    {
      get
      {
        if(this._controller == null)
        {
          this._controller = new SM_ControllerAgeTextBox();
        }

        this._controller.sm_age = this.sm_age;
        this._controller.sm_text = this.sm_text;

        return this._controller.sm_getXmlText();
      }
      set
      {
        // Set around the copy so the two change handlers do not report values loaded from XML as
        // user edits.
        this._sm_iFilling = true;
        this._controller = new SM_ControllerAgeTextBox(value);

        this.sm_age = this._controller.sm_age;
        this.sm_text = this._controller.sm_text;

        this._sm_iFilling = false;
      }
    }

    private bool _sm_iFilling;

    public bool sm_iFilling
    {
      get{ return this._sm_iFilling; }
    }

    [DefaultValue(0)]
    public int sm_age
    {
      get
      {
        return this._integerInput.Value;
      }
      set
      {
        this._integerInput.Value = value;
      }
    }

    private IntegerInputCALDARIX _integerInput;
    public IntegerInputCALDARIX sm_ageBox
    {
      get
      {
        return this._integerInput;
      }
    }

    [DefaultValue("")]
    public string sm_text
    {
      get
      {
        return this._textBox.Text;
      }
      set
      {
        this._textBox.Text = value;
      }
    }

    private TextBoxCALDARIX _textBox;
    public TextBoxCALDARIX sm_textBox
    {
      get
      {
        return this._textBox;
      }
    }

    [DefaultValue(null)]
    public ToolTip sm_toolTip
    {
      get
      {
        return this._textBox.toolTip;
      }
      set
      {
          // Both children share one ToolTip instance, and the getter reads it back from the text
          // box.
          this._textBox.toolTip =
          this._integerInput.toolTip = value;
      }
    }

    #endregion Propert(y|ies)

    #region Function(s)

    private void EventHandler_textBox_TextChanged(object sender, EventArgs e)
    {
      // Created stays false until the window handle exists, so values set by InitializeComponent
      // raise nothing. Direct writes to sm_age or sm_text after creation do raise the event.
      if(this.Created && !this.sm_iFilling)

      {
        sm_onValueChanged();
      }
    }
    private void EventHandler_integerInput_ValueChanged(object sender, EventArgs e)
    {
      if(this.Created && !this.sm_iFilling)

      {
        sm_onValueChanged();
      }
    }

    #endregion Function(s)

    #region Component Designer generated code

    private IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Calling through IDisposable disposes and then suppresses the finalizer, which would
    /// otherwise run Dispose(false) later.
    /// </summary>
    void IDisposable.Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The fill-docked text box is added before the left-docked age input because WinForms docks
    /// later-added controls first. The input therefore takes its 70 pixels on the left and the text
    /// box fills the rest.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this._integerInput = new IntegerInputCALDARIX(this.components);
      this._textBox = new TextBoxCALDARIX(this.components);
      ((ISupportInitialize)(this._integerInput)).BeginInit();
      this.SuspendLayout();
      // 
      // _integerInput
      // 
      this._integerInput.BackgroundStyle.Class = "DateTimeInputBackground";
      this._integerInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this._integerInput.BackgroundStyle.MarginRight = 5;
      this._integerInput.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
      this._integerInput.Dock = DockStyle.Left;
      this._integerInput.Location = new Point(0, 0);
      this._integerInput.Margin = new Padding(0);
      this._integerInput.MaxValue = 120;
      this._integerInput.MinValue = 0;
      this._integerInput.Name = "_integerInput";
      this._integerInput.ShowUpDown = true;
      this._integerInput.Size = new Size(70, 20);
      this._integerInput.TabIndex = 1;
      this._integerInput.translationKey = "watermark";
      this._integerInput.translationNameSpace = "socialmap.addictionanamnesis.agetextbox";
      this._integerInput.ValueChanged += new EventHandler(this.EventHandler_integerInput_ValueChanged);
      // 
      // _textBox
      // 
      this._textBox.Border.Class = "TextBoxBorder";
      this._textBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this._textBox.Dock = DockStyle.Fill;
      this._textBox.Location = new Point(70, 0);
      this._textBox.Margin = new Padding(0);
      this._textBox.Name = "_textBox";
      this._textBox.Size = new Size(283, 20);
      this._textBox.TabIndex = 2;
      this._textBox.TextChanged += new EventHandler(this.EventHandler_textBox_TextChanged);
      // 
      // SM_AgeTextBox
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this._textBox);
      this.Controls.Add(this._integerInput);
      this.Name = "SM_AgeTextBox";
      this.Size = new Size(353, 20);
      ((ISupportInitialize)(this._integerInput)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion Component Designer generated code
  }
}
