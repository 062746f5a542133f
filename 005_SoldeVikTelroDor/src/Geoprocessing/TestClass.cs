/*
 * Starts an STA thread running a WPF dispatcher loop when no dispatcher is cached, and hands that
 * dispatcher out through a task; Test and Execute have empty bodies.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Threading;
using System.Windows.Threading;
using SoldeVik.TelroDor.Core;


namespace SoldeVik.TelroDor.Geoprocessing
{
  internal class TestClass
  {
    static System.Windows.Threading.Dispatcher _dispatherWorker;
    static Thread _threadWorker;

    static Task<System.Windows.Threading.Dispatcher> DispatherWorker
    {
      get
      {
        // A new completion source on each get: its task completes once the worker thread has
        // captured its dispatcher, or at once when one is already cached.
        var completionSource = new TaskCompletionSource<System.Windows.Threading.Dispatcher>();
        if (_dispatherWorker == null)
        {
                _threadWorker = new Thread(() =>
                {
                  Thread.CurrentThread.Name = "";
                  _dispatherWorker = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                  completionSource.SetResult(_dispatherWorker);
                  // Dispatcher.Run blocks here, processing the queue until the dispatcher shuts
                  // down, and only then is the thread field cleared.
                  System.Windows.Threading.Dispatcher.Run();
                  _threadWorker = null;
                });
          {
            // The apartment must be set before Start, since WPF dispatchers and UI objects need a
            // single-threaded apartment.
            _threadWorker.SetApartmentState(ApartmentState.STA);
            _threadWorker.Start();
          }
        }
        else
        {
          completionSource.SetResult(_dispatherWorker);
        }

        return completionSource.Task;
      }
    }
    void Test()
    {
    }
    public void Execute(string[] values, ICancelTracker progressor)
    {
    }
  }
}
