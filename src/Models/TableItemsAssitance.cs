/*
 * Describes attendance data in two shapes: TableItemAssitance is mapped from a service payload
 * through data-contract names, while TableItemAssitanceDetail is a plain row holder with no
 * serialization attributes. Every value, counts and codes included, is a string.
 */
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    /// <summary>
    /// With DataContract, only members marked DataMember take part in serialization; each wire name
    /// here equals its property name, so renaming a property needs its Name left unchanged to keep
    /// the mapping.
    /// </summary>
    [DataContract]
    public class TableItemAssitance
    {
        [DataMember(Name = "mensaje")]
        public string mensaje { get; set; }

        [DataMember(Name = "idcurso")]
        public string idcurso { get; set; }
        [DataMember(Name = "nomclase")]
        public string nomclase { get; set; }
        [DataMember(Name = "claseprof")]
        public string claseprof { get; set; }
        [DataMember(Name = "nomperiodo")]
        public string nomperiodo { get; set; }
        [DataMember(Name = "clasesreg")]
        public string clasesreg { get; set; }
        [DataMember(Name = "versionapp")]
        public string versionapp { get; set; }
        [DataMember(Name = "codigo")]
        public string codigo { get; set; }
        [DataMember(Name = "nomprofesor")]
        public string nomprofesor { get; set; }
        /// <summary>
        /// The codmes and smes values come as numbered sets 1 to 5; adding a sixth needs both a
        /// property and its own DataMember entry.
        /// </summary>
        [DataMember(Name = "codmes1")]
        public string codmes1 { get; set; }
        [DataMember(Name = "codmes2")]
        public string codmes2 { get; set; }
        [DataMember(Name = "codmes3")]
        public string codmes3 { get; set; }
        [DataMember(Name = "codmes4")]
        public string codmes4 { get; set; }
        [DataMember(Name = "codmes5")]
        public string codmes5 { get; set; }
        [DataMember(Name = "smes1")]
        public string smes1 { get; set; }
        [DataMember(Name = "smes2")]
        public string smes2 { get; set; }
        [DataMember(Name = "smes3")]
        public string smes3 { get; set; }
        [DataMember(Name = "smes4")]
        public string smes4 { get; set; }
        [DataMember(Name = "smes5")]
        public string smes5 { get; set; }
    }

    public class TableItemAssitanceDetail
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public string mes { get; set; }
        public string numdia { get; set; }
        public string check { get; set; }
    }

}
