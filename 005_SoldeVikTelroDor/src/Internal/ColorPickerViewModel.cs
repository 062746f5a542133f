using System;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using ArcGIS.Desktop.Internal.Mapping.Symbology;
using System.Threading.Tasks;
using System.Reflection;
using System.Diagnostics;

using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Mapping;

using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ColorPickerViewModel : IColorPicker
    {
        private System.Windows.Media.Color selectedColor2;
        private System.Drawing.Color selectedWinFormsColor;

        /// <summary>
        /// Let the user pick a color, starting from the given WPF color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public Task<bool?> SelectColorAsync(System.Windows.Media.Color color)
        {
            // Convert the incoming WPF color to an ArcGIS CIM color so it can be passed normally to functions
            // which expect an Esri color rather than a WPF color
            return PickColorAsync(ColorFactory.Instance.CreateColor(color));
        }

        /// <summary>
        /// Applies the given WPF color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public void SetColor(System.Windows.Media.Color color)
        {
            var cimColor = ColorFactory.Instance.CreateColor(color);

            ApplyColor(cimColor);
        }

        public System.Windows.Media.Color SelectedColor
        {
            get { return selectedColor2; }
            private set
            {
                selectedColor2 = value;
            }
        }

        /// <summary>
        /// Convert a CIM RGB color to a WPF color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private static System.Windows.Media.Color ToMediaColor(CIMRGBColor color)
        {
            return System.Windows.Media.Color.FromRgb(Convert.ToByte(color.R), Convert.ToByte(color.G), Convert.ToByte(color.B));
        }

        /// <summary>
        /// Let the user pick a color, starting from the given System.Drawing color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public Task<bool?> SelectColorAsync(System.Drawing.Color color)
        {
            // Convert the incoming color to an ArcGIS CIM color so it can be passed normally to functions
            // which expect an Esri color
            return PickColorAsync(ColorFactory.Instance.CreateColor(color));
        }

        /// <summary>
        /// Applies the given System.Drawing color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public void SetColor(System.Drawing.Color color)
        {
            var cimColor = ColorFactory.Instance.CreateColor(color);

            ApplyColor(cimColor);
        }

        public System.Drawing.Color SelectedDrawingColor
        {
            get { return selectedWinFormsColor; }
            private set
            {
                selectedWinFormsColor = value;
            }
        }

        /// <summary>
        /// Convert a CIM RGB color to a System.Drawing color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private static System.Drawing.Color ToDrawingColor(CIMRGBColor color)
        {
            return System.Drawing.Color.FromArgb(Convert.ToInt32(color.R), Convert.ToInt32(color.G), Convert.ToInt32(color.B));
        }

        /// <summary>
        /// This function lets the end-user choose a color based on which colorspace they want to operate in
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private async Task<bool?> PickColorAsync(CIMColor color)
        {
            // The dialog is modal, so the picked color is only read once the dialog has closed.
            try
            {
                SimpleWindow window = new SimpleWindow();

                window.DataContext = new SimpleWindow.ViewModel { Title = "Color Picker..." };
                window.Owner = FrameworkApplication.Current.MainWindow;

                window.Width = 330;
                window.Height = 513;

                window.ResizeMode = ResizeMode.NoResize;

                ColorEditorControl colorEditorControl = new ColorEditorControl();

                colorEditorControl.Color = color;

                colorEditorControl.Margin = new Thickness(10, 0, 10, 10);

                window.Content = colorEditorControl;

                // Show the window and if the user closes it without clicking OK, just return the dialog result
                bool? windowShowResult = window.ShowDialog();

                if (!(windowShowResult == true))
                {
                    return windowShowResult;
                }

                CIMColor pickedColor = colorEditorControl.Color;

                CIMRGBColor rgbColor = pickedColor as CIMRGBColor;

                if (rgbColor == null)
                {
                    // Colors in other colorspaces are converted to RGB on the worker thread
                    rgbColor = await QueuedTask.Run(() => ColorFactory.Instance.ConvertToRGB(pickedColor));
                }

                SelectedColor = ToMediaColor(rgbColor);

                SelectedDrawingColor = ToDrawingColor(rgbColor);

                return windowShowResult;
            }
            catch (Exception e)
            {
                Log.Exception(e);

                return null;
            }
        }

        private void ApplyColor(CIMColor cimColor)
        {
            // Use the new method for 3.5+ and the legacy method for < 3.5
            try
            {
                var version = GetProductVersion();

                if (version == null)
                {
                    return;
                }

                if (version < new Version(3, 5))
                {
                    SetColorViaLegacyMode(cimColor);
                }
                else
                {
                    SetColorViaNewMode(cimColor);
                }
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
        }

        /// <summary>
        /// Create an internal style item for the incoming CIMColor through reflection and hand it to the
        /// application's swatch handling.
        /// </summary>
        /// <param name="cIMColor"></param>
        private void SetColorViaLegacyMode(CIMColor cIMColor)
        {
            try
            {
                string colorModel = ColorModelHelper.GetColorModel(cIMColor);

                var frameworkAssembly = typeof(FrameworkApplication).Assembly;
                var mappingAssembly = typeof(Map).Assembly;

                var styleItemInternalType = mappingAssembly.GetType("ArcGIS.Desktop.Internal.Mapping.StyleItemInternal");

                var styleItemInternal = Activator.CreateInstance(styleItemInternalType, new object[] { ArcGIS.Desktop.Mapping.StyleItemType.PointSymbol, colorModel, null });

                // Cast the incoming CIM color to CIMSpotColor so that we can read its spot system name
                var spotColor = cIMColor as CIMSpotColor;

                if (spotColor != null)
                {
                    styleItemInternalType.GetProperty("SpatialReferenceInternal", BindingFlags.Instance | BindingFlags.Public).SetValue(styleItemInternal, spotColor.SpotSystemName);
                }

                var guh = frameworkAssembly.GetType("ArcGIS.Desktop.Framework.FrameworkApplication").GetMethod("OnSwatchChanged", BindingFlags.Static | BindingFlags.Public, new Type[] { typeof(ArcGIS.Desktop.Framework.Contracts.ViewModelBase), typeof(ArcGIS.Desktop.Framework.Contracts.ViewModelBase), typeof(EventHandler) });

                var foo = Activator.CreateInstance(mappingAssembly.GetType("ArcGIS.Desktop.Internal.Catalog.Controls.StyleGalleryItemUI"), new object[] { styleItemInternal, this });

                guh.Invoke(null, new object[] { foo, null, null });
            }
            catch (Exception e)
            {
                Log.Exception(e, "Can't set color");
            }
        }

        private void SetColorViaNewMode(CIMColor cimColor)
        {
            try
            {
                string colorModel = ColorModelHelper.GetColorModel(cimColor);

                ArcGIS.Desktop.Internal.Mapping.StyleItemInternal styleItemInternal = new ArcGIS.Desktop.Internal.Mapping.StyleItemInternal(ArcGIS.Desktop.Mapping.StyleItemType.PointSymbol, colorModel);

                // Cast the incoming CIM color to CIMSpotColor so that we can read its spot system name
                CIMSpotColor spotColor = cimColor as CIMSpotColor;

                if (spotColor != null)
                {
                    styleItemInternal.SpatialReferenceInternal = spotColor.SpotSystemName;
                }

                Type styleItemUIType = typeof(Map).Assembly.GetType("ArcGIS.Desktop.Internal.Catalog.Controls.StyleGalleryItemUI");

#pragma warning disable IL2026
                object styleItemUI = Activator.CreateInstance(styleItemUIType, new object[] { styleItemInternal, this });

                styleItemUIType.GetProperty("ColorStandard", BindingFlags.Instance | BindingFlags.Public).SetValue(styleItemUI, FrameworkApplication.Current.MainWindow);
#pragma warning restore IL2026

                MethodInfo onSwatchChanged = styleItemUIType.GetMethod("OnSwatchChanged", BindingFlags.Instance | BindingFlags.Public);

                onSwatchChanged.Invoke(styleItemUI, new object[0]);
            }
            catch (Exception e)
            {
                Log.Exception(e, "Can't set color");
            }
        }

        private Version GetProductVersion()
        {
            try
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);

                return new Version(fvi.ProductMajorPart, fvi.ProductMinorPart, fvi.ProductBuildPart);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
