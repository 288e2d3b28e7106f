/*
 * A two-list picker: items sit in an "available" list or a "selected" list, and the user moves
 * them between the two. Moves are made with four buttons or by double-clicking a list. Single
 * moves act on the highlighted items; "all" moves empty the source list. The same object
 * references move back and forth, and the caller fills the lists and reads the selected list as an
 * array. OnSizeChanged sets the layout again by hand, using fractions of the control's width and
 * height.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using CALDARIX.Controls.Forms;

namespace SocialMap.Core.Controls.Subcontrols
{
	/// <summary>
	/// Zusammenfassung für SM_ChoiceListBox.
	/// </summary>
	public class SM_ChoiceListBox : System.Windows.Forms.UserControl
	{
        private System.ComponentModel.IContainer components;
        private GroupBoxCALDARIX sm_choiceListGroup;
        private LabelCALDARIX sm_choiceListSelectedHeadline;
        private LabelCALDARIX sm_choiceListAvailableHeadline;
        private RoundButtonCALDARIX sm_removeFromSelectedListButton;
        private RoundButtonCALDARIX sm_addToSelectedListButton;
        /// <summary>
        /// Both lists allow extended multi-selection, so a single move can carry several items at
        /// once.
        /// </summary>
        private ListBox sm_choiceListAvailableList;
        private ListBox sm_choiceListSelectedList;
        private RoundButtonCALDARIX sm_deleteAllFromSelectedListButton;
        private RoundButtonCALDARIX sm_addAllToSelectedListButton;

        /// <summary>
        /// Write-only; it only changes the caption above the available list.
        /// </summary>
        public string sm_choiceListAvailableText
        {
            set
            {
                this.sm_choiceListAvailableHeadline.Text = value;
            }
        }

        public string sm_choiceListSelectedText
        {
            set
            {                
                this.sm_choiceListSelectedHeadline.Text = value;
            }
        }

        public string sm_choiceListGroupText
        {
            set
            {
                this.sm_choiceListGroup.Text = value;
            }
        }

		public SM_ChoiceListBox()
		{

			// Dieser Aufruf ist für den Windows.Forms-Designer erforderlich.
			InitializeComponent();

		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AddRange appends to the existing items instead of replacing them, so calling this twice
        /// shows the entries twice. The same holds for sm_setSelectedList.
        /// </summary>
        public void sm_setAvailableList(object[] list)
        {
            this.sm_choiceListAvailableList.Items.AddRange(list);
        }

        public void sm_setSelectedList(object[] list)
        {
            this.sm_choiceListSelectedList.Items.AddRange(list);
        }

        /// <summary>
        /// Returns a new array, so changing it later does not change the list box.
        /// </summary>
        public object[] sm_getSelectedList()
        {
            return this.sm_getObjectArray(this.sm_choiceListSelectedList.Items);
        }

        /// <summary>
        /// Copies the collection into a plain array in display order. An empty collection gives an
        /// array of length 0.
        /// </summary>
        private object[] sm_getObjectArray(ListBox.ObjectCollection collection)
        {
            object[] list = new object[collection.Count];
            for (int i = 0; i < collection.Count; i++)
            {
                list[i] = collection[i];
            }
            return list;
        }

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_ChoiceListBox));
            this.sm_choiceListGroup = new GroupBoxCALDARIX();
            this.sm_choiceListSelectedHeadline = new LabelCALDARIX();
            this.sm_choiceListAvailableHeadline = new LabelCALDARIX();
            this.sm_choiceListAvailableList = new System.Windows.Forms.ListBox();
            this.sm_choiceListSelectedList = new System.Windows.Forms.ListBox();
            this.sm_deleteAllFromSelectedListButton = new RoundButtonCALDARIX();
            this.sm_addAllToSelectedListButton = new RoundButtonCALDARIX();
            this.sm_choiceListSelectedHeadline = new LabelCALDARIX();
            this.sm_choiceListAvailableHeadline = new LabelCALDARIX();
            this.sm_removeFromSelectedListButton = new RoundButtonCALDARIX();
            this.sm_addToSelectedListButton = new RoundButtonCALDARIX();
            this.sm_choiceListGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // sm_choiceListGroup
            // 
            this.sm_choiceListGroup.BackColor = System.Drawing.Color.DarkGray;
            this.sm_choiceListGroup.Controls.Add(this.sm_deleteAllFromSelectedListButton);
            this.sm_choiceListGroup.Controls.Add(this.sm_addAllToSelectedListButton);
            this.sm_choiceListGroup.Controls.Add(this.sm_choiceListSelectedHeadline);
            this.sm_choiceListGroup.Controls.Add(this.sm_choiceListAvailableHeadline);
            this.sm_choiceListGroup.Controls.Add(this.sm_removeFromSelectedListButton);
            this.sm_choiceListGroup.Controls.Add(this.sm_addToSelectedListButton);
            this.sm_choiceListGroup.Controls.Add(this.sm_choiceListAvailableList);
            this.sm_choiceListGroup.Controls.Add(this.sm_choiceListSelectedList);
            this.sm_choiceListGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sm_choiceListGroup.Location = new System.Drawing.Point(0, 0);
            this.sm_choiceListGroup.Name = "sm_choiceListGroup";
            this.sm_choiceListGroup.Size = new System.Drawing.Size(344, 339);
            this.sm_choiceListGroup.TabIndex = 29;
            this.sm_choiceListGroup.TabStop = false;
            this.sm_choiceListGroup.Text = "Module";
            // 
            // sm_choiceListSelectedHeadline
            // 
            this.sm_choiceListSelectedHeadline.AutoSize = true;
            this.sm_choiceListSelectedHeadline.Location = new System.Drawing.Point(221, 15);
            this.sm_choiceListSelectedHeadline.Name = "sm_choiceListSelectedHeadline";
            this.sm_choiceListSelectedHeadline.Size = new System.Drawing.Size(106, 13);
            this.sm_choiceListSelectedHeadline.TabIndex = 3;
            this.sm_choiceListSelectedHeadline.Text = "Ausgewählte Module";
            // 
            // sm_choiceListAvailableHeadline
            // 
            this.sm_choiceListAvailableHeadline.AutoSize = true;
            this.sm_choiceListAvailableHeadline.Location = new System.Drawing.Point(6, 15);
            this.sm_choiceListAvailableHeadline.Name = "sm_choiceListAvailableHeadline";
            this.sm_choiceListAvailableHeadline.Size = new System.Drawing.Size(97, 13);
            this.sm_choiceListAvailableHeadline.TabIndex = 2;
            this.sm_choiceListAvailableHeadline.Text = "Verfügbare Module";
            // 
            // sm_choiceListAvailableList
            // 
            this.sm_choiceListAvailableList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sm_choiceListAvailableList.FormattingEnabled = true;
            this.sm_choiceListAvailableList.Location = new System.Drawing.Point(8, 32);
            this.sm_choiceListAvailableList.Name = "sm_choiceListAvailableList";
            this.sm_choiceListAvailableList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.sm_choiceListAvailableList.Size = new System.Drawing.Size(141, 277);
            this.sm_choiceListAvailableList.TabIndex = 25;
            this.sm_choiceListAvailableList.DoubleClick += new System.EventHandler(this.sm_choiceListAvailableListClick);
            // 
            // sm_choiceListSelectedList
            // 
            this.sm_choiceListSelectedList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sm_choiceListSelectedList.FormattingEnabled = true;
            this.sm_choiceListSelectedList.Location = new System.Drawing.Point(207, 31);
            this.sm_choiceListSelectedList.Name = "sm_choiceListSelectedList";
            this.sm_choiceListSelectedList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.sm_choiceListSelectedList.Size = new System.Drawing.Size(131, 277);
            this.sm_choiceListSelectedList.TabIndex = 26;
            this.sm_choiceListSelectedList.DoubleClick += new System.EventHandler(this.sm_choiceListSelectedListClick);
            // 
            // sm_deleteAllFromSelectedListButton
            // 
            this.sm_deleteAllFromSelectedListButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sm_deleteAllFromSelectedListButton.BackgroundImage")));
            this.sm_deleteAllFromSelectedListButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.sm_deleteAllFromSelectedListButton.FlatAppearance.BorderSize = 0;
            this.sm_deleteAllFromSelectedListButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.sm_deleteAllFromSelectedListButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sm_deleteAllFromSelectedListButton.Location = new System.Drawing.Point(167, 112);
            this.sm_deleteAllFromSelectedListButton.Margin = new System.Windows.Forms.Padding(0);
            this.sm_deleteAllFromSelectedListButton.Name = "sm_deleteAllFromSelectedListButton";
            this.sm_deleteAllFromSelectedListButton.Size = new System.Drawing.Size(20, 25);
            this.sm_deleteAllFromSelectedListButton.buttonStyle = RoundButtonStyles.FastRewind;
            this.sm_deleteAllFromSelectedListButton.TabIndex = 28;
            this.sm_deleteAllFromSelectedListButton.UseVisualStyleBackColor = true;
            this.sm_deleteAllFromSelectedListButton.Click += new System.EventHandler(this.sm_deleteAllFromSelectedListButton_Click);
            // 
            // sm_addAllToSelectedListButton
            // 
            this.sm_addAllToSelectedListButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sm_addAllToSelectedListButton.BackgroundImage")));
            this.sm_addAllToSelectedListButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.sm_addAllToSelectedListButton.FlatAppearance.BorderSize = 0;
            this.sm_addAllToSelectedListButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.sm_addAllToSelectedListButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sm_addAllToSelectedListButton.Location = new System.Drawing.Point(167, 88);
            this.sm_addAllToSelectedListButton.Margin = new System.Windows.Forms.Padding(0);
            this.sm_addAllToSelectedListButton.Name = "sm_addAllToSelectedListButton";
            this.sm_addAllToSelectedListButton.Size = new System.Drawing.Size(20, 25);
            this.sm_addAllToSelectedListButton.buttonStyle = RoundButtonStyles.FastForward;
            this.sm_addAllToSelectedListButton.TabIndex = 27;
            this.sm_addAllToSelectedListButton.UseVisualStyleBackColor = true;
            this.sm_addAllToSelectedListButton.Click += new System.EventHandler(this.sm_addAllToSelectedListButton_Click);
            // 
            // sm_removeFromSelectedListButton
            // 
            this.sm_removeFromSelectedListButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sm_removeFromSelectedListButton.BackgroundImage")));
            this.sm_removeFromSelectedListButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.sm_removeFromSelectedListButton.FlatAppearance.BorderSize = 0;
            this.sm_removeFromSelectedListButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.sm_removeFromSelectedListButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sm_removeFromSelectedListButton.Location = new System.Drawing.Point(167, 57);
            this.sm_removeFromSelectedListButton.Margin = new System.Windows.Forms.Padding(0);
            this.sm_removeFromSelectedListButton.Name = "sm_removeFromSelectedListButton";
            this.sm_removeFromSelectedListButton.Size = new System.Drawing.Size(20, 25);
            this.sm_removeFromSelectedListButton.buttonStyle = RoundButtonStyles.Rewind;
            this.sm_removeFromSelectedListButton.TabIndex = 1;
            this.sm_removeFromSelectedListButton.UseVisualStyleBackColor = true;
            this.sm_removeFromSelectedListButton.Click += new System.EventHandler(this.sm_removeFromSelectedListButton_Click);
            // 
            // sm_addToSelectedListButton
            // 
            this.sm_addToSelectedListButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sm_addToSelectedListButton.BackgroundImage")));
            this.sm_addToSelectedListButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.sm_addToSelectedListButton.FlatAppearance.BorderSize = 0;
            this.sm_addToSelectedListButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.sm_addToSelectedListButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sm_addToSelectedListButton.Location = new System.Drawing.Point(167, 34);
            this.sm_addToSelectedListButton.Margin = new System.Windows.Forms.Padding(0);
            this.sm_addToSelectedListButton.Name = "sm_addToSelectedListButton";
            this.sm_addToSelectedListButton.Size = new System.Drawing.Size(20, 25);
            this.sm_addToSelectedListButton.buttonStyle = RoundButtonStyles.Play;
            this.sm_addToSelectedListButton.TabIndex = 0;
            this.sm_addToSelectedListButton.UseVisualStyleBackColor = true;
            this.sm_addToSelectedListButton.Click += new System.EventHandler(this.sm_addToSelectedListButton_Click);
            // 
            // SM_ChoiceListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sm_choiceListGroup);
            this.Name = "SM_ChoiceListBox";
            this.Size = new System.Drawing.Size(344, 339);
            this.sm_choiceListGroup.ResumeLayout(false);
            this.sm_choiceListGroup.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        private void sm_addToSelectedListButton_Click(object sender, System.EventArgs e)
        {
            this.sm_moveAvaillableItems(false);
        }

        private void sm_removeFromSelectedListButton_Click(object sender, System.EventArgs e)
        {
            this.sm_moveSelectedItems(false);
        }

        /// <summary>
        /// Moves items from the available list to the selected list. With moveAll false only the
        /// highlighted items move; with true every item moves.
        /// </summary>
        private void sm_moveAvaillableItems(bool moveAll)
        {
            if (!moveAll)
            {
                // SelectedItems is a live view that shrinks as items are removed from Items. It is
                // copied into listSource first so the loop below sees every selected item.
                ListBox.SelectedObjectCollection itemsOfAvailableSource = this.sm_choiceListAvailableList.SelectedItems;
                ArrayList listSource = new ArrayList();
                for (int i = 0; i < itemsOfAvailableSource.Count; i++)
                {
                    listSource.Add(itemsOfAvailableSource[i]);
                }//end for i = 0, at items of available source

                for (int j = 0; j < listSource.Count; j++)
                {
                    this.sm_choiceListSelectedList.Items.Add(listSource[j]);
                    // Remove takes out the first item that equals the value. If two items are
                    // equal, the one removed may not be the one that was selected.
                    this.sm_choiceListAvailableList.Items.Remove(listSource[j]);
                }//end for  j = 0
            }//end if !moveAll (single items selction)
            else
            {
                ListBox.ObjectCollection allItems = this.sm_choiceListAvailableList.Items;
                // Adds every item first and only then calls Clear, because removing inside this
                // loop would shift the indexes.
                for (int i = 0; i < allItems.Count; i++)
                {
                    this.sm_choiceListSelectedList.Items.Add(allItems[i]);
                }//end for i = 0, move all
                this.sm_choiceListAvailableList.Items.Clear();
            }//end else !moveAll (move all items)
            // Both lists are repainted after each kind of move.
            this.sm_choiceListAvailableList.Refresh();
            this.sm_choiceListSelectedList.Refresh();
        }// end sm_moveAvaillableItems()

        /// <summary>
        /// The mirror of sm_moveAvaillableItems: items go from the selected list back to the
        /// available list, with the same copy-first handling of the selection.
        /// </summary>
        private void sm_moveSelectedItems(bool moveAll)
        {
            if (!moveAll)
            {
                ListBox.SelectedObjectCollection itemsOfSelectedSource = this.sm_choiceListSelectedList.SelectedItems;
                ArrayList listSource = new ArrayList();
                for (int i = 0; i < itemsOfSelectedSource.Count; i++)
                {
                    listSource.Add(itemsOfSelectedSource[i]);
                }//end for i = 0, of items of selected source

                for (int j = 0; j < listSource.Count; j++)
                {
                    this.sm_choiceListAvailableList.Items.Add(listSource[j]);
                    this.sm_choiceListSelectedList.Items.Remove(listSource[j]);
                }//end for j=0, to add and remove items of selected source to available source
            }//end if !moveAll (single items selction)
            else
            {
                ListBox.ObjectCollection allItems = this.sm_choiceListSelectedList.Items;
                for (int i = 0; i < allItems.Count; i++)
                {
                    this.sm_choiceListAvailableList.Items.Add(allItems[i]);
                }//end for i = 0, move all
                this.sm_choiceListSelectedList.Items.Clear();
            }//end else (move all items)
            this.sm_choiceListAvailableList.Refresh();
            this.sm_choiceListSelectedList.Refresh();
        }// end sm_moveSelectedItems()

        /// <summary>
        /// A double-click does the same as the single-move button. It acts on all highlighted
        /// items, not only the one clicked.
        /// </summary>
        private void sm_choiceListAvailableListClick(object sender, System.EventArgs e)
        {
            this.sm_moveAvaillableItems(false);
        }

        private void sm_choiceListSelectedListClick(object sender, System.EventArgs e)
        {
            this.sm_moveSelectedItems(false);
        }

        private void sm_addAllToSelectedListButton_Click(object sender, System.EventArgs e)
        {
            this.sm_moveAvaillableItems(true);
        }

        private void sm_deleteAllFromSelectedListButton_Click(object sender, System.EventArgs e)
        {
            this.sm_moveSelectedItems(true);
        }

        /// <summary>
        /// Sets the layout again by hand, overriding the designer positions. These positions are
        /// relative to the group box that fills the control. Example with w=344 and h=339: both
        /// lists become 137 wide and 292 high, the selected list starts at x=189, and the buttons
        /// sit at x=154.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            int h, w;
                h = this.Size.Height;
                w = this.Size.Width;
                this.sm_choiceListAvailableList.Left = 5;
                this.sm_choiceListAvailableList.Top = 30;
                this.sm_choiceListAvailableList.Size = new System.Drawing.Size((int)(0.4 * w), (int)(0.95 * h - 30));
                this.sm_choiceListSelectedList.Size = new System.Drawing.Size((int)(0.4 * w), (int)(0.95 * h - 30));

                this.sm_choiceListSelectedList.Left = (int)(0.55 * w);
                this.sm_choiceListSelectedList.Top = 30;
                // The buttons are stacked 30 pixels apart in this order: add, remove, add all,
                // remove all.
                this.sm_addToSelectedListButton.Left = (int)(0.45 * w);
                this.sm_addToSelectedListButton.Top = 40;
                this.sm_removeFromSelectedListButton.Left = (int)(0.45 * w);
                this.sm_removeFromSelectedListButton.Top = 70;
                this.sm_addAllToSelectedListButton.Left = (int)(0.45 * w);
                this.sm_addAllToSelectedListButton.Top = 100;
                this.sm_deleteAllFromSelectedListButton.Left = (int)(0.45 * w);
                this.sm_deleteAllFromSelectedListButton.Top = 130;
                // Only the selected-list headline follows the width. The available-list headline
                // keeps its designer position.
                this.sm_choiceListSelectedHeadline.Left = (int)(0.55 * w);
        }
	}
}
