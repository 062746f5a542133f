/*
 * Reads, stages and writes the brightness of a raster layer's colorizer as a map property.
 * ReadValues copies the layer's current brightness into a field and into the value dictionary,
 * ApplyValues parses that dictionary entry back into the same field, and IsSupported writes the
 * field onto the layer. Detach saves the layer's brightness in a second field, which
 * RestorePreviousState writes back. ClearState resets both fields.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;

#nullable disable
namespace SoldeVik.TelroDor.Internal;

internal sealed class BrightnessAdjustmentTool : MapPropertyBase
{
  public const string BrightnessKey = "BRIGHTNESS";
  protected const string ValueKey = "VALUE";
  /// <summary>
  /// Staged brightness: set by ReadValues or ApplyValues and written to the layer by IsSupported.
  /// </summary>
  private int brightness;
  /// <summary>
  /// Brightness captured by Detach so RestorePreviousState has a value to put back; until Detach
  /// runs it holds 0 or whatever ClearState set.
  /// </summary>
  private int originalBrightness;

  public BrightnessAdjustmentTool()
    : base(StringResourceDecoder.Decrypt("", 63536))
  {
  }

  #nullable enable
  public override string Caption => BrightnessCaptions.ewsb();

  public override bool CanSelect(MapMember a)
  {
    // A member qualifies only when ewsd accepts it, it is a BasicRasterLayer or MosaicLayer, and
    // cnqn reports it as Connected; CanHandle_ChangeSet and CanDelete use the same test.
    return MemberFilterHelper.ewsd(this, a) && (a is BasicRasterLayer || a is MosaicLayer) && SingletonHolder1395.cnqn(a) == ConnectionStatus.Connected;
  }

  public override bool CanHandle_ChangeSet(MapMember a)
  {
    return MemberFilterHelper.ewsd(this, a) && (a is BasicRasterLayer || a is MosaicLayer) && SingletonHolder1395.cnqn(a) == ConnectionStatus.Connected;
  }

  public override bool CanDelete(MapMember a)
  {
    return MemberFilterHelper.ewsd(this, a) && (a is BasicRasterLayer || a is MosaicLayer) && SingletonHolder1395.cnqn(a) == ConnectionStatus.Connected;
  }

  protected override bool IsSupported(MapMember a)
  {
    if (!(a is BasicRasterLayer basicRasterLayer))
      return false;
    CIMRasterColorizer rasterColorizer = ColorizerAccessor.ewsf(basicRasterLayer);
    // The colorizer is fetched, given the staged brightness, and then handed back to the layer
    // through ewsj.
    BrightnessWriter.ewsh(rasterColorizer, this.brightness);
    ColorizerSetter.ewsj(basicRasterLayer, rasterColorizer);
    return true;
  }

  protected override void Detach(MapMember a)
  {
    if (!(a is BasicRasterLayer basicRasterLayer))
      return;
    CIMRasterColorizer rasterColorizer = ColorizerAccessor.ewsf(basicRasterLayer);
    // Only the value is read here; the layer itself is left unchanged.
    this.originalBrightness = BrightnessReader.ewsl(rasterColorizer);
  }

  protected override void RestorePreviousState(MapMember a)
  {
    if (!(a is BasicRasterLayer basicRasterLayer))
      return;
    CIMRasterColorizer rasterColorizer = ColorizerAccessor.ewsf(basicRasterLayer);
    BrightnessWriter.ewsh(rasterColorizer, this.originalBrightness);
    ColorizerSetter.ewsj(basicRasterLayer, rasterColorizer);
  }

  protected override bool ReadValues(MapMember a, Dictionary<string, object> b)
  {
    if (!(a is BasicRasterLayer basicRasterLayer))
      return false;
    this.brightness = BrightnessReader.ewsl(ColorizerAccessor.ewsf(basicRasterLayer));
    // The value is boxed under ValueKey, the same entry ApplyValues reads back.
    DictionaryWriter.ewsn(b, ValueKey, (object) this.brightness);
    return true;
  }

  protected override bool ApplyValues(IReadOnlyDictionary<string, object> a)
  {
    try
    {
      // If reading or converting the entry throws, the assignment never happens, so brightness
      // keeps its previous value and the method returns false after logging.
      this.brightness = SingletonHolder4266.dbrz(DictionaryReader.ewsp(a, ValueKey));
      return true;
    }
    catch (Exception ex)
    {
      SingletonHolder0384.LogError(ex, "Failed to parse parameter.");
    }
    return false;
  }

  #nullable disable
  protected override void ClearState()
  {
    // Both fields return to the CreateDefault value before the base class clears its own state.
    this.brightness = MapPropertyBase.CreateDefault<int>();
    this.originalBrightness = MapPropertyBase.CreateDefault<int>();
    base.ClearState();
  }
}
