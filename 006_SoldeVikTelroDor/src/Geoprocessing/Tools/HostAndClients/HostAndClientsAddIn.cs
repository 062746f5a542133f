using System.Management;
using System.Windows;
using ArcGIS.Desktop.Framework.Contracts;
using DocumentFormat.OpenXml.InkML;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.HostAndClients
{
}
