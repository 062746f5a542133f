/*
 * Wraps the editing module found through the framework so callers can query its page and edit
 * state, save or discard pending edits, and switch between two edit modes. Each public method
 * looks the module up afresh through GetEditingModule and treats a missing module as false or as
 * nothing to do. The two run methods first pick the standard or extended mode through
 * EditModeCommands, then turn the create-features page on or off.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.DDL;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.GeoProcessing;
using ArcGIS.Desktop.Internal.Core;
using ArcGIS.Desktop.Internal.Editing;
using ArcGIS.Desktop.Internal.Geoprocessing;
using ArcGIS.Desktop.Internal.Layouts.Model.Graphics;
using ArcGIS.Desktop.Mapping;
using Microsoft.Toolkit.Uwp.Notifications;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EditingModuleHelper
    {
        public enum EditMode : int
        {
            Standard = 0, Extended = 1,
        }

        /// <summary>
        /// Returns null instead of throwing when the lookup fails or the found module is not an
        /// IInternalEditingModule.
        /// </summary>
        internal static IInternalEditingModule GetEditingModule()
        {
            try
            {
                return FrameworkApplication.FindModule(
                    OlympusModules.OlympusEdit.OlympusEditModule.ModuleID) as IInternalEditingModule;
            }
            catch
            {
                return null;
            }
        }

        public static bool IsEditingModuleAvailable()
        {
            IInternalEditingModule im = GetEditingModule();
            // Reports whether the create-features page is currently active, and false when no
            // module is found.
            return im?.IsCreateFeaturesPageActive ?? false;
        }

        public static bool IsEditingEnabled()
        {
            IInternalEditingModule im = GetEditingModule();
            return im?.IsEditPageActive ?? false;
        }

        public static bool CanEdit()
        {
            IInternalEditingModule im = GetEditingModule();
            // True only when the module exists and holds pending edits.
            return (im != null && im.HasEdits == true);
        }

        public static async Task InitializeAlignmentAsync()
        {
            IInternalEditingModule im = GetEditingModule();
            if (im == null) return;
            // Saving is skipped when there are no pending edits, and any exception from the save
            // is swallowed, so callers get no failure signal.
            if (!CanEdit()) return;
            try
            {
                await im.ConfirmSaveEditsAsync(null);
            }
            catch
            {
            }
        }

        public static async Task LoadSpatialReferenceAsync()
        {
            IInternalEditingModule im = GetEditingModule();
            if (im == null) return;
            // Uses the same guards as the save path above, but discards pending edits instead of
            // saving them.
            if (!CanEdit()) return;
            try
            {
                await im.CancelEditsAsync(null);
            }
            catch
            {
            }
        }

        private static async Task ApplyEditModeAsync(bool isEnabled, EditMode mode)
        {
            // The mode command runs before the module lookup, so the mode still switches when no
            // module is found.
            if (mode == EditMode.Extended)
                await EditModeCommands.ActivateExtendedAsync();
            else
                await EditModeCommands.ActivateStandardAsync();

            IInternalEditingModule im = GetEditingModule();
            if (im == null) return;
            try
            {
                await im.SetCreateFeaturesPageActiveAsync(isEnabled);
            }
            catch
            {
            }
        }

        public static async Task RunEditAsync(EditMode mode = EditMode.Extended)
        {
            // Proceeds only while the create-features page is active, and then deactivates it.
            if (!IsEditingModuleAvailable()) return;
            await ApplyEditModeAsync(false, mode);
        }

        public static async Task RunEditWithModeAsync(EditMode mode = EditMode.Extended)
        {
            // Works the other way round: proceeds only while the page is inactive, and then
            // activates it.
            if (IsEditingModuleAvailable()) return;
            await ApplyEditModeAsync(true, mode);
        }
    }
}
