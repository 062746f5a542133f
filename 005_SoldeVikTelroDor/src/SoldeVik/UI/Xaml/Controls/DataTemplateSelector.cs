using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.UI.Xaml.Controls
{
}
