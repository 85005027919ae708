/*
 * Holds one news record in which only the members marked [DataMember] are serialized, each under
 * the key in its attribute. Unlike the other notification models it has no constructor, so Mensaje
 * has no fallback text and starts null. Fechahora is the only property that changes its input.
 */
using System;
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemsNotificaNoticias
    {
        /// <summary>
        /// Serialized under the key idnoticia, not idnotificacion, so the data must use idnoticia
        /// for this property to be filled.
        /// </summary>
        long _idnoticia;
        [DataMember(Name = "idnoticia")]
        public long Idnotificacion
        {
            get { return _idnoticia; }
            set { _idnoticia = value; }
        }

        string _nomcategoria;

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

        /// <summary>
        /// Assigning null stores 1 January 1990 at midnight, as in the other notification models. A
        /// record never assigned keeps null.
        /// </summary>
        DateTime? _fechahora;
        [DataMember(Name = "fechahora")]
        public DateTime? Fechahora
        {
            get { return _fechahora; }
            set
            {
                if (value == null) _fechahora = new DateTime(1990, 1, 1);
                else _fechahora = value;
            }
        }

        string _estado;

        string _codigo;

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
        /// Stored as given with no check, so the value may be null or empty.
        /// </summary>
        string _urlimagen;
        [DataMember(Name = "urlimagen")]
        public string Urlimagen
        {
            get { return _urlimagen; }
            set { _urlimagen = value; }
        }
    }
}
