/*
 * Plain holder for one course row with five string values, the id and item count included.
 */
namespace NorveLio.Models
{
    public class TableItemCourses
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public string FechaCurso { get; set; }
        public string idcurso { get; set; }
        public string CantiItems { get; set; }
    }
}
