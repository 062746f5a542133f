// Stand-in for the GIS host's SDK: the host's worker queue; work handed to it runs as a task.
using System;
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Framework.Threading.Tasks {
	public static class QueuedTask {
		public static Task Run(Action action, TaskCreationOptions creationFlags = TaskCreationOptions.None) => Task.Factory.StartNew(action, default, creationFlags, TaskScheduler.Default);

		public static Task<T> Run<T>(Func<T> function, TaskCreationOptions creationFlags = TaskCreationOptions.None) => Task.Factory.StartNew(function, default, creationFlags, TaskScheduler.Default);

		public static Task Run(Func<Task> function, TaskCreationOptions creationFlags = TaskCreationOptions.None) => Task.Factory.StartNew(function, default, creationFlags, TaskScheduler.Default).Unwrap();

		public static Task<T> Run<T>(Func<Task<T>> function, TaskCreationOptions creationFlags = TaskCreationOptions.None) => Task.Factory.StartNew(function, default, creationFlags, TaskScheduler.Default).Unwrap();

		public static Task Run(Action action, Progressor progressor, TaskCreationOptions creationFlags = TaskCreationOptions.None) => Run(action, creationFlags);

		public static Task<T> Run<T>(Func<T> function, Progressor progressor, TaskCreationOptions creationFlags = TaskCreationOptions.None) => Run(function, creationFlags);

		public static Task Run(Func<Task> function, Progressor progressor, TaskCreationOptions creationFlags = TaskCreationOptions.None) => Run(function, creationFlags);

		public static Task<T> Run<T>(Func<Task<T>> function, Progressor progressor, TaskCreationOptions creationFlags = TaskCreationOptions.None) => Run(function, creationFlags);
	}
}
