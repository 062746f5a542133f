/*
 * A command item whose IsEnabled follows the shared MapSourceProvider. A click reads a path from
 * the provider's GetNameAsync, shows an unsupported-path error for web paths, and otherwise hands
 * the path to the provider's LoadAsync. Statistics start and end records surround each invocation.
 */
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.Tools.Search
{
    using System;
    using System.Threading.Tasks;
    using ArcGIS.Desktop.Mapping;
    using Internal;
    using UI.Common.Commands;
    using Utilities;
    using ViewModels;

    public class ShowInFolderItem : BaseCommandItem
    {
        private readonly MapSourceProvider _sourceProvider;

        public ShowInFolderItem() : base()
        {
            ID = nameof(ShowInFolderItem);
            _sourceProvider = XtSingleton<MapSourceProvider>.Instance;
            _sourceProvider.StateChanged += OnPropertyChanged;
        }

        public override bool IsEnabled => _sourceProvider.IsEnabled;

        protected override async Task Invoke()
        {
            SingletonHolder2255.RecordStart(ID ?? Name, StatisticsPropertyType.Click);
            try
            {
                string path = await _sourceProvider.GetNameAsync();
                // A null or empty path ends the invocation with no message; only the end record in
                // finally is written.
                if (!string.IsNullOrEmpty(path))
                {
                    if (PathUtils.IsWebPath(path))
                    {
                        UI.Common.UIUtils.Messager.ShowError(UI.Common.UIUtils.Messager.Owner, UI.Common.UIUtils.Messager.UnsupportedPathMessage, UI.Common.UIUtils.Messager.ErrorCaption);
                        return;
                    }

                    await _sourceProvider.LoadAsync(path);
                }
            }
            finally
            {
                SingletonHolder2265.RecordEnd(ID ?? Name, false);
            }
        }

        protected override void Dispose()
        {
            // This handler was attached in the constructor. Removing it here stops the long-lived
            // provider from keeping this item referenced.
            _sourceProvider.StateChanged -= OnPropertyChanged;
            base.Dispose();
        }

        /// <summary>
        /// Forwards every provider state change as an IsEnabled notification, so bound UI re-reads
        /// the enabled state.
        /// </summary>
        void OnPropertyChanged(object sender, EventArgs e) => OnPropertyChanged(nameof(IsEnabled));
    }
}
