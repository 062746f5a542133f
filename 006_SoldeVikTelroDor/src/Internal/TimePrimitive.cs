/*
 * Common base for KML time elements, with a factory that picks TimeSpan2 or TimeStamp by which
 * element name XObject.HasElement finds, then lets that instance read itself. When both are
 * present, TimeSpan wins because it is checked first. When neither is present, null is returned
 * and nothing is read.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class TimePrimitive : KmlObject
    {
        /// <summary>
        /// Lists both concrete element names. The order here does not affect ParseTimePrimitive,
        /// which checks TimeSpan first.
        /// </summary>
        internal static readonly List<string> ElementNames = new List<string>(2) {
            TimeStamp.ElementName3, TimeSpan2.ElementName2
        };

        protected TimePrimitive() 
        { 
        }

        protected TimePrimitive(string id) : base(id) { }

        internal static TimePrimitive ParseTimePrimitive(XElement element)
        {
            TimePrimitive output = null;

            if (XObject.HasElement(element, TimeSpan2.ElementName2))
                output = new TimeSpan2();

            else if (XObject.HasElement(element, TimeStamp.ElementName3))
                output = new TimeStamp();

            if (output != null)
                output.ReadXml(element);

            return output;
        }
    }
}
