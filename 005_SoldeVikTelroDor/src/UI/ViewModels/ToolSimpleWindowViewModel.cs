/*
 * Tool view model that passes its tool definition and map holder to ToolViewModel unchanged, and
 * adds a help-button flag.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Internal;
using System.Buffers;
using System.Collections.Concurrent;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class ToolSimpleWindowViewModel : ToolViewModel
    {
        public ToolSimpleWindowViewModel(IToolDefinition tool, IMapHolder mapSource) : base(tool, mapSource) { }

        /// <summary>
        /// Always false here, whatever the tool definition holds.
        /// </summary>
        public override bool RequestOpenOutputFolder => false;

        /// <summary>
        /// Starts false, so the help button stays off until a caller sets ShowHelpButton; the
        /// setter goes through SetProperty.
        /// </summary>
        private bool _showHelpButton = false;
        public bool ShowHelpButton { get=> _showHelpButton; set => SetProperty(ref _showHelpButton,value); }
    }
}
