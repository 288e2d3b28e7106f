/*
 * A GroupBox that puts a small checkbox in its top-right corner and adds a translated caption.
 * When the box is checkable, the checkbox enables or disables every other child control. The
 * checkbox is created once in the constructor, lives in the Controls collection and is
 * repositioned on each resize. Whenever the key, namespace or useTranslation changes, translate()
 * runs again. If TranslateFunctions allows translation, it replaces the caption, and while
 * translation is allowed, direct Text assignments are dropped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using CALDARIX.Helpers;
using CALDARIX.Functions;

namespace CALDARIX.Controls.Forms {
  /// <summary>
  /// GroupBoxCALDARIX
  /// </summary>
  public class GroupBoxCALDARIX : GroupBox, Interfaces.ITranslate {

    /// <summary>
    /// Owned checkbox that also sits in Controls, so the enable loop must skip it.
    /// </summary>
    private CheckBox _enableBox;

    private string _translationKey;
    private bool _isTranlated;
    private string _translationNameSpace;
    private bool _useTranslation = true;
    private bool _isCheckable;

    public GroupBoxCALDARIX(System.ComponentModel.IContainer container) {
      if (container != null)
        container.Add(this);

      _enableBox = new CheckBox();
      _enableBox.Text = string.Empty;
      _enableBox.Size = new Size(16, 16);
      _enableBox.CheckedChanged += new EventHandler(_enableBox_CheckedChanged);
      // Runs after the handler is wired, so the checkbox is hidden and the enable rule is applied
      // once.
      this.isCheckable = false;
      setCheckboxLocation();

      this.Controls.Add(_enableBox);
    }

    public GroupBoxCALDARIX()
      : this(null) {
    }

    [Category("Translation")]
    [DefaultValue(true)]
    [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
    public bool canUseTranslation {
      get {
        return CALDARIX.Functions.TranslateFunctions.canUsetranslation(this);
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (_enableBox != null)
          _enableBox.Dispose();
      }
      base.Dispose(disposing);
    }

    private void _enableBox_CheckedChanged(object sender, EventArgs e) {
      // Applies to every child except the checkbox. When checkable, each child's Enabled follows
      // Checked; otherwise each child is forced enabled. Children added later are not touched
      // until Checked or isCheckable changes again.
      for (int i = 0; i < this.Controls.Count; i++) {
        if (this.Controls[i] != _enableBox) {
          if (isCheckable)
            this.Controls[i].Enabled = _enableBox.Checked;
          else
            this.Controls[i].Enabled = true;
        }
      } 
    }

    protected override void OnSizeChanged(EventArgs e) {
      // Placed before the base raises SizeChanged, so handlers already see the checkbox at the new
      // right edge.
      setCheckboxLocation();
      base.OnSizeChanged(e);
    }

    [DefaultValue(false)]
    [Category("Appearance")]
    public bool isCheckable {
      // Checkable state is kept in its own field, so it does not depend on whether a parent
      // container is enabled.
      get { return _isCheckable; }
      set {
        _isCheckable = value;
        _enableBox.Enabled = value;
        _enableBox.Visible = value;
        // Reapplies the rule at once, so turning checkability off re-enables children even while
        // the box is unchecked.
        _enableBox_CheckedChanged(_enableBox, EventArgs.Empty);
      }
    }

    [Category("Appearance")]
    [DefaultValue(false)]
    public bool isChecked {
      get { return _enableBox.Checked; }
      // A changed value raises CheckedChanged, which updates the children.
      set { _enableBox.Checked = value; }
    }

    public void setCheckboxLocation() {
      // Two checkbox widths left of the right edge and one pixel above the top. For example, Width
      // 200 with the 16-pixel box gives x = 168.
      _enableBox.Location = new Point(this.Width - (_enableBox.Width * 2), -1);
    }

    #region Translation


    [Category("Translation")]
    [DefaultValue(null)]
    [Description("Wurde dieses Control schon übersetzt")]
    public string translationKey {
      get { return _translationKey; }
      set {
        // The helper stores the key through the out parameter; translate() reruns only when it
        // returns true.
        if (CALDARIX.Functions.TranslateFunctions.getTranslationKey(this, value, out _translationKey))
          translate();
      }
    }

    [DefaultValue(true)]
    [Category("Translation")]
    [Description("Muss dieses Control übersetzt werden")]
    public bool useTranslation {
      get { return _useTranslation; }
      set {
        // Only a real change retranslates. Turning translation off does not restore the earlier
        // caption.
        if (_useTranslation != value) {
          _useTranslation = value;
          translate();
        }
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string toolTipText {
      get { return string.Empty; }
    }

    [Browsable(true)]
    [Description("Wurde dieses Control schon übersetzt")]
    [Category("Translation")]
    public bool isTranslated {
      get { return _isTranlated; }
    }

    [Description("Der Namespace für die Übersetung")]
    [DefaultValue(null)]
    [Category("Translation")]
    public string translationNameSpace {
      get { return _translationNameSpace; }
      set {
        if (CALDARIX.Functions.TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
          translate();
      }
    }

    public override string Text {
      get {
        return base.Text;
      }
      set {
        // While translation is usable, assigned text is discarded so it cannot overwrite the
        // translated caption. translate() writes base.Text to get past this.
        if (!canUseTranslation)
          base.Text = value;
      }
    }


    public void translate() {
      if (canUseTranslation) {
        // Joins namespace and key into one lookup name and uses the returned string as the
        // caption.
        base.Text = Language.Instance().sm_getText2(Language.combineNameSpaceAndKey(new string[] { this.translationNameSpace, this.translationKey }));
        // Set only on a successful translation and never cleared in this class.
        _isTranlated = true;
      }
    }

    #region nur aus Kompatibilitätsgründen
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ToolTip toolTip {
      get {
        return null;
      }
      set {
      }
    }
    #endregion

    #endregion Translation

  }

}
