using System;
using System.IO;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels.MultiRenaming;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Multi renaming (MultiRenamingItem opens MultiRenamingViewModel in MultiRenamingWindow, with ItemDropHandler as the window's drop
    // source; a drop's data, the host's DropInfo, holds WPF types and can't be made here): the window's mask buttons put a variable in at
    // the mask's caret, in place of its selection; a dataset dropped on the window (AddDataset, the drop source's path) is made a
    // RenamingDataset, whose new name's setter replaces a hidden string (empty here: string.Replace throws), so no dataset is kept and
    // the rename can't run here.
    public class MultiRenamingTests
    {
        [Fact]
        public void The_mask_takes_a_variable_at_the_caret_and_a_dropped_dataset_stops_at_the_hidden_string()
        {
            var viewModel = new MultiRenamingViewModel();
            viewModel.Setup();
            viewModel.Mask = "ab-cd";
            viewModel.SetCaretIndex(2);
            viewModel.SetSelectionLength(1);
            viewModel.InsertMaskCommand.Execute("X");
            Assert.Equal("abXcd", viewModel.Mask);

            var file = Path.GetTempFileName();
            Assert.Throws<ArgumentException>(() => viewModel.AddDataset(file));
            Assert.Empty(viewModel.Datasets);
            File.Delete(file);
        }

        // An enterprise dataset's qualified name splits into database, user and name at the first delimiter (the two splits were swapped).
        [Fact]
        public void A_qualified_name_splits_at_the_first_and_at_the_last_delimiter()
        {
            Assert.Equal(Tuple.Create("db", "user.roads"), "db.user.roads".SplitAtFirst('.'));
            Assert.Equal(Tuple.Create("db.user", "roads"), "db.user.roads".SplitAtLast('.'));
        }
    }
}
