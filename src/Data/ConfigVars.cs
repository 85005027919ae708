/*
 * Stores key/value settings as Llave and Valor rows in the shared SQLite file, with insert, delete
 * by Id and lookup by key.
 */
using System;
using System.Linq;
using RestSharp;
using System.IO;
using SQLite;

namespace NorveLio.Data
{
    public class ConfigVars
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Valor { get; set; }
        public string Llave { get; set; }
        private string _rutaBD = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "db_sqlite-net.db");
        public ConfigVars()
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.CreateTable<ConfigVars>();
            }
        }
        public void Insert(ConfigVars dest)
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.Insert(dest);
            }
        }
        public void Delete(ConfigVars ids)
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.Delete<ConfigVars>(ids.Id);
            }
        }

        /// <summary>
        /// Returns a new object even when nothing matches, with Id 0 and null Llave and Valor, so
        /// callers test those fields rather than null. If several rows share the key, each match
        /// overwrites the fields and the last one read wins.
        /// </summary>
        public ConfigVars BuscaLlave(string _key)
        {
            var _conf = new ConfigVars();
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                var _c = from v in conn.Table<ConfigVars>() where v.Llave.Equals(_key) select v;

                foreach (var c in _c)
                {
                    _conf.Id = c.Id;
                    _conf.Llave = c.Llave;
                    _conf.Valor = c.Valor;
                }
            }
            return _conf;
        }
    }
}
