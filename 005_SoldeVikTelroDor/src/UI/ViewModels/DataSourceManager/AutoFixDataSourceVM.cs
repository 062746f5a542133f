using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    /// <summary>
    /// The question the data-source auto-checker asks when a map opens with broken layers or tables: repair them now or not,
    /// and whether to remember the answer for the next maps.
    /// </summary>
    public sealed class AutoFixDataSourceVM : BaseViewModel
    {
        private bool _rememberChoice;

        private AutoFixDataSourceVM(IReadOnlyList<MapMember> brokenMembers)
        {
            BrokenMembers = brokenMembers;
        }

        /// <summary>The question for the map's layers and tables whose data source is broken.</summary>
        public static AutoFixDataSourceVM FromMap(Map map) =>
            new AutoFixDataSourceVM(map.Layers.Cast<MapMember>().Concat(map.Tables).Where(member => member.ConnectionStatus == ConnectionStatus.Broken).ToList());

        public IReadOnlyList<MapMember> BrokenMembers { get; }

        /// <summary>True: repair now; false: don't; null while the window is open or closed without an answer.</summary>
        public bool? DialogResult { get; private set; }

        public bool RememberChoice
        {
            get => _rememberChoice;
            set
            {
                _rememberChoice = value;
                OnPropertyChanged();
            }
        }

        public event EventHandler RequestClose;

        /// <summary>The window's fix-now and don't-fix options.</summary>
        public ICommand FixNowCommand => new RelayCommand2(_ => Close(true));

        public ICommand DontFixCommand => new RelayCommand2(_ => Close(false));

        /// <summary>Answers the question and asks the window to close.</summary>
        public void Close(bool? repair)
        {
            DialogResult = repair;
            OnPropertyChanged(nameof(DialogResult));
            RequestClose?.Invoke(this, EventArgs.Empty);
        }
    }
}
