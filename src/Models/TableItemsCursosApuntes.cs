/*
 * Maps a single record to ten pass-through properties, each serialized under the lower-case key in
 * its [DataMember] attribute. No property transforms or checks its value. Counts and ids are
 * numeric types, but the date-like Fechaultimo stays text.
 */
using System.Runtime.Serialization;

namespace NorveLio.Models
{
    /// <summary>
    /// DataContractSerializer uses the contract name RootObject, not the class name, as the type's
    /// name, and so as its XML element name. Member keys are unaffected by it.
    /// </summary>
    [DataContract(Name = "RootObject")]
    public class TableItemsCursosApuntes
    {
        int _totapuntes;
        [DataMember(Name = "totapuntes")]
        public int Totapuntes
        {
            get { return _totapuntes; }
            set { _totapuntes = value; }
        }

        int _codigo;
        [DataMember(Name = "codigo")]
        public int Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        string _codclase;
        [DataMember(Name = "codclase")]
        public string Codclase
        {
            get { return _codclase; }
            set { _codclase = value; }
        }

        string _periodo;
        [DataMember(Name = "periodo")]
        public string Periodo
        {
            get { return _periodo; }
            set { _periodo = value; }
        }

        string _mensaje;
        [DataMember(Name = "mensaje")]
        public string Mensaje
        {
            get { return _mensaje; }
            set { _mensaje = value; }
        }

        /// <summary>
        /// Kept as a string, unlike the DateTime members of the other models, so no date parsing or
        /// time-zone handling takes place and any format in the data is accepted unchanged.
        /// </summary>
        string _fechaultimo;
        [DataMember(Name = "fechaultimo")]
        public string Fechaultimo
        {
            get { return _fechaultimo; }
            set { _fechaultimo = value; }
        }

        /// <summary>
        /// A long, as in TableItemsApuntes, TableItemsNotificaApuntes and TableItemsNotificaNotas,
        /// so ids from these types compare numerically without conversion.
        /// </summary>
        long _idcurso;
        [DataMember(Name = "idcurso")]
        public long Idcurso
        {
            get { return _idcurso; }
            set { _idcurso = value; }
        }

        string _versionapp;
        [DataMember(Name = "versionapp")]
        public string Versionapp
        {
            get { return _versionapp; }
            set { _versionapp = value; }
        }

        string _nomclase;
        [DataMember(Name = "nomclase")]
        public string Nomclase
        {
            get { return _nomclase; }
            set { _nomclase = value; }
        }

        string _nomprofesor;
        [DataMember(Name = "nomprofesor")]
        public string Nomprofesor
        {
            get { return _nomprofesor; }
            set { _nomprofesor = value; }
        }
    }
}
