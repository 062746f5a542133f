using System;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.ConvexHull;


namespace SoldeVik.TelroDor.Geoprocessing
{
  public sealed class ConvexHullGpTool : BaseGpTool
  {
    private static ConvexHullTool _tool = new ConvexHullTool();
    protected override Tools.ToolBase Tool => _tool;

    public override void UpdateMessages()
    {
      AsyncUtil.RunSync(UpdateMessagesAsync);
    }

    private async Task UpdateMessagesAsync()
    {
      for (int index = 0; index < _tool.Parameters.Count(); index++)
      {
        var message = await _tool.ValidateParameter(
                            _tool.Parameters[index], false, false);

        if (!message.IsValid)
          ((ArrayValuePropertyControl)Properties[index]).Message = message.Message.FirstOrDefault();
        else
          ((ArrayValuePropertyControl)Properties[index]).Message = null;
      }
    }

    public override void UpdateParameters(string[] values)
    {
      AsyncUtil.RunSync(async () =>
      {
        var namesIndex = Tool.Parameters.Select((x, i) => (x, i)).Where(pair => pair.x.Name == values[pair.i]).Select(pair => pair.i).ToArray();

        foreach(var index in namesIndex)
          await GpUtils.EmulateParameterValueAsync(Tool.Parameters[index], values[index]);
      });

      var allParamValid = _tool.Parameters.Select(x => Geoprocessing.GpUtils.IsParamValueValid(x)).ToArray();
    }
  }
}
