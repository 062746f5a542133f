using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Framework.Events;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.ArcGISPro
{
  // The module's start, the subscriptions that Uninitialize/UnsubscribeEvents undo, and the command dispatch by id.
  public sealed partial class TelroDorModule
  {
    private ActionTokenBase _executionResultToken;

    // Called by the host once, when it loads the module.
    protected override bool Initialize()
    {
      Logger.Initialize(new LoggerParameters());
      Log.Info($"{GetType()} Initialize");

      TryToLoadInstalledLibraries();
      MapToolIDs = new Dictionary<string, string> { { IdentifyProTool.ToolID, RegisteredName(typeof(IdentifyProTool)) } };
      ValidateLicense();

      ActiveToolChangedEvent.Subscribe(ActiveToolChanged);
      GPExecuteToolEvent.Subscribe(GpToolRun);
      _executionResultToken = ExecutionResultMessenger.Register(TrackProjectEvent);
      _ = KeyboardHook.Current;

      return true;
    }

    private void UnsubscribeEvents()
    {
      ActiveToolChangedEvent.Unsubscribe(ActiveToolChanged);
      GPExecuteToolEvent.Unsubscribe(GpToolRun);
      if (_executionResultToken != null)
        ExecutionResultMessenger.Unsubscribe2(_executionResultToken);
    }

    // The Item (ToolItem<TTool>) whose ID is the id handed over: a tool Item's ID is its tool's registered name.
    private Func<Task> Run(string id)
    {
      var itemType = LoadableTypes().FirstOrDefault(type => !type.IsAbstract
        && type.BaseType is { IsGenericType: true } baseType && baseType.GetGenericTypeDefinition() == typeof(ToolItem<>)
        && RegisteredName(baseType.GetGenericArguments()[0]) == id);
      if (itemType == null) return null;

      var item = (ICommandDescriptor)Activator.CreateInstance(itemType);
      return item.Execute;
    }

    // The assembly's types that load (a type over a framework this machine lacks is left out, as ToolCustomizer.Init does).
    private static IEnumerable<Type> LoadableTypes()
    {
      try
      {
        return typeof(TelroDorModule).Assembly.GetTypes();
      }
      catch (ReflectionTypeLoadException ex)
      {
        return ex.Types.Where(type => type != null);
      }
    }

    private static string RegisteredName(Type toolType)
    {
      try
      {
        return ToolCatalog.ToolRegistry.GetToolByType<ToolCatalog.ITool>(toolType).Name;
      }
      catch (InvalidOperationException)
      {
        return null;
      }
    }
  }
}
