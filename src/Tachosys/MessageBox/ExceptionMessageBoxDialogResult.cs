/*
 * The choice a user made to close an exception message box.
 */
namespace Tachosys.MessageBox
{
    public enum ExceptionMessageBoxDialogResult
    {
        OK,
        Cancel
    }
}
