/*
 * Maps a local SQLite table of news items and exposes insert, delete by Id, drop, read-all and
 * lookup by idcontenido. Each method opens and closes its own connection to the shared database
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using System.IO;
using SQLite;

namespace NorveLio.Data
{
    public class News
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public String mensaje { get; set; }
        public String titulo { get; set; }
        public String f_publicacion { get; set; }
        public String archivo { get; set; }
        public String idcontenido { get; set; }
        public String fuente { get; set; }
        public String resumen { get; set; }
        public String texto { get; set; }
        public String autor { get; set; }
        public String versionapp { get; set; }
        public String codigo { get; set; }
        private string _rutaBD = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "db_sqlite-net.db");
        /// <summary>
        /// Creating any News, including the rows sqlite-net materialises, runs CreateTable, which
        /// keeps an existing table and its rows.
        /// </summary>
        public News()
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.CreateTable<News>();
            }
        }
        public void Insert(News dest)
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.Insert(dest);
            }
        }
        public void Delete(News ids)
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.Delete<News>(ids.Id);
            }
        }
        /// <summary>
        /// After this, a new News() is needed before Insert, since the constructor is what
        /// recreates the table.
        /// </summary>
        public void DropTable()
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.DropTable<News>();
            }
        }
        /// <summary>
        /// Returns all rows in the order the query yields them; an empty table gives an empty list.
        /// </summary>
        public List<News> ListaNews()
        {
            var _data = new List<News>();
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                var _oNoticias = from v in conn.Table<News>() select v;

                foreach (var _noticia in _oNoticias)
                {
                    _data.Add(_noticia);
                }
            }
            return _data;
        }
        /// <summary>
        /// Keeps rows whose idcontenido equals _key, so more than one row comes back if the same id
        /// was inserted twice; Id is the only unique column.
        /// </summary>
        public List<News> BuscaNoticia(String _key)
        {
            var _data = new List<News>();
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                var _oNoticias = from v in conn.Table<News>() where v.idcontenido.Equals(_key) select v;

                foreach (var _noticia in _oNoticias)
                {
                    _data.Add(_noticia);
                }
            }
            return _data;
        }
    }
}
