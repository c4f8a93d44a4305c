/*
 * The button sets an exception message box can show: OK alone, or OK with Cancel.
 */
namespace Tachosys.MessageBox
{
    public enum ExceptionMessageBoxButtons
    {
        OK,
        OKCancel
    }
}
