// Stand-in for the Windows API Code Pack's task dialog (Microsoft.WindowsAPICodePack.Dialogs in
// Microsoft.WindowsAPICodePack.dll), with only the members the program calls. The task dialog is a
// Windows shell dialog that does not exist here, so IsPlatformSupported is false and every caller
// takes its MessageBox (or SoftwareUpgrade form) path instead; Show, Close and Dispose are never
// reached.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class TaskDialog : IDisposable
    {
        public TaskDialog()
        {
            this.Controls = new Collection<TaskDialogCommandLink>();
        }

        public static bool IsPlatformSupported
        {
            get { return false; }
        }

        public IntPtr OwnerWindowHandle { get; set; }

        public string InstructionText { get; set; }

        public string Text { get; set; }

        public string Caption { get; set; }

        public bool Cancelable { get; set; }

        public TaskDialogStandardButtons StandardButtons { get; set; }

        public TaskDialogStandardIcon Icon { get; set; }

        public string FooterCheckBoxText { get; set; }

        public bool? FooterCheckBoxChecked { get; set; }

        public Collection<TaskDialogCommandLink> Controls { get; private set; }

        public TaskDialogResult Show()
        {
            throw new PlatformNotSupportedException();
        }

        public void Close(TaskDialogResult closingResult)
        {
            throw new PlatformNotSupportedException();
        }

        public void Dispose()
        {
        }
    }

    public class TaskDialogCommandLink
    {
        public TaskDialogCommandLink()
        {
        }

        public TaskDialogCommandLink(string name, string text)
        {
            this.Name = name;
            this.Text = text;
        }

        public string Name { get; set; }

        public string Text { get; set; }

        public event EventHandler Click;
    }

    [Flags]
    public enum TaskDialogStandardButtons
    {
        Yes = 0x0002,
        No = 0x0004,
        Close = 0x0020
    }

    public enum TaskDialogStandardIcon
    {
        None = 0,
        Warning = 65535,
        Information = 65533
    }

    public enum TaskDialogResult
    {
        Ok = 1,
        Yes = 2
    }
}
