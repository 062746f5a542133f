/*
 * Holds flags and names for one item; outside code can only read them, because the setters are
 * internal and only this assembly fills them in.
 */
namespace SoldeVik.TelroDor.Internal
{
    public sealed class ItemMetadata
    {
        private bool isPrimary;
        private bool isSecondary;
        private bool isTemporary;
        private string itemName;
        private string dbName;
        /// <summary>
        /// The three flags are separate fields, so nothing here stops more than one of them from
        /// being true at once.
        /// </summary>
        public bool IsPrimary { get { return isPrimary; } internal set { isPrimary = value;  } }
        public bool IsSecondary { get { return isSecondary; } internal set { isSecondary = value;  } }
        public bool IsTemporary { get { return isTemporary; } internal set { isTemporary = value;  } }
        public string ItemName { get { return itemName; } internal set { itemName = value;  } }
        public string DBName { get { return dbName; } internal set { dbName = value;  } }
    }
}
