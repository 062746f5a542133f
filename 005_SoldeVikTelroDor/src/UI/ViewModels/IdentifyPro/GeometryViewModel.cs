/*
 * Provides the read-only geometry section of an identified object. Attributes loads geometry info
 * from the parent's model and maps each item to a view model according to the type of its value,
 * while Message reports an empty result or a load failure. Reload re-runs the load only after a
 * value has been provided. The two copy commands put attribute text on the clipboard, recording a
 * usage statistic and committing statistics whether or not the copy succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools;
using System.Windows;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed class GeometryViewModel : ObjectInfoViewModel
    {
        public GeometryViewModel(IdentifyObjectViewModel parent) : base(parent, IdentifyProResources.IdentifyPro_Geometry_Caption)
        {
            _isSupported = _parent.IsSupportedGeometry();
            this.Attributes = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<ObservableCollection<GeometryAttributeViewModel>>(async () =>
            {
                // Cleared at the start of each load so that a message from an earlier load does
                // not linger after a successful refresh.
                this.Message = null;
                try
                {
                    var items = await _parent.Model.GetGeometryInfo();
                    // A null result counts as having no geometry, and the property's value becomes
                    // null rather than an empty collection.
                    if (items == null)
                    {
                        this.Message = IdentifyProResources.IdentifyPro_Geometry_NoGeometry;
                        return null;
                    }

                    var attributes = new ObservableCollection<GeometryAttributeViewModel>();
                    foreach (var item in items)
                    {
                        GeometryAttributeViewModel attribute;
                        var value = item.Value;
                        // The runtime type of the value picks the wrapper: nested item lists get a
                        // list view model, envelopes get the bounds wrapper, and everything else
                        // gets the plain one. For example, an item whose value is a
                        // List<IInfoItem> shows its children already expanded.
                        if (value is List<IInfoItem>)
                        {
                            var listAttribute = new AttributeListViewModel(item);
                            listAttribute.IsExpanded = true;
                            attribute = listAttribute;
                        }
                        else if (value is EnvelopeCoordinates)
                        {
                            attribute = new EnvelopeAttributeViewModel(item);
                        }
                        else
                        {
                            attribute = new GeometryAttributeViewModel(item);
                        }

                        attributes.Add(attribute);
                    }

                    return attributes;
                }
                catch (Exception e)
                {
                    // Failures are not rethrown: the message is set, the exception is logged and
                    // the value is null, just as when there is no geometry.
                    this.Message = IdentifyProResources.IdentifyPro_Error_FailedToLoadGeometry;
                    SingletonHolder0275.LogException(e);
                    return null;
                }
            }, null);
        }

        public override bool IsEditable => false;
        
        private string _message;

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }
        
        public AsyncProperties.AsyncProperty<ObservableCollection<GeometryAttributeViewModel>> Attributes { get; }

        public void Reload()
        {
            // Until the attributes have been provided once, a reload does nothing.
            if (!this.Attributes.IsValueProvided)
            {
                return;
            }

            this.Attributes.Refresh();
        }
        
        private ICommand _copyCommand;
        private ICommand _copyAllCommand;
        
        public ICommand CopyCommand 
        { 
            get
            {
                // The command is created on first access and cached, so every binding gets the
                // same instance.
                return _copyCommand ?? (_copyCommand = CommandBase.CreateCommand2<IList>(
                    // execute function
                    (IList p) =>
                    {
                        try
                        {
                            StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.CopySelectedGeometry);
                            // copies selected geometry attribute(s) to the clipboard
                            Clipboard.SetText(string.Join(Environment.NewLine, p.OfType<GeometryAttributeViewModel>()));
                        }
                        catch (Exception e)
                        {
                            Log.Error(e);
                        }
                        finally
                        {
                            // Runs even when the clipboard call throws, so the counter increased
                            // above is committed either way.
                            StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
                        }
                    }, null));
            }
        }

        public ICommand CopyAllCommand
        {
            get
            {
                return _copyAllCommand ?? (_copyAllCommand = AsyncCommandFactory.CreateAsyncCommand(CopyAll, null, false));
            }
        }
        
        
        internal async Task CopyAll()
        {
            try
            {
                StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.CopyGeometry);
                // copies all visible geometry attributes to the clipboard
                var attributes = await this.Attributes;

                // Attributes that are not visible are left out, whereas CopyCommand copies
                // whatever items are selected.
                Clipboard.SetText(string.Join(Environment.NewLine, attributes.Where(attr => attr.IsVisible)));
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
            finally
            {
                StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
            }
        }
    }
}
