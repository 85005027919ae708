using System.Collections.Generic;
using SQLite;
using Path = System.IO.Path;
using Environment = System.Environment;

namespace NorveLio.Data
{
    /// <summary>
    /// A row of the local attendance detail table that also carries its own read, insert and delete
    /// helpers. Unlike Notas, it has no constructor that creates the table, so
    /// CreateTable&lt;AssistanceDetail&gt; must have run before Lista or Insert, and again after
    /// DropTable.
    /// </summary>
    public class AssistanceDetail
    {
        /// <summary>
        /// A field, not a property, so SQLite-net does not map it as a column; every model points
        /// to this same database file.
        /// </summary>
        string _rutaBD = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "db_sqlite-net.db");

        /// <summary>
        /// Filled by SQLite on Insert; Delete uses only this key, so an object that was never
        /// inserted (Id 0) deletes nothing.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// codigo del estudiante
        /// </summary>
        public string codigo { get; set; }
        /// <summary>
        /// mensaje respuesta del servicio
        /// </summary>
        public string mensaje { get; set; }
        /// <summary>
        /// id del curso
        /// </summary>
        public string idcurso { get; set; }
        /// <summary>
        /// id de la clase
        /// </summary>
        public string codclase { get; set; }
        /// <summary>
        /// nombre de la clase
        /// </summary>
        public string nomclase { get; set; }
        /// <summary>
        /// mes del registro
        /// </summary>
        public string mes_texto { get; set; }
        /// <summary>
        /// día del registro
        /// </summary>
        public string num_dia { get; set; }
        /// <summary>
        /// si asistío o no
        /// </summary>
        public string asiste { get; set; }
        /// <summary>
        /// versión de la aplicación
        /// </summary>
        public string versionapp { get; set; }

        /// <summary>
        /// Genera la lista de la base de datos SQLite
        /// </summary>
        /// <returns></returns>
        public List<AssistanceDetail> Lista()
        {
            var lista = new List<AssistanceDetail>();
            // Each call opens and closes its own connection; rows are copied into the list before
            // the using block ends because TableQuery is read lazily.
            using (var con = new SQLiteConnection(_rutaBD))
            {
                TableQuery<AssistanceDetail> query = con.Table<AssistanceDetail>();
                foreach (var itlist in query)
                {
                    lista.Add(itlist);
                }
            }
            return lista;
        }
        /// <summary>
        /// ingresa un detalle de asistencia
        /// </summary>
        /// <param name="dest"></param>
        public void Insert(AssistanceDetail dest)
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                con.Insert(dest);
            }
        }
        /// <summary>
        /// borra un detalle de asistencia
        /// </summary>
        /// <param name="ids"></param>
        public void Delete(AssistanceDetail ids)
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                con.Delete<AssistanceDetail>(ids.Id);
            }
        }
        /// <summary>
        /// borra la tabla
        /// </summary>
        public void DropTable()
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                con.DropTable<AssistanceDetail>();
            }
        }
    }
}
