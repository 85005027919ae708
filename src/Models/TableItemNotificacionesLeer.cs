/*
 * Maps one record to three string properties, each serialized under the lower-case key in its
 * [DataMember] attribute. NoLeido is kept as text rather than a boolean, so reading it converts
 * nothing.
 */
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemNotificacionesLeer
    {
        string _codigo;
        [DataMember(Name = "codigo")]
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        string _mensaje;
        [DataMember(Name = "mensaje")]
        public string Mensaje
        {
            get { return _mensaje; }
            set { _mensaje = value; }
        }

        string _noLeido;
        [DataMember(Name = "noLeido")]
        public string NoLeido
        {
            get { return _noLeido; }
            set { _noLeido = value; }
        }
    }
}
