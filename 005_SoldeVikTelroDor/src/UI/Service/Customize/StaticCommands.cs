/*
 * Static commands bound from the customize views.
 */
using System.Linq;
using System.Windows.Input;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Service.Customize;

namespace SoldeVik.TelroDor.UI.Service.Customize
{
    public class StaticCommands
    {
        public static ICommand OpenFolderCommand => new RelayCommand(_ => { });

        /// <summary>
        /// Each read creates a new command. It writes the first chosen file to the PropertyNode
        /// parameter and does nothing on cancel, on an empty selection or for other parameters.
        /// </summary>
        public static ICommand SelectFileCommand => new RelayCommand(obj =>
        {
            string[] filenames = DialogsHelper.OpenFileDialog("", Resources.Provider_Options_File_select_file, Resources.Provider_Options_File_file_folder_filter);
            if (filenames == null || !filenames.Any())
            {
                return;
            }

            if (obj is PropertyNode propertyNode)
            {
                propertyNode.Value = filenames.FirstOrDefault();
            }
        });
    }
}
