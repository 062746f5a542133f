/*
 * ItemBase fixes a name and an AsyncProperties descriptor at construction and exposes both
 * read-only. ValueItem<T> adds one mutable value and calls OnPropertyChanged on every assignment
 * to Value, including one that stores the value it already holds.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal abstract class ItemBase : ObservableObject
    {
        private readonly string _name;
        private readonly AsyncProperties _descriptor;
        protected ItemBase(string name, AsyncProperties descriptor)
        {
            _name = name;
            _descriptor = descriptor;
        }
        public string Name => _name;
        public AsyncProperties Descriptor => _descriptor;
    }
    internal sealed class ValueItem<T> : ItemBase
    {
        private T _value;
        /// <summary>
        /// When no value is passed, Value starts as default(T), for example null for reference
        /// types or 0 for int.
        /// </summary>
        public ValueItem(string name, AsyncProperties descriptor, T value = default) : base(name, descriptor)
        {
            _value = value;
        }
        public T Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged();
            }
        }
    }
}
