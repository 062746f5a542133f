/*
 * A command item asks the shared AsyncProjectOperations instance for a path and, unless the path
 * is empty or a web path, passes it back to that instance's LoadAsync. Its enabled state mirrors
 * the operations object, and that object's StateChanged event raises an IsEnabled change
 * notification until Dispose unsubscribes. Each invocation is bracketed by start and end
 * statistics records.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.Search
{
    public class ShowInCatalogItem : BaseCommandItem
    {
        private readonly AsyncProjectOperations _operations;

        public ShowInCatalogItem() : base()
        {
            ID = nameof(ShowInCatalogItem);
            _operations = XtSingleton<AsyncProjectOperations>.Instance;
            // The shared instance holds a reference to this item through the handler, so Dispose
            // must remove it.
            _operations.StateChanged += OnPropertyChanged;
        }

        public override bool IsEnabled => _operations.IsEnabled;

        protected override async Task Invoke()
        {
            SingletonHolder2255.RecordStart(ID ?? Name, StatisticsPropertyType.Click);
            // The finally block writes the end record even when the method returns early for a web
            // path or an await throws.
            try
            {
                string path = await _operations.GetNameAsync();
                if (!string.IsNullOrEmpty(path))
                {
                    // A web path gets an error message and is never passed to LoadAsync.
                    if (PathUtils.IsWebPath(path))
                    {
                        UI.Common.UIUtils.Messager.ShowError(UI.Common.UIUtils.Messager.Owner, UI.Common.UIUtils.Messager.UnsupportedPathMessage, UI.Common.UIUtils.Messager.ErrorCaption);
                        return;
                    }

                    await _operations.LoadAsync(path);
                }
            }
            finally
            {
                SingletonHolder2265.RecordEnd(ID ?? Name, false);
            }
        }

        protected override void Dispose()
        {
            _operations.StateChanged -= OnPropertyChanged;
            base.Dispose();
        }

        void OnPropertyChanged(object sender, EventArgs e) 
            => OnPropertyChanged(nameof(IsEnabled));
    }
}
