// Stand-in for the Windows API Code Pack (Microsoft.WindowsAPICodePack), which no package registry
// reachable here serves. Only the members FileTransfer calls: the folder picker hands on to
// Windows Forms' own dialogs; the taskbar progress has no taskbar to draw on, so it only keeps
// the state and value it is given.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Shell { }
namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem { }

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult { None = 0, Ok = 1, Cancel = 2 }

    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }
        public string Title { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = Title })
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    FileName = dialog.SelectedPath;
                }
            }
            else
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Title = Title })
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    FileName = dialog.FileName;
                }
            }
            return CommonFileDialogResult.Ok;
        }
    }
}

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState { NoProgress = 0, Indeterminate = 1, Normal = 2, Error = 4, Paused = 8 }

    public class TaskbarManager
    {
        public static TaskbarManager Instance { get; } = new TaskbarManager();
        public TaskbarProgressBarState State { get; private set; }
        public int Value { get; private set; }

        public void SetProgressState(TaskbarProgressBarState state) { State = state; }
        public void SetProgressValue(int currentValue, int maximumValue) { Value = currentValue * 100 / maximumValue; }
    }
}
