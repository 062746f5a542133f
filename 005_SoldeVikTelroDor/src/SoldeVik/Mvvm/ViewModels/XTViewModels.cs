/*
 * Defines an abstract base that stores a header given at construction, plus a concrete subclass
 * that adds nothing beyond that header.
 */
using System.Runtime.CompilerServices;
using SoldeVik.Mvvm.Common;
using SoldeVik.Mvvm.ViewModels;

namespace SoldeVik.Mvvm.ViewModels
{
    public abstract class UserFillableBase : BindableBase, IUserFillable
    {
        protected UserFillableBase(string header) => Header = header;

        /// <summary>
        /// The auto-property setter raises no change notification, so the header should only be set
        /// in the constructor.
        /// </summary>
        public string Header { get; private set; }
    }
    public class EmptyUserFillable : UserFillableBase
    {
        public EmptyUserFillable(string header) : base(header) { }
    }
}
