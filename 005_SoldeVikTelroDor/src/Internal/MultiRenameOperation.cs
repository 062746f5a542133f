/*
 * Renames a batch of ArcGIS Pro catalog items as one undoable operation and records each outcome
 * in a results list shared with the caller. Do and Redo both run the rename pass. That pass clears
 * the results, renames each dataset to its new name plus category and, on success, rebuilds the
 * item from the new path and shifts the name fields. Undo walks only the successful results and
 * renames each item back to its old name. All work runs through QueuedTask.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Exceptions;
using SoldeVik.TelroDor.Tools.Executors;
using Resources = SoldeVik.TelroDor.Properties.Resources;

namespace SoldeVik.TelroDor.Internal;

internal sealed class MultiRenameOperation : Operation
{
	private const string _name = "MultiRenameOperation";
	private List<RichTextBoxHelpers.RenamingResultInfo> _renamingResults;

	private List<RenamingDataset> _datasets;

	private const string _categoryID = "esri_core_module";

	private ICancelTracker _cancelTracker;

	/// <summary>
	/// A null tracker skips the cancellation check entirely.
	/// </summary>
	private void CheckCancelled(ICancelTracker cancelTracker)
	{
		if (cancelTracker != null)
		{
			CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
		}
	}

	public MultiRenameOperation(List<RenamingDataset> datasets, List<RichTextBoxHelpers.RenamingResultInfo> renamingResults, ICancelTracker cancelTracker)
	{
		this._datasets = datasets;
		this._cancelTracker = cancelTracker;
		this._renamingResults = renamingResults;
	}

	public override string Name => "MultiRenameOperation";

	public override string Category => "esri_core_module";

	private Task UndoCopyProcess()
	{
		string sep = Path.DirectorySeparatorChar.ToString();
		return QueuedTask.Run(delegate
		{
			CoreModule component = FrameworkApplication.FindModule("esri_core_module") as CoreModule;
			// Only results marked Success are reverted, since failed renames changed nothing on
			// disk.
			List<RenamingDataset> datasets = (from a in this._renamingResults.Where((RichTextBoxHelpers.RenamingResultInfo a) => a.RenamingResult.Equals(RichTextBoxHelpers.RenamingOutcome.Success))
				select a.RenamingDataset).ToList();
			foreach (RenamingDataset item in datasets)
			{
				string name = item.OldName;
				string newName = item.NewName;
				string item2 = Path.GetDirectoryName(item.Path);
				// A separator is added only when the directory lacks a trailing one, so "C:\data"
				// becomes "C:\data\roads".
				string path = (item2.EndsWith(sep) ? string.Empty : sep);
				string fileName = item2 + path + name;
				Item item3 = item.Item;
				try
				{
					// A false or throwing rename leaves the dataset fields unchanged; exceptions
					// are logged and the loop moves on.
					if (item3.Rename(name).Result)
					{
						item.Item = ItemFactory.Instance.Create(fileName, ItemFactory.ItemType.PathItem);
						item.Path = fileName;
						// After undo, OriginalName holds the name now on disk, which the redo pass
						// uses to locate the item again.
						item.OldName = item.OriginalName;
						item.OriginalName = name;
						item.NewName = newName;
					}
				}
				catch (Exception exception)
				{
					SingletonHolder0275.LogException(exception);
				}
			}
		});
	}

	private Task RedoCopyProcess()
	{
		string sep = Path.DirectorySeparatorChar.ToString();
		return QueuedTask.Run(delegate
		{
			try
			{
				CoreModule component = FrameworkApplication.FindModule("esri_core_module") as CoreModule;
				// Results are rebuilt on each pass, so a later undo sees only this pass's
				// successes.
				this._renamingResults.Clear();
				foreach (RenamingDataset datasetReference in this._datasets)
				{
					RichTextBoxHelpers.RenamingResultInfo renamingResult = null;
					Item item2 = datasetReference.Item;
					string newName = datasetReference.NewName + datasetReference.Category;
					bool hasPath = datasetReference.TryGetRelevantPath(out string path);
					// No separator is added when the path already ends with one or with a dot.
					string item = ((!path.EndsWith(sep) && !path.EndsWith(".")) ? sep : string.Empty);
					if (hasPath)
					{
						item2 = ItemFactory.Instance.Create(path + item + datasetReference.OriginalName, ItemFactory.ItemType.PathItem);
					}
					string fileName = path + item + newName;
					// This sits outside the inner try, so a cancellation reaches the outer
					// handlers and stops the loop. Datasets renamed before it stay renamed and
					// keep their results.
					CheckCancelled(this._cancelTracker);
					try
					{
						// An empty name is thrown into the catch so it is recorded as a failed
						// result.
						if (string.IsNullOrEmpty(newName))
						{
							throw new Exception();
						}
						// A rename that returns false adds no result, neither success nor failure.
						if (item2.Rename(newName).Result)
						{
							renamingResult = RichTextBoxHelpers.RenamingResultInfo.CreateSuccessfulResultInfo(datasetReference);
							datasetReference.Item = ItemFactory.Instance.Create(fileName, ItemFactory.ItemType.PathItem);
							datasetReference.Path = fileName;
							datasetReference.OldName = datasetReference.OriginalName;
							datasetReference.OriginalName = newName;
						}
					}
					catch (Exception exception)
					{
						SingletonHolder0275.LogException(exception);
						renamingResult = RichTextBoxHelpers.RenamingResultInfo.CreateFailedResultInfo(datasetReference, string.Empty);
					}
					if (renamingResult != null)
					{
						this._renamingResults.Add(renamingResult);
					}
				}
			}
			catch (OperationCanceledException)
			{
				MessageBox.Show(Resources.ToolResultCancelled, Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			catch (UserCancelException)
			{
				MessageBox.Show(Resources.ToolResultCancelled, Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			catch (Exception ex2)
			{
				SingletonHolder0275.LogException(ex2);
				MessageBox.Show(Resources.RenamingErrorMessage, Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		});
	}

	protected override Task DoAsync()
	{
		return QueuedTask.Run(async delegate
		{
			await RedoCopyProcess();
		});
	}

	protected override Task RedoAsync()
	{
		return QueuedTask.Run(async delegate
		{
			await RedoCopyProcess();
		});
	}

	/// <summary>
	/// Undo reverts only what the most recent do or redo pass recorded as successful.
	/// </summary>
	protected override Task UndoAsync()
	{
		return QueuedTask.Run(async delegate
		{
			await UndoCopyProcess();
		});
	}
}
