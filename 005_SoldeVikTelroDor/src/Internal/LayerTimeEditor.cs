/*
 * Lets a property page edit a map member's time parameters. ReadValues copies the member's
 * TimeParameters into a TimeWrapper, keeps it in _time and writes it into the value dictionary.
 * ApplyValues reads a TimeWrapper back from a dictionary into _time, and IsSupported writes _time
 * onto the member. Detach saves the member's current time in _cachedTime, and RestorePreviousState
 * writes that saved copy back the same way.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.LayerProperties;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class LayerTimeEditor : MapPropertyBase
	{
		public const string TimeKey = "TIME";
		protected const string ValueKey = "VALUE";
		/// <summary>
		/// Working copy set by ReadValues, ApplyValues or ClearState and written to the member by
		/// IsSupported.
		/// </summary>
		private TimeWrapper _time;
		/// <summary>
		/// Copy saved by Detach; Detach must run before RestorePreviousState for this to hold the
		/// member's own settings.
		/// </summary>
		private TimeWrapper _cachedTime;

		public LayerTimeEditor() : base(StringResourceDecoder.Decrypt("", 57936))
		{
		}

		public override string Caption => InstanceHolder2415.exnm();
		public override bool CanSelect(MapMember a) => a != null;
		public override bool CanHandle_ChangeSet(MapMember a) => a != null;
        public override bool CanDelete(MapMember a) => a != null;

		protected override bool IsSupported(MapMember a)
		{
			try
			{
				TimeParameters time = InstanceHolder2425.exno(_time);
				// If InstanceHolder2435.exnq is true, exns gets the member and the converted
				// parameters; if false, exnu gets the member alone.
				if (InstanceHolder2435.exnq(time))
				    InstanceHolder2445.exns(a, time);
				else
					InstanceHolder2455.exnu(a);
					
				return true;
			}
			catch (Exception ex)
			{
				// Any exception is logged and turned into false instead of being passed up.
				SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 61383));
			}

			return false;
		}

		protected override void Detach(MapMember a)
		{
			var time = InstanceHolder2465.exnw(a);
			_cachedTime = InstanceHolder2475.exny(time);
		}

		protected override void RestorePreviousState(MapMember a)
		{
			var time = InstanceHolder2425.exno(_cachedTime);
			if (InstanceHolder2435.exnq(time))
				InstanceHolder2445.exns(a, time);
			else
				InstanceHolder2455.exnu(a);
		}

		protected override bool ReadValues(MapMember a, Dictionary<string, object> b)
		{
			TimeParameters time = InstanceHolder2465.exnw(a);
			// A member with no time parameters returns false and leaves both _time and the
			// dictionary unchanged.
			if (time == null)
				return false;

			// There are three cases: flag set and exnq true, the parameters are copied as they
			// are; flag clear and exnq true, the start field, end field and format are blanked
			// first; otherwise _time comes from an empty TimeParameters.
			var en = InstanceHolder2485.exoa(a);
			if (en && InstanceHolder2435.exnq(time))
			{
				_time = InstanceHolder2475.exny(time);
			}
			else if (!en && InstanceHolder2435.exnq(time))
			{
				time.StartTimeField = string.Empty;
				time.EndTimeField = string.Empty;
				time.TimeFormat = string.Empty;
				_time = InstanceHolder2475.exny(time);
			}
			else
			{
				_time = InstanceHolder2475.exny(new TimeParameters());
			}

			DictionaryWriter.ewsn(b, StringResourceDecoder.Decrypt("", 58529), _time);
			return true;
		}

		protected override bool ApplyValues(IReadOnlyDictionary<string, object> a)
		{
			try
			{
				// If the stored value is not a TimeWrapper, the cast throws before the assignment,
				// so _time keeps its old value and the method returns false.
				_time = (TimeWrapper)DictionaryReader.ewsp(a, StringResourceDecoder.Decrypt("", 61224));
				return true;
			}
			catch (Exception ex)
			{
				SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 59044));
			}
			
			return false;
		}

		protected override void ClearState()
		{
			// Both wrappers are reset before base.ClearState runs.
			_time = CreateDefault<TimeWrapper>();
			_cachedTime = CreateDefault<TimeWrapper>();
			base.ClearState();
		}
	}
}
