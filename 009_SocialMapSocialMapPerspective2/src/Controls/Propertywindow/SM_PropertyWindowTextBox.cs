/*
 * Binds one string property of a data object to a text box in a property window, and mirrors that
 * text box into a column of a data grid. Values come in through sm_raiseContentNeeded and through
 * the shared objekt content-changed event. Edits go out through the base sm_onContentChanged,
 * either from the box itself or from a grid cell. The _currentChange and _isTextChanged flags keep
 * the box's own edits from echoing back into it. sm_init must run first, because
 * InitializeComponent creates _textBox, which every other member uses.
 */
using System;

using System.Windows.Forms;

using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

using SocialMap.Core.Controls.Subcontrols;

using CALDARIX.Interfaces;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    public partial class SM_PropertyWindowTextBox : 
		SM_PropertyWindowControlDraftb,
		IPropertyWindowLoader,
		IPlugin,
		IDisposable
    {
		#region Constants

		/// <summary>
		/// The sm_maxLength setter falls back to this value for zero, negative or too large limits,
		/// and that turns character counting off.
		/// </summary>
		private const int MAXLENGTH = 32767;

		#endregion

		#region Fields

		/// <summary>
		/// Starts at -1 so that the first sm_countChars call while the text fits within MaxLength
		/// always writes the label.
		/// </summary>
		private int _lastTextCount = -1;

		#endregion

		#region RootMethods

		public SM_PropertyWindowTextBox()
        {}

		#endregion

		#region

		/// <summary>
		/// LostFocus is wired here rather than in InitializeComponent, next to the designer's
		/// KeyDown and TextChanged handlers.
		/// </summary>
		public override void sm_init()
		{
			base.sm_init();

			InitializeComponent();

			_textBox.LostFocus += new EventHandler(EventHandler_textBox_LostFocus);
		}

		/// <summary>
		/// Cleanup runs only when disposing and only after sm_init has created components. Removing
		/// a freshly built delegate works because delegates with the same target and method compare
		/// equal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing
				&& components != null)
			{
				_textBox.LostFocus -= new EventHandler(EventHandler_textBox_LostFocus);

				if (sm_perspectiveData != null)
				{
					sm_perspectiveData.sm_objektsData.sm_objektContentChanged -= new SM_ObjektContentChanged(EventHandler_SM_Data_objektContentChanged);
				}

				if (sm_window != null)
				{
					sm_window.sm_removeStringCollectionFromTextBox(_textBox);
				}

				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The finalizer passes false, so it skips event unsubscription and components.
		/// </summary>
		~SM_PropertyWindowTextBox()
		{
			Dispose(false);
		}

		void IDisposable.Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Leaving the box commits the edited text once to the window's string collection.
		/// </summary>
		private void EventHandler_textBox_LostFocus(object sender, EventArgs e)
		{
			sm_addToStringCollection();
		}

		#endregion

		#region Methods

        /// <summary>
        /// Calls sm_raiseContentNeeded first, so the box is reloaded before it is formatted. Lines
        /// after the first are indented with sm_spaces so they sit under the text after "label : ".
        /// </summary>
        public override string ToString()
        {
			sm_raiseContentNeeded();

            if (!string.IsNullOrEmpty(_textBox.Text))
            {
				string text = _textBox.Text;

				if (text.Contains(Environment.NewLine))
				{
					text = text.Replace(Environment.NewLine, Environment.NewLine + sm_spaces);
				}

                return SM_LabelDescription.Text + " : " + text;
            }
            else
            { 
                return string.Empty;
            }
        }

		/// <summary>
		/// Ignores changes raised while this control is pushing its own edit, and changes to other
		/// objects. It applies a value only when the property-window data is the same instance or
		/// has the same guid.
		/// </summary>
		private void EventHandler_SM_Data_objektContentChanged(SM_Objekte sender ,SM_ObjektContentChangedEventArgs e)
		{
			if (_currentChange)
			{
				return;
			}

			if (sm_baseData.ToString() != sender.sm_guid)
			{
				return;
			}

			if ((object)e.sm_propertyWindowData == (object)sm_propertyWindowData
				|| e.sm_propertyWindowData.sm_guid == sm_propertyWindowData.sm_guid)
			{
				sm_setValue(e.sm_newValue.sm_value);
			}
		}

		/// <summary>
		/// Plain alias for sm_maxLength.
		/// </summary>
		public int MaxLength
		{
			get { return sm_maxLength; }
			set { sm_maxLength = value; }
		}

		public int sm_maxLength
		{
			get { return _textBox.MaxLength; }
			// Values from 1 to 32766 set a limit and turn counting on. For example, 50 gives
			// MaxLength 50 with a counter, while 0 gives MaxLength 32767 and no counter.
			set 
			{
				if (value > 0 
					&& value < MAXLENGTH)
				{
					_textBox.MaxLength = value;

					_countChars = true;
				}
				else // off
				{
					_textBox.MaxLength = MAXLENGTH;

					_countChars = false;
				}
			}
		}

		/// <summary>
		/// Keeps a " *(n)" remaining-characters suffix on the label. For example, label "Title",
		/// MaxLength 50 and text "abc" give "Title *(47)". On the next call the text is cut after
		/// "*(" and ends in the new count, such as "Title *(46)".
		/// </summary>
		private void sm_countChars()
		{
			SM_LabelDescription.useTranslation = false;

			int charCount = _textBox.MaxLength - _textBox.Text.Length;

			if (_lastTextCount != charCount)
			{
				_lastTextCount = charCount;

				int index = SM_LabelDescription.Text.LastIndexOf("*(");

				// When the label starts with "*(", the index is 0, so a second suffix is appended
				// rather than replaced.
				if (index > 0)
				{
					SM_LabelDescription.Text = 
						SM_LabelDescription.Text.Substring(0,index + 2).Trim() 
						+ charCount 
						+ ")";
				}
				else
				{
					SM_LabelDescription.Text = SM_LabelDescription.Text + " *(" + charCount + ")";
				}
			}
		}

		private string sm_spaces
		{
			// Width is twice the label length minus 3, never below 0. For example, the label
			// "Name" gives 5 spaces.
			get { return "".PadLeft(Math.Max(0, SM_LabelDescription.Text.Length * 2 - 3), Char.Parse(" ")); }
		}

		/// <summary>
		/// The control name is ignored. A null value leaves the text unchanged.
		/// </summary>
		protected override void sm_setValue(string controlname ,SM_PropertyWindowValueAccessData value)
		{
			if (value == null)
			{
				return;
			}

			sm_setValue(value.sm_value);
		}

		/// <summary>
		/// _CurrentAddValue stays true only while the text is assigned, and that assignment raises
		/// TextChanged synchronously.
		/// </summary>
		public void sm_setValue(object text)
		{
			_CurrentAddValue = true;

			if (text != null)
			{
				_textBox.Text = text.ToString();
			}
			else
			{
				_textBox.Text = string.Empty;
			}

			_CurrentAddValue = false;
		}

		public override void sm_raiseContentNeeded()
		{
			// In design mode the box keeps its current text.
			if (!sm_isDesigneMode)
			{
				sm_setValue(Name ,sm_onContentNeeded(this ,sm_propertyWindowData));
			}
		}

		public override void sm_loadComponents()
		{
			base.sm_loadComponents();

			if (sm_baseData != null
				&& !string.IsNullOrEmpty(sm_baseData.ToString()))
			{
				// Removing the handler before adding it keeps repeated loads at one subscription.
				sm_perspectiveData.sm_objektsData.sm_objektContentChanged -= new SM_ObjektContentChanged(EventHandler_SM_Data_objektContentChanged);
				sm_perspectiveData.sm_objektsData.sm_objektContentChanged += new SM_ObjektContentChanged(EventHandler_SM_Data_objektContentChanged);
			}

			if (_countChars)
			{
				sm_countChars();
			}

			// Only single-line boxes get the window's string collection.
			if (!sm_isDesigneMode
				&& _textBox.Multiline == false)
			{
				sm_window.sm_addStringCollectionToTextBox(_textBox);
			}
		}

		#endregion

		#region ContentChange

		private void EventHandler_textBox_TextChanged(object sender, EventArgs e)
		{
			if (_countChars)
			{
				sm_countChars();
			}

			_isTextChanged = true;

			// _currentChange makes EventHandler_SM_Data_objektContentChanged skip the event that
			// this push may raise.
			_currentChange = true;

			sm_onContentChanged();

			_currentChange = false;
		}

		private void sm_addToStringCollection()
		{
			if (_isTextChanged
				&& _textBox.Multiline == false)
			{
				// Clearing the flag adds each edit to the collection once, even if focus is lost
				// again.
				sm_window.sm_stringCollection.Add(_textBox.Text);

				_isTextChanged = false;
			}
		}

		private void sm_onContentChanged()
		{
			if (_isTextChanged)
			{
				if (sm_baseData != null 
					&& !string.IsNullOrEmpty(sm_baseData.ToString()))
				{
					// The handler is detached around the push and reattached afterwards, even when
					// read-only or Enabled skips the push.
					sm_perspectiveData.sm_objektsData.sm_objektContentChanged -= new SM_ObjektContentChanged(EventHandler_SM_Data_objektContentChanged);
				}

				if (!sm_readOnly && Enabled)
				{
					base.sm_onContentChanged(sm_propertyWindowData ,_textBox.Text);
				}

				if (sm_baseData != null 
					&& !string.IsNullOrEmpty(sm_baseData.ToString()))
				{
					sm_perspectiveData.sm_objektsData.sm_objektContentChanged += new SM_ObjektContentChanged(EventHandler_SM_Data_objektContentChanged);
				}
			}
		}

		#endregion

		private void EventHandler_textBox_KeyDown(object sender, KeyEventArgs e)
		{
		}

		#region Properties

		public override bool sm_readOnly
		{
			get
			{
				return base.sm_readOnly;
			}
			set
			{
				base.sm_readOnly = value;

				_textBox.ReadOnly = base.sm_readOnly;

				// The normal background is restored only once the control has a parent.
				if (base.sm_readOnly)
				{
					_textBox.BackColor = System.Drawing.Color.LightGray;
				}
				else
				    if (Parent != null)
				    {
						_textBox.BackColor = System.Drawing.SystemColors.Window;
				    }
			}
		}

		public string sm_propName
		{
			get
			{
				// Returns the plugin name "textbox".
				return name;
			}
		}

		#endregion

		#region implemented Interfaces

		#region IPlugIn

		public virtual System.Version minimumCoreVersion
		{
			get
			{
				return new System.Version(2, 0, 0, 1465);
			}
		}

		public virtual string name
		{
			get
			{
				return "textbox";
			}
		}
        #endregion

		#region SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts.SM_PropertyWindowControlDraftb Interfaces

		/// <summary>
		/// The column is named after the property. The method does nothing if the grid is null,
		/// disposed or already has that column. It is added through dgv.Invoke so the work runs on
		/// the grid's UI thread.
		/// </summary>
		public override void sm_createColumnInDataGridView(SM_DataGridView dgv)
		{
			if (dgv == null 
				|| dgv.Disposing
				|| dgv.IsDisposed)
			{
				return;
			}

			if (dgv.Columns.Contains(sm_propertyWindowData.sm_name))
			{
				return;
			}

			SM_DataGridViewTextBoxColumn col = new SM_DataGridViewTextBoxColumn();

			col.translationKey = sm_propertyWindowData.translationKey;
			col.translationNameSpace = sm_propertyWindowData.translationNameSpace;

			col.Name = sm_propertyWindowData.sm_name;

			if (_textBox.Multiline) 
			{
				col.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			}

			dgv.Invoke(new System.Windows.Forms.MethodInvoker(
				delegate() { dgv.Columns.Add(col); }));
		}

		public override void sm_fillToDataGridView(SM_DataGridView dgv, int row)
		{
			// The content is refreshed on this control's thread, and the cells are written on the
			// grid's thread. Tagging a cell with this lets
			// EventHandler_DataGridView_CellValueChanged find it.
			if (sm_allowFillToDataGridView(dgv))
			{
				if (InvokeRequired)
				{
					Invoke(new MethodInvoker(
						delegate() { sm_raiseContentNeeded(); }));
				}
				else
				{
					sm_raiseContentNeeded();
				}

				dgv.Invoke(new System.Windows.Forms.MethodInvoker(
					delegate ()
					{
						dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Value = _textBox.Text;
						dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].ReadOnly = sm_readOnly;
						dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor = dgv.Rows[row].DefaultCellStyle.BackColor;
						dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.SelectionForeColor = dgv.Rows[row].DefaultCellStyle.SelectionForeColor;
						dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.SelectionBackColor = dgv.Rows[row].DefaultCellStyle.SelectionBackColor;
						dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.WrapMode = DataGridViewTriState.True;

						dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Tag = this;
					}
				));

				dgv.CellValueChanged -= new DataGridViewCellEventHandler(EventHandler_DataGridView_CellValueChanged);
				dgv.CellValueChanged += new DataGridViewCellEventHandler(EventHandler_DataGridView_CellValueChanged);
			}
			else
			{
				// Cells that no control owns become read-only, and their selection colors are set
				// to the background color.
				if (dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Tag == null)
				{
					dgv.Invoke(new System.Windows.Forms.MethodInvoker(
						delegate() 
						{ 
							dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].ReadOnly = true;
							dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor = dgv.Rows[row].DefaultCellStyle.BackColor;
							dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.SelectionForeColor = dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor;
							dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.SelectionBackColor = dgv.Rows[row].Cells[sm_propertyWindowData.sm_name].Style.BackColor;
						}));
				}
			}
		}

		/// <summary>
		/// Only the handler is detached, and the column stays in the grid.
		/// </summary>
		public override void sm_removeColumnFromDataGridView(SM_DataGridView dgv)
		{
			if (dgv != null
				&& !dgv.IsDisposed
				&& !dgv.Disposing)
			{
				dgv.CellValueChanged -= new DataGridViewCellEventHandler(EventHandler_DataGridView_CellValueChanged);
			}
		}

		/// <summary>
		/// Acts only on in-range cells tagged with this control. Copying the value into the box
		/// raises TextChanged if the text differs, and sm_onContentChanged is then called directly.
		/// </summary>
		private void EventHandler_DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (!(sender is SM_DataGridView))
			{
				return;
			}

			if (e.RowIndex < 0
				|| (sender as SM_DataGridView).Rows.Count <= e.RowIndex)
			{
				return;
			}

			if (e.ColumnIndex < 0
				|| (sender as SM_DataGridView).Columns.Count <= e.ColumnIndex)
			{
				return;
			}

			if ((sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != this)
			{
				return;
			}

			_textBox.Text = (sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null ? 
					(sender as SM_DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() : string.Empty;

			sm_onContentChanged();
		}

		#endregion

		#endregion


	}//endclass
}//endnamespace
