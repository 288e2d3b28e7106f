/*
 * A DotNetBar combo box that is always owner-drawn and styled by the style manager, and that fills
 * its Items from enumerables, picking the display object per entry and shrinking its image to the
 * item height. Removal matches entries by reference, by source or by name, then repairs the text
 * or selection. The read-only flag maps onto DropDownStyle. The translation key, translation
 * namespace and useTranslation setters each call translate, which builds the watermark and tooltip
 * text from the Language service using the combined namespace and key.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

using System.Drawing;
using CALDARIX.Interfaces;

using System.ComponentModel;
using CALDARIX.Helpers;

namespace CALDARIX.Controls.DotNetBar
{
    public class ComboBoxCALDARIX2 : ComboBoxEx, ITranslate
    {
        #region Konstruktor
        public ComboBoxCALDARIX2()
            : this(null)
        {

        }
        /// <summary>
        /// With a container, the control registers itself there and its ImageList is created inside
        /// that container so both share its lifetime; the parameterless path passes null and leaves
        /// Images untouched.
        /// </summary>
        public ComboBoxCALDARIX2(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
                this.Images = new ImageList(container);
            }

            
            this.DrawMode = DrawMode.OwnerDrawFixed;

            this.Style = eDotNetBarStyle.StyleManagerControlled;

        }
        /// <summary>
        /// Runs the delegate on the control's UI thread. Invoke blocks the calling thread until the
        /// action has finished there.
        /// </summary>
        public void execute(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action();
            }
        }
        #endregion

        #region Translation
        private string _translationKey;
        private string _toolTipText;

        [Category("Translation"), Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren"), DefaultValue(true)]
        public bool canUseTranslation
        {
            get
            {
                // Computed on every read by TranslateFunctions and not cached, so the result can
                // change between calls.
                return CALDARIX.Functions.TranslateFunctions.canUsetranslation(this);
            }

        }

        private bool _isTranlated;
        #endregion

        /// <summary>
        /// Hidden from designer serialization so designer code does not store the value the
        /// constructor forces; it only forwards to the base property.
        /// </summary>
        [DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DrawMode DrawMode
        {
            get
            {
                return base.DrawMode;
            }
            set
            {
                base.DrawMode = value;
            }
        }
        /// <summary>
        /// Liste anhand eines bools zusammen stellen
        /// </summary>
        /// <param name="contentList">die Liste</param>
        /// <returns>die Anzahl der hinzugefügten Einträge</returns>
        public int setDataSourceCALDARIX(object contentList)
        {
            return setDataSourceCALDARIX(contentList, null);
        }
        /// <summary>
        /// Liste anhand eines bools zusammen stellen
        /// </summary>
        /// <param name="contentList">die Liste</param>
        /// <param name="check">Wenn man die Liste überprüfen will</param>
        /// <returns>die Anzahl der hinzugefügten Einträge</returns>
        public int setDataSourceCALDARIX(object contentList, FillComboBoxCheck check)
        {
            // Counts only the items addComboBoxItem accepted. For example, [a, null, b] with a
            // check that rejects b returns 1.
            int i = 0;
            // Input that is null or not enumerable adds nothing and returns 0.
            if (contentList != null && contentList is System.Collections.IEnumerable)
            {
                foreach (var item in ((System.Collections.IEnumerable)contentList))
                {
                    if (item != null && (check == null || check(item)))
                    {

                        if (addComboBoxItem(item))
                        {
                            i++;
                        }


                    }
                }
            }
            return i;

        }

        /// <summary>
        /// fügt ein item in die combobox ein
        /// </summary>
        /// <param name="item">entweder kann man ein ComboBoxItem itemgeben und die andere variante iss einfach auf das item.tostring(); 
        /// oder man gibt ein IComboBoxableEntrys und die funktion holt sich selber den richtigen comobobox Item raus</param>
        /// <returns></returns>
        public bool addComboBoxItem(object item)
        {
            if (item != null)
            {
                // An IComboBoxableEntry supplies its own display item; if that item is null,
                // nothing is added and the method falls through to return false.
                if (item is IComboBoxableEntry)
                {
                    Controls.DotNetBar.ComboBoxItemCALDARIX comboBoxItem = (item as IComboBoxableEntry).sm_comboBoxItem;
                    if (comboBoxItem != null)
                    {
                        if (comboBoxItem.Image != null)
                        {
                            // Overwrites the Image on the item object itself, so every holder of
                            // that object afterwards sees the icon scaled to ItemHeight.
                            comboBoxItem.Image = CALDARIX.Functions.GraphicFunctions.getIcon(comboBoxItem.Image, this.ItemHeight);
                        }
                        Items.Add(comboBoxItem);
                        return true;
                    }
                }
                else
                {
                    if (item is Controls.DotNetBar.ComboBoxItemCALDARIX)
                    {
                        if ((item as Controls.DotNetBar.ComboBoxItemCALDARIX).Image != null)
                        {
                            (item as Controls.DotNetBar.ComboBoxItemCALDARIX).Image = CALDARIX.Functions.GraphicFunctions.getIcon((item as Controls.DotNetBar.ComboBoxItemCALDARIX).Image, this.ItemHeight);
                        }
                        Items.Add(item as Controls.DotNetBar.ComboBoxItemCALDARIX);
                        return true;
                    }
                    else
                    {
                        // Any other object is added unchanged and is displayed the way a plain
                        // ComboBox displays it.
                        Items.Add(item);
                        return true;
                    }
                }
            }
            // Only a null item reaches here directly; the other path here is an entry whose
            // display item is null.
            return false;

        }

        public void RemoveValueFromItems(object value)
        {
            if (value == null)
            {
                return;
            }
            // An item is removed if any one rule matches it, so several items sharing a Name are
            // all removed in one call.
            int i; ComboBoxItemCALDARIX comboBoxItemValue; bool remove = false;
            for (i = 0; i < Items.Count; i++)
            {
                remove = false;
                // Reference identity applies to every kind of item, not only ComboBoxItemCALDARIX.
                if (Items[i] == value)
                {
                    remove = true;
                }

                if (Items[i] is ComboBoxItemCALDARIX)
                {

                    if (value is IComboBoxableEntry)
                    {
                        comboBoxItemValue = ((IComboBoxableEntry)value).sm_comboBoxItem;
                        if (comboBoxItemValue != null)
                        {
                            // An entry matches its own display item, any item whose Source is the
                            // entry itself, or any item with the same Name as its display item.
                            if (comboBoxItemValue == Items[i] || (Items[i] as ComboBoxItemCALDARIX).Source == value || (Items[i] as ComboBoxItemCALDARIX).Name == comboBoxItemValue.Name)
                            {
                                remove = true;
                            }
                        }
                    }
                    if (value is CALDARIX.Controls.DotNetBar.ComboBoxItemCALDARIX)
                    {
                        // A display item passed directly matches by reference or by Name.
                        if (value == Items[i] || (Items[i] as ComboBoxItemCALDARIX).Name == ((ComboBoxItemCALDARIX)(value)).Name)
                        {
                            remove = true;
                        }
                    }

                }

                if (remove)
                {
                    Items.Remove(Items[i]);
                    // Removal shifts the later items down by one, so the index steps back to check
                    // the item that now sits at i.
                    i--;
                }
            }


            // Removing everything clears the text and raises SelectedIndexChanged by hand so
            // listeners still hear of the change.
            if (Items.Count == 0)
            {
                Text = string.Empty;
                OnSelectedIndexChanged(EventArgs.Empty);
            }
            else if (SelectedIndex < 0)
            {
                // After the loop, i equals Items.Count, so when items remain the last one is
                // selected; with 3 left, SelectedIndex becomes 2.
                if (i > 0)
                {
                    SelectedIndex = i - 1;
                }
                else
                {
                    SelectedIndex = i + 1;
                }
            }

        }
        #region ReadOnly
        /// <summary>
        /// Gets or sets whether the text part of ComboBox is read-only.
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Verhalten")]
        public bool ReadOnly
        {
            get
            {
                // Only DropDownList counts as read-only, so a Simple style reads as false, and
                // setting false always switches to DropDown.
                return DropDownStyle == ComboBoxStyle.DropDownList;
            }
            set
            {
                if (value)
                    DropDownStyle = ComboBoxStyle.DropDownList;
                else
                    DropDownStyle = ComboBoxStyle.DropDown;
            }
        }
        #endregion


        #region Translation
        /// <summary>
        /// Does something only when canUseTranslation holds and the watermark is enabled; otherwise
        /// the texts and the translated flag stay as they were.
        /// </summary>
        public void translate()
        {
            if (canUseTranslation)
            {
                if (WatermarkEnabled)
                {
                    // The namespace and key are combined into one lookup; the tooltip text uses
                    // the same combined key.
                    WatermarkText = Language.Instance().sm_getText2(Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
                    _toolTipText = Language.Instance().sm_getTooltipText2(Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
                    _isTranlated = true;
                }
            }
        }


        [Category("Translation"), Description("Wurde dieses Control schon übersetzt"), DefaultValue(null)]
        public string translationKey
        {
            get
            {
                return _translationKey;
            }
            set
            {
                // TranslateFunctions stores the resolved key through the out parameter and decides
                // by its return value whether translate runs again.
                if (CALDARIX.Functions.TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
                    translate();
                }
            }
        }

        private bool _useTranslation = true;
        [Category("Translation"), DefaultValue(true), Description("Muss dieses Control übersetzt werden")]
        public bool useTranslation
        {
            get
            {
                return _useTranslation;
            }
            set
            {
                // translate runs only on a real change, and it runs whether the flag was turned on
                // or off.
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }
        }

        /// <summary>
        /// Read-only; it is filled only by translate when the watermark is enabled.
        /// </summary>
        [Category("Translation"), Browsable(true), Description("Wurde dieses Control schon übersetzt")]
        public string toolTipText
        {
            get
            {
                return _toolTipText;
            }
        }

        [Category("Translation"), Browsable(true), Description("Wurde dieses Control schon übersetzt")]
        public bool isTranslated
        {
            get
            {
                return _isTranlated;
            }
        }


        /// <summary>
        /// Set through TranslateFunctions like the key, and used as the first part of the combined
        /// lookup key.
        /// </summary>
        private string _translationNameSpace;
        [Category("Translation"), Description("Der Namespace für die Übersetung"), DefaultValue(null)]
        public string translationNameSpace
        {
            get
            {
                return _translationNameSpace;
            }
            set
            {
                if (CALDARIX.Functions.TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
                {
                    translate();
                }
            }
        }
        #endregion
        #region Tooltip
        /// <summary>
        /// Only stored; this class does not give _toolTipText to it.
        /// </summary>
        private ToolTip _toolTip;
        [Category("Translation"), Browsable(true), Description("Der tooltip"), DefaultValue(null)]
        public ToolTip toolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                _toolTip = value;
            }
        }
        #endregion
        /// <summary>
        /// Sets the same owner-draw mode as the constructor, between SuspendLayout and ResumeLayout
        /// so no layout pass runs for the change.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ComboBoxCALDARIX2
            // 
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ResumeLayout(false);

        }
    }
}
