// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog (Windows API Code Pack,
// not served here). Only folder picking is stood in for: ShowDialog hands on to Windows Forms'
// FolderBrowserDialog, starting in InitialDirectory, and FileName is the chosen folder.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok = 1,
        Cancel = 2
    }

    public class CommonOpenFileDialog : IDisposable
    {
        private readonly FolderBrowserDialog Dialog = new FolderBrowserDialog();

        public bool IsFolderPicker { get; set; }

        public string InitialDirectory { get; set; }

        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            Dialog.SelectedPath = InitialDirectory ?? string.Empty;
            if (Dialog.ShowDialog() != DialogResult.OK)
                return CommonFileDialogResult.Cancel;

            FileName = Dialog.SelectedPath;
            return CommonFileDialogResult.Ok;
        }

        public void Dispose()
        {
            Dialog.Dispose();
        }
    }
}
