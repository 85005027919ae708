/*
 * Maps one news entry from a service payload to string properties, using DataMember names as the
 * wire keys.
 */
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemsNewsTitles
    {
        [DataMember(Name = "mensaje")]
        public string Mensaje { get; set; }
        [DataMember(Name = "titulo")]
        public string Titulo { get; set; }
        /// <summary>
        /// Here property names differ from the wire keys: IdContendo is read from "idcontenido" and
        /// ImagenUri from "archivo", so changing the DataMember Name, not the property name,
        /// changes what is read.
        /// </summary>
        [DataMember(Name = "idcontenido")]
        public string IdContendo { get; set; }
        [DataMember(Name = "archivo")]
        public string ImagenUri { get; set; }
        [DataMember(Name = "fuente")]
        public string Fuente { get; set; }
        [DataMember(Name = "resumen")]
        public string Resumen { get; set; }
        [DataMember(Name = "texto")]
        public string Texto { get; set; }
        [DataMember(Name = "autor")]
        public string Autor { get; set; }
        [DataMember(Name = "versionapp")]
        public string VersionApp { get; set; }
        [DataMember(Name = "codigo")]
        public string Codigo { get; set; }
        [DataMember(Name = "f_publicacion")]
        public string F_Publicacion { get; set; }
    }

}
