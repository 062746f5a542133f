/*
 * Decides whether the selection may move from the current object to a candidate without losing
 * attribute edits, asking the user to save when there are pending changes. The checks run cheapest
 * first: the same object, nothing modified, or a map-content item that already contains the
 * current object all return true at once. Only after those checks is a question shown. True means
 * the switch may proceed and false means the current object stays selected.
 */
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.UI.View.AttachedBehavior;
using SoldeVik.TelroDor.UI.ViewModels.MapContent;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class IdentifyProViewModel : BaseViewModel<IdentifyProTool>, IAvailabilityChecker, IDisposable
    {
        private async Task<bool> IsContextSame(object candidateContext, bool cancellable = false)
        {
            var currentContext = SelectedObject;

            if (currentContext == candidateContext)
            {
                return true;
            }

            var attributes = currentContext?.Attributes;

            if (attributes == null || !attributes.IsModified)
            {
                return true;
            }

            // Choosing a layer item whose objects include the current object counts as the same
            // context, so no prompt appears.
            if (candidateContext is TocItemViewModel candidateMapMemberViewModel &&
                candidateMapMemberViewModel.Objects.Contains(currentContext))
            {
                return true;
            }

            var result = true;

            try
            {
                var answer = UIRuntime.Current.ShowQuestion(Properties.Resources.SaveChangesQuestion,
                                                            Properties.Resources.SaveChangesCaption,
                                                            cancellable);

                // A null answer is treated as cancel, so the current object and its unsaved edits
                // are kept.
                if (!answer.HasValue)
                {
                    result = false;
                }
                else if (!answer.Value)
                {
                    // Declining discards the edits, and result stays true so the switch goes
                    // ahead.
                    attributes.CancelChanges();
                }
                else
                {
                    // A failed save returns false, which keeps the user on the object with unsaved
                    // changes.
                    result = await attributes.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the prompt or the save are only logged, so result keeps its
                // value, which is still true at those points.
                IdentifyProTool.Logger.Debug(ex);
            }

            return result;
        }
    }
}
