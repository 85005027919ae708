using System.Collections.Generic;
using SQLite;
using Path = System.IO.Path;
using Environment = System.Environment;

namespace NorveLio.Data
{
    /// <summary>
    /// A row of the local grades table that also acts as its own repository.
    /// </summary>
    public class Notas
    {

        /// <summary>
        /// Not a mapped column, since SQLite-net maps only properties.
        /// </summary>
        string _rutaBD = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "db_sqlite-net.db");

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// codigo del estudiante
        /// </summary>
        public string codigo { get; set; }
        /// <summary>
        /// mensaje de respuesta de la llamada
        /// </summary>
        public string mensaje { get; set; }
        /// <summary>
        /// nota total de la clase
        /// </summary>
        public string notatot { get; set; }
        /// <summary>
        /// id del curso
        /// </summary>
        public string idcurso { get; set; }
        /// <summary>
        /// nombre del trimestre o ciclo
        /// </summary>
        public string nomperiodo { get; set; }
        /// <summary>
        /// nota total
        /// </summary>
        public decimal nota { get; set; }
        /// <summary>
        /// nombre del profesor
        /// </summary>
        public string nomprof { get; set; }
        /// <summary>
        /// versión de la aplicación
        /// </summary>
        public string versionapp { get; set; }
        /// <summary>
        /// Nombre de la clase
        /// </summary>
        public string nomclase { get; set; }

        /// <summary>
        /// el constructor genera la tabla si no existe
        /// </summary>
        public Notas()
        {
            // SQLite-net also builds rows read from the table through this constructor, so reading
            // N rows opens N extra connections.
            using (var con = new SQLiteConnection(_rutaBD))
            {
                // Creates the table only when it does not exist, which lets any new Notas()
                // restore the table after DropTable.
                con.CreateTable<Notas>();
            }
        }
        /// <summary>
        /// ingresa la nota
        /// </summary>
        /// <param name="dest"></param>
        public void Insert(Notas dest)
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                con.Insert(dest);
            }
        }
        /// <summary>
        /// borra la nota
        /// </summary>
        /// <param name="ids"></param>
        public void Delete(Notas ids)
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                con.Delete<Notas>(ids.Id);
            }
        }
        /// <summary>
        /// borra la tabla
        /// </summary>
        public void DropTable()
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                con.DropTable<Notas>();
            }
        }
        /// <summary>
        /// genera la lista del objeto de la base de datos SQLite
        /// </summary>
        /// <returns></returns>
        public List<Notas> Lista()
        {
            var lista = new List<Notas>();
            using (var con = new SQLiteConnection(_rutaBD))
            {
                // The query runs lazily, so it is enumerated inside the using block while the
                // connection is still open.
                TableQuery<Notas> query = con.Table<Notas>();
                foreach (var itlist in query)
                {
                    lista.Add(itlist);
                }
            }
            return lista;
        }
    }
}
