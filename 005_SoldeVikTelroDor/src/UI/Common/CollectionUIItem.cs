/*
 * Wraps a string as a selectable UI item with a display name and description, where identity rests
 * on Value alone: two items are equal when their Value strings match ordinally, whatever their
 * DisplayName or Description, and ToString and the hash also come from Value. For example, an item
 * built from ("a", "Alpha") equals one built from ("a").
 */
using System;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Common
{
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Maintainability",
        "CA1508:AvoidDeadConditionalCode",
        Justification = "other can be null")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Usage",
        "CA1310:Specify StringComparison for correctness",
         Justification = "ADD Overload to handle explicit StringComparison until .NET8.")]
    [System.Diagnostics.DebuggerDisplay("{DisplayName} ({Value,nq})")]
    public sealed class CollectionUIItem : BaseViewModel, UIItem<string>, IEquatable<CollectionUIItem>
    {
        /// <summary>
        /// With one argument the same string fills Value, DisplayName and Description.
        /// </summary>
        public CollectionUIItem(string value)
        {
            this.SetProperties(value, value, value);
        }

        /// <summary>
        /// Description falls back to the raw value, not the display name.
        /// </summary>
        public CollectionUIItem(string value, string displayName)
        {
            this.SetProperties(value, displayName, value);
        }

        public string DisplayName { get; set; }
        public string Description { get; set; }

        public string Value { get; set; }
        /// <summary>
        /// Alias for Value; setting it also changes equality and the hash.
        /// </summary>
        public string RealValue { get { return this.Value; } set { this.Value = value; } }

        public bool HasIcon
        {
            get { return false; }
        }

        private void SetProperties(string value, string displayName, string description)
        {
            this.Value = value;
            this.DisplayName = displayName;
            this.Description = description;
        }

        public bool Equals(CollectionUIItem other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return string.Equals(this.Value, other.Value, StringComparison.Ordinal);
        }

        public override bool Equals(object obj) => this.Equals(obj as CollectionUIItem);

        /// <summary>
        /// String hashing is ordinal, matching the ordinal comparison in Equals, so equal items
        /// hash alike.
        /// </summary>
        public override int GetHashCode() => this.Value.GetHashCode();

        public override string ToString() => this.Value;
    }
}
