/*
 * Reads, stages and writes the contrast of a raster layer's colorizer as a map property.
 * ReadValues copies the layer's current contrast into a field and into the value dictionary,
 * ApplyValues parses that dictionary entry back into the same field, and IsSupported writes the
 * field onto the layer. Detach saves the layer's contrast in a second field, which
 * RestorePreviousState writes back. ClearState resets both fields.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;

#nullable disable
namespace SoldeVik.TelroDor.Internal;

internal sealed class ContrastAdjustmentTool : MapPropertyBase
{
  public const string ContrastKey = "CONTRAST";
  protected const string ValueKey = "VALUE";
  /// <summary>
  /// Staged contrast: set by ReadValues or ApplyValues and written to the layer by IsSupported.
  /// </summary>
  private int contrast;
  /// <summary>
  /// Contrast captured by Detach for RestorePreviousState; until Detach runs it holds 0 or whatever
  /// ClearState set.
  /// </summary>
  private int originalContrast;

  public ContrastAdjustmentTool()
    : base(StringResourceDecoder.Decrypt("", 61215))
  {
  }

  #nullable enable
  public override string Caption => ContrastCaptions.ewst();

  public override bool CanSelect(MapMember a)
  {
    // Unlike the brightness tool, only BasicRasterLayer members qualify here, together with the
    // ewsd check and a Connected status from cnqn; the other two Can methods repeat this test.
    return MemberFilterHelper.ewsd(this, a) && a is BasicRasterLayer && SingletonHolder1395.cnqn(a) == ConnectionStatus.Connected;
  }

  public override bool CanHandle_ChangeSet(MapMember a)
  {
    return MemberFilterHelper.ewsd(this, a) && a is BasicRasterLayer && SingletonHolder1395.cnqn(a) == ConnectionStatus.Connected;
  }

  public override bool CanDelete(MapMember a)
  {
    return MemberFilterHelper.ewsd(this, a) && a is BasicRasterLayer && SingletonHolder1395.cnqn(a) == ConnectionStatus.Connected;
  }

  protected override bool IsSupported(MapMember a)
  {
    if (!(a is BasicRasterLayer basicRasterLayer))
      return false;
    CIMRasterColorizer rasterColorizer = ColorizerAccessor.ewsf(basicRasterLayer);
    // The colorizer is fetched, given the staged contrast, and then handed back to the layer
    // through ewsj.
    ContrastWriter.ewsv(rasterColorizer, this.contrast);
    ColorizerSetter.ewsj(basicRasterLayer, rasterColorizer);
    return true;
  }

  protected override void Detach(MapMember a)
  {
    if (!(a is BasicRasterLayer basicRasterLayer))
      return;
    CIMRasterColorizer rasterColorizer = ColorizerAccessor.ewsf(basicRasterLayer);
    // Only the value is read here; the layer itself is left unchanged.
    this.originalContrast = ContrastReader.ewsx(rasterColorizer);
  }

  protected override void RestorePreviousState(MapMember a)
  {
    if (!(a is BasicRasterLayer basicRasterLayer))
      return;
    CIMRasterColorizer rasterColorizer = ColorizerAccessor.ewsf(basicRasterLayer);
    ContrastWriter.ewsv(rasterColorizer, this.originalContrast);
    ColorizerSetter.ewsj(basicRasterLayer, rasterColorizer);
  }

  protected override bool ReadValues(MapMember a, Dictionary<string, object> b)
  {
    if (!(a is BasicRasterLayer basicRasterLayer))
      return false;
    this.contrast = ContrastReader.ewsx(ColorizerAccessor.ewsf(basicRasterLayer));
    // The value is boxed under ValueKey, the entry that ApplyValues later parses.
    DictionaryWriter.ewsn(b, ValueKey, (object) this.contrast);
    return true;
  }

  protected override bool ApplyValues(IReadOnlyDictionary<string, object> a)
  {
    try
    {
      // A throw while reading or converting skips the assignment, so contrast keeps its old value
      // and the method returns false.
      this.contrast = SingletonHolder4266.dbrz(DictionaryReader.ewsp(a, ValueKey));
      return true;
    }
    catch (Exception ex)
    {
      SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 60345));
    }
    return false;
  }

  #nullable disable
  protected override void ClearState()
  {
    // Both fields return to the CreateDefault value before the base class clears its own state.
    this.contrast = MapPropertyBase.CreateDefault<int>();
    this.originalContrast = MapPropertyBase.CreateDefault<int>();
    base.ClearState();
  }
}
