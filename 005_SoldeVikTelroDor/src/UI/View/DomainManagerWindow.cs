using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.View;

/// <summary>
/// Interaction logic for DomainManagerWindow.xaml
/// </summary>
public partial class DomainManagerWindow : MetroWindow, IScreenshotSource
{
    /// <summary>
    /// Base class for busy indicator delegate implementers.
    /// </summary>
    private class DomainUsageSearch : IProgressReporter, IDisposable
    {
        #region IProgressReporter Implementation

        public virtual bool IsCanceled { get; set; }
        public virtual string Message { get; set; }
        public virtual int CurrentPosition { get; set; }
        public virtual int MinRange { get; set; }
        public virtual int MaxRange { get; set; }
        public virtual int StepValue { get; set; }

        public virtual void SetIndeterminate()
        {
        }

        public virtual void Step()
        {
        }

        public virtual void Dispose()
        {
            IsCanceled = true;
        }

        #endregion

    }

    /// <summary>
    /// The use of this class links the ViewModel busy indicator with the UI counterpart.
    /// </summary>
    private sealed class ViewModelProgressReporter(DomainManagerViewModel viewModel) : DomainUsageSearch
    {
        /// <summary>
        /// Gets and sets the BusyMessage of the ViewModel based on the current invoker's message.
        /// </summary>
        public override string Message
        {
            get => viewModel.BusyMessage;
            set
            {
                if (viewModel.BusyMessage != value)
                    viewModel.BusyMessage = value;
            }
        }

        /// <summary>
        /// This method gets executed when the using statement creating an instance of this class goes out of scope.
        /// This way, the busy message of the ViewModel gets cleared.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Message = string.Empty;
        }

    }

    /// <summary>
    /// Busy indicator using a popup control; closing the popup cancels the busy operation.
    /// </summary>
    private sealed class PopupProgressReporter : DomainUsageSearch
    {
        #region IProgressReporter Implementation

        readonly Popup _popup;

        public PopupProgressReporter(Popup popup)
        {
            _popup = popup;
            WeakEventManager<Popup, EventArgs>.AddHandler(_popup, nameof(Popup.Closed), OnPopupClosed);
        }

        /// <summary>
        /// This method gets executed when the using statement creating an instance of this class goes out of scope.
        /// This way, the popup is no longer observed once the busy block has been processed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_popup != null)
                WeakEventManager<Popup, EventArgs>.RemoveHandler(_popup, nameof(Popup.Closed), OnPopupClosed);
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            IsCanceled = true;
        }

        #endregion

    }

    private async void OnWindowLoaded(object sender, EventArgs e)
    {
        ((Window)sender).Initialized -= OnWindowLoaded;

        await Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
        {
            StatisticsManager.EndSetElapsedTimeValue(StatisticsKey, StatisticsPropertyType.OpenTime);
        })).Task;
    }

    private async void BtnDomain_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = ViewModel;
        if (viewModel == null || viewModel.IsBusy)
            return;

        if (viewModel.Model.IsReadOnly)
        {
            await this.ShowMessageAsync(viewModel.Caption, SoldeVik.TelroDor.Properties.Resources.DomainManagerReadOnlyMessage, MessageDialogStyle.Affirmative);
            return;
        }

        viewModel.IsBusy = true;

        try
        {
            try
            {
                var tool = new Table2DomainTool(viewModel.Model);
                await tool.Initialize();

                using (var importFromTable = new ImportDomainFromTableViewModel(tool, viewModel.MapSource))
                {
                    if (!this.ShowToolWizard(importFromTable))
                        return;

                    var content = tool.ResultDomain;
                    if (content == null)
                        return;

                    var domainViewModel = viewModel.CreateNewDomain(content.Type);
                    domainViewModel.Name = content.Name;
                    domainViewModel.Description = content.Description;
                    domainViewModel.FieldType = content.FieldType;
                    domainViewModel.Model.Owner = content.Owner;
                    domainViewModel.MergePolicy = content.MergePolicy;
                    domainViewModel.SplitPolicy = content.SplitPolicy;

                    if (content is CodedValueDomain2 coded)
                    {
                        for (var i = 0; i < coded.Count; i++)
                        {
                            var (code, name) = coded.GetCodeAndName(i);
                            domainViewModel.Entries.Add(new CodedValueEntryViewModel
                            {
                                Code = code,
                                Description = name
                            });
                        }
                    }
                    else if (content is RangeDomainImpl range)
                    {
                        domainViewModel.MinValue = range.MinValue;
                        domainViewModel.MaxValue = range.MaxValue;
                    }

                    viewModel.AddNewDomain.Execute(domainViewModel);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "CheckErr/Domain/Settings/CannotReadEsriDomain");
            }
        }
        finally
        {
            viewModel.IsBusy = false;
            StatisticsManager.CommitProperties(XtSingleton<Table2DomainTool>.Instance.Name, false);
        }
    }

    private async void BtnApply_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = ViewModel;
        if (!viewModel.HasPendingChanges)
            return;
        if (!viewModel.CanApplyChanges)
            return;

        await viewModel.ApplyChanges(new ViewModelProgressReporter(viewModel));
    }
}
