/*
 * Holds a user record mapped from a service payload and can re-emit part of it as a JSON list of
 * key/value pairs. The ten properties wrap private fields and carry DataMember names; UsuarioItem
 * reads six of them, converts numbers to text and serializes the result with Json.NET, using
 * LoginItems as the pair type.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NorveLio.Models
{
    [DataContract]
    public class TableItemsUsuario
    {
        /// <summary>
        /// These fields lack DataMember, so only the properties below are mapped; Codigo, Nalumno
        /// and Idpersona are numeric, so values absent from the payload stay 0.
        /// </summary>
        string _carrera;
        string _nombre;
        long _nalumno;
        long _idpersona;
        string _rut;
        string _jornada;
        string _codcarrera;
        string _mensaje;
        string _versionapp;
        int _codigo;

        [DataMember(Name = "mensaje")]
        public string Mensaje
        {
            get { return _mensaje; }
            set { _mensaje = value; }
        }
        [DataMember(Name = "versionapp")]
        public string Versionapp
        {
            get { return _versionapp; }
            set { _versionapp = value; }
        }
        [DataMember(Name = "codigo")]
        public int Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }
        [DataMember(Name = "carrera")]
        public string Carrera
        {
            get { return _carrera; }
            set { _carrera = value; }
        }
        [DataMember(Name = "nombre")]
        public string Nombre
        {
            get { return _nombre; }
            set { _nombre = value; }
        }
        [DataMember(Name = "nalumno")]
        public long Nalumno
        {
            get { return _nalumno; }
            set { _nalumno = value; }
        }
        [DataMember(Name = "idpersona")]
        public long Idpersona
        {
            get { return _idpersona; }
            set { _idpersona = value; }
        }
        [DataMember(Name = "rut")]
        public string Rut
        {
            get { return _rut; }
            set { _rut = value; }
        }
        [DataMember(Name = "jornada")]
        public string Jornada
        {
            get { return _jornada; }
            set { _jornada = value; }
        }
        [DataMember(Name = "codcarrera")]
        public string Codcarrera
        {
            get { return _codcarrera; }
            set { _codcarrera = value; }
        }
        /// <summary>
        /// Builds the pairs in a fixed order: codigo, versionapp, carrera, nombre, rut, nalumno;
        /// Idpersona, Jornada, Codcarrera and Mensaje are left out. For Codigo 1 and Nalumno 42 the
        /// output begins [{"key":"codigo","value":"1"}, and ends {"key":"nalumno","value":"42"}]; a
        /// null string property is written as a null value.
        /// </summary>
        public string UsuarioItem()
        {
            List<LoginItems> item = new List<LoginItems>();
            LoginItems idcode = new LoginItems();
            LoginItems vapp = new LoginItems();
            LoginItems carrera = new LoginItems();
            LoginItems nombre = new LoginItems();
            LoginItems rut = new LoginItems();
            LoginItems nalumno = new LoginItems();

            idcode.key = "codigo"; idcode.value = Codigo.ToString();
            item.Add(idcode);
            vapp.key = "versionapp"; vapp.value = Versionapp;
            item.Add(vapp);
            carrera.key = "carrera"; carrera.value = Carrera;
            item.Add(carrera);
            nombre.key = "nombre"; nombre.value = Nombre;
            item.Add(nombre);
            rut.key = "rut"; rut.value = Rut;
            item.Add(rut);
            nalumno.key = "nalumno"; nalumno.value = Nalumno.ToString();
            item.Add(nalumno);
            return JsonConvert.SerializeObject(item);
        }
    }
    /// <summary>
    /// Key/value pair used by UsuarioItem; Json.NET writes the lowercase property names as the JSON
    /// keys "key" and "value".
    /// </summary>
    public class LoginItems
    {
        public string key { get; set; }
        public string value { get; set; }
    }
}
