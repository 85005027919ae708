/*
 * Plain holder for one note row: text fields, an integer image resource id, and string id and file
 * type.
 */
namespace NorveLio.Models
{
    public class TableItemNotes
    {
        public string Heading { get; set; }
        public string SubHeading { get; set; }
        public string FechaCurso { get; set; }
        public int ImageResourceId { get; set; }
        public string IdApunte { get; set; }
        public string FileType { get; set; }
    }
}
