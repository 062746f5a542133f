/*
 * Describes one field to import: its name, type and default value, whether its value is
 * calculated, an optional buffer size and an owner. Only the name and the owner are public. The
 * other settings can be read and set only inside this assembly.
 */
using System;
using ArcGIS.Core.Data;
namespace SoldeVik.TelroDor.Tools.KML {
    public class ImportField {
        private string _fieldName;
        private FieldType _fieldType;
        private object _defaultValue;
        private bool _calculateValue;
        private Nullable<int> _bufferSize;
        private AttributeFieldOwner _owner;

        public string FieldName {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        internal FieldType FieldType {
            get { return _fieldType; }
            set { _fieldType = value; }
        }

        internal object DefaultValue {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        internal bool CalculateValue {
            get { return _calculateValue; }
            set { _calculateValue = value; }
        }

        /// <summary>
        /// Null until a size is assigned, since the nullable field starts empty.
        /// </summary>
        internal Nullable<int> BufferSize {
            get { return _bufferSize; }
            set { _bufferSize = value; }
        }

        public AttributeFieldOwner Owner {
            get { return _owner; }
            set { _owner = value; }
        }

    }
}
