using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Executors;
using SoldeVik.TelroDor.UI.View.Dialog;

namespace SoldeVik.TelroDor.UI.ViewModels.MultiRenaming
{
    /// <summary>
    /// The multi renaming window's view model (MultiRenamingItem opens it, MultiRenamingWindow shows it): the datasets dropped on the
    /// window, the rename mask with its counter, search and case settings, and the run: each dataset's new name from the mask (numbered
    /// in its workspace or through all), then the renaming by <see cref="RenamingProcessor"/>, whose results the results window shows.
    /// </summary>
    public sealed class MultiRenamingViewModel : BaseViewModel
    {
        private IDropSource _dropSource;
        private int _caretIndex;
        private int _selectionLength;

        public ObservableCollection<RenamingDataset> Datasets { get; } = new ObservableCollection<RenamingDataset>();

        public RenamingProcessor.MaskSettings Settings { get; private set; } = new RenamingProcessor.MaskSettings();

        public string Mask
        {
            get => Settings.Mask;
            set
            {
                Settings.Mask = value ?? string.Empty;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// What is dropped on the window: each dropped path becomes a dataset to rename.
        /// </summary>
        public IDropSource DropSource
        {
            get => _dropSource;
            set
            {
                if (_dropSource != null)
                    _dropSource.ItemDropped -= OnItemDropped;
                _dropSource = value;
                if (_dropSource != null)
                    _dropSource.ItemDropped += OnItemDropped;
            }
        }

        /// <summary>
        /// A mask variable put in at the caret, in place of the selection: the name range that the window's range menu formats, else the name.
        /// </summary>
        public ICommand InsertMaskCommand => new RelayCommand2(variable =>
            InsertMask(variable as string ?? RenamingProcessor.MaskVariables.GetStringRepresentation(RenamingProcessor.MaskVariable.Name)));

        public ICommand StartCommand => new RelayCommand2(async _ => await StartAsync(), _ => Datasets.Count > 0);

        public void Setup()
        {
            Settings = new RenamingProcessor.MaskSettings();
            Datasets.Clear();
            OnPropertyChanged(nameof(Mask));
        }

        public void Teardown()
        {
            DropSource = null;
            Datasets.Clear();
        }

        public void SetCaretIndex(int caretIndex) => _caretIndex = caretIndex;

        public void SetSelectionLength(int selectionLength) => _selectionLength = selectionLength;

        public void InsertMask(string variable)
        {
            var mask = Mask;
            var start = Math.Min(Math.Max(_caretIndex, 0), mask.Length);
            var length = Math.Min(Math.Max(_selectionLength, 0), mask.Length - start);
            Mask = mask.Remove(start, length).Insert(start, variable ?? string.Empty);
            _caretIndex = start + (variable ?? string.Empty).Length;
            _selectionLength = 0;
        }

        /// <summary>
        /// Adds the dataset at a path (once).
        /// </summary>
        public void AddDataset(string path)
        {
            var item = ItemFactory.Instance.Create(path, ItemFactory.ItemType.PathItem);
            if (item != null && !Datasets.Any(dataset => string.Equals(dataset.Item?.Path, item.Path, StringComparison.OrdinalIgnoreCase)))
                Datasets.Add(new RenamingDataset(item));
        }

        /// <summary>
        /// Gives each dataset its new name from the mask and renames them; the renamed ones leave the list.
        /// </summary>
        public async Task<RenamingProcessor> RenameAsync()
        {
            var pipeline = RenamingProcessor.MaskPipelineBuilder.CreatePipeline(Settings.Mask, Settings.Counter, Settings.Searcher, Settings.Case);
            IEnumerable<IEnumerable<RenamingDataset>> sequences = Settings.Counter.SequenceType == RenamingProcessor.MaskSettings.SequenceType.Workspace
                ? Datasets.GroupBy(dataset => PathSplitter.Split(dataset.Item.Path).Item1)
                : new[] { Datasets.AsEnumerable() };
            foreach (var sequence in sequences)
            {
                var index = 0;
                foreach (var dataset in sequence)
                    dataset.NewName = await pipeline.ExpandAsync(dataset, index++);
            }

            var processor = new RenamingProcessor();
            await processor.ApplyRenamingAsync(Datasets);
            foreach (var result in processor.RenamingResults.Where(result => result.RenamingResult == RichTextBoxHelpers.RenamingOutcome.Success).ToList())
                Datasets.Remove(result.RenamingDataset);
            return processor;
        }

        private async Task StartAsync()
        {
            try
            {
                ShowResults(await RenameAsync());
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }
        }

        private void OnItemDropped(object sender, PathEventArgs e)
        {
            try
            {
                AddDataset(e.Path);
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }
        }

        private static void ShowResults(RenamingProcessor processor)
        {
            var window = new MultiRenamingResultsWindow(processor) { Owner = System.Windows.Application.Current?.MainWindow };
            foreach (var result in processor.RenamingResults)
                RichTextBoxHelpers.AppendColoredText(RichTextBoxHelpers.GetResultMessage(result),
                    result.RenamingResult == RichTextBoxHelpers.RenamingOutcome.Success ? "Green" : "Red");
            window.ShowDialog();
        }
    }
}
