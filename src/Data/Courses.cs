/*
 * Stores course records in a local SQLite file and reads them back, using one class both as the
 * table row and as the data-access helper. Each method opens its own connection to the same file
 * in the personal folder and disposes it when done. Constructing any instance makes sure the table
 * exists, so callers create an instance first and then call its methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.IO;
using Android.Media;

namespace NorveLio.Data
{
    public class Courses
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string CodClase { get; set; }
        public string TotApuntes { get; set; }
        public string Mensaje { get; set; }
        public string IdCurso { get; set; }
        public string NomClase { get; set; }
        public string FechaUltimo { get; set; }
        public string Codigo { get; set; }
        public string NomProfesor { get; set; }
        public string Periodo { get; set; }
        public string VersionApp { get; set; }

        /// <summary>
        /// A private field rather than a public property, so it is not mapped as a column; every
        /// method opens a connection to this path.
        /// </summary>
        string _rutaBD = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "db_sqlite-net.db");
        //-----------------------------------------------------------------------------
        public Courses() 
        {
            // This runs for every instance, including the per-row copies built in the queries
            // below, so each one reopens the database.
            using (SQLiteConnection conn = new SQLiteConnection(_rutaBD))
            {
                conn.CreateTable<Courses>();
            }

        }
        //-----------------------------------------------------------------------------
        public void Insert(Courses dest)
        {
            using (SQLiteConnection conn = new SQLiteConnection(_rutaBD))
            {
                conn.Insert(dest);
            }
        }
        //-----------------------------------------------------------------------------
        public void Delete(Courses ids)
        {
            using (SQLiteConnection conn = new SQLiteConnection(_rutaBD))
            {
                // Only the Id of the argument is used and its other fields are ignored; an Id with
                // no row deletes nothing.
                conn.Delete<Courses>(ids.Id);

            }
        }
        //-----------------------------------------------------------------------------
        public void DropTable()
        {
            using (SQLiteConnection conn = new SQLiteConnection(_rutaBD))
            {
                // Once dropped, the table exists again only after another instance is constructed.
                conn.DropTable<Courses>();

            }
        }
        //-----------------------------------------------------------------------------
        public Courses BuscaCursoxId(string _key)
        {
            // When nothing matches, the caller gets this fresh object with Id 0 and null fields.
            Courses crs = new Courses();
            using (SQLiteConnection conn = new SQLiteConnection(_rutaBD))
            {
                var query = conn.Table<Courses>().Where(v => v.IdCurso.Equals(_key));
                // If several rows share the IdCurso, the last one read wins, and only Id, IdCurso
                // and NomClase are copied.
                foreach (var item in query)
                {
                    crs.Id = item.Id;
                    crs.IdCurso = item.IdCurso;
                    crs.NomClase = item.NomClase;
                }

            }
            return crs;
        }
        //-----------------------------------------------------------------------------
        public List<Courses> ListaCursos()
        {
            List<Courses> listCurs = new List<Courses>();

            using (SQLiteConnection conn = new SQLiteConnection(_rutaBD))
            {
                var query = conn.Table<Courses>();

                foreach (var item in query)
                {
                    // Each row becomes a new detached instance, so the returned list holds no open
                    // connection.
                    Courses crs = new Courses();

                    crs.CodClase = item.CodClase;
                    crs.Codigo = item.Codigo;
                    crs.FechaUltimo = item.FechaUltimo;
                    crs.Id = item.Id;
                    crs.IdCurso = item.IdCurso;
                    crs.Mensaje = item.Mensaje;
                    crs.NomClase = item.NomClase;
                    crs.NomProfesor = item.NomProfesor;
                    crs.TotApuntes = item.TotApuntes;
                    crs.Periodo = item.Periodo;

                    listCurs.Add(crs);
                }
            }

            return listCurs;
        }
        //-----------------------------------------------------------------------------


    }
}
