/*
 * Maps a SQLite table of notifications with insert, delete, drop and a lookup by id, each call on
 * its own connection to the shared database file. Every column here is an int, and IdNotificacion
 * is the autoincrement key that sqlite-net assigns on insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using System.IO;
using SQLite;

namespace NorveLio.Data.Tables
{
    public class Notification
    {
        /// <summary>
        /// As the primary key, IdNotificacion is the value Delete uses and the column
        /// BuscaNotificaciones filters on.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int IdNotificacion { get; set; }
        public int IdCategoria { get; set; }
        public int Categoria { get; set; }
        public int CategoriaIdRef { get; set; }
        public int Titulo { get; set; }
        public int Detalle { get; set; }
        public int Descripcion { get; set; }
        public int Fecha { get; set; }
        public int Estado { get; set; }
        private string _rutaBD = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "db_sqlite-net.db");
        public Notification()
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.CreateTable<Notification>();
            }
        }
        /// <summary>
        /// With AutoIncrement on IdNotificacion, any id set on dest before Insert is replaced by
        /// the one the database assigns.
        /// </summary>
        public void Insert(Notification dest)
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.Insert(dest);
            }
        }
        public void Delete(Notification ids)
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                // Only IdNotificacion of the argument is read.
                conn.Delete<Notification>(ids.IdNotificacion);
            }
        }
        /// <summary>
        /// Removes the table with all its rows; the next constructor call recreates it.
        /// </summary>
        public void DropTable()
        {
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                conn.DropTable<Notification>();
            }
        }
        /// <summary>
        /// Copies each row the query returns into a new Notification, which runs the constructor
        /// again for each match; with no match it returns an empty list.
        /// </summary>
        public List<Notification> BuscaNotificaciones(string _key)
        {
            var _data = new List<Notification>();
            using (var conn = new SQLiteConnection(_rutaBD))
            {
                var _oNotificaciones = from v in conn.Table<Notification>() where v.IdNotificacion.Equals(_key) select v;

                foreach (var _notificacion in _oNotificaciones)
                {
                    var oNotificacion = new Notification();
                    oNotificacion.IdNotificacion = _notificacion.IdNotificacion;
                    oNotificacion.IdCategoria = _notificacion.IdCategoria;
                    oNotificacion.Categoria = _notificacion.Categoria;
                    oNotificacion.CategoriaIdRef = _notificacion.CategoriaIdRef;
                    oNotificacion.Titulo = _notificacion.Titulo;
                    oNotificacion.Detalle = _notificacion.Detalle;
                    oNotificacion.Descripcion = _notificacion.Descripcion;
                    oNotificacion.Fecha = _notificacion.Fecha;
                    oNotificacion.Estado = _notificacion.Estado;
                    _data.Add(oNotificacion);
                }
            }
            return _data;
        }
    }
}
