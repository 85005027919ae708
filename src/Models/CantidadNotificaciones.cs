using System.Runtime.Serialization;

namespace NorveLio.Models
{
    /// <summary>
    /// The NotificacionCantidad reply: only members marked [DataMember] are read, under the lowercase
    /// names given. Cantidad is the student's unread count, which callers cast to int.
    /// </summary>
    [DataContract]
    public class CantidadNotificaciones
    {
        long _cantidad;
        string _versionapp;

        [DataMember(Name = "noLeido")]
        public long Cantidad
        {
            get { return _cantidad; }
            set { _cantidad = value; }
        }
        [DataMember(Name = "versionapp")]
        public string Versionapp
        {
            get { return _versionapp; }
            set { _versionapp = value; }
        }
    }
}
