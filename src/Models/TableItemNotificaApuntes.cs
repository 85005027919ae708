/*
 * Holds five plain string properties with no checks, so FechaCurso, idcurso and CantiItems are
 * stored as text.
 */
namespace NorveLio.Models
{
    public class TableItemNotificaApuntes
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public string FechaCurso { get; set; }
        public string idcurso { get; set; }
        public string CantiItems { get; set; }
    }
}
