using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Copy symbology (CopySymbologyItem) keeps the selected layer's renderer (SymbologyTemplate.Serialize); paste (PastePropertiesItem's
    // paste operation, whose statistics names are hidden strings and stop it here) takes each copied property (CopyFrom), keeps the
    // target's own values (Prepare) and writes the copied ones (Paste): a layer of another geometry type gets the copied renderer with
    // symbols of its own kind in the copied colours, and the copied time settings; undo (Restore) gives it its own back.
    public class CopySymbologyTests
    {
        private static FeatureLayer Layer(string name, GeometryType type)
        {
            var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry) };
            return new FeatureLayer(new FeatureClass(null, new FeatureClassDefinition(name, fields, type, null))) { Name = name };
        }

        [Fact]
        public void Pasted_symbology_takes_the_copied_renderer_in_the_target_geometry_kind_and_undo_restores_it()
        {
            var red = ColorFactory.Instance.CreateRGBColor(255, 0, 0);
            var points = Layer("wells", GeometryType.Point);
            points.SetRenderer(new CIMSimpleRenderer { Symbol = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructPointSymbol(red).MakeSymbolReference() });
            var areas = Layer("parcels", GeometryType.Polygon);
            var own = new CIMSimpleRenderer { Symbol = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructPolygonSymbol(ColorFactory.Instance.CreateRGBColor(0, 0, 255)).MakeSymbolReference() };
            areas.SetRenderer(own);
            points.SetTime(new TimeParameters { StartTimeField = "drilled" });
            areas.SetTime(new TimeParameters { StartTimeField = "surveyed" });

            var clipboard = new MapPropertyBase[] { new SymbologyTemplate(), new LayerTimeEditor() };
            foreach (var property in clipboard)
            {
                property.CopyFrom(property.Serialize(points));
                Assert.True(property.IsApplicable(areas));
                property.Prepare(areas);
                Assert.True(property.Paste(areas));
            }

            var pasted = Assert.IsType<CIMSimpleRenderer>(areas.GetRenderer());
            Assert.IsType<CIMPolygonSymbol>(pasted.Symbol.Symbol);
            Assert.Equal(red.ToJson(), pasted.Symbol.Symbol.GetColor().ToJson());
            Assert.Equal("drilled", areas.GetTime().StartTimeField);
            foreach (var property in clipboard)
                property.Restore(areas);
            Assert.Equal(own.ToJson(), areas.GetRenderer().ToJson());
            Assert.Equal("surveyed", areas.GetTime().StartTimeField);
        }

        // A unique value renderer that draws no default symbol holds none: its classes' symbols are still made of the target's kind.
        [Fact]
        public void Pasted_unique_value_symbology_without_a_default_symbol_takes_the_target_geometry_kind()
        {
            var red = ColorFactory.Instance.CreateRGBColor(255, 0, 0);
            var points = Layer("wells", GeometryType.Point);
            points.SetRenderer(new CIMUniqueValueRenderer
            {
                Fields = new[] { "kind" },
                Groups = new[] { new CIMUniqueValueGroup { Classes = new[] { new CIMUniqueValueClass { Label = "deep", Symbol = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructPointSymbol(red).MakeSymbolReference() } } } }
            });
            var areas = Layer("parcels", GeometryType.Polygon);
            areas.SetRenderer(new CIMSimpleRenderer { Symbol = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructPolygonSymbol(ColorFactory.Instance.CreateRGBColor(0, 0, 255)).MakeSymbolReference() });

            var property = new SymbologyTemplate();
            property.CopyFrom(property.Serialize(points));
            property.Prepare(areas);
            Assert.True(property.Paste(areas));

            var pasted = Assert.IsType<CIMUniqueValueRenderer>(areas.GetRenderer());
            Assert.IsType<CIMPolygonSymbol>(pasted.Groups[0].Classes[0].Symbol.Symbol);
            Assert.Equal(red.ToJson(), pasted.Groups[0].Classes[0].Symbol.Symbol.GetColor().ToJson());
        }
    }
}
