/*
 * Downloads an update file and shows its progress in a dialog. Callers set sm_updateData,
 * sm_downloadLocalFile and sm_credentials before the dialog loads, because sm_onLoad reads them to
 * start the transfer. Events from the download box refresh the byte, speed and time labels. When
 * the download completes, a thread-pool worker waits one second and then calls sm_close, which
 * ends the dialog with OK. Cancel stops the transfer before the base handling runs. The public
 * events pass subscriptions straight through to the download box.
 */
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Functions;
using SocialMap.Core.WebServices.Updates;
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using CALDARIX.Functions;


namespace SocialMap.Core.Controls.Dialogs
{
	public class SM_DialogUpdateLoader : SM_DialogDraft
	{
		/// <summary>
		/// Checked in sm_close before the close is queued and set inside the queued action, so
		/// calls made after the close has run do nothing.
		/// </summary>
		bool _isClosed = false;
		private System.ComponentModel.IContainer components;
		private CALDARIX.Controls.Forms.InformationPanelCALDARIX _informationPanel;
		private CALDARIX.Controls.Forms.DownloadBox _downloadBox;
		private CALDARIX.Controls.Forms.LabelCALDARIX _labelCompletetBytes;
		private CALDARIX.Controls.Forms.LabelCALDARIX _labelCurrentBytes;
		private CALDARIX.Controls.Forms.LabelCALDARIX _labelOf;
		private CALDARIX.Controls.Forms.LabelCALDARIX _labelSpeed;
		private CALDARIX.Controls.Forms.LabelCALDARIX _labelCompleteTime;
		private CALDARIX.Controls.Forms.LabelCALDARIX _labelCurrentTime;

		/// <summary>
		/// Initializes a new instance of the <see cref="SM_DialogUpdateLoader"/> class.
		/// </summary>
		public SM_DialogUpdateLoader() {

			sm_addLanguageFile("WelleVan.Core.Controls.Dialogs.SM_DialogUpdateLoader.lang.xml");
			InitializeComponent();
		}

		#region Initialize

		protected override void sm_onLoad() {

			//clear labels titles
			_labelCurrentTime.Text = "";
			_labelCompleteTime.Text = "";
			_labelCompletetBytes.Text = "";
			_labelCurrentBytes.Text = "";
			_labelSpeed.Text = "";

			//set titles
			Language.GetToolTipText(_labelCurrentTime.translationKey, _labelCurrentTime.translationNameSpace);
			Language.GetToolTipText(_labelCompleteTime.translationKey, _labelCompleteTime.translationNameSpace);
			Language.GetToolTipText(_labelCompletetBytes.translationKey, _labelCompletetBytes.translationNameSpace);
			Language.GetToolTipText(_labelCurrentTime.translationKey, _labelCurrentTime.translationNameSpace);
			Language.GetToolTipText(_labelSpeed.translationKey, _labelSpeed.translationNameSpace);

			base.sm_onLoad();

			// Repaints the form now, so the cleared labels are drawn before the download starts.
			this.Update();

			//
			//downloadbox events
			//

			_downloadBox.downloadFileSizeRecieved += (sender, e) => {

				//show complete bytes
				_labelCompletetBytes.Text = FileFunctions.convertFileSizeToString(_downloadBox.downloadFileSize);
			};

			// Values are read from the download box, not from the event args. TimeSpan.Hours is
			// 0–23, so whole days are dropped: 90 seconds shows "00 h : 01 m : 30 s". The speed
			// format "###.00" prints 0.5 as ".50", with no leading zero.
			_downloadBox.downloadProgressChanged += (sender, e) => {

				//show downloaded bytes
				_labelCurrentBytes.Text = FileFunctions.convertFileSizeToString(_downloadBox.downloadedBytes);

				//show current speed
				_labelSpeed.Text = string.Format("{0} kb/s", _downloadBox.downloadingSpeed.ToString("###.00"));

				//show time of complete files size
				_labelCompleteTime.Text =
					 string.Format("{0} h : {1} m : {2} s",
					 _downloadBox.downloadingTime.Hours.ToString("00"),
					 _downloadBox.downloadingTime.Minutes.ToString("00"),
					 _downloadBox.downloadingTime.Seconds.ToString("00"));

				//show time of downloaded bytes 
				_labelCurrentTime.Text =
					string.Format("{0} h : {1} m : {2} s",
					_downloadBox.downloadedTime.Hours.ToString("00"),
					_downloadBox.downloadedTime.Minutes.ToString("00"),
					_downloadBox.downloadedTime.Seconds.ToString("00"));

			};

			// The handler only queues work and returns. The dialog stays open about one second
			// after completion before sm_close runs on the worker.
			_downloadBox.downloadComplete += (sender, e) => {

				ThreadPool.QueueUserWorkItem((stateinfo) => {

					//wait a few moments
					Thread.Sleep(1000);

					//close
					sm_close();
				});
			};

			//
			//download file
			//

			//disable finis button
			_buttonOk.Enabled = false;

			//set default credentials
			_downloadBox.UseDefaultCredentials = true;

			//download
			Uri a_downloadurl = new Uri(this.sm_updateData.url);
			// A null sm_updateData throws NullReferenceException, and a url that is not an
			// absolute URI makes the Uri constructor throw UriFormatException, so the download
			// never starts.
			_downloadBox.downloadFile(a_downloadurl, this.sm_downloadLocalFile, this.sm_credentials);
		}
		#endregion

