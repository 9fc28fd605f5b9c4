#region Using-Direktiven
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
#endregion

namespace ClientAutoUpdater
{
    /// <summary>
    /// Fortschritt eines Downloads in Bytes. Liegt im Namespace ClientAutoUpdater, damit er vor
    /// System.Net.DownloadProgressChangedEventArgs gefunden wird.
    /// </summary>
    public class DownloadProgressChangedEventArgs : EventArgs
    {
        public long DownloadedSize { get; }
        public long TotalSize { get; }
        public int PercentDone { get; }

        public DownloadProgressChangedEventArgs(long DownloadedSize, long TotalSize)
        {
            this.DownloadedSize = DownloadedSize;
            this.TotalSize = TotalSize;
            PercentDone = TotalSize > 0 ? (int)(DownloadedSize * 100 / TotalSize) : 0;
        }
    }

    /// <summary>
    /// Lädt eine Datei per HTTP im Hintergrund herunter. Ablauf: DownloadPackage (Quelle und Ziel),
    /// Ereignisse anhängen, Start, WaitFor. Die Ereignisse kommen über den BackgroundWorker im
    /// UI-Thread an, solange WaitFor die Nachrichtenschleife bedient.
    /// </summary>
    public class FileDownload
    {
        private readonly BackgroundWorker Worker = new BackgroundWorker() { WorkerReportsProgress = true };
        private string Url;
        private string LocalFilePath;

        public event EventHandler<DownloadProgressChangedEventArgs> ProgressChanged;
        public event RunWorkerCompletedEventHandler ProgressCompleted;

        public FileDownload()
        {
            Worker.DoWork += Worker_DoWork;
            Worker.ProgressChanged += (o, e) => ProgressChanged?.Invoke(this, e.UserState as DownloadProgressChangedEventArgs);
            Worker.RunWorkerCompleted += (o, e) => ProgressCompleted?.Invoke(this, e);
        }

        public void DownloadPackage(string Url, string LocalFilePath)
        {
            this.Url = Url;
            this.LocalFilePath = LocalFilePath;
        }

        public void Start()
        {
            Worker.RunWorkerAsync();
        }

        /// <summary>
        /// Wartet, bis der Download beendet ist, und bedient dabei die Nachrichtenschleife.
        /// </summary>
        public void WaitFor()
        {
            while (Worker.IsBusy)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var Request = WebRequest.Create(Url);
                using (var Response = Request.GetResponse())
                using (var Source = Response.GetResponseStream())
                using (var Target = File.Create(LocalFilePath))
                {
                    long TotalSize = Response.ContentLength, DownloadedSize = 0;
                    var Buffer = new byte[81_920];
                    int Read;
                    while ((Read = Source.Read(Buffer, 0, Buffer.Length)) > 0)
                    {
                        Target.Write(Buffer, 0, Read);
                        DownloadedSize += Read;
                        var Args = new DownloadProgressChangedEventArgs(DownloadedSize, TotalSize);
                        Worker.ReportProgress(Args.PercentDone, Args);
                    }
                }
            }
            catch
            {
                // Eine abgebrochene Datei zählt nicht als heruntergeladen.
                if (File.Exists(LocalFilePath))
                    File.Delete(LocalFilePath);
                throw;
            }
        }
    }
}
