/*
 * Holds one notification record with title, detail text, date and URL, each serialized under the
 * key in its [DataMember] attribute. Only Fechahora transforms its input. Every other property
 * stores exactly what it is given, including null. The constructor fills Mensaje, Detalle and
 * Titulo with fixed fallback texts, so an object built with new and left unfilled has non-null
 * text in those three.
 */
using System;
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemsNotificaAvisoVideo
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

        /// <summary>
        /// Assigning null stores 1 January 1990 at midnight, so a record whose fechahora arrives as
        /// null reads that date. An object never assigned keeps null.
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
        [DataMember(Name = "estado")]
        public string Estado
        {
            get { return _estado; }
            set { _estado = value; }
        }

        /// <summary>
        /// A string here, while some models in this namespace use int for the same codigo key.
        /// </summary>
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

        string _url;
        [DataMember(Name = "url")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Any assignment overwrites these fallbacks, including null, because those setters have no
        /// null guard. They persist only when the constructor ran and the keys were absent from the
        /// data.
        /// </summary>
        public TableItemsNotificaAvisoVideo()
        {
            _mensaje = "Sin datos, el archivo ya no existe";
            _detalle = "Datos No Existentes";
            _titulo = "No encontrado";
        }

    }
}
