/*
 * Tab item that can fill its caption and tooltip from the application's translation tables.
 * Setting translationKey, translationNameSpace or useTranslation re-runs translate. translate
 * looks up one language entry by key and namespace and copies its text and tooltip onto the tab,
 * but only while TranslateFunctions.canUsetranslation accepts this item. Key and namespace go
 * through TranslateFunctions helpers, which write the backing field and report whether a
 * translation pass should follow.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Interfaces;

namespace CALDARIX.Controls.DotNetBar
{
    public class SuperTabItemCALDARIX : DevComponents.DotNetBar.SuperTabItem, ITranslate
    {

        #region constructor
        /// <summary>
        /// Registers the item with the given designer container, so disposing the container
        /// disposes the item too; a null container leaves the item unowned.
        /// </summary>
        public SuperTabItemCALDARIX(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }
        public SuperTabItemCALDARIX() { }

        #endregion

        #region methods

        /// <summary>
        /// Runs the delegate on the thread that owns the item. From another thread it goes through
        /// Invoke, which blocks until the action has finished; on the owning thread it runs
        /// directly.
        /// </summary>
        public void execute(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
                action();
        }
        #endregion

        #region translation


        public void translate()
        {
            // When translation cannot be used, nothing is looked up and isTranslated keeps its
            // previous value. Once the flag is set it is never cleared here.
            if (canUseTranslation)
            {
                // One lookup returns both strings, so caption and tooltip always come from the
                // same entry.
                var l = CALDARIX.Helpers.Language.GetLanguageEntry(translationKey, _translationNameSpace);
                Text = l.text;
                Tooltip = l.toolTip;
                _isTranlated = true;
            }
        }

        string _translationKey;
        /// <summary>
        /// Die ID unter welcher die Übersetzung gefunden werden kann
        /// </summary>
        [Description("Wurde dieses Control schon übersetzt")]
        [Category("Translation")]
        [DefaultValue(null)]
        public string translationKey
        {
            get
            {
                return _translationKey;
            }
            set
            {
                // The helper always assigns _translationKey through the out parameter, even when
                // it returns false. translate runs only when it returns true.
                if (CALDARIX.Functions.TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
                    translate();
                }
            }
        }

        bool _useTranslation = true;
        /// <summary>
        /// Muss dieses Control übersetzt werden
        /// </summary>
        [Description("Muss dieses Control übersetzt werden")]
        [DefaultValue(true)]
        [Category("Translation")]
        public bool useTranslation
        {
            get
            {
                return _useTranslation;
            }
            set
            {
                // Assigning the current value again does nothing; only an actual change re-runs
                // translate.
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }
        }

        [Category("Translation")]
        [DefaultValue(true)]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        public bool canUseTranslation
        {
            get
            {
                // Computed afresh on every read by TranslateFunctions; nothing is cached in this
                // class, and the DefaultValue attribute only affects the designer.
                return CALDARIX.Functions.TranslateFunctions.canUsetranslation(this);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string toolTipText
        {
            get
            {
                // Exposes the tab's own Tooltip, so the value translate wrote can be read under
                // the same member name the other translatable controls use.
                return Tooltip;
            }
        }
        bool _isTranlated;
        /// <summary>
        /// Wurde dieses Control schon übersetzt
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

        private string _translationNameSpace;
        /// <summary>
        /// Der Namespace für die Übersetung
        /// </summary>
        [DefaultValue(null)]
        [Category("Translation")]
        [Description("Der Namespace für die Übersetung")]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                // Same pattern as translationKey: the helper writes the field, and a true result
                // triggers a new translation pass.
                if (CALDARIX.Functions.TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
                {
                    translate();
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTip toolTip
        {
            get { return null; }
            set
            {
            }
        }

        #endregion


    }
}
