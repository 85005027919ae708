/*
 * Maps one exam record from a service payload; every field, dates and grades included, is kept as
 * a string, so any parsing or comparison happens in the caller.
 */
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemsExam
    {
        [DataMember(Name = "sala_exa_rep")]
        public string sala_exa_rep { get; set; }
        [DataMember(Name = "nombre_clase")]
        public string nombre_clase { get; set; }
        [DataMember(Name = "nomdocente")]
        public string nomdocente { get; set; }
        [DataMember(Name = "fecha_exa")]
        public string fecha_exa { get; set; }
        /// <summary>
        /// Room, date and grade each have a rep-suffixed counterpart held as a separate member, so
        /// both sets sit side by side in one record.
        /// </summary>
        [DataMember(Name = "fecha_exa_rep")]
        public string fecha_exa_rep { get; set; }
        [DataMember(Name = "idcurso")]
        public string idcurso { get; set; }
        [DataMember(Name = "sala_exa")]
        public string sala_exa { get; set; }
        [DataMember(Name = "principal")]
        public string principal { get; set; }
        [DataMember(Name = "notaexarep")]
        public string notaexarep { get; set; }
        [DataMember(Name = "notaexa")]
        public string notaexa { get; set; }
        [DataMember(Name = "nomperiodo")]
        public string nomperiodo { get; set; }
    }
}
