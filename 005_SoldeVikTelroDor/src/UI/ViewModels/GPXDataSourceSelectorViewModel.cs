/*
 * Builds a data source selector for file-based tool parameters that asks the catalog for the
 * system file dialog. The constructor stores the parameter, map source and TOC item, prepares
 * commands, settings and lazily computed properties, and subscribes to the parameter's change and
 * validation events. CreateToc awaits the map and builds its table of contents only for file
 * selector parameters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using Utils = SoldeVik.TelroDor.Utils;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// Specialized DataSource Selector which provides a file system selector for reading GPX files.
    /// </summary>
    public class GPXDataSourceSelectorViewModel : DataSourceSelectorViewModel, IDataSourceSelectorCatalog
    {
        bool IDataSourceSelectorCatalog.SystemFileDialog => true;

        public GPXDataSourceSelectorViewModel(
            IDataSourceParameter dataSourceParameter,
            IMapSource mapSource,
            bool forceTakeSelected = false,
            ITocItem tocItem = null)
            : base(dataSourceParameter, mapSource, forceTakeSelected, tocItem)
        {
            // A null parameter is rejected before any state is stored or any event is hooked.
            if (dataSourceParameter == null)
                throw new ArgumentNullException(nameof(dataSourceParameter));

            IsEnabled = true;

            _dataSourceParameter = dataSourceParameter;
            _forceTakeSelected = forceTakeSelected;
            _mxdWorkspacesViewModel = MxdWorkspacesViewModel.Instance;
            InitializeCommands();
            InitializeSettings();
            _selectedTocItem = tocItem;
            _mapSource = mapSource;

            // Each property is created with the method that computes its value, so the TOC and
            // dataset info are not built here.
            Toc = new AsyncProperty<TocViewModel>(CreateToc, null);
            DatasetInfoItems = new AsyncProperty<IDictionary<string, string>>(GetDatasetInfoItems, null);
            ShowDatasetInfo = new AsyncProperty<bool>(GetShowDatasetInfoCommand, false);

            // These subscriptions let later edits to the parameter reach this view model.
            dataSourceParameter.PropertyChanged += DataSourceSelectorViewModel_PropertyChanged;
            dataSourceParameter.DependentParameterChanged += DataSourceSelectorViewModel_DependentParameterChanged;
            ((ToolParameter2)dataSourceParameter).Validated += DataSourceSelectorViewModel_Validated;

            // The parameter must also implement IFileParameter; any other type raises
            // ArgumentException.
            var fp = dataSourceParameter as IFileParameter;
            if (fp == null)
                throw new ArgumentException(Utils.Strings.MessageWrongParameterClass);

            IsEnabled = true;
            _fileParameter = fp;
        }

        internal async Task<TocViewModel> CreateToc()
        {
            TocViewModel toc = null;
            // A missing map source or a null map leaves the result null.
            if (_mapSource != null)
            {
                var m = await _mapSource.Map;
                if (m != null)
                {
                    // Parameters other than FileSelectorParameterPro also get a null TOC.
                    if (_dataSourceParameter is SoldeVik.TelroDor.Parameters.FileSelectorParameterPro fp)
                    {
                        // The second argument is true only when the parameter is a
                        // GeoDatasetParameter.
                        toc = m.CreateToc(
                            fp.CanBeDisplayed,
                            _dataSourceParameter is SoldeVik.TelroDor.Tools.Parameters.GeoDatasetParameter);
                        // Handlers are attached to each newly created TOC.
                        toc.SelectionChangedByEnterOrLeftClick += OnTocSelectionChangedByEnterOrLeftClick;
                        toc.TocPopulated += OnTocPopulated;
                    }
                }
            }
            return toc;
        }
    }
}
