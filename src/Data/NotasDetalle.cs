using System.Collections.Generic;
using SQLite;
using Path = System.IO.Path;
using Environment = System.Environment;

namespace NorveLio.Data
{
    /// <summary>
    /// A row of the local grade breakdown table with its own helpers.
    /// </summary>
    public class NotasDetalle
    {

        /// <summary>
        /// Not a mapped column; it points to the same database file as the other models.
        /// </summary>
        string _rutaBD = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "db_sqlite-net.db");

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// codigo del estudiante
        /// </summary>
        public string codigo { get; set; }
        /// <summary>
        /// mensaje de respuesta a la llamada
        /// </summary>
        public string mensaje { get; set; }
        /// <summary>
        /// Nombre de la clase nomclase
        /// </summary>
        public string nomclase { get; set; }
        /// <summary>
        /// Nombre de la programación
        /// </summary>
        public string programacion { get; set; }
        /// <summary>
        /// Porcentaje de la nota en la programación
        /// </summary>
        public int porcentaje { get; set; }
        /// <summary>
        /// La nota correspondiente a este porcentaje
        /// </summary>
        public decimal notap { get; set; }

        /// <summary>
        /// La lista de la base de datos que contiene las notas
        /// </summary>
        /// <returns></returns>
        public List<NotasDetalle> Lista()
        {
            var lista = new List<NotasDetalle>();
            using (var con = new SQLiteConnection(_rutaBD))
            {
                // Enumerated inside the using block because the query is read lazily.
                TableQuery<NotasDetalle> query = con.Table<NotasDetalle>();
                foreach (var itlist in query)
                {
                    lista.Add(itlist);
                }
            }
            return lista;
        }
        /// <summary>
        /// Ingresa la nota
        /// </summary>
        /// <param name="dest"></param>
        public void Insert(NotasDetalle dest)
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                con.Insert(dest);
            }
        }
        /// <summary>
        /// Borra una nota
        /// </summary>
        /// <param name="ids"></param>
        public void Delete(NotasDetalle ids)
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                // Deletes by Id alone; an object with Id 0 matches no row.
                con.Delete<NotasDetalle>(ids.Id);
            }
        }
        /// <summary>
        /// Borra la tabla
        /// </summary>
        public void DropTable()
        {
            using (var con = new SQLiteConnection(_rutaBD))
            {
                con.DropTable<NotasDetalle>();
            }
        }
    }
}
