/*
 * Base for UI commands: Execute runs the subclass's Invoke only when no other command is marked as
 * running on the shared CancelMgr.Instance and IsLicensed is true, then counts a click statistic
 * for non-service commands and reports failures instead of rethrowing them. Subclasses also get
 * property change notification and a dispose hook that runs once.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.Common.Commands
{
    public abstract class BaseCommandItem : ICommandDescriptor, INotifyPropertyChanged, IDisposable
    {
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public string ID { get; protected set; }
        public string Name { get; protected set; }
        public string Caption { get; protected set; }
        public string Description { get; protected set; }

        public virtual bool IsEnabled { get; protected set; } = true;
        public virtual bool IsChecked { get; protected set; } = false;

        public string Category { get; protected set; }
        public virtual string IconId { get; protected set; }
        public string VideoId { get; protected set; }

        public bool IsService { get; protected set; }

        protected abstract Task Invoke();

        #endregion

        public virtual async Task Execute()
        {
            // If another command is running, this one is skipped; the return is outside the try,
            // so the running command's flag stays set.
            if (CancelMgr.Instance.IsExecutingCommand)
            {
                return;
            }

            try
            {
                try
                {
                    Log.Information($"Executing command '{Name}'");
                    // Reset runs before the license check, so it happens even when the command
                    // then stops as unlicensed.
                    CancelMgr.Instance.Reset();
                    if (!IsLicensed)
                    {
                        // The finally block still clears the executing flag on this return, even
                        // though the flag was never set.
                        return;
                    }

                    CancelMgr.Instance.IsExecutingCommand = true;
                    await Invoke();

                    if (!IsService)
                    {
                        // Statistics are keyed by ID, falling back to Name when ID is null.
                        StatisticsManager.IncreaseValue(ID ?? Name, StatisticsPropertyType.Click);
                    }

                    Log.Information($"Command '{Name}' executed");
                }
                catch (Exception ex)
                {
                    // Failures are reported and swallowed, so awaiting Execute never throws from
                    // here; the flag is still cleared below.
                    ex.Report($"Command '{Name}' failed");
                }
            }
            finally
            {
                CancelMgr.Instance.IsExecutingCommand = false;
            }
        }

        #region Properties

        /// <summary>
        /// Virtual so a command can replace the license gate that Execute checks.
        /// </summary>
        protected virtual bool IsLicensed => LicenseManager.IsLicensed();

        #endregion

        #region Methods

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IDisposable

        protected virtual void Dispose()
        {
        }

        private bool _disposed;

        /// <summary>
        /// Runs the overridable Dispose hook at most once; later calls return immediately.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_disposed) return;

            Dispose();

            GC.SuppressFinalize(this);

            _disposed = true;
        }

        #endregion
    }
}
