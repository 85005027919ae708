/*
 * Holds one notification record with the same members as TableItemsNotificaAvisoVideo plus an int
 * Existe. Each member is serialized under the key in its [DataMember] attribute. Only Fechahora
 * alters what it is given. The constructor presets Mensaje alone, so Titulo and Detalle start null
 * here, whereas the video variant gives them fallback text.
 */
using System;
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemsNotificaAvisos
    {
        long _idnotificacion;
        [DataMember(Name = "idnotificacion")]
        public long Idnotificacion
        {
            get { return _idnotificacion; }
            set { _idnotificacion = value; }
        }

        string _nomcategoria;
        [DataMember(Name = "nomcategoria")]
        public string Nomcategoria
        {
            get { return _nomcategoria; }
            set { _nomcategoria = value; }
        }

        string _titulo;
        [DataMember(Name = "titulo")]
        public string Titulo
        {
            get { return _titulo; }
            set { _titulo = value; }
        }

        string _detalle;
        [DataMember(Name = "detalle")]
        public string Detalle
        {
            get { return _detalle; }
            set { _detalle = value; }
        }

        DateTime? _fechahora;
        [DataMember(Name = "fechahora")]
        public DateTime? Fechahora
        {
            get { return _fechahora; }
            set
            {
                // Assigning null stores 1 January 1990 at midnight, so after assignment the getter
                // never yields null. A record never assigned still reads null.
                if (value == null) _fechahora = new DateTime(1990, 1, 1);
                else _fechahora = value;
            }
        }

        string _estado;
        [DataMember(Name = "estado")]
        public string Estado
        {
            get { return _estado; }
            set { _estado = value; }
        }

        string _codigo;
        [DataMember(Name = "codigo")]
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        string _versionapp;
        [DataMember(Name = "versionapp")]
        public string Versionapp
        {
            get { return _versionapp; }
            set { _versionapp = value; }
        }

        string _mensaje;
        [DataMember(Name = "mensaje")]
        public string Mensaje
        {
            get { return _mensaje; }
            set { _mensaje = value; }
        }

        /// <summary>
        /// Stored exactly as given, with no format check, so null or relative text passes through.
        /// </summary>
        string _url;
        [DataMember(Name = "url")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// A plain int with no preset, so it reads 0 when the data omits existe.
        /// </summary>
        int _existe;
        [DataMember(Name = "existe")]
        public int Existe
        {
            get { return _existe; }
            set { _existe = value; }
        }

        /// <summary>
        /// Sets the fallback only for Mensaje. A serializer that bypasses constructors, as
        /// DataContractSerializer does, leaves Mensaje null unless mensaje is present.
        /// </summary>
        public TableItemsNotificaAvisos()
        {
            _mensaje = "Sin datos, el archivo ya no existe";
        }

    }
}
