// Stand-in for the GIS host's SDK: a layout: the elements it was made with, found by name.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Desktop.Layouts {
	public class Layout {
		private readonly List<Element> _elements;

		public Layout(IEnumerable<Element> elements = null) {
			_elements = elements?.ToList() ?? new List<Element>();
		}

		// The element of that name, else null.
		public Element FindElement(string elementName) => _elements.FirstOrDefault(element => element.Name == elementName);
	}
}
