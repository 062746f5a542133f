// Stand-in for the GIS host's SDK: a layer or table of a map: its name, connection, data connection, custom properties and time settings, held.
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.CIM;

namespace ArcGIS.Desktop.Mapping {
	public abstract class MapMember {
		private readonly Dictionary<string, string> _customProperties = new Dictionary<string, string>();
		private CIMDataConnection _dataConnection;

		private static long _lastMember;

		public string Name { get; set; }

		public void SetName(string name) => Name = name;

		// One value per member unless a test sets it.
		public string URI { get; set; } = $"CIMPATH=member{System.Threading.Interlocked.Increment(ref _lastMember)}.xml";

		public ConnectionStatus ConnectionStatus { get; set; }

		// The map that holds the member (directly or in a group layer), or null.
		public Map Map => Map.All.FirstOrDefault(map => map.GetMapMembersAsFlattenedList().Contains(this));

		public CIMDataConnection GetDataConnection() => _dataConnection;

		public void SetDataConnection(CIMDataConnection dataConnection, bool validate = false) => _dataConnection = dataConnection;

		public string GetCustomProperty(string key) => _customProperties.TryGetValue(key, out var value) ? value : null;

		public void SetCustomProperty(string key, string value) => _customProperties[key] = value;

		public void RemoveCustomProperty(string key) => _customProperties.Remove(key);

		private TimeParameters _time;

		// The time settings (null until set); setting them turns time on, DisableTime turns it off and keeps them.
		public TimeParameters GetTime() => _time;

		public void SetTime(TimeParameters time) {
			_time = time;
			IsTimeEnabled = true;
		}

		public bool IsTimeEnabled { get; private set; }

		public void DisableTime() => IsTimeEnabled = false;

		// The stand-in's members hold no metadata.
		public bool SupportsMetadata => false;

		public IEnumerable<System.Tuple<string, string>> GetMxDictionary() => new System.Tuple<string, string>[0];
	}
}
