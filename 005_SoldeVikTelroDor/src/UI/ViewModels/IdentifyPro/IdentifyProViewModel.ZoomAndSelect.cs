/*
 * Command handlers for the identify view model. Each one checks that the model and its argument
 * are present, then logs a usage event for the action. It then resolves the argument through
 * GetIdObjects and awaits the matching operation on the model. A failure is passed to Crumb.Trail
 * and not rethrown, so the awaiting command never sees it. Usage.Stop and the overlay visibility
 * update run in a finally block after every attempt that passes the guard.
 */
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using Gma.System.MouseKeyHook;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class IdentifyProViewModel : BaseViewModel<IdentifyProTool>, IAvailabilityChecker, IDisposable
    {
        /// <summary>
        /// Zooms to either a single identified feature or a whole layer entry, depending on which
        /// view model the command passes in.
        /// </summary>
        private async Task OnZoomTo(object p)
        {
            // This guard sits outside the try, so returning early skips the finally block: no
            // usage event is logged, Usage.Stop is not called and the overlay visibility is left
            // unchanged.
            if (Model == null || p == null) return;

            try
            {
                // The event type depends only on the runtime type of the argument. An argument of
                // any other type logs no event but is still passed on to GetIdObjects and the
                // zoom.
                if (p is IdentifyObjectViewModel)
                    Usage.LogEvent(ComponentName, StatisticsPropertyType.ZoomToFeature);
                else if (p is TocItemViewModel)
                    Usage.LogEvent(ComponentName, StatisticsPropertyType.ZoomToLayer);

                // GetIdObjects turns either kind of argument into the object set that the model
                // operation expects, so one model call serves both features and layers.
                var obj = GetIdObjects(p);
                await Model.ZoomTo(obj);
            }
            catch (Exception error)
            {
                // The exception is recorded against the concrete class name and then swallowed, so
                // the finally block still runs and the command completes normally.
                Crumb.Trail(
                    this.GetType().Name,
                    error
                );
            }
            finally
            {
                // Usage.Stop runs after both success and failure, matching the LogEvent call made
                // earlier in the try block.
                Usage.Stop(ComponentName);

                BusyOverlayVisibilty = Model == null
                    ? Visibility.Collapsed
                    : Visibility.Visible; ;
            }
        }

        private async Task OnSelect(object p)
        {
            if (Model == null || p == null) return;

            try
            {
                if (p is IdentifyObjectViewModel)
                    Usage.LogEvent(ComponentName, StatisticsPropertyType.SelectFeature);
                else if (p is TocItemViewModel)
                    Usage.LogEvent(ComponentName, StatisticsPropertyType.SelectLayer);

                var obj = GetIdObjects(p);
                await Model.Select(obj);
            }
            catch (Exception error)
            {
                Crumb.Trail(
                    this.GetType().Name,
                    error
                );
            }
            finally
            {
                Usage.Stop(ComponentName);

                BusyOverlayVisibilty = Model == null
                    ? Visibility.Collapsed
                    : Visibility.Visible; ;
            }
        }

        /// <summary>
        /// Unselect follows the same sequence as select and zoom, with its own feature and layer
        /// event types.
        /// </summary>
        private async Task OnUnselect(object p)
        {
            if (Model == null || p == null) return;

            try
            {
                if (p is IdentifyObjectViewModel)
                    Usage.LogEvent(ComponentName, StatisticsPropertyType.UnselectFeature);
                else if (p is TocItemViewModel)
                    Usage.LogEvent(ComponentName, StatisticsPropertyType.UnselectLayer);

                var obj = GetIdObjects(p);
                await Model.Unselect(obj);
            }
            catch (Exception error)
            {
                Crumb.Trail(
                    this.GetType().Name,
                    error
                );
            }
            finally
            {
                Usage.Stop(ComponentName);

                BusyOverlayVisibilty = Model == null
                    ? Visibility.Collapsed
                    : Visibility.Visible; ;
            }
        }

        /// <summary>
        /// This typed variant accepts only an identified feature, so it logs a single event type
        /// without checking the argument's type, then runs the same model zoom as the general
        /// handler.
        /// </summary>
        private async Task OnZoomToFast(IdentifyObjectViewModel p)
        {
            if (Model == null || p == null) return;

            try
            {
                Usage.LogEvent(ComponentName, StatisticsPropertyType.ZoomToFast);

                var obj = GetIdObjects(p);
                await Model.ZoomTo(obj);
            }
            catch (Exception error)
            {
                Crumb.Trail(
                    this.GetType().Name,
                    error
                );
            }
            finally
            {
                Usage.Stop(ComponentName);

                BusyOverlayVisibilty = Model == null
                    ? Visibility.Collapsed
                    : Visibility.Visible; ;
            }
        }

        /// <summary>
        /// This typed variant selects a single feature and logs one fixed event. Apart from the
        /// event type, it works the same way as the general select.
        /// </summary>
        private async Task OnSelectFast(IdentifyObjectViewModel p)
        {
            if (Model == null || p == null) return;

            try
            {
                Usage.LogEvent(ComponentName, StatisticsPropertyType.SelectFast);

                var obj = GetIdObjects(p);
                await Model.Select(obj);
            }
            catch (Exception error)
            {
                Crumb.Trail(
                    this.GetType().Name,
                    error
                );
            }
            finally
            {
                Usage.Stop(ComponentName);

                BusyOverlayVisibilty = Model == null
                    ? Visibility.Collapsed
                    : Visibility.Visible; ;
            }
        }

        /// <summary>
        /// Takes no argument, so only the model is checked before the zoom runs.
        /// </summary>
        private async Task OnGoFullExtent()
        {
            if (Model == null) return;

            try
            {
                Usage.LogEvent(ComponentName, StatisticsPropertyType.ZoomToFullExtent);

                // Does not go through GetIdObjects. The model chooses the extent itself.
                await Model.ZoomToFullExtent();
            }
            catch (Exception error)
            {
                Crumb.Trail(
                    this.GetType().Name,
                    error
                );
            }
            finally
            {
                Usage.Stop(ComponentName);

                BusyOverlayVisibilty = Model == null
                    ? Visibility.Collapsed
                    : Visibility.Visible;
            }
        }
    }
}
