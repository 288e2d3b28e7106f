/*
 * A progress bar that downloads one URI to a file with WebClient and shows the percentage
 * received. downloadFile picks the target path, resets the bar and the timing, wires the WebClient
 * progress and completion handlers, and starts the asynchronous download. Each progress event
 * updates the byte count, speed, estimated total time and bar, then raises the public events on
 * the control's thread. Completion fills the bar and records any error. sm_cancel stops a busy
 * download, colours the bar as an error, unhooks the handlers and disposes the client.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.ComponentModel;



namespace CALDARIX.Controls.Forms
{
public class DownloadBox : DevComponents.DotNetBar.Controls.ProgressBarX {
  private WebClient _webClient;
  public event EventHandler errorDuringDownload;
  public event EventHandler<DownloadProgressChangedEventArgs> downloadProgressChanged;

  public event EventHandler downloadFileSizeRecieved;

  public event EventHandler downloadComplete;
  public DownloadBox() : this(null) { }

  public Exception downloadError { get; private set; }

  public long downloadFileSize { get; private set; }

  public long downloadedBytes { get; private set; }

  public string downloadFileName { get; private set; }

  public TimeSpan downloadedTime { get; private set; }

  public TimeSpan downloadingTime { get; private set; }

  public double downloadingSpeed { get; private set; }

  /// <summary>
  /// DateTime.MinValue means no progress event has arrived yet for the current download; the first
  /// event replaces it with the current time.
  /// </summary>
  DateTime _downloadStart = DateTime.MinValue;

  public DownloadBox(IContainer container) {
    if(container != null) container.Add(this);

    UseDefaultCredentials = false;
  }


  /// <summary>
  /// These members are redeclared private with new, so code holding a DownloadBox reference cannot
  /// drive the bar; Value only receives the 0–100 percentage reported by WebClient.
  /// </summary>
  private new void PerformStep() { base.PerformStep(); }
  private new int Step {
    get { return base.Step; }
    set {
      base.Step = value;
    }
  }

  private new int Value {
    get { return base.Value; }
    set {
      base.Value = value;
    }
  }
  private new int Maximum {
    get { return base.Maximum; }
    set {
      base.Maximum = value;
    }
  }
  private new int Minimum {
    get { return base.Minimum; }
    set {
      base.Minimum = value;
    }
  }

  /// <summary>
  /// Runs the action on the thread that owns the control. Invoke blocks the caller until the action
  /// finishes.
  /// </summary>
  public void execute(MethodInvoker action) {
    if(InvokeRequired) {
      Invoke(action);
      return;
    }
    action.Invoke();
  }

  [System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(false)]
  public bool UseDefaultCredentials {
    get;
    set;
  }

  public void downloadFile(Uri File, string Target = null, ICredentials Credentials = null) {
    try {
      if(string.IsNullOrEmpty(Target)) {
        // For a null or empty target, GetTempFileName creates an empty temporary file, and its
        // path is used as the target.
        downloadFileName = Target = System.IO.Path.GetTempFileName();
      }
      else {
        downloadFileName = Target;
      }
      using(_webClient = new WebClient()) {

        _webClient.UseDefaultCredentials = UseDefaultCredentials;
        if(Credentials != null) {
          _webClient.Credentials = Credentials;

        }

        _webClient.DownloadProgressChanged += EventHandller_WebClient_DownloadProgressChanged;
        _webClient.DownloadFileCompleted += EventHandller_WebClient_DownloadFileCompleted;
        ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
        Value = 0;
        // Resetting the start time makes the next progress event restart the timing for this
        // download.
        _downloadStart = DateTime.MinValue;
        _webClient.DownloadFileAsync(File, Target);

      }
    }
    catch(Exception ex) {
      onError(ex);
    }
  }
  public void sm_cancel() {
    if(_webClient != null) {
      try {
        if(_webClient.IsBusy) {
          _webClient.CancelAsync();
          ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Error;
        }
      }
      catch(Exception ex) {
        Helpers.DebugLogbook.write(ex);
      }
      finally {
        _webClient.DownloadProgressChanged -= EventHandller_WebClient_DownloadProgressChanged;
        _webClient.DownloadFileCompleted -= EventHandller_WebClient_DownloadFileCompleted;
        _webClient.Dispose();

      }

    }
  }

  protected void onError(Exception ex) {
    downloadError = ex;
    if(errorDuringDownload != null) errorDuringDownload.Invoke(this, EventArgs.Empty);
  }

  /// <summary>
  /// For example, 500000 bytes after 5 s gives a speed of 500000/1000/5 = 100. The estimated total
  /// time is x = 5/500000*2000000 = 20 whole seconds, which is 200000000 ticks. Duration turns a
  /// negative estimate positive.
  /// </summary>
  void sm_computeSpeed() {
    downloadedTime = DateTime.Now.Subtract(_downloadStart);
    downloadingSpeed = Math.Round(downloadedBytes / 1000.0D / downloadedTime.TotalSeconds, 2);

    int x = (int)((downloadedTime.TotalSeconds / (double)downloadedBytes) * (double)downloadFileSize);
    downloadingTime = new TimeSpan((long)x * 10 * 1000 * 1000);

    downloadingTime = downloadingTime.Duration();


  }

  private void EventHandller_WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e) {
    // The bar is set to 100 even when the download failed or was cancelled. The error is stored
    // before downloadComplete is raised, so handlers can read downloadError.
    execute(() => { Value = 100; Update(); });
    if(e.Error != null) onError(e.Error);
    if(downloadComplete != null) downloadComplete.Invoke(this, EventArgs.Empty);

  }
  private void EventHandller_WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e) {
    downloadedBytes = e.BytesReceived;
    if(_downloadStart == DateTime.MinValue) {
      _downloadStart = DateTime.Now;
      // At the first event no time has elapsed, so 1.0 is used as the speed instead of dividing by
      // zero.
      downloadingSpeed = 1.0D;
    }
    else sm_computeSpeed();

    execute(() => { Value = e.ProgressPercentage; Update(); });
    // The size event fires only when the reported total differs from the stored one, starting from
    // 0.
    if(downloadFileSize != e.TotalBytesToReceive) {
      downloadFileSize = e.TotalBytesToReceive;
      if(downloadFileSizeRecieved != null) execute(() => downloadFileSizeRecieved.Invoke(this, EventArgs.Empty));
    }
    if(downloadProgressChanged != null) execute(() => downloadProgressChanged.Invoke(this, e));
  }
}
}
