/*
 * Holds one grade notification record, each member serialized under the key in its [DataMember]
 * attribute. Only Fechahora transforms input, replacing null with a fixed date. The constructor
 * presets Mensaje to a fallback text that any later assignment replaces, null included.
 */
using System;
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemsNotificaNotas
    {
        long _idcurso;
        [DataMember(Name = "idcurso")]
        public long Idcurso
        {
            get { return _idcurso; }
            set { _idcurso = value; }
        }

        /// <summary>
        /// Idnota is text while Idcurso is a long, so the two ids need different handling when
        /// compared.
        /// </summary>
        string _idnota;
        [DataMember(Name = "idnota")]
        public string Idnota
        {
            get { return _idnota; }
            set { _idnota = value; }
        }

        string _nomnota;
        [DataMember(Name = "nomnota")]
        public string Nomnota
        {
            get { return _nomnota; }
            set { _nomnota = value; }
        }

        string _nomcurso;
        [DataMember(Name = "nomcurso")]
        public string Nomcurso
        {
            get { return _nomcurso; }
            set { _nomcurso = value; }
        }

        /// <summary>
        /// A float holds about seven significant digits, so 4.35 is stored as the nearest float,
        /// 4.3499999..., and exact equality checks against decimal literals can fail.
        /// </summary>
        float _nota;
        [DataMember(Name = "nota")]
        public float Nota
        {
            get { return _nota; }
            set { _nota = value; }
        }

        DateTime? _fechahora;
        [DataMember(Name = "fechahora")]
        public DateTime? Fechahora
        {
            get { return _fechahora; }
            set
            {
                // Null becomes 1 January 1990 at midnight. An object whose Fechahora is never
                // assigned still reads null.
                if (value == null) _fechahora = new DateTime(1990, 1, 1);
                else _fechahora = value;
            }
        }

        string _mensaje;
        [DataMember(Name = "mensaje")]
        public string Mensaje
        {
            get { return _mensaje; }
            set { _mensaje = value; }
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

        /// <summary>
        /// Reads 0 unless the data supplies existe, because no default is set.
        /// </summary>
        int _existe;
        [DataMember(Name = "existe")]
        public int Existe
        {
            get { return _existe; }
            set { _existe = value; }
        }

        /// <summary>
        /// Runs only when the object is created through its constructor. DataContractSerializer
        /// skips constructors, so Mensaje is then null if the data lacks mensaje.
        /// </summary>
        public TableItemsNotificaNotas()
        {
            _mensaje = "Sin datos, el archivo ya no existe";
        }
   }
}
