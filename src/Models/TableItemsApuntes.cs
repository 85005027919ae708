/*
 * Holds one record whose members are all plain pass-through properties over private fields. Under
 * [DataContract] only the [DataMember] properties are serialized, each under the key in its Name
 * rather than the property name. Renaming a property therefore leaves the data format unchanged,
 * but changing a Name breaks matching with existing data. No setter validates or converts
 * anything, so each value is exactly what the serializer or caller assigned.
 */
using System;
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemsApuntes
    {
        string _mensaje;
        [DataMember(Name = "mensaje")]
        public string Mensaje
        {
            get { return _mensaje; }
            set { _mensaje = value; }
        }

        /// <summary>
        /// Non-nullable, unlike Fechahora in the notification types, so there is no 1990
        /// substitution for null. When nothing is assigned it keeps default(DateTime), which is
        /// DateTime.MinValue.
        /// </summary>
        DateTime _fechahora;
        [DataMember(Name = "fechahora")]
        public DateTime Fechahora
        {
            get { return _fechahora; }
            set { _fechahora = value; }
        }

        string _titulo;
        [DataMember(Name = "titulo")]
        public string Titulo
        {
            get { return _titulo; }
            set { _titulo = value; }
        }

        string _tamano;
        [DataMember(Name = "tamano")]
        public string Tamano
        {
            get { return _tamano; }
            set { _tamano = value; }
        }

        /// <summary>
        /// Numeric in the data, so a non-numeric value or one outside the long range fails
        /// deserialization instead of being stored, while Idapunte accepts any text.
        /// </summary>
        long _idcurso;
        [DataMember(Name = "idcurso")]
        public long Idcurso
        {
            get { return _idcurso; }
            set { _idcurso = value; }
        }

        string _tipoarchivo;
        [DataMember(Name = "tipoarchivo")]
        public string Tipoarchivo
        {
            get { return _tipoarchivo; }
            set { _tipoarchivo = value; }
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

        /// <summary>
        /// An int here, while several models in this namespace type the same codigo key as a
        /// string, so the value is not interchangeable between them without conversion.
        /// </summary>
        int _codigo;
        [DataMember(Name = "codigo")]
        public int Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }
    }
}
