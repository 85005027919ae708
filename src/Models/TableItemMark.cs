using System.Runtime.Serialization;

namespace NorveLio.Models
{
    /// <summary>
    /// A row of the NotasRes reply, one per course. Only nota is numeric; Heading and SubHeading
    /// carry no DataMember, so they are filled by the screen and never read from the reply.
    /// </summary>
    [DataContract]
    public class TableItemMark
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }

        [DataMember(Name = "codigo")]
        public string codigo { get; set; }
        [DataMember(Name = "idcurso")]
        public string idcurso { get; set; }
        [DataMember(Name = "mensaje")]
        public string mensaje { get; set; }
        [DataMember(Name = "nomclase")]
        public string nomclase { get; set; }
        [DataMember(Name = "nomperiodo")]
        public string nomperiodo { get; set; }
        [DataMember(Name = "nomprof")]
        public string nomprof { get; set; }
        [DataMember(Name = "nota")]
        public decimal nota { get; set; }
        [DataMember(Name = "notatot")]
        public string notatot { get; set; }
        [DataMember(Name = "versionapp")]
        public string versionapp { get; set; }
    }
}
