namespace Promotion
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

    /// <summary>
    /// A <see cref="BaseViewModel">View Model</see> that defines the bindable properties and methods of a
    /// <see cref="Promotion"/> pane.
    /// This is an internal class that is not exposed; it is accessed indirectly by data-binding.
    /// </summary>
    internal sealed class PromotionVM : BaseViewModel
    {
        private readonly DispatcherTimer _timer = new();
        private int _selectedIndex;
        private int _prevSelectedIndex;
        private ICommand _movePrevCommand, _moveNextCommand, _goToUrlCommand, _raiseAction;

        /// <summary>Occurs when an action is raised.</summary>
        public event EventHandler<ActionEventArgs> ActionRaised;

        /// <summary>Gets or sets the currently selected <see cref="Card"/>.</summary>
        public Card SelectedCard { get; private set; }

        /// <summary>Gets or sets the index of the currently selected <see cref="Card"/>.</summary>
        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                PrevSelectedIndex = _selectedIndex;
                _selectedIndex = value;
                SelectedCard = Items[_selectedIndex];

                OnPropertyChanged(nameof(SelectedIndex));
                OnPropertyChanged(nameof(SelectedCard));
                OnPropertyChanged(nameof(Links));

                RestartTimer();

                for (var i = 0; i < Items.Length; i++)
                {
                    if (i < _selectedIndex)
                    {
                        Items[i].IsSelected = true;
                        continue;
                    }

                    if (i >= _selectedIndex)
                    {
                        Items[i].IsSelected = false;
                    }
                }
            }
        }

        /// <summary>Gets or sets the previously selected <see cref="Card"/>.</summary>
        public Card PrevSelectedCard { get; private set; }

        /// <summary>Gets or sets the index of the previously selected <see cref="Card"/>.</summary>
        public int PrevSelectedIndex
        {
            get => _prevSelectedIndex;
            set
            {
                _prevSelectedIndex = value;

                PrevSelectedCard = Items[_selectedIndex];

                OnPropertyChanged("PrevSelectedIndex");
                OnPropertyChanged(nameof(PrevSelectedCard));
            }
        }

        /// <summary>Gets a command that can be used to move the selection backward.</summary>
        public ICommand MovePrevCommand => _movePrevCommand ??= new RelayCommand2(
            _ =>
            {
                try
                {
                    if (SelectedIndex > 0)
                    {
                        --SelectedIndex;
                    }
                }
                catch
                {
                    // ignored
                }
            },
            _ => SelectedIndex > 0);

        /// <summary>Gets a command that can be used to move the selection forward.</summary>
        public ICommand MoveNextCommand => _moveNextCommand ??= new RelayCommand2(
            _ =>
            {
                try
                {
                    if (SelectedIndex < Items.Length - 1)
                    {

                        ++SelectedIndex;
                    }
                }
                catch
                {
                    // ignored
                }
            },
            _ => SelectedIndex < Items.Length - 1);

        /// <summary>Gets the items associated with the current instance.</summary>
        public Card[] Items { get; private set; }

        /// <summary>Gets the <see cref="Links">links</see> of the currently selected card.</summary>
        public IEnumerable<BaseLink> Links => SelectedCard.Links;

        /// <summary>Initializes the current instance from the specified localization.</summary>
        public void Initialize(Localization localization)
        {
            Items = localization.Cards;

            SlideInterval = localization.SlideInterval;

            SettingsClass.MyCustomDuration = new Duration(TimeSpan.FromSeconds(localization.SlideInterval));

            BackButtonCaption = localization.BackButtonLabel;
            NextButtonCaption = localization.NextButtonLabel;
            CloseButtonCaption = localization.CloseButtonLabel;

            OnPropertyChanged(nameof(Items));

            SelectedCard = Items[0];
        }

        /// <summary>Gets or sets the caption of the back button.</summary>
        public string BackButtonCaption { get; private set; }

        /// <summary>Gets or sets the caption of the next button.</summary>
        public string NextButtonCaption { get; private set; }

        /// <summary>Gets or sets the caption of the close button.</summary>
        public string CloseButtonCaption { get; private set; }

        /// <summary>Gets or sets the slide interval.</summary>
        public int SlideInterval { get; set; }

        internal void Slide()
        {
            _timer.Tick += Timer_Tick;

            if (SlideInterval > 0)
            {
                _timer.Interval = new TimeSpan(0, 0, 0, 0, SlideInterval);
                _timer.Start();
            }
        }

        internal void StopSliding() => _timer.Stop();

        private void RestartTimer()
        {
            _timer.Stop();

            if (SlideInterval > 0)
            {
                _timer.Start();
            }
        }

        /// <summary>Gets a command that can be used to navigate to a url.</summary>
        public ICommand GoToUrlCommand => _goToUrlCommand ??= new RelayCommand2(
            x =>
            {
                if (x is not string url || string.IsNullOrEmpty(url))
                {
                    return;
                }

                StopSliding();
                var startInfo = new ProcessStartInfo();
                startInfo.FileName = url;
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);
            },
            x => x is string);

        /// <summary>Gets a command that can be used to raise an action.</summary>
        public ICommand RaiseActionCommand => _raiseAction ??= new RelayCommand2(x =>
        {
            StopSliding();

            if (ActionRaised == null)
            {
                return;
            }

            ActionRaised(this, new ActionEventArgs(x as string));
        }, null);

        private void Timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();

            // Next Screenshot
            if (SelectedIndex < Items.Length - 1)
            {
                var x = SelectedIndex;
                SelectedIndex = x + 1;
            }

            OnPropertyChanged(string.Empty);

            ((RelayCommand2)MovePrevCommand).RaiseCanExecuteChanged();
            ((RelayCommand2)MoveNextCommand).RaiseCanExecuteChanged();
        }
    }

    public static class SettingsClass
    {
        public static Duration MyCustomDuration = new Duration(TimeSpan.FromSeconds(1));
    }
}
