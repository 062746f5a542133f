/*
 * Carries a raster field's description and managed flag as data-contract members.
 */
using System;
using System.Runtime.Serialization;

namespace SoldeVik.TelroDor.Tools.ModifyTable
{

    [Serializable]
    [DataContract]
    public class RasterDescriptor
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsManaged { get; set; }
    }
}
