/*
 * Carries the list of identified objects to event handlers, together with the IsNew flag chosen by
 * the code that raises the event. Both are fixed at construction, and the list is stored as given.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public class IdentifyProEventArgs : System.EventArgs
    {
        private readonly IReadOnlyList<IIdentifyObject> objects;
        private readonly bool isNew;

        public IdentifyProEventArgs(IReadOnlyList<IIdentifyObject> objects, bool isNew)
        {
            this.objects = objects;
            this.isNew = isNew;
        }

        public IReadOnlyList<IIdentifyObject> Objects
        {
            get
            {
                return this.objects;
            }
        }
        public bool IsNew
        {
            get
            {
                return this.isNew;
            }
        }
    }
}
