using System.Windows;
using System.Windows.Media;

namespace SoldeVik.TelroDor.UI {
	public static class VisualTreeUtils {
		public static T GetVisualChild<T>(DependencyObject parent) where T : Visual {
			T child = null;
			int childrenCount = parent != null ? VisualTreeHelper.GetChildrenCount(parent) : 0;
			for (int i = 0; i < childrenCount; i++) {
				Visual child1 = (Visual)VisualTreeHelper.GetChild(parent, i);
				child = child1 as T;
				if (child == null) {
					child = GetVisualChild<T>(child1);
				}
				if (child != null) {
					break;
				}
			}
			return child;
		}

		public static T FindParentByType<T>(this DependencyObject obj) where T : DependencyObject {
			// cerca il parent del tipo specificato partendo dall'elemento in input
			// funziona anche se l'elemento di partenza è di tipo T
			while (obj is not null && obj is not T) {
				obj = VisualTreeHelper.GetParent(obj);
			}
			return obj as T;
		}
	}
}
