/*
 * Adapts progress and cancellation reporting to ICancelTracker, preferring a tracker resolved from
 * the IoC container and falling back to an optional CancelableProgressor. If resolution fails, the
 * tracker stays null: gauge calls then do nothing, while messages and cancellation go to the
 * progressor. Without a tracker, getters return fixed values: 0 for both ranges, 1 for the step
 * and the step value for the position.
 */
using ArcGIS.Desktop.Framework.Threading.Tasks;

using System;
using System.Threading;

using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Tools.DataConverters
{
	public sealed class TrackCancelHelper :
		IDisposable, ICancelTracker
	{
		private IMahappCancelTracker cancelTracker = null;
		private CancelableProgressor progressor = null;

		private CancellationToken cancelToken = new CancellationToken();
		private string progressorLabel;

		public TrackCancelHelper()
		{
			try
			{
				// Resolution errors are swallowed, leaving cancelTracker null.
				this.cancelTracker = IoC.IoC.Get<IMahappCancelTracker>();
			}
			catch
			{
			}
		}

		public TrackCancelHelper(CancelableProgressor progressor)
			: this()
		{
			this.progressor = progressor;
		}

		#region Implement ICancelTracker


		#region ICancelTracker Members

		/// <summary>
		/// The tracker takes precedence; with neither a tracker nor a progressor, this is always
		/// false.
		/// </summary>
		public bool IsCancellationRequested =>
			(cancelTracker != null) ?
				this.cancelTracker.IsCancelled : 
				(this.progressor?.CancellationToken.IsCancellationRequested ?? false);

		public string Message
		{
			get => this.progressorLabel;
			set
			{
				// The label is kept locally, so the getter returns the last value whichever target
				// received it.
				this.progressorLabel = value;
				if (cancelTracker != null)
				{
					this.cancelTracker.Message = value;
				}
				else
				{
					this.progressor?.SetProgressLabel(value);
				}
			}
		}

		public int MaxRange
		{
			get
			{
				return (cancelTracker != null) ? cancelTracker.MaxGauge : 0;
			}
			set
			{
				if (cancelTracker != null)
				{
					cancelTracker.MaxGauge = value;
				}
			}
		}

		public int MinRange
		{
			get
			{
				return (cancelTracker != null) ? cancelTracker.MinGauge : 0;
			}
			set
			{
				if (cancelTracker != null)
				{
					cancelTracker.MinGauge = value;
				}
			}
		}

		public int Position
		{
			get
			{
				// Without a tracker, this reports StepValue, which is then 1.
				return (cancelTracker != null) ? this.cancelTracker.Position : this.StepValue;
			}
			set
			{
				if (cancelTracker != null)
				{
					this.cancelTracker.Position = value;
				}
			}
		}

		public int StepValue
		{
			get
			{
				return (cancelTracker != null) ? this.cancelTracker.Step : 1;
			}
			set
			{
				if (cancelTracker != null)
				{
					this.cancelTracker.Step = value;
				}
			}
		}

		public CancellationToken Token
		{
			get
			{
				// Without a progressor this is a default token, which can never be cancelled.
				return this.progressor?.CancellationToken ?? this.cancelToken;
			}
		}

		/// <summary>
		/// Nothing is released; the resolved tracker is left as it is.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Behaves exactly like HideStepProgressor.
		/// </summary>
		public void Hide()
		{
			if (this.cancelTracker != null)
			{
				this.cancelTracker.HideStepProgressor();
			}
		}

		public void HideStepProgressor()
		{
			if (this.cancelTracker != null)
			{
				this.cancelTracker.HideStepProgressor();
			}
		}

		public void SetProgressorValues(
			int min, int max, int stepValue)
		{
			if (this.cancelTracker != null)
			{
				this.cancelTracker.MinGauge = min;
				this.cancelTracker.MaxGauge = max;
				this.cancelTracker.Step = stepValue;
			}
		}

		/// <summary>
		/// Show and ShowStepProgressor both only reset the position to 0.
		/// </summary>
		public void Show()
		{
			if (this.cancelTracker != null)
			{
				this.cancelTracker.Position = 0;
			}
		}

		public void ShowStepProgressor()
		{
			if (this.cancelTracker != null)
			{
				this.cancelTracker.Position = 0;
			}
		}

		public void Step()
		{
			if (this.cancelTracker != null)
			{
				this.cancelTracker.Step();
			}
		}

		#endregion

		#region ICancelTracker Members

		/// <summary>
		/// Goes through the properties, so the values are dropped when there is no tracker.
		/// </summary>
		public void InitCancelTracker(int min, int max, int step)
		{
			this.MinRange = min;
			this.MaxRange = max;
			this.StepValue = step;
		}

		public void SetPosition(int position)
		{
			this.Position = position;
		}

		public void SetMessage(string message)
		{
			this.Message = message;
		}

		public void ThrowIfCancellationRequested()
		{
			// The check uses IsCancellationRequested, so it reflects the tracker when present and
			// the progressor otherwise.
			if (IsCancellationRequested)
				throw new GPExceptions.CanceledException();
		}

		#endregion

		#endregion
	}
}
