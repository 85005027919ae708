using System.Collections.Generic;
using SQLite;
using Path = System.IO.Path;
using Environment = System.Environment;
using System.Linq;

namespace NorveLio.Data
{
    /// <summary>
    /// A row of the local course notes table that also provides the lookups used by the notes
    /// screens.
    /// </summary>
    public class Notes
    {
        /// <summary>
        /// Not a mapped column; every model shares this database file.
        /// </summary>
        string _rutaBD = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "db_sqlite-net.db");

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// trimestre o ciclo
        /// </summary>
        public string Periodo { get; set; }
        /// <summary>
        /// código de la clase
        /// </summary>
        public string CodClase { get; set; }
        /// <summary>
        /// total de apuntes en el curso
        /// </summary>
        public string TotApuntes { get; set; }
        /// <summary>
        /// tipo de archivo
        /// </summary>
        public string TipoArchivo { get; set; }
        /// <summary>
        /// mensaje de respuesta de la llamada
        /// </summary>
        public string Mensaje { get; set; }
        /// <summary>
        /// Título del apunte
        /// </summary>
        public string Titulo { get; set; }
        /// <summary>
        /// fecha y hora que se subió el archivo
        /// </summary>
        public string FechaHora { get; set; }
        /// <summary>
        /// id del curso
        /// </summary>
        public string IdCurso { get; set; }
        /// <summary>
        /// Descripción del apunte
        /// </summary>
        public string Descripcion { get; set; }
        /// <summary>
        /// Nombre de la clase
        /// </summary>
        public string NomClase { get; set; }
        /// <summary>
        /// Link de descarga del apunte
        /// </summary>
        public string UrlDescarga { get; set; }
        /// <summary>
        /// Fecha del último apunte subido
        /// </summary>
        public string FechaUltimo { get; set; }
        /// <summary>
        /// Nombre del archivo
        /// </summary>
        public string NomArchivo { get; set; }
        /// <summary>
        /// código del estudiante
        /// </summary>
        public string Codigo { get; set; }
        /// <summary>
        /// nombre del profesor
        /// </summary>
        public string NomProfesor { get; set; }
        /// <summary>
        /// versión de la aplicación
        /// </summary>
        public string VersionApp { get; set; }
        /// <summary>
        /// id del apunte
        /// </summary>
        public string IdApunte { get; set; }
        /// <summary>
        /// tamaño del archivo
        /// </summary>
        public string Tamano { get; set; }

        /// <summary>
        /// constructor de la clase, construye la tabla si no existe.
        /// </summary>
        public Notes()
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                // Creates the table only when missing, which is what restores it after DropTable
                // when the loader constructs new rows.
                con.CreateTable<Notes>();
            }
        }
        /// <summary>
        /// inserta en la tabla
        /// </summary>
        /// <param name="dest"></param>
        public void Insert(Notes dest)
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                con.Insert(dest);
            }
        }
        /// <summary>
        /// borra el row indicado
        /// </summary>
        /// <param name="ids"></param>
        public void Delete(Notes ids)
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                // Deletes by Id alone; an object that was never inserted has Id 0 and matches
                // nothing.
                con.Delete<Notes>(ids.Id);
            }
        }
        /// <summary>
        /// borra la tabla
        /// </summary>
        public void DropTable()
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                con.DropTable<Notes>();
            }
        }
        /// <summary>
        /// busca la lista de los apuntes que tenga el id del curso
        /// </summary>
        /// <param name="_key"></param>
        /// <returns></returns>
        public List<Notes> BuscaApuntes(string _key)
        {
            var lista = new List<Notes>();
            using (var con = new SQLiteConnection(_rutaBD))
            {
                TableQuery<Notes> tableQuery = con.Table<Notes>();
                // Translated to an SQL equality, so the match is exact and case-sensitive. The key
                // must use the same string form written by CargaApuntes, e.g. "15" and not "015".
                var query = tableQuery.Where(v => v.IdCurso.Equals(_key));
                foreach (var itlist in query)
                {
                    // Each copy runs the constructor again, opening a second connection while con
                    // is still open.
                    Notes item = new Notes();
                    item.Id = itlist.Id;
                    item.Mensaje = itlist.Mensaje;
                    item.FechaHora = itlist.FechaHora;
                    item.Titulo = itlist.Titulo;
                    item.IdCurso = itlist.IdCurso;
                    item.Descripcion = itlist.Descripcion;
                    item.TipoArchivo = itlist.TipoArchivo;
                    item.NomArchivo = itlist.NomArchivo;
                    item.Codigo = itlist.Codigo;
                    item.UrlDescarga = itlist.UrlDescarga;
                    item.VersionApp = itlist.VersionApp;
                    item.IdApunte = itlist.IdApunte;
                    item.Tamano = itlist.Tamano;
                    item.Periodo = itlist.Periodo;
                    item.CodClase = itlist.CodClase;
                    item.TotApuntes = itlist.TotApuntes;
                    item.NomClase = itlist.NomClase;
                    item.FechaUltimo = itlist.FechaUltimo;
                    item.NomProfesor = itlist.NomProfesor;
                    lista.Add(item);
                }
            }
            return lista;
        }

    }
}
