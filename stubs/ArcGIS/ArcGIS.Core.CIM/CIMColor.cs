// Stand-in for the GIS host's SDK: a colour definition: its components in its colour model, then its alpha (a 0-100 percentage),
// kept in Values (held, not drawn).
using System;
using System.Text.Json.Serialization;

namespace ArcGIS.Core.CIM {
	public abstract class CIMColor : CIMObject {
		private float[] values;
		internal abstract int ComponentCount { get; }
		public CIMColorSpace ColorSpace { get; set; }
		public float[] Values {
			get => values ??= new float[ComponentCount + 1];
			set => values = value;
		}
		internal float Get(int index) => index < Values.Length ? Values[index] : 0f;
		internal void Set(int index, float value) {
			if (index >= Values.Length) { var grown = Values; Array.Resize(ref grown, ComponentCount + 1); values = grown; }
			Values[index] = value;
		}
		[JsonIgnore] public float Alpha { get => Get(ComponentCount); set => Set(ComponentCount, value); }
		public static CIMColor CreateRGBColor(double red, double green, double blue, double alpha = 100) =>
			new CIMRGBColor { R = (float)red, G = (float)green, B = (float)blue, Alpha = (float)alpha };
	}
}
