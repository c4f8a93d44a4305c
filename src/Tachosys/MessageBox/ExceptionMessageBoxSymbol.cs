/*
 * The symbols an exception message box can show: error or information.
 */
namespace Tachosys.MessageBox
{
    public enum ExceptionMessageBoxSymbol
    {
        Error,
        Information
    }
}
