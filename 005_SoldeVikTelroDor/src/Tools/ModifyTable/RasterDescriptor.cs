using System;
using System.Runtime.Serialization;

namespace SoldeVik.TelroDor.Tools.ModifyTable
{

    [Serializable]
    [DataContract]
    public class RasterDescriptor
    {
        public string Description { get; set; }
        public bool IsManaged { get; set; }
    }
}
