/*
 * Holds one notification record. Its setters replace missing values instead of storing null.
 * Fechahora, Titulo and Tipoarchivo each handle a null assignment in their own way, and the other
 * properties pass values through unchanged. The constructor presets Mensaje to a fixed fallback
 * text, which survives only when mensaje is never assigned. Each property is serialized under the
 * key in its [DataMember] attribute.
 */
using System;
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemsNotificaApuntes
    {
        string _mensaje;
        [DataMember(Name = "mensaje")]
        public string Mensaje
        {
            get { return _mensaje; }
            set { _mensaje = value; }
        }

        /// <summary>
        /// Assigning null stores 1 January 1990 at midnight, so once this is set, even to null, the
        /// getter returns a date. An object never assigned still reads null, because the field
        /// starts unset.
        /// </summary>
        DateTime? _fechahora;
        [DataMember(Name = "fechahora")]
        public DateTime? Fechahora
        {
            get { return _fechahora; }
            set {
                if (value == null) _fechahora = new DateTime(1990, 1, 1);
                else _fechahora = value; 
            }
        }

        /// <summary>
        /// Null assignments are ignored, so an earlier title is kept and a title that was never set
        /// stays null. Unlike Fechahora, no substitute value is stored.
        /// </summary>
        string _titulo;
        [DataMember(Name = "titulo")]
        public string Titulo
        {
            get { return _titulo; }
            set {
                if (value != null) _titulo = value;
            }
        }

        string _tamano;
        [DataMember(Name = "tamano")]
        public string Tamano
        {
            get { return _tamano; }
            set { _tamano = value; }
        }

        long _idcurso;
        [DataMember(Name = "idcurso")]
        public long Idcurso
        {
            get { return _idcurso; }
            set { _idcurso = value; }
        }

        string _tipoarchivo;
        /// <summary>
        /// The [DataMember] is on the property, so serializing reads the upper-casing getter. A
        /// value such as "pdf" is therefore written back as "PDF", and its original case is lost.
        /// ToUpper uses the current culture.
        /// </summary>
        [DataMember(Name = "tipoarchivo")]
        public string Tipoarchivo
        {
            // Always returned upper-case, so comparisons against file types should use upper-case
            // values; a type never set (or set to null) reads as empty text.
            get { return (_tipoarchivo ?? "").ToUpper(); }
            set {
                if (value == null) _tipoarchivo = "";
                else _tipoarchivo = value;
            }
        }

        string _versionapp;
        [DataMember(Name = "versionapp")]
        public string Versionapp
        {
            get { return _versionapp; }
            set { _versionapp = value; }
        }

        string _nomarchivo;
        [DataMember(Name = "nomarchivo")]
        public string Nomarchivo
        {
            get { return _nomarchivo; }
            set { _nomarchivo = value; }
        }

        string _idapunte;
        [DataMember(Name = "idapunte")]
        public string Idapunte
        {
            get { return _idapunte; }
            set { _idapunte = value; }
        }

        int _codigo;
        [DataMember(Name = "codigo")]
        public int Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        /// <summary>
        /// A plain int with no preset, so it reads 0 unless the data supplies existe.
        /// </summary>
        int _existe;
        [DataMember(Name = "existe")]
        public int Existe
        {
            get { return _existe; }
            set { _existe = value; }
        }

        /// <summary>
        /// Presets only Mensaje, so every other field starts null or zero. A serializer that
        /// creates objects without running constructors, as DataContractSerializer does, skips this
        /// preset.
        /// </summary>
        public TableItemsNotificaApuntes()
        {
            _mensaje = "Sin datos, el archivo ya no existe";
        }
    }
}
