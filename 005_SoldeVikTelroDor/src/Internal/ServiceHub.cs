/*
 * Provides one shared hub, built on the first read of Instance under a lock, whose constructor
 * fetches the Session registry once. Each other property builds its object on first access and
 * caches it in a backing field. MachineName and Registry come from static factory calls, while the
 * four tool properties go through CreateInstance, which hands Session to each tool's constructor,
 * so Session must be set in the constructor before any tool is requested.
 */
using System;
using Resources = SoldeVik.TelroDor.Properties.Resources;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ServiceHub
    {
        /// <summary>
        /// volatile makes the assignment in Instance visible to threads that read _instance outside
        /// the lock.
        /// </summary>
        private static volatile ServiceHub _instance;
        private static readonly object _syncRoot;

        public static ServiceHub Instance
        {
            get
            {
                if (_instance is null)
                {
                    // The second null check inside the lock keeps two threads that both passed the
                    // outer check from each building a hub.
                    lock (_syncRoot)
                    {
                        if (_instance is null)
                        {
                            _instance = new ServiceHub();
                        }
                    }
                }

                return _instance;
            }
        }

        static ServiceHub()
        {
            _syncRoot = new object();
        }

        private ServiceHub()
        {
            Session = aosc.fdjw();
        }

        public IReportRegistry Session { get; private set; }

        private string _machineName;

        public string MachineName
        {
            get
            {
                // An empty result is not cached, so the lookup runs again on the next read.
                if (string.IsNullOrEmpty(_machineName))
                {
                    _machineName = InstanceHolder0529.crni(SingletonHolder0444.cnjf(Slot217.coys()));
                }

                return _machineName;
            }
        }

        private ICultureInfoProvider _registry;

        public ICultureInfoProvider Registry
        {
            get
            {
                return _registry ??= SelfInstanceHolder219.fcdk();
            }
        }

        private ExportToHtmlTool _handler;

        public ExportToHtmlTool Handler
        {
            get
            {
                return _handler ??= CreateInstance<ExportToHtmlTool>();
            }
        }

        private ExportKmlConfig _loader;

        public ExportKmlConfig Loader
        {
            get
            {
                return _loader ??= CreateInstance<ExportKmlConfig>();
            }
        }

        private ImportKmlConfig _resolver;

        public ImportKmlConfig Resolver
        {
            get
            {
                return _resolver ??= CreateInstance<ImportKmlConfig>();
            }
        }

        private UpdateNotificationConfig _monitor;

        public UpdateNotificationConfig Monitor
        {
            get
            {
                return _monitor ??= CreateInstance<UpdateNotificationConfig>();
            }
        }

        private T CreateInstance<T>() where T : class
        {
            // Binds to a public or non-public instance constructor that takes Session as its
            // single argument; for example, Loader ends up calling the ExportKmlConfig constructor
            // with Session.
            var r = Activator.CreateInstance(typeof(T), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, [Session], null);

            if (r is null)
            {
                throw new InvalidOperationException(Resources.X3PT_EX_Messages_X3PlatformToolsCreateInstance);
            }

            // Finalization is suppressed for the new object before its type is checked, so it
            // applies even to an object rejected just below.
            GC.SuppressFinalize(r);

            if (r is not T instance)
            {
                throw new InvalidOperationException(Resources.X3PT_EX_Messages_X3PlatformToolsCreateInstance);
            }

            return instance;
        }
    }
}
