/*
 * Option whose command opens the video URL given at construction through ProcessLauncher. Name and
 * Description both show the VideoItemEmpty resource.
 */
using System.Windows.Input;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Common.Options
{
  internal sealed class VideoOption : IOption
  {
    private readonly string _videoUrl;
    private ICommand _command;

    public VideoOption(string videoUrl)
    {
      _videoUrl = videoUrl;
    }

    public string Name
    {
      get { return Properties.Resources.VideoItemEmpty; }
    }

    public string Description
    {
      get { return Properties.Resources.VideoItemEmpty; }
    }

    public ICommand Command
    {
      get
      {
        // CanExecute is false for a null or empty URL. The execute delegate checks again, so a
        // direct call never starts an empty URL.
        return _command ?? (_command = new RelayCommand2(
                 x => { if (!string.IsNullOrEmpty(_videoUrl)) ProcessLauncher.Start(_videoUrl); },
                 x => !string.IsNullOrEmpty(_videoUrl)));
      }
    }
  }
}
