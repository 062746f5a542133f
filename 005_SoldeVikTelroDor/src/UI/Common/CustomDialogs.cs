/*
 * Declares dialog delegates that take a filter plus a title or file name and return a string.
 */
namespace SoldeVik.TelroDor.UI.Common
{
    public delegate string OpenFileDialog(string filter, string title);
    public delegate string SaveFileDialog(string filter, string fileName);
}
