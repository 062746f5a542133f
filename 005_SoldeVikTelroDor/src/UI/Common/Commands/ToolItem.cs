using System;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Internal.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Common.Commands;

public abstract class ToolItem<TTool> : BaseToolItem
    where TTool : ToolBase
{
    private static TTool? CreateTool()
    {
        TTool tool;
        try
        {
            tool = Activator.CreateInstance<TTool>();
        }
        catch
        {
            return null;
        }

        if (tool is null)
        {
            throw new ApplicationException($"No puede instanciar una {typeof(TTool)}.");
        }
        return tool;
    }


    public ToolItem()
    {
        var tool = CreateTool();

        Caption = tool.Name;
        Name = tool.Name;
        ID = tool.Name;
        Description = tool.Description;
        Category = tool.Category;
    }

    protected override async Task Invoke()
    {
        // La interfaz se crea en el constructor.
        // Pero pueden ocurrir 2 situaciones:
        //  1) La interfaz fue creada correctamente
        //  2) Hubo un error en la creación de la interfaz, quedando en null.
        //     En este caso, no ejecutaremos la herrmienta.
        TTool? tool = CreateTool();
        if (tool is null)
        {
            return;
        }

        try
        {
            StatisticsManager.IncreaseValue(ID, StatisticsPropertyType.Click);
            if (!_mapping.TryGetValue(typeof(TTool), out Type? controlType))
            {
                return;
            }

            await tool.Initialize();
            await tool.ApplyValues(_values);

            var activeBookmarksPanel = MapContextProvider.Instance.ActiveContext;
            using ToolViewModel tvm = (ToolViewModel)Activator.CreateInstance(controlType, tool, activeBookmarksPanel)!;

            XtWizardForm xtWindow = new()
            {
                DataContext = tvm,
                Owner = FrameworkApplication.Current.MainWindow
            };
            xtWindow.LoadResources(ID);

            var showWithoutLeftPanel = !ApplicationCatalog.Get().HasAppEntryPointMetadataProperty(APEntryPointMetadataProperty.CanShowLeftPanel)
                || false;
            if (showWithoutLeftPanel)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.ShowWithoutLeftPanel, showWithoutLeftPanel);
            }

            // Para poder saber la hora de apertura de una herramienta
            // para cuando cierre (y no tener que guardarla en memoria).
            StatisticsManager.BeginSetElapsedTimeValue(ID, StatisticsPropertyType.OpenTime);

            // Abre la herramienta.
            WindowPersistence.ShowDialog(ID, xtWindow);
        }
        finally
        {
            StatisticsManager.CommitProperties(ID, false);
        }
    }
}
