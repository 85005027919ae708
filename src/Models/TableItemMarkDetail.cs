/*
 * Holds eight plain settable properties with no serialization attributes or checks: porcentaje is
 * an int, notap a Decimal, and all the others are strings.
 */
using System;

namespace NorveLio.Models
{
    public class TableItemMarkDetail
    {
        public string Heading { get; set; }
        public string contador { get; set; }
        public string codigo { get; set; }
        public string mensaje { get; set; }
        public string nomclase { get; set; }
        public string programacion { get; set; }
        public int porcentaje { get; set; }
        public Decimal notap { get; set; }
    }
}
