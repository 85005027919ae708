// The seed data of the stand-in campus web service: students with their courses, notes (files under
// seed/files), attendance, grades, exams and notifications, plus the public news. Read once from
// seed/seed.json beside the assembly.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace CampusWS;

public class Seed
{
    public string Versionapp { get; set; }
    public List<Noticia> Noticias { get; set; } = new();
    public List<Alumno> Alumnos { get; set; } = new();
    /// <summary>Folder holding the note files (seed/files).</summary>
    public string FilesDir { get; set; }

    public static Seed Load(string path)
    {
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip };
        var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(path), options);
        seed.FilesDir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), "files");
        return seed;
    }

    /// <summary>
    /// The daily code the app sends as codigo: MD5(MD5(user) + MD5(password) + yyyyMMdd), lowercase hex
    /// (MainActivity builds MD5(user)+MD5(password), Hash.HashUser adds the date).
    /// </summary>
    public static string DailyCode(string user, string password, DateTime day)
        => Md5(Md5(user) + Md5(password) + day.ToString("yyyyMMdd", CultureInfo.InvariantCulture));

    static string Md5(string text) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));

    /// <summary>
    /// The student whose code for today (or yesterday, for a session that crosses midnight) is codigo;
    /// null when none.
    /// </summary>
    public Alumno Find(string codigo)
    {
        if (string.IsNullOrEmpty(codigo))
            return null;
        var today = DateTime.Now;
        return Alumnos.FirstOrDefault(a =>
            string.Equals(DailyCode(a.User, a.Password, today), codigo, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(DailyCode(a.User, a.Password, today.AddDays(-1)), codigo, StringComparison.OrdinalIgnoreCase));
    }
}

public class Noticia
{
    public string Idcontenido { get; set; }
    public DateTime Fecha { get; set; }
    public string Titulo { get; set; }
    public string Resumen { get; set; }
    public string Texto { get; set; }
    public string Archivo { get; set; }
    public string Fuente { get; set; }
    public string Autor { get; set; }
}

public class Alumno
{
    public string User { get; set; }
    public string Password { get; set; }
    public string Nombre { get; set; }
    public string Carrera { get; set; }
    public long Nalumno { get; set; }
    public long Idpersona { get; set; }
    public string Rut { get; set; }
    public string Jornada { get; set; }
    public string Codcarrera { get; set; }
    public List<Curso> Cursos { get; set; } = new();
    /// <summary>In list order; the service numbers them 1..N in idnotificacion.</summary>
    public List<Notificacion> Notificaciones { get; set; } = new();
}

public class Curso
{
    public long Idcurso { get; set; }
    public string Codclase { get; set; }
    public string Nomclase { get; set; }
    public string Nomprofesor { get; set; }
    public string Periodo { get; set; }
    public List<Apunte> Apuntes { get; set; } = new();
    /// <summary>Up to five months, each with its code R, A, V or G.</summary>
    public List<MesAsistencia> Asistencia { get; set; } = new();
    public List<NotaParcial> Notas { get; set; } = new();
    public Examen Examen { get; set; }
}

public class Apunte
{
    public string Idapunte { get; set; }
    public string Titulo { get; set; }
    public string Mensaje { get; set; }
    /// <summary>File name under seed/files; also the name the note is served under.</summary>
    public string Archivo { get; set; }
    public DateTime Fecha { get; set; }
}

public class MesAsistencia
{
    public string Mes { get; set; }
    public string Cod { get; set; }
    public List<int> Presente { get; set; } = new();
    public List<int> Ausente { get; set; } = new();
}

public class NotaParcial
{
    public string Idnota { get; set; }
    public string Nombre { get; set; }
    public int Porcentaje { get; set; }
    public decimal Nota { get; set; }
    public DateTime Fecha { get; set; }
}

public class Examen
{
    public DateTime Fecha { get; set; }
    public string Sala { get; set; }
    public string Nota { get; set; }
    public DateTime? Fecharep { get; set; }
    public string Salarep { get; set; }
    public string Notarep { get; set; }
    public string Principal { get; set; }
}

public class Notificacion
{
    /// <summary>1 notice, 2 news, 3 note, 4 grade, 5 video notice.</summary>
    public int Categoria { get; set; }
    /// <summary>Id of the notice, news item, note or grade it refers to (categoria_id_ref).</summary>
    public string Ref { get; set; }
    public string Titulo { get; set; }
    public string Detalle { get; set; }
    public DateTime Fecha { get; set; }
    public bool Leido { get; set; }
    public string Url { get; set; }
}
