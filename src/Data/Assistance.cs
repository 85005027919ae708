/*
 * Maps a local SQLite table of per-class attendance rows and offers insert, delete, drop and
 * read-all on it. Each call opens its own connection to the database file and closes it when done.
 * Constructing any instance also creates the table if it is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using System.IO;
using SQLite;

namespace NorveLio.Data
{
    public class Assistance
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public String codclase { get; set; }
        public String mensaje { get; set; }
        public String idcurso { get; set; }
        public String nomclase { get; set; }
        public String claseprof { get; set; }
        public String nomperiodo { get; set; }

        public String clasesreg { get; set; }
        public String versionapp { get; set; }
        public String codigo { get; set; }
        public String nomprofesor { get; set; }
        public String codmes1 { get; set; }
        public String codmes2 { get; set; }
        public String codmes3 { get; set; }
        public String codmes4 { get; set; }
        public String codmes5 { get; set; }
        public String smes1 { get; set; }
        public String smes2 { get; set; }
        public String smes3 { get; set; }
        public String smes4 { get; set; }
        public String smes5 { get; set; }
        /// <summary>
        /// The other table classes shown here build this same path, so all their tables live in one
        /// database file.
        /// </summary>
        private string _rutaBD = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "db_sqlite-net.db");
        public Assistance()
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.CreateTable<Assistance>();
            }
        }
        public void Insert(Assistance dest)
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.Insert(dest);
            }
        }
        /// <summary>
        /// Only the Id of the argument is used; an object never inserted has Id 0, which matches no
        /// autoincremented row.
        /// </summary>
        public void Delete(Assistance ids)
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.Delete<Assistance>(ids.Id);
            }
        }
        public void DropTable()
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.DropTable<Assistance>();
            }
        }
        /// <summary>
        /// Returns every stored row as the objects sqlite-net built, and building each one runs
        /// this constructor. An empty table yields an empty list, not null.
        /// </summary>
        public List<Assistance> Lista()
        {
            var _data = new List<Assistance>();
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                var _oAsistencias = from v in conn.Table<Assistance>() select v;

                foreach (var _asistencia in _oAsistencias)
                {
                    _data.Add(_asistencia);
                }
            }
            return _data;
        }
    }
}
