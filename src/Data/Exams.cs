/*
 * Maps a local SQLite table of exam records per class, each row tied to a course by idcurso. It
 * exposes list, search by course, insert, delete and drop, and every method opens and closes its
 * own connection to the shared database file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using System.IO;
using SQLite;

namespace NorveLio.Data
{
    public class Exams
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public String sala_exa_rep { get; set; }
        public String sala_exa { get; set; }
        public String nomdocente { get; set; }
        public String idcurso { get; set; }
        public String fecha_exa_rep { get; set; }
        public String nombre_clase { get; set; }
        public String fecha_exa { get; set; }
        public String principal { get; set; }
        public String notaexarep { get; set; }
        public String notaexa { get; set; }
        public String nomperiodo { get; set; }
        /// <summary>
        /// Path to the one database file that this class shares with the other table classes in
        /// this document.
        /// </summary>
        private string _rutaBD = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "db_sqlite-net.db");
        public Exams()
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.CreateTable<Exams>();
            }
        }
        /// <summary>
        /// Builds a fresh Exams for each row and copies every column across. Each new Exams runs
        /// the constructor, so the table-creation call repeats once per row.
        /// </summary>
        public List<Exams> ListaExamenes()
        {
            var _data = new List<Exams>();
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                var _oExa = from v in conn.Table<Exams>() select v;
                foreach (var _Exa in _oExa)
                {
                    var Ex = new Exams();
                    Ex.sala_exa = _Exa.sala_exa;
                    Ex.sala_exa_rep = _Exa.sala_exa_rep;
                    Ex.nomdocente = _Exa.nomdocente;
                    Ex.Id = _Exa.Id;
                    Ex.idcurso = _Exa.idcurso;
                    Ex.fecha_exa = _Exa.fecha_exa;
                    Ex.fecha_exa_rep = _Exa.fecha_exa_rep;
                    Ex.nombre_clase = _Exa.nombre_clase;
                    Ex.principal = _Exa.principal;
                    Ex.notaexa = _Exa.notaexa;
                    Ex.notaexarep = _Exa.notaexarep;
                    Ex.nomperiodo = _Exa.nomperiodo;
                    _data.Add(Ex);
                }
            }
            return _data;
        }
        /// <summary>
        /// Unlike ListaExamenes, this returns the row objects as read, keeping those whose idcurso
        /// equals _key; no match gives an empty list.
        /// </summary>
        public List<Exams> BuscaExamen(String _key)
        {
            var _data = new List<Exams>();
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                var _oExamenes = from v in conn.Table<Exams>() where v.idcurso.Equals(_key) select v;

                foreach (var _examen in _oExamenes)
                {
                    _data.Add(_examen);
                }
            }
            return _data;
        }
        public void Insert(Exams dest)
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.Insert(dest);
            }
        }
        /// <summary>
        /// Deletes by Id alone; the other fields of the argument are ignored.
        /// </summary>
        public void Delete(Exams ids)
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.Delete<Exams>(ids.Id);
            }
        }
        /// <summary>
        /// Drops the table and its rows; a later new Exams() recreates it empty, because the
        /// constructor runs CreateTable.
        /// </summary>
        public void DropTable()
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.DropTable<Exams>();
            }
        }
    }
}
