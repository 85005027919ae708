/*
 * Pairs a TableItemsNotificaApuntes list with a TableItemsCursosApuntes list in one object, with
 * no logic; both lists are null until set.
 */
using System.Collections.Generic;
using NorveLio.Models;
namespace NorveLio.Security
{
    public class AuxilarCursosApuntes
    {
        List<TableItemsNotificaApuntes> _apuntes;
        List<TableItemsCursosApuntes> _cursos;

        public AuxilarCursosApuntes()
        { }

        public List<TableItemsNotificaApuntes> Apuntes { get => _apuntes; set => _apuntes = value; }
        public List<TableItemsCursosApuntes> Cursos { get => _cursos; set => _cursos = value; }
    }
}
