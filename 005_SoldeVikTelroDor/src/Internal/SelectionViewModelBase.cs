/*
 * Tracks a search text, a highlighted index and a selected item for a list that is tied to a text
 * input, and turns keys into moves through that list. Setting SelectionMode takes that selector's
 * text source and hooks its events. Typing then copies the input's text and edit offset into
 * SearchText and SearchIndex, and losing focus may pick the last item. Enter or Tab commits
 * SelectedItem through the selector and then calls the subclass's Refresh. The raise methods are
 * virtual so subclasses can intercept the four events, and Dispose unhooks the text source.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using SoldeVik.TelroDor.UI.View;

#nullable enable

namespace SoldeVik.TelroDor.Internal
{
	internal abstract class SelectionViewModelBase : IDisposable
	{
		private object? miValue;

		private string? mstrSearchText;

		private int mi32SearchIndex;

		private TextSearchMode mTextSearchMode;

		private EmptySearchTextMode mEmptySearchTextMode;

		/// <summary>
		/// -1 means no row is highlighted; Escape and Backspace both set the index back to it.
		/// </summary>
		private int miSelectedIndex = -1;

		private int miLastIndex;

		private bool mbIsBusy;

		private ITextSource? mTextSource;

		private SelectorBase mSelectionMode = null!;

		private int miVisibleStart;

		private int miVisibleEnd;

		public abstract bool CanSelect
		{
			get;
		}

		public object? SelectedItem
		{
			get
			{
				return miValue;
			}
			// SelectionChanged fires only when the reference differs, because != on object
			// compares references, so an equal but distinct object still raises the event.
			set
			{
				object? obj = miValue;
				if (obj != value)
				{
					miValue = value;
					RaiseSelectionChanged(EventArgs.Empty);
				}
			}
		}

		public int SearchIndex
		{
			get
			{
				return mi32SearchIndex;
			}
			set
			{
				mi32SearchIndex = value;
			}
		}

		public TextSearchMode SearchMode
		{
			get
			{
				return mTextSearchMode;
			}
			set
			{
				mTextSearchMode = value;
			}
		}

		public EmptySearchTextMode EmptySearchMode
		{
			get
			{
				return mEmptySearchTextMode;
			}
			set
			{
				mEmptySearchTextMode = value;
			}
		}

		public int SelectedIndex
		{
			get
			{
				return miSelectedIndex;
			}
			// A change raises Refreshed, not SelectionChanged, so SelectedIndex and SelectedItem
			// are stored and reported separately.
			set
			{
				int num = miSelectedIndex;
				if (num != value)
				{
					miSelectedIndex = value;
					RaiseRefreshed(EventArgs.Empty);
				}
			}
		}

		public int LastIndex
		{
			get
			{
				return miLastIndex;
			}
			set
			{
				miLastIndex = value;
			}
		}

		public bool IsBusy
		{
			get
			{
				return mbIsBusy;
			}
			set
			{
				mbIsBusy = value;
			}
		}

		public ITextSource? TextSource
		{
			get
			{
				return mTextSource;
			}
			// The old source is unhooked before the new one is stored, so handlers never stay
			// attached to two sources; assigning null only unhooks.
			set
			{
				ITextSource? iTextSource = mTextSource;
				if (iTextSource != null)
				{
					iTextSource.KeyPress -= OnTextSource_KeyPress;
					iTextSource.TextChangedByUserInteraction -= OnTextSource_TextChangedByUserInteraction;
					iTextSource.LostFocus -= OnTextSource_LostFocus;
				}
				mTextSource = value;
				if (mTextSource != null)
				{
					mTextSource.KeyPress += OnTextSource_KeyPress;
					mTextSource.TextChangedByUserInteraction += OnTextSource_TextChangedByUserInteraction;
					mTextSource.LostFocus += OnTextSource_LostFocus;
				}
			}
		}

		public SelectorBase SelectionMode
		{
			get
			{
				return mSelectionMode;
			}
			// The setter reads the new selector's TextSource at once, so SelectionMode must not be
			// set to null.
			set
			{
				SelectorBase selectionMode = mSelectionMode;
				if (selectionMode != value)
				{
					mSelectionMode = value;
					TextSource = mSelectionMode.TextSource;
				}
			}
		}

		public string? SearchText
		{
			get
			{
				return mstrSearchText;
			}
			set
			{
				if (!string.Equals(mstrSearchText, value))
				{
					mstrSearchText = value;
					RaiseTextChanged(EventArgs.Empty);
				}
			}
		}

		internal int VisibleStart
		{
			get
			{
				return miVisibleStart;
			}
			set
			{
				miVisibleStart = value;
			}
		}

		internal int VisibleEnd
		{
			get
			{
				return miVisibleEnd;
			}
			set
			{
				miVisibleEnd = value;
			}
		}

		public event EventHandler? TextChanged;

		public event EventHandler? SelectionChanged;

		public event EventHandler? Refreshed;

		public event EventHandler? ItemsChanged;

		protected internal abstract void Initialize();

		protected abstract void Refresh();

		public void Dispose()
		{
			TextSource = null;
		}

		/// <summary>
		/// Returns whether the key was consumed. On Escape, Refresh runs only if no earlier handler
		/// took the key, but the index is cleared either way. Up and Down only step the index by
		/// one through SetSelectedIndex: from -1, Down gives 0 and Up gives -2, unless an override
		/// limits it.
		/// </summary>
		public virtual bool HandleKeyDown(Key key, bool handled)
		{
			bool flag = false;
			switch (key)
			{
			case Key.Back:
				ResetItems();
				flag = true;
				break;
			case Key.Tab:
			case Key.Return:
				flag = AddToSelection();
				break;
			case Key.Escape:
				if (!handled)
				{
					Refresh();
					flag = true;
				}
				SelectedIndex = -1;
				break;
			case Key.Up:
				SelectPrevious();
				flag = true;
				break;
			case Key.Down:
				SelectNext();
				flag = true;
				break;
			}
			return flag;
		}

		/// <summary>
		/// Refresh runs even when nothing is selected, so Enter with no selection still reloads;
		/// the return value tells the caller whether a commit took place.
		/// </summary>
		public virtual bool AddToSelection()
		{
			object? obj = SelectedItem;
			bool flag = false;
			if (obj != null)
			{
				SelectionMode.Commit(obj);
				flag = true;
			}
			Refresh();
			return flag;
		}

		internal void UpdateTextSource()
		{
			ITextSource? textSource = TextSource;
			if (textSource == null)
			{
				return;
			}
			SearchText = TextSource!.Text;
			SearchIndex = TextSource!.ActiveEditOffset;
		}

		protected virtual void RaiseItemsChanged(EventArgs e)
		{
			this.ItemsChanged?.Invoke(this, e);
		}

		protected virtual void RaiseSelectionChanged(EventArgs e)
		{
			this.SelectionChanged?.Invoke(this, e);
		}

		protected virtual void RaiseRefreshed(EventArgs e)
		{
			this.Refreshed?.Invoke(this, e);
		}

		protected virtual void RaiseTextChanged(EventArgs e)
		{
			this.TextChanged?.Invoke(this, e);
		}

		protected virtual void OnAttached()
		{
		}

		protected virtual void SetSelectedIndex(int index)
		{
			SelectedIndex = index;
		}

		/// <summary>
		/// Acts only when VisibleStart and VisibleEnd are both zero and the selector has items. It
		/// then selects the last item, or null if the sequence is empty.
		/// </summary>
		protected virtual void SyncSelection()
		{
			if (VisibleStart != 0 || VisibleEnd != 0 || SelectionMode.Items == null)
			{
				return;
			}
			object? obj = SelectionMode.Items.OfType<object>().LastOrDefault();
			SelectedItem = obj;
		}

		private void SelectNext()
		{
			SetSelectedIndex(SelectedIndex + 1);
		}

		private void SelectPrevious()
		{
			SetSelectedIndex(SelectedIndex - 1);
		}

		/// <summary>
		/// ItemsChanged is raised before the index is cleared, so listeners still see the old
		/// index.
		/// </summary>
		private void ResetItems()
		{
			RaiseItemsChanged(EventArgs.Empty);
			SelectedIndex = -1;
		}

		private void OnTextSource_KeyPress(object? sender, CancelEventArgs e)
		{
			UpdateTextSource();
		}

		private void OnTextSource_LostFocus(object? sender, EventArgs e)
		{
			SyncSelection();
		}

		private void OnTextSource_TextChangedByUserInteraction(object? sender, TextChangedByUserInteractionEventArgs e)
		{
		}
	}
}
