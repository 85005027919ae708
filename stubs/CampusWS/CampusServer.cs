// The endpoints of the stand-in campus web service (POST /WSUBOAppMovil<Name>, form fields, JSON
// arrays keyed by the DataMember names of the app's models) and of the intranet download page.
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.AspNetCore.WebUtilities;

namespace CampusWS;

public static class CampusServer
{
    const string Dmy = "dd-MM-yyyy HH:mm";   // the format LlamadasWS gives its serializer for lists
    const string Ymd = "yyyy-MM-dd";         // the format of Notificacion and the *Sel calls
    const string Sin = "Sin datos, el archivo ya no existe";

    static readonly JsonSerializerOptions JsonOut = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly string[] Categorias = { "", "Aviso", "Noticia", "Apunte", "Nota", "Aviso Video" };

    /// <summary>
    /// Builds the app (not started). args as on the command line (--urls ...; default
    /// http://127.0.0.1:8181). seedFile defaults to seed/seed.json beside the assembly.
    /// </summary>
    public static WebApplication Build(string[] args, string seedFile = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ApplicationName = typeof(CampusServer).Assembly.GetName().Name,
            ContentRootPath = AppContext.BaseDirectory
        });
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            builder.WebHost.UseUrls("http://127.0.0.1:8181");
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);

        var app = builder.Build();
        Map(app, Seed.Load(seedFile ?? Path.Combine(AppContext.BaseDirectory, "seed", "seed.json")));
        return app;
    }

    /// <summary>
    /// Builds and starts the service on url (port 0 picks a free port); the bound address is
    /// app.Urls.First(), e.g. "http://127.0.0.1:41234". Stop it with StopAsync/DisposeAsync.
    /// </summary>
    public static WebApplication Start(string url = "http://127.0.0.1:0", string seedFile = null)
    {
        var app = Build(new[] { "--urls", url }, seedFile);
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    static void Map(WebApplication app, Seed seed)
    {
        string v = seed.Versionapp;

        Post(app, seed, "Login", (a, f) => a == null
            ? new object[] { new { codigo = -1, mensaje = "Usuario o clave incorrecta" } }
            : new object[] { new { codigo = 1, mensaje = "OK", versionapp = v, carrera = a.Carrera, nombre = a.Nombre,
                nalumno = a.Nalumno, idpersona = a.Idpersona, rut = a.Rut, jornada = a.Jornada, codcarrera = a.Codcarrera } },
            anyCode: true);

        // The unread count: NotificacionCantidad for the badge (CantidadNotificaciones), NotificacionLeido for NotificacionesNoLeidas.
        foreach (var name in new[] { "NotificacionCantidad", "NotificacionLeido" })
            Post(app, seed, name, (a, f) => new object[] {
                new { codigo = 1, mensaje = "OK", noLeido = a.Notificaciones.Count(n => !n.Leido), versionapp = v } });

        Post(app, seed, "Noticias", (a, f) => seed.Noticias.Select(n => new {
            mensaje = "OK", titulo = n.Titulo, idcontenido = n.Idcontenido, archivo = n.Archivo, fuente = n.Fuente,
            resumen = n.Resumen, texto = n.Texto, autor = n.Autor, versionapp = v, codigo = "1",
            f_publicacion = n.Fecha.ToString(Dmy, CultureInfo.InvariantCulture) }), anyCode: true);

        Post(app, seed, "NoticiaSel", (a, f) =>
        {
            var n = seed.Noticias.FirstOrDefault(x => x.Idcontenido == f.GetValueOrDefault("idnoticia"));
            if (n == null)
                return new object[] { new { mensaje = Sin } };
            MarkRead(a, 2, n.Idcontenido);
            return new object[] { new { idnoticia = long.Parse(n.Idcontenido), titulo = n.Titulo, detalle = n.Resumen,
                fechahora = n.Fecha.ToString(Ymd, CultureInfo.InvariantCulture), versionapp = v, mensaje = "OK", urlimagen = n.Archivo } };
        }, anyCode: true);

        // LlamadasWS.Apuntes splits the reply on "],[" and strips "[[" and "]]": [[courses],[notes]].
        Post(app, seed, "Apuntes", (a, f) => new object[] {
            a.Cursos.Select(c => new { totapuntes = c.Apuntes.Count, codigo = 1, codclase = c.Codclase, periodo = c.Periodo,
                mensaje = "OK", fechaultimo = c.Apuntes.Count == 0 ? "" : c.Apuntes.Max(n => n.Fecha).ToString(Dmy, CultureInfo.InvariantCulture),
                idcurso = c.Idcurso, versionapp = v, nomclase = c.Nomclase, nomprofesor = c.Nomprofesor }),
            a.Cursos.SelectMany(c => c.Apuntes.Select(n => NoteRow(seed, c, n, Dmy))) },
            empty: new object[] { Array.Empty<object>(), Array.Empty<object>() });

        Post(app, seed, "ApunteSel", (a, f) =>
        {
            var hit = FindNote(a, f.GetValueOrDefault("idapunte"));
            if (hit.note == null)
                return new object[] { new { existe = 0, mensaje = Sin, idapunte = "0", titulo = "", tipoarchivo = "" } };
            MarkRead(a, 3, hit.note.Idapunte);
            return new object[] { NoteRow(seed, hit.course, hit.note, Ymd) };
        });

        Post(app, seed, "AsistenciaRes", (a, f) => a.Cursos.Select(c =>
        {
            var row = new Dictionary<string, object>
            {
                ["mensaje"] = "OK", ["idcurso"] = c.Idcurso.ToString(), ["nomclase"] = c.Nomclase,
                ["claseprof"] = c.Nomclase + " - " + c.Nomprofesor, ["nomperiodo"] = c.Periodo,
                ["clasesreg"] = c.Asistencia.Sum(m => m.Presente.Count + m.Ausente.Count).ToString(),
                ["versionapp"] = v, ["codigo"] = "1", ["nomprofesor"] = c.Nomprofesor
            };
            for (int i = 0; i < 5; i++)
                row["codmes" + (i + 1)] = i < c.Asistencia.Count ? c.Asistencia[i].Cod : "G";
            for (int i = 0; i < 5; i++)
                row["smes" + (i + 1)] = i < c.Asistencia.Count ? c.Asistencia[i].Mes : "";
            return row;
        }));

        Post(app, seed, "AsistenciaDetalle", (a, f) =>
        {
            var c = FindCourse(a, f.GetValueOrDefault("idcurso"));
            if (c == null)
                return Array.Empty<object>();
            return c.Asistencia.SelectMany(m =>
                m.Presente.Select(d => (d, asiste: "S")).Concat(m.Ausente.Select(d => (d, asiste: "N"))).OrderBy(x => x.d)
                 .Select(x => new { codigo = "1", mensaje = "OK", idcurso = c.Idcurso.ToString(), codclase = c.Codclase,
                     nomclase = c.Nomclase, mes_texto = m.Mes, num_dia = x.d.ToString(), asiste = x.asiste, versionapp = v }));
        });

        Post(app, seed, "NotasRes", (a, f) => a.Cursos.Select(c => new {
            codigo = 1, idcurso = c.Idcurso, mensaje = "OK", nomclase = c.Nomclase, nomperiodo = c.Periodo,
            nomprof = c.Nomprofesor, nota = Average(c), notatot = c.Notas.Count.ToString(), versionapp = v }));

        // MarkDetailActivity reads this one with Newtonsoft into Data.NotasDetalle.
        Post(app, seed, "NotasDetalle", (a, f) =>
        {
            var c = FindCourse(a, f.GetValueOrDefault("idcurso"));
            if (c == null)
                return Array.Empty<object>();
            return c.Notas.Select(g => new { codigo = "1", mensaje = "OK", nomclase = c.Nomclase,
                programacion = g.Nombre, porcentaje = g.Porcentaje, notap = g.Nota });
        });

        Post(app, seed, "NotaSel", (a, f) =>
        {
            string id = f.GetValueOrDefault("idnota");
            var c = a.Cursos.FirstOrDefault(x => x.Notas.Any(g => g.Idnota == id));
            if (c == null)
                return new object[] { new { existe = 0, mensaje = Sin } };
            var g = c.Notas.First(x => x.Idnota == id);
            MarkRead(a, 4, id);
            return new object[] { new { idcurso = c.Idcurso, idnota = g.Idnota, nomnota = g.Nombre, nomcurso = c.Nomclase,
                nota = (float)g.Nota, fechahora = g.Fecha.ToString(Ymd, CultureInfo.InvariantCulture), mensaje = "OK",
                codigo = "1", versionapp = v, existe = 1 } };
        });

        Post(app, seed, "Examenes", (a, f) => a.Cursos.Where(c => c.Examen != null).Select(c => new {
            sala_exa_rep = c.Examen.Salarep ?? "", nombre_clase = c.Nomclase, nomdocente = c.Nomprofesor,
            fecha_exa = c.Examen.Fecha.ToString(Dmy, CultureInfo.InvariantCulture),
            fecha_exa_rep = c.Examen.Fecharep?.ToString(Dmy, CultureInfo.InvariantCulture) ?? "",
            idcurso = c.Idcurso.ToString(), sala_exa = c.Examen.Sala, principal = c.Examen.Principal,
            notaexarep = c.Examen.Notarep ?? "", notaexa = c.Examen.Nota ?? "", nomperiodo = c.Periodo }));

        Post(app, seed, "Notificacion", (a, f) =>
        {
            int n = int.TryParse(f.GetValueOrDefault("cantidad"), out var k) ? k : a.Notificaciones.Count;
            return a.Notificaciones.Take(Math.Max(n, 0)).Select((x, i) => new {
                fecha = x.Fecha.ToString(Ymd, CultureInfo.InvariantCulture), titulo = x.Titulo, detalle = x.Detalle,
                estado = x.Leido ? "1" : "0", descripcion = x.Detalle, categoria = Categorias[x.Categoria],
                idcategoria = x.Categoria.ToString(), categoria_id_ref = x.Ref, idnotificacion = (i + 1).ToString() });
        });

        // The notice screens send the notification's categoria_id_ref.
        Post(app, seed, "AvisoSel", (a, f) => Notice(a, v, 1, f.GetValueOrDefault("idnotificacion")));
        Post(app, seed, "AvisoVidSel", (a, f) => Notice(a, v, 5, f.GetValueOrDefault("idAvisoVidSel")));

        // The intranet page that serves a note's file (NotesScreen, NotificaApuntesScreen).
        app.MapGet("/lib/apuntes/descargaapunte.php", (HttpRequest req) =>
        {
            var hit = FindNote(seed.Find(req.Query["codigo"]), req.Query["idapunte"]);
            string path = hit.note == null ? null : Path.Combine(seed.FilesDir, hit.note.Archivo);
            if (path == null || !File.Exists(path))
                return Results.NotFound();
            return Results.File(File.ReadAllBytes(path), MimeType(hit.note.Archivo), hit.note.Archivo);
        });
    }

    /// <summary>
    /// Maps POST /WSUBOAppMovil{name}: reads the form, finds the student by codigo and answers reply's
    /// JSON. An unknown code gets empty (an empty list) unless anyCode.
    /// </summary>
    static void Post(WebApplication app, Seed seed, string name, Func<Alumno, Dictionary<string, string>, object> reply,
        bool anyCode = false, object empty = null)
    {
        app.MapPost("/WSUBOAppMovil" + name, async (HttpRequest req) =>
        {
            var form = await ReadForm(req);
            var alumno = seed.Find(form.GetValueOrDefault("codigo"));
            object body = alumno == null && !anyCode ? empty ?? Array.Empty<object>() : reply(alumno, form);
            return Results.Text(JsonSerializer.Serialize(body, JsonOut), "application/json; charset=utf-8");
        });
    }

    /// <summary>
    /// The body is parsed as urlencoded whatever its Content-Type: MarkDetailActivity's RestSharp call
    /// labels its form body application/json.
    /// </summary>
    static async Task<Dictionary<string, string>> ReadForm(HttpRequest req)
    {
        using var reader = new StreamReader(req.Body, Encoding.UTF8);
        string text = await reader.ReadToEndAsync();
        var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var kv in QueryHelpers.ParseQuery(text))
            form[kv.Key] = kv.Value.ToString();
        return form;
    }

    static object NoteRow(Seed seed, Curso c, Apunte n, string dateFormat)
    {
        var file = new FileInfo(Path.Combine(seed.FilesDir, n.Archivo));
        return new
        {
            mensaje = n.Mensaje, fechahora = n.Fecha.ToString(dateFormat, CultureInfo.InvariantCulture), titulo = n.Titulo,
            tamano = file.Exists ? Size(file.Length) : "", idcurso = c.Idcurso,
            tipoarchivo = Path.GetExtension(n.Archivo).TrimStart('.').ToLowerInvariant(),
            versionapp = seed.Versionapp, nomarchivo = n.Archivo, idapunte = n.Idapunte, codigo = 1, existe = 1
        };
    }

    static object[] Notice(Alumno a, string v, int categoria, string id)
    {
        var x = a.Notificaciones.FirstOrDefault(n => n.Categoria == categoria && n.Ref == id);
        if (x == null)
            return new object[] { new { existe = 0, mensaje = Sin } };
        x.Leido = true;
        return new object[] { new { idnotificacion = long.Parse(x.Ref), nomcategoria = Categorias[categoria], titulo = x.Titulo,
            detalle = x.Detalle, fechahora = x.Fecha.ToString(Ymd, CultureInfo.InvariantCulture), estado = x.Leido ? "1" : "0",
            codigo = "1", versionapp = v, mensaje = "OK", url = x.Url, existe = 1 } };
    }

    /// <summary>
    /// A detail call shows the student's notification of that category and reference, so it is read
    /// from then on, in the list's estado and in the unread count.
    /// </summary>
    static void MarkRead(Alumno a, int categoria, string reference)
    {
        foreach (var x in a?.Notificaciones ?? new List<Notificacion>())
            if (x.Categoria == categoria && x.Ref == reference)
                x.Leido = true;
    }

    static Curso FindCourse(Alumno a, string idcurso) => a.Cursos.FirstOrDefault(c => c.Idcurso.ToString() == idcurso);

    static (Curso course, Apunte note) FindNote(Alumno a, string idapunte)
    {
        foreach (var c in a?.Cursos ?? new List<Curso>())
            foreach (var n in c.Apuntes)
                if (n.Idapunte == idapunte)
                    return (c, n);
        return (null, null);
    }

    /// <summary>Weighted average of the course's grades, one decimal.</summary>
    static decimal Average(Curso c)
    {
        int total = c.Notas.Sum(g => g.Porcentaje);
        return total == 0 ? 0m : Math.Round(c.Notas.Sum(g => g.Nota * g.Porcentaje) / total, 1);
    }

    static string Size(long bytes) => bytes < 1024 ? bytes + " B" : (bytes / 1024.0).ToString("0.#", CultureInfo.InvariantCulture) + " KB";

    static string MimeType(string file) => Path.GetExtension(file).ToLowerInvariant() switch
    {
        ".pdf" => "application/pdf",
        ".docx" => "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
        ".xlsx" => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
        ".zip" => "application/zip",
        _ => "application/octet-stream"
    };
}