		#region Events

		/// <summary>
		/// The transfer is stopped first, then the base class decides the result that is returned.
		/// </summary>
		protected override bool sm_onCancelButtonClick() {

			//cancel download
			_downloadBox.sm_cancel();

			return base.sm_onCancelButtonClick();
		}

		#endregion

		#region Close

		/// <summary>
		/// Sm_closes this instance.
		/// </summary>
		private void sm_close() {
			if (!this._isClosed) {
				// Any exception from setting DialogResult or closing is caught here, logged and
				// shown in a message box, so it does not leave the action.
				this.execute(() => {

					try {
						this._isClosed = true;
						// Set before Close so that a ShowDialog caller receives OK for a finished
						// download.
						DialogResult = DialogResult.OK;
						Close();
					} catch (Exception ex) {
						DebugLogbook.write(ex);
						SM_MessageBoxFunctions.showMessageBox(ex);
					}

				});
			}
		}
		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// The labels and the download box were all created with components as their container,
			// so disposing it releases them.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_DialogUpdateLoader));
			this._labelOf = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._labelCurrentBytes = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._informationPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
			this._downloadBox = new CALDARIX.Controls.Forms.DownloadBox(this.components);
			this._labelCompletetBytes = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._labelSpeed = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._labelCompleteTime = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._labelCurrentTime = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this.SuspendLayout();
			// 
			// LabelLoadingTime
			// 
			this._LabelLoadingTime.Location = new System.Drawing.Point(12, 164);
			// 
			// _buttonOk
			// 
			this._buttonOk.Location = new System.Drawing.Point(227, 164);
			this._buttonOk.translationNameSpace = "dialogupdateloader";
			// 
			// _buttonCancel
			// 
			this._buttonCancel.Location = new System.Drawing.Point(310, 164);
			this._buttonCancel.translationNameSpace = "dialogupdateloader";
			// 
			// _labelOf
			// 
			this._labelOf.Location = new System.Drawing.Point(135, 92);
			this._labelOf.Name = "_labelOf";
			this._labelOf.Size = new System.Drawing.Size(100, 23);
			this._labelOf.TabIndex = 10;
			this._labelOf.Text = "of";
			this._labelOf.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._labelOf.toolTip = this._sm_toolTip;
			this._labelOf.translationKey = "of";
			this._labelOf.translationNameSpace = "dialogupdateloader";
			// 
			// _labelCurrentBytes
			// 
			this._labelCurrentBytes.Location = new System.Drawing.Point(9, 80);
			this._labelCurrentBytes.Name = "_labelCurrentBytes";
			this._labelCurrentBytes.Size = new System.Drawing.Size(100, 23);
			this._labelCurrentBytes.TabIndex = 11;
			this._labelCurrentBytes.Text = "currentbytes";
			this._labelCurrentBytes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._labelCurrentBytes.toolTip = this._sm_toolTip;
			this._labelCurrentBytes.translationKey = "currentbytes";
			this._labelCurrentBytes.translationNameSpace = "dialogupdateloader";
			this._labelCurrentBytes.useTranslation = false;
			// 
			// _informationPanel
			// 
			this._informationPanel.BackColor = System.Drawing.Color.Transparent;
			this._informationPanel.backGroundImage = ((System.Drawing.Image)(resources.GetObject("_informationPanel.backGroundImage")));
			this._informationPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._informationPanel.image = null;
			this._informationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
			this._informationPanel.Location = new System.Drawing.Point(0, 0);
			this._informationPanel.Margin = new System.Windows.Forms.Padding(0);
			this._informationPanel.Name = "_informationPanel";
			this._informationPanel.Size = new System.Drawing.Size(393, 50);
			this._informationPanel.TabIndex = 10;
			this._informationPanel.toolTip = this._sm_toolTip;
			this._informationPanel.translationKey = "info";
			this._informationPanel.translationNameSpace = "dialogupdateloader";
			// 
			// _downloadBox
			// 
			this._downloadBox.BackgroundStyle.Class = "";
			this._downloadBox.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this._downloadBox.Location = new System.Drawing.Point(9, 54);
			this._downloadBox.Name = "_downloadBox";
			this._downloadBox.Size = new System.Drawing.Size(375, 23);
			this._downloadBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this._downloadBox.TabIndex = 11;
			// 
			// _labelCompletetBytes
			// 
			this._labelCompletetBytes.Location = new System.Drawing.Point(284, 80);
			this._labelCompletetBytes.Name = "_labelCompletetBytes";
			this._labelCompletetBytes.Size = new System.Drawing.Size(100, 23);
			this._labelCompletetBytes.TabIndex = 12;
			this._labelCompletetBytes.Text = "completebytes";
			this._labelCompletetBytes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._labelCompletetBytes.toolTip = this._sm_toolTip;
			this._labelCompletetBytes.translationKey = "completebytes";
			this._labelCompletetBytes.translationNameSpace = "dialogupdateloader";
			this._labelCompletetBytes.useTranslation = false;
			// 
			// _labelSpeed
			// 
			this._labelSpeed.Location = new System.Drawing.Point(285, 128);
			this._labelSpeed.Name = "_labelSpeed";
			this._labelSpeed.Size = new System.Drawing.Size(100, 23);
			this._labelSpeed.TabIndex = 13;
			this._labelSpeed.Text = "speed";
			this._labelSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._labelSpeed.toolTip = this._sm_toolTip;
			this._labelSpeed.translationKey = "speed";
			this._labelSpeed.translationNameSpace = "dialogupdateloader";
			this._labelSpeed.useTranslation = false;
			// 
			// _labelCompleteTime
			// 
			this._labelCompleteTime.Location = new System.Drawing.Point(285, 104);
			this._labelCompleteTime.Name = "_labelCompleteTime";
			this._labelCompleteTime.Size = new System.Drawing.Size(100, 23);
			this._labelCompleteTime.TabIndex = 14;
			this._labelCompleteTime.Text = "completetime";
			this._labelCompleteTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._labelCompleteTime.toolTip = this._sm_toolTip;
			this._labelCompleteTime.translationKey = "completetime";
			this._labelCompleteTime.translationNameSpace = "dialogupdateloader";
			this._labelCompleteTime.useTranslation = false;
			// 
			// _labelCurrentTime
			// 
			this._labelCurrentTime.Location = new System.Drawing.Point(9, 104);
			this._labelCurrentTime.Name = "_labelCurrentTime";
			this._labelCurrentTime.Size = new System.Drawing.Size(100, 23);
			this._labelCurrentTime.TabIndex = 15;
			this._labelCurrentTime.Text = "currenttime";
			this._labelCurrentTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._labelCurrentTime.toolTip = this._sm_toolTip;
			this._labelCurrentTime.translationKey = "currenttime";
			this._labelCurrentTime.translationNameSpace = "dialogupdateloader";
			this._labelCurrentTime.useTranslation = false;
			// 
			// SM_DialogUpdateLoader
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(393, 195);
			this.Controls.Add(this._labelCurrentTime);
			this.Controls.Add(this._labelCompleteTime);
			this.Controls.Add(this._labelSpeed);
			this.Controls.Add(this._labelOf);
			this.Controls.Add(this._labelCurrentBytes);
			this.Controls.Add(this._informationPanel);
			this.Controls.Add(this._downloadBox);
			this.Controls.Add(this._labelCompletetBytes);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SM_DialogUpdateLoader";
			this.translationKey = "text";
			this.translationNameSpace = "dialogupdateloader";
			this.Controls.SetChildIndex(this._labelCompletetBytes, 0);
			this.Controls.SetChildIndex(this._downloadBox, 0);
			this.Controls.SetChildIndex(this._informationPanel, 0);
			this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
			this.Controls.SetChildIndex(this._buttonOk, 0);
			this.Controls.SetChildIndex(this._buttonCancel, 0);
			this.Controls.SetChildIndex(this._labelCurrentBytes, 0);
			this.Controls.SetChildIndex(this._labelOf, 0);
			this.Controls.SetChildIndex(this._labelSpeed, 0);
			this.Controls.SetChildIndex(this._labelCompleteTime, 0);
			this.Controls.SetChildIndex(this._labelCurrentTime, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		#region Properties

		/// <summary>
		/// Adding or removing a handler acts directly on the download box, so outside handlers run
		/// next to the ones attached in sm_onLoad.
		/// </summary>
		public event EventHandler sm_downloadFileSizeRecieved {
			add {
				this._downloadBox.downloadFileSizeRecieved += value;
			}
			remove {
				this._downloadBox.downloadFileSizeRecieved -= value;
			}
		}

		public event EventHandler<DownloadProgressChangedEventArgs> sm_downloadProgressChanged {
			add {
				this._downloadBox.downloadProgressChanged += value;
			}
			remove {
				this._downloadBox.downloadProgressChanged -= value;
			}
		}

		public event EventHandler sm_downloadComplete {
			add {
				this._downloadBox.downloadComplete += value;
			}
			remove {
				this._downloadBox.downloadComplete -= value;
			}
		}

		public Update sm_updateData { get; set; }
		public string sm_downloadLocalFile { get; set; }
		/// <summary>
		/// Read live from the download box, the same value _labelCompletetBytes shows once the size
		/// is received.
		/// </summary>
		public long sm_downloadSize {
			get {
				return _downloadBox.downloadFileSize;
			}
		}
		public ICredentials sm_credentials { get; set; }

		#endregion
	}
}
