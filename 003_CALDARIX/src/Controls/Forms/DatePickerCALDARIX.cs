/*
 * A WinForms user control for entering a date as three integer inputs for day, month and year,
 * with dot labels between them. Each input's ValueChanged goes to onDateChangedEventHandler, which
 * raises dateChanged unless events are suppressed or the control is not yet created. The date
 * property writes each part into its input, leaving an input empty when the part is zero or less.
 * getCurrentDate reads the inputs back and treats an empty input as 0. The year range either
 * follows the current year or comes from minYear and maxYear, depending on automaticYears.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Models;
using CALDARIX.Controls.Forms;

namespace CALDARIX.Controls.Forms
{
    /// <summary>
    /// ein control zur eingabe von dem datum
    /// </summary>
    [DefaultEvent("dateChanged")]
    [ToolboxBitmap("IntegerInput.ico")]
    public class DatePickerCALDARIX : System.Windows.Forms.UserControl, System.IDisposable
    {
        /// <summary>
        /// Owns the three inputs and two labels, so disposing it in Dispose disposes them too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX _comboBoxDay;
        private CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX _comboBoxMonth;
        private CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX _comboBoxYear;
        private LabelCALDARIX label1;
        private LabelCALDARIX label2;

        /// <summary>
        /// Backing delegate for dateChanged; the accessors combine and remove handlers on it, and
        /// onDateChangedEventHandler invokes it.
        /// </summary>
        private EventHandler az;

        /// <summary>
        /// Places day at x 0, a dot at 35, month at 43, a dot at 78 and year at 87, all within the
        /// 137-pixel width. The ValueChanged wiring here is the only thing that feeds dateChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._comboBoxDay = new CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX(this.components);
            this._comboBoxYear = new CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX(this.components);
            this._comboBoxMonth = new CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX(this.components);
            this.label2 = new LabelCALDARIX(this.components);
            this.label1 = new LabelCALDARIX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._comboBoxDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._comboBoxYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._comboBoxMonth)).BeginInit();
            this.SuspendLayout();
            // 
            // _comboBoxDay
            // 
            this._comboBoxDay.AutoOverwrite = true;
            this._comboBoxDay.BackgroundStyle.Class = "DateTimeInputBackground";
            this._comboBoxDay.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._comboBoxDay.DisplayFormat = "##";
            this._comboBoxDay.Location = new System.Drawing.Point(0, 0);
            this._comboBoxDay.Margin = new System.Windows.Forms.Padding(0);
            this._comboBoxDay.MaximumSize = new System.Drawing.Size(50, 0);
            this._comboBoxDay.MaxValue = 31;
            this._comboBoxDay.MinimumSize = new System.Drawing.Size(38, 0);
            this._comboBoxDay.MinValue = 0;
            this._comboBoxDay.Name = "_comboBoxDay";
            this._comboBoxDay.ShowUpDown = true;
            this._comboBoxDay.Size = new System.Drawing.Size(38, 20);
            this._comboBoxDay.TabIndex = 0;
            this._comboBoxDay.ValueChanged += new System.EventHandler(this.EventHandler_Day_ValueChanged);
            // 
            // _comboBoxYear
            // 
            this._comboBoxYear.AutoOverwrite = true;
            this._comboBoxYear.BackgroundStyle.Class = "DateTimeInputBackground";
            this._comboBoxYear.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._comboBoxYear.DisplayFormat = "####";
            this._comboBoxYear.Location = new System.Drawing.Point(87, 0);
            this._comboBoxYear.Margin = new System.Windows.Forms.Padding(0);
            this._comboBoxYear.MaxValue = 3000;
            this._comboBoxYear.MinimumSize = new System.Drawing.Size(48, 0);
            this._comboBoxYear.MinValue = -1000;
            this._comboBoxYear.Name = "_comboBoxYear";
            this._comboBoxYear.ShowUpDown = true;
            this._comboBoxYear.Size = new System.Drawing.Size(50, 20);
            this._comboBoxYear.TabIndex = 2;
            this._comboBoxYear.WatermarkEnabled = false;
            this._comboBoxYear.ValueChanged += new System.EventHandler(this.EventHandler_Year_ValueChanged);
            // 
            // _comboBoxMonth
            // 
            this._comboBoxMonth.AutoOverwrite = true;
            this._comboBoxMonth.BackgroundStyle.Class = "DateTimeInputBackground";
            this._comboBoxMonth.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._comboBoxMonth.DisplayFormat = "##";
            this._comboBoxMonth.Location = new System.Drawing.Point(43, 0);
            this._comboBoxMonth.Margin = new System.Windows.Forms.Padding(0);
            this._comboBoxMonth.MaximumSize = new System.Drawing.Size(50, 0);
            this._comboBoxMonth.MaxValue = 12;
            this._comboBoxMonth.MinimumSize = new System.Drawing.Size(38, 0);
            this._comboBoxMonth.MinValue = 0;
            this._comboBoxMonth.Name = "_comboBoxMonth";
            this._comboBoxMonth.ShowUpDown = true;
            this._comboBoxMonth.Size = new System.Drawing.Size(38, 20);
            this._comboBoxMonth.TabIndex = 1;
            this._comboBoxMonth.ValueChanged += new System.EventHandler(this.EventHandler_Month_ValueChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(78, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(8, 21);
            this.label2.TabIndex = 4;
            this.label2.Text = ".";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(35, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(8, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = ".";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // DatePickerCALDARIX
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this._comboBoxDay);
            this.Controls.Add(this._comboBoxYear);
            this.Controls.Add(this._comboBoxMonth);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(137, 21);
            this.Name = "DatePickerCALDARIX";
            this.Size = new System.Drawing.Size(137, 21);
            ((System.ComponentModel.ISupportInitialize)(this._comboBoxDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._comboBoxYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._comboBoxMonth)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the child controls exist before the
        /// control is added to the container; a null container is ignored.
        /// </summary>
        public DatePickerCALDARIX(System.ComponentModel.IContainer container)
            : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        /// <summary>
        /// Gets or sets the visual style used to draw the control.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(DevComponents.DotNetBar.eDotNetBarStyle.Office2003)]
        public DevComponents.DotNetBar.eDotNetBarStyle Style
        {
            get
            {
                // Reports only the day input's style, because the setter keeps all three inputs
                // equal.
                return this._comboBoxDay.Style;
            }
            set
            {
                this._comboBoxDay.Style = this._comboBoxMonth.Style = this._comboBoxYear.Style = value;
            }
        }


        /// <summary>
        /// Runs the action on the control's UI thread; Invoke blocks until the action has finished
        /// there.
        /// </summary>
        public void execute(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
                return;
            }
            action();
        }


        /// <summary>
        /// While true, onDateChangedEventHandler raises nothing; the constructor sets it around the
        /// initial year-range setup.
        /// </summary>
        private bool _NoEvents = false;

        /// <summary>
        /// triggerd wenn sich das datum geändert hat
        /// </summary>
        [Description("wenn sich das datum in den 3 comboboxes geändert hat")]
        [Category("CALDARIX")]
        public event System.EventHandler dateChanged
        {
            // Lock-free add: it builds a new delegate from a snapshot and retries if another
            // thread changed az in the meantime, so concurrent subscriptions are not lost.
            add
            {
                EventHandler eventHandler;
                EventHandler value2 = this.az;
                do
                {
                    eventHandler = value2;
                    EventHandler value3 = (EventHandler)System.Delegate.Combine(eventHandler, value);
                    value2 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.az, value3, eventHandler);
                }
                while (value2 != eventHandler);
            }
            // Same compare-exchange retry loop as add, using Delegate.Remove.
            remove
            {
                EventHandler eventHandler;
                EventHandler value2 = this.az;
                do
                {
                    eventHandler = value2;
                    EventHandler value3 = (EventHandler)System.Delegate.Remove(eventHandler, value);
                    value2 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.az, value3, eventHandler);
                }
                while (value2 != eventHandler);
            }
        }


        /// <summary>
        /// erstellt ein neues object
        /// </summary>
        public DatePickerCALDARIX()
        {

            this.InitializeComponent();
            this._NoEvents = true;

            // Applies the current-year range, which clears the year input; the _NoEvents guard
            // keeps that reset from raising dateChanged.
            this.automaticYears = true;

            this._NoEvents = false;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops all dateChanged subscribers so this control no longer holds references to
                // them.
                this.az = null;   
            }
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        ~DatePickerCALDARIX()
        {
            Dispose(false);
        }

        /// <summary>
        /// Re-implements IDisposable so that disposing runs the managed cleanup and suppresses the
        /// finalizer.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        int _minYear = 1910;
        [Category("Data")]
        [DefaultValue(1910)]
        [Browsable(true)]
        public int minYear
        {
            get { return this._minYear; }
            set {
                // A different value is passed straight to the year input through setMinYear, which
                // also clears the year; an equal value is only stored.
                if (this._minYear != value) { setMinYear(value); }
                this._minYear = value; }

        }

        bool _automaticYears = true;
        [Category("Data")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool automaticYears
        {
            get { return this._automaticYears; }
            // When true, the range becomes Y-100 to Y+1 for the current year Y. When false, the
            // stored maxYear and minYear are applied. Either way the year input ends up cleared.
            set {
                this._automaticYears = value;
                if (this._automaticYears)
                {
                    setMaxYear(DateTime.Now.Year + 1);
                    setMinYear(DateTime.Now.Year - 100);
                }
                else
                {
                    setMaxYear(this.maxYear);
                    setMinYear(this.minYear);
                }

            }
        }

        int _maxYear = 2010;
        [Category("Data")]
        [DefaultValue(2010)]
        [Browsable(true)]
        public int maxYear
        {
            get { return _maxYear; }
            set {
                // The value is always stored, but it reaches the year input only while
                // automaticYears is false; otherwise it waits until automaticYears is switched
                // off.
                if (!this._automaticYears)
                {
                    setMaxYear(value);
                }
                _maxYear = value; }
        }

        /// <summary>
        /// Narrows the allowed minimum, then clears the year and sets its Value to 0, so any
        /// previously entered year is lost.
        /// </summary>
        private void setMinYear(int minYear)
        {
            this._comboBoxYear.MinValue = minYear;
            this._comboBoxYear.ValueObject = null;
            this._comboBoxYear.Value = 0;
        }

        /// <summary>
        /// Unlike setMinYear, this only clears the year and leaves Value untouched.
        /// </summary>
        private void setMaxYear(int maxYear)
        {
            this._comboBoxYear.MaxValue = maxYear;
            this._comboBoxYear.ValueObject = null;
        }




        private void sm_addcorrectDays()
        {
        }

        /// <summary>
        /// enables/diables a day combobox and resets the value
        /// </summary>
        [Category("CatBehavior")]
        [DefaultValue(true)]
        public bool dayComboBoxEnable
        {
            get { return this._comboBoxDay.Enabled; }
            // Calls from another thread are marshalled to the day input's UI thread before it is
            // enabled or disabled.
            set
            {
                if (this._comboBoxDay.InvokeRequired)
                {
                    this._comboBoxDay.Invoke(new MethodInvoker(() => { enableDayComboBox(value); }));
                }
                else
                {
                    enableDayComboBox(value);
                }

            }
        }


        /// <summary>
        /// Disabling also sets the day's Value to 0; enabling keeps whatever value the input holds.
        /// </summary>
        private void enableDayComboBox(bool enable)
        {
            this._comboBoxDay.Enabled = enable;
            if (!enable)
            {
                this._comboBoxDay.Value = 0;
            }
        }



        /// <summary>
        /// Gives all three inputs the same tooltip text on the supplied ToolTip.
        /// </summary>
        public void setToolTip(ToolTip t, string tooltip)
        {
            t.SetToolTip(this._comboBoxDay, tooltip);
            t.SetToolTip(this._comboBoxMonth, tooltip);
            t.SetToolTip(this._comboBoxYear, tooltip);
        }


        public CALDARIX.Models.DateCALDARIX date
        {

            get { return getCurrentDate(); }


            // Each part at or below 0 empties its input; getCurrentDate later reads an empty input
            // back as 0, so such parts survive a round trip.
            set
            {
                if (value.year > 0)
                {
                    _comboBoxYear.ValueObject = value.yearAsString;

                }
                else
                {
                    _comboBoxYear.ValueObject = null;
                }
                if (value.month > 0)
                {
                    _comboBoxMonth.ValueObject = value.monthAsString;

                }
                else
                {
                    _comboBoxMonth.ValueObject = null;
                }
                if (value.day > 0)
                {
                    _comboBoxDay.ValueObject = value.dayAsString;
                }
                else
                {
                    _comboBoxDay.ValueObject = null;
                }
            }
        }

        /// <summary>
        /// Builds a new object on every call from the three inputs and sm_format. For example, an
        /// empty day, month 5 and year 1990 give DateCALDARIX(0, 5, 1990, sm_format).
        /// </summary>
        public CALDARIX.Models.DateCALDARIX getCurrentDate()
        {
            int day = getValueFromIntegerInput(this._comboBoxDay);
            int month = getValueFromIntegerInput(this._comboBoxMonth);
            int year = getValueFromIntegerInput(this._comboBoxYear);

            CALDARIX.Models.DateCALDARIX date = new CALDARIX.Models.DateCALDARIX(day, month, year, this.sm_format);
            return date;
        }

        /// <summary>
        /// Returns 0 when the input's ValueObject is null. Invoke runs synchronously, so
        /// returnvalue is set before it is returned even off the UI thread.
        /// </summary>
        private int getValueFromIntegerInput(CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX cb)
        {
            int returnvalue = 0;
            if (cb.InvokeRequired)
            {
                cb.Invoke(new MethodInvoker(()=>
                    {
                        if (cb.ValueObject != null) returnvalue = cb.Value;
                    }));
            }
            else
            { if (cb.ValueObject != null) returnvalue = cb.Value; }

            return returnvalue;
        }

        /// <summary>
        /// kapselt die oeffentliche date eigenschaft:
        /// </summary>
        public override string Text
        {
            // Reading gives the current date's string form; the setter ignores the assigned text.
            get { return getCurrentDate().ToString(); }
            set
            {

            }
        }

        public void clearDayValue()
        {
            _comboBoxDay.ValueObject = null;
        }

        public void clearMonthValue()
        {
            _comboBoxMonth.ValueObject = null;
        }

        public void clearYearValue()
        {
            _comboBoxYear.ValueObject = null;
        }



        /// <summary>
        /// Empties year, month and day in that order.
        /// </summary>
        private void sm_setEmptyDate()
        {
            _comboBoxYear.ValueObject = null;
            _comboBoxMonth.ValueObject = null;
            _comboBoxDay.ValueObject = null;
        }


        /// <summary>
        /// Used only when getCurrentDate builds a DateCALDARIX; changing it raises no event.
        /// </summary>
        private string _sm_format = "yyyy-mm-dd";
        [System.ComponentModel.DefaultValue("yyyy-mm-dd")]
        public string sm_format
        {
            get { return this._sm_format; }
            set {  this._sm_format = value; }
        }



 

        protected virtual void onDateChangedEventHandler(EventArgs e)
        {
            // Notifies only when there are subscribers, the control has been created and
            // suppression is off, so changes made before the control is shown are not reported.
            if (this.az != null && this.Created && !this._NoEvents)
            {
                this.az(this, e);
            }

        }

        /// <summary>
        /// All three handlers forward the input's EventArgs unchanged, but the event's sender is
        /// this control, not the input that changed.
        /// </summary>
        private void EventHandler_Day_ValueChanged(object sender, EventArgs e)
        {
            this.onDateChangedEventHandler(e);
        }

        private void EventHandler_Month_ValueChanged(object sender, EventArgs e)
        {
            this.onDateChangedEventHandler(e);
        }

        private void EventHandler_Year_ValueChanged(object sender, EventArgs e)
        {
            this.onDateChangedEventHandler(e);
        }
    }
}
