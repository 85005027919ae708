// Rule tests: the rules, branches and error paths the jobs rest on, each read from the app's code.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using Android.App;
using Android.Content;
using Android.Widget;
using Newtonsoft.Json;
using NorveLio.Classes;
using NorveLio.Data;
using NorveLio.Models;
using NorveLio.Security;
using NorveLio.Utilidades;
using Xunit;

namespace NorveLio.Tests;

/// <summary>
/// Most of these tests build a TestApp and call the app's classes directly, on its thread through
/// Host.Invoke; the others call a plain class or the database, with no phone.
/// </summary>
public class RuleTests
{
    // ana.rojas / Campus2025 of the seed, as MainActivity builds her codes.
    static readonly string UserCrypt = Hash.MD5Hash("ana.rojas") + Hash.MD5Hash("Campus2025");
    /// <summary>
    /// Day code = MD5 of UserCrypt followed by the date as eight digits; UserCrypt is two
    /// 32-character hex digests, so the hashed input has 72 characters.
    /// </summary>
    static string Code(DateTime day) => Hash.MD5Hash(UserCrypt + day.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
    /// <summary>
    /// Computed again on each read, so it follows the clock.
    /// </summary>
    static string DailyCode => Code(DateTime.Now);
    // A code of two days ago: the service (which still takes yesterday's) knows no student by it and answers empty lists.
    static string StaleCode => Code(DateTime.Now.AddDays(-2));

    /// <summary>
    /// Trims each line so that indented screen lines can be matched by exact text with
    /// Assert.Contains on the array.
    /// </summary>
    static string[] Lines(string screen) => screen.Split('\n').Select(l => l.Trim()).ToArray();

    static void NoCrash(string screen)
    {
        // Fails with the first crash line, which puts the crash text into the test's failure
        // message.
        var crash = Lines(screen).FirstOrDefault(l => l.StartsWith("App crashed"));
        if (crash != null) Assert.Fail(crash);
    }

    // Starts one of the app's activities from the current one, as the app's own intents do; returns the screen.
    static string Open(TestApp app, Type screen, string code, Action<Intent> extras = null)
    {
        // The intent is built and started on the app's thread from the current activity; the
        // extras callback adds screen-specific values before the start.
        Host.Invoke(() =>
        {
            var from = Host.Current;
            var intent = new Intent(from, screen).PutExtra("HASHUSER", code);
            extras?.Invoke(intent);
            from.StartActivity(intent);
        });
        // The "show" command returns the screen as it is once the new activity has started.
        return app.Run("show");
    }

    [Fact]
    public void HashUserIsTheMd5OfTheInputAndTheDateAsYyyyMMdd()
    {
        // Fixed digests pin the output format as 32 lowercase hexadecimal characters.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Hash.MD5Hash("abc"));
        Assert.Equal("4c882dcb24bcb1bc225391a602feca7c", Hash.MD5Hash("contraseña"));   // UTF-8, as the service hashes

        var before = DateTime.Now;
        // HashUser adds today's date to UserCrypt itself, so its result must match Code for the
        // day read before or after the call.
        var code = new Hash().HashUser(UserCrypt);
        var after = DateTime.Now;   // a run across midnight may see either day
        Assert.Contains(code, new[] { Code(before), Code(after) });
    }

    [Theory]
    [InlineData("apuntes/tema1.PDF", "application/pdf")]
    [InlineData("GUIA UNIDAD 1.docx", "application/msword")]
    [InlineData("planilla.XLSX", "application/vnd.ms-excel")]
    [InlineData("foto.png", "image/png")]
    [InlineData("pauta.zip", "*/*")]
    [InlineData("sin_extension", null)]
    public void TipoAplicacionGivesTheMimeTypeOfTheExtension(string file, string mime)
    {
        var archivo = new Archivo { Nomarchivo = file };
        if (mime == null)
            Assert.Throws<Exception>(() => archivo.TipoAplicacion());
        else
            Assert.Equal(mime, archivo.TipoAplicacion());
    }

    [Theory]
    [InlineData("pdf", Resource.Drawable.srcpdf96)]
    [InlineData("DOCX", Resource.Drawable.srcWord96)]
    [InlineData("pptx", Resource.Drawable.srcpowerpoint96)]
    [InlineData("xls", Resource.Drawable.srcexcel96)]
    [InlineData("rar", Resource.Drawable.srcrar96)]
    [InlineData(".pdf", Resource.Drawable.srcdefecto96)]   // the extension comes without its dot
    public void IdImagenArchivoGivesTheIconOfTheExtension(string extension, int icon)
    {
        // The extension is passed without its dot and in either case; with a dot it falls to the
        // default icon.
        Assert.Equal(icon, new Archivo().IdImagenArchivo(extension));
    }

    [Fact]
    public void ApuntesSplitsTheReplyIntoCoursesAndNotes()
    {
        using var app = new TestApp();
        // Each course's Totapuntes matches how many notes carry its Idcurso: two for 101, two for
        // 102, one for 103.
        var reply = new LlamadasWS(DailyCode).Apuntes();
        Assert.Equal(new[] { "PROGRAMACIÓN I", "CÁLCULO II", "BASES DE DATOS" }, reply.Cursos.Select(c => c.Nomclase));
        Assert.Equal(new[] { 2, 2, 1 }, reply.Cursos.Select(c => c.Totapuntes));
        Assert.Equal(new[] { "1001", "1002", "1003", "1004", "1005" }, reply.Apuntes.Select(n => n.Idapunte));
        Assert.Equal(new long[] { 101, 101, 102, 102, 103 }, reply.Apuntes.Select(n => n.Idcurso));
        // [[],[]]: no courses and no notes.
        Assert.Null(new LlamadasWS(StaleCode).Apuntes());
    }

    // ana.rojas has 7 notifications: the 1st a notice (category 1), the 7th a note (category 3).
    [Theory]
    [InlineData(0, typeof(NotificaApuntesScreen), "7")]
    [InlineData(8, typeof(NotificaAvisosScreen), "1")]
    public void OpenNotificationAtSlideWrapsAroundTheList(int id, Type screen, string opened)
    {
        using var app = new TestApp();
        app.SignIn();
        app.Run("tap fabweb");
        // Serializes the list to JSON, the form that OpenNotificationAtSlide takes.
        var list = JsonConvert.SerializeObject(new LlamadasWS(DailyCode).Notificaciones(25));

        // With 7 notifications, position 0 opens the 7th and position 8 opens the 1st, so
        // positions just past either end wrap to the other end.
        Host.Invoke(() => new OpenNotification().OpenNotificationAtSlide(list, id, DailyCode, Host.Current));
        var shown = app.Run("show");

        NoCrash(shown);
        Assert.IsType(screen, Host.Current);
        Assert.Equal(opened, Host.Current.Intent.GetStringExtra("IDNOTIFICACION"));
    }

    [Theory]
    [InlineData(0, "swipe right")]   // the first one has no previous
    [InlineData(6, "swipe left")]    // the last one has no next
    public void SwipingPastAnEndOfTheNotificationsStaysWithAToast(int row, string swipe)
    {
        using var app = new TestApp();
        app.SignIn();
        app.Run("tap fabweb", "item listView " + row);
        // Keeps the current activity so the check can prove that the swipe started no new one.
        var before = Host.Current;

        var shown = app.Run(swipe);

        Assert.Contains("Toast: No hay más notificaciones", Lines(shown));
        Assert.Same(before, Host.Current);
        NoCrash(shown);
    }

    [Fact]
    public void CourseScreenCutsLongNamesTo20AndPadsCountsBelow10()
    {
        using var app = new TestApp();
        var courses = new Courses();
        // Inserted straight into the database; the BACKAPUNTE extra makes the screen show these
        // rows without the service.
        courses.Insert(new Courses { IdCurso = "1", NomClase = "Programación avanzada", NomProfesor = "Ana", TotApuntes = "7", Periodo = "2025", FechaUltimo = "" });
        courses.Insert(new Courses { IdCurso = "2", NomClase = "Taller de integrales", NomProfesor = "Luis", TotApuntes = "12", Periodo = "2025", FechaUltimo = "" });

        // As NotesScreen's back does: the stored courses, without a reload.
        var lines = Lines(Open(app, typeof(CourseScreen), DailyCode, i => i.PutExtra("BACKAPUNTE", true)));

        Assert.Contains("TextView #textTitle: PROGRAMACIÓN AVANZAD", lines);  // 21 characters: the first 20
        Assert.Contains("TextView #textTitle: TALLER DE INTEGRALES", lines);  // 20 characters: whole
        // A count of "7" is padded to "07"; "12" has two digits and stays as it is.
        Assert.Contains("TextView #textCantNotas: 07", lines);
        Assert.Contains("TextView #textCantNotas: 12", lines);
    }

    [Fact]
    public void NotesScreenCutsLongTitlesAndLeavesOutNotesWithoutAType()
    {
        using var app = new TestApp();
        new Courses().Insert(new Courses { IdCurso = "7", NomClase = "Cálculo II", NomProfesor = "Paula", TotApuntes = "3" });
        var notes = new Notes();
        notes.Insert(new Notes { IdCurso = "7", IdApunte = "1", Titulo = "Ejercicios resueltos 2", TipoArchivo = "pdf" });
        notes.Insert(new Notes { IdCurso = "7", IdApunte = "2", Titulo = "Sin tipo", TipoArchivo = "" });
        notes.Insert(new Notes { IdCurso = "7", IdApunte = "3", Titulo = "Planilla de datos", TipoArchivo = "txt" });

        // The screen receives course 7's id and shows that course's stored notes.
        var shown = Open(app, typeof(NotesScreen), DailyCode, i => i.PutExtra("IDCURSO", "7"));
        var lines = Lines(shown);

        // Only 2 of the 3 notes appear: the one with an empty TipoArchivo is left out.
        Assert.Contains("GridView #gridView: 2 rows", lines);
        Assert.Contains("TextView #Text: EJERCICIOS RESUELTOS...", lines);   // 22 characters: the first 20 and "..."
        Assert.Contains("ImageView #Image: mipmap/pdf_80", lines);
        Assert.Contains("TextView #Text: PLANILLA DE DATOS", lines);
        Assert.Contains("ImageView #Image: mipmap/arch", lines);              // any other type: the generic icon
        Assert.DoesNotContain("SIN TIPO", shown);
    }

    [Fact]
    public void NewsSummariesOf150CharactersOrMoreAreCutTo150AndAnEllipsis()
    {
        using var app = new TestApp();   // the welcome screen loads the news, once per session
        // "resumen.. " has 10 characters, repeated 15 times gives 150; s149 is one shorter, so the
        // two summaries sit on either side of the cut.
        var s150 = string.Concat(Enumerable.Repeat("resumen.. ", 15));
        var s149 = s150.Substring(0, 149);
        var news = new News();
        news.Insert(new News { idcontenido = "9001", titulo = "Largo", f_publicacion = "01-06-2025 10:00", resumen = s150 });
        news.Insert(new News { idcontenido = "9002", titulo = "Casi", f_publicacion = "02-06-2025 10:00", resumen = s149 });

        void Check(string screen)
        {
            // A 150-character summary keeps all 150 characters and gains "..."; a 149-character
            // one is shown unchanged.
            Assert.Contains("TextView #textNewsShort: " + s150 + "...", Lines(screen));
            Assert.Contains("TextView #textNewsShort: " + s149, Lines(screen));
        }
        // The welcome screen was built before the inserts; its FinProceso runs on the app's thread
        // before the screen is read again.
        Host.Invoke(() => ((ActivityDRANOTORBase)Host.Current).FinProceso());
        // The same rule must hold on all three screens that list news.
        Check(app.Run("show"));                                       // BeginScreenActivity
        Check(app.SignIn());                                          // OptionMenu
        Check(app.Run("tap menu_dranotor", "tap fabDranotorNew"));    // NewsScreen
    }

    [Fact]
    public void MainMenuListsASingleNewsItem()
    {
        using var app = new TestApp();
        var news = new News();
        // Deletes every stored news item but the first before sign-in, so the menu lists one and
        // must print the singular "1 row".
        foreach (var n in news.ListaNews().Skip(1)) news.Delete(n);

        var menu = app.SignIn();

        Assert.Contains("ListView #lista: 1 row", Lines(menu));
    }

    [Theory]
    [InlineData("4", 30, "4.0", "30%", Resource.Drawable.fondoicoaprob, Resource.Mipmap.Mark4n)]
    [InlineData("3.9", 0, "3.9", "", Resource.Drawable.fondoicorep, Resource.Mipmap.Mark25)]
    public void MarkAdaptersShowTheGradeWithItsIconAndWeight(string grade, int weight, string text, string weightText, int courseIcon, int detailIcon)
    {
        using var app = new TestApp();
        // Parsed with the invariant culture so that "3.9" reads the same on any machine.
        var nota = decimal.Parse(grade, CultureInfo.InvariantCulture);

        var (courseText, courseImg, detailText, detailImg, detailWeight) = Host.Invoke(() =>
        {
            // GetView with null convertView and parent builds a new row view from the adapter's
            // one item.
            var course = new CourseScreenAdapterMark(Host.Current, new List<TableItemMark> { new() { Heading = "CURSO", nota = nota } }).GetView(0, null, null);
            var detail = new MarkDetailActivityAdapter(Host.Current, new List<TableItemMarkDetail> { new() { programacion = "Certamen", notap = nota, porcentaje = weight } }).GetView(0, null, null);
            return (course.FindViewById<TextView>(Resource.Id.textView3).Text, course.FindViewById<ImageView>(Resource.Id.imageView1).ImageResourceId,
                detail.FindViewById<TextView>(Resource.Id.textNota).Text, detail.FindViewById<ImageView>(Resource.Id.imageNotas).ImageResourceId,
                detail.FindViewById<TextView>(Resource.Id.txtViewPonderado).Text);
        });

        // A grade of 4 gets fondoicoaprob and Mark4n and a grade of 3.9 gets fondoicorep and
        // Mark25, so the icons change between those two values; both grades are shown with one
        // decimal.
        Assert.Equal((text, courseIcon), (courseText, courseImg));
        // A weight of 30 is shown as "30%"; a weight of 0 leaves the text empty.
        Assert.Equal((text, detailIcon, weightText), (detailText, detailImg, detailWeight));
    }

    [Fact]
    public void BuscaLlaveGivesTheLastRowOfTheKeyOrAnEmptyOne()
    {
        // This test builds no TestApp, so the documents folder may not exist yet; creating it
        // first keeps Wipe's File.Delete from failing on a missing directory.
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify));
        TestApp.Wipe();
        var config = new ConfigVars();
        var last = new ConfigVars { Llave = "codigousr", Valor = "nuevo" };
        config.Insert(new ConfigVars { Llave = "codigousr", Valor = "viejo" });
        config.Insert(new ConfigVars { Llave = "loginobj", Valor = "[]" });
        config.Insert(last);

        // Two rows share the key codigousr; the one inserted last, with its Id, is returned.
        var found = config.BuscaLlave("codigousr");
        Assert.Equal((last.Id, "nuevo"), (found.Id, found.Valor));

        // A missing key returns an empty object with Id 0 and a null Valor, not null.
        var none = config.BuscaLlave("LASTUPD");
        Assert.Equal((0, null), (none.Id, none.Valor));
    }

    /// <summary>
    /// One string per stored row, read from the tables each screen's load writes; comparing two
    /// calls shows whether a load changed the stored rows, and every other screen type, here
    /// NewsScreen, falls to the news table.
    /// </summary>
    static List<string> Stored(Type screen)
    {
        if (screen == typeof(CourseScreen))
            return new Courses().ListaCursos().Select(c => c.NomClase + ": " + string.Join(", ", new Notes().BuscaApuntes(c.IdCurso).Select(n => n.Titulo))).ToList();
        if (screen == typeof(CourseScreenAssistance))
            return new Assistance().Lista().Select(a => a.nomclase + ": " + a.codmes1).ToList();
        if (screen == typeof(CourseScreenMark))
            return new Notas().Lista().Select(n => n.nomclase + ": " + n.nota).ToList();
        if (screen == typeof(ExamActivity))
            return new Exams().ListaExamenes().Select(e => e.nombre_clase + ": " + e.fecha_exa).ToList();
        return new News().ListaNews().Select(n => n.titulo).ToList();
    }

    // Each screen's Carga task, run as the screen runs it: first with the daily code (the rows are stored), then
    // when the service answers nothing: empty lists for a code it no longer knows; the news are public, so for
    // them no answer at all from a closed port (the phone offline).
    [Theory]
    [InlineData(typeof(CourseScreen), "listView")]
    [InlineData(typeof(CourseScreenAssistance), "lista")]
    [InlineData(typeof(CourseScreenMark), "listView")]
    [InlineData(typeof(ExamActivity), "listView")]
    [InlineData(typeof(NewsScreen), "listView")]
    public void CargaTaskKeepsTheStoredRowsWhenTheServiceAnswersNothing(Type screen, string list)
    {
        using var app = new TestApp();
        app.SignIn();
        // The first open with today's code fills the tables that Stored then reads.
        Open(app, screen, DailyCode);
        var stored = Stored(screen);
        Assert.NotEmpty(stored);
        void StillShown(string shown)
        {
            // The stored rows must be unchanged, and the list must still show exactly that many
            // rows.
            Assert.Equal(stored, Stored(screen));
            NoCrash(shown);
            Assert.Contains($"ListView #{list}: {stored.Count} rows", shown);
        }

        if (screen != typeof(NewsScreen))
        {
            // With a code two days old the service answers empty lists.
            StillShown(Open(app, screen, StaleCode));
            return;
        }

        // Vars.s_URLWS is static, so it is saved here and restored in finally; otherwise later
        // tests would call the closed port.
        var url = Vars.s_URLWS;
        try
        {
            ((GlobalSesion)Application.Context).Noticiascargadas = false;   // the news load once per session
            // Port 0 lets the system choose a free port; once the listener is stopped, connections
            // to that port are refused.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            Vars.s_URLWS = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();
            StillShown(Open(app, screen, DailyCode));
        }
        finally { Vars.s_URLWS = url; }
    }

    // A file name that leaves the Download folder is refused; a note the service no longer has fails (404):
    // both end with an error toast, nothing written and nothing opened.
    [Theory]
    [InlineData("../x", "1001")]
    [InlineData("borrada.pdf", "9999")]
    public void DownloadThatFailsShowsAnErrorAndOpensNothing(string file, string note)
    {
        using var app = new TestApp();
        // Builds the service's download address from today's code and the note id.
        var url = app.ServiceUrl + "/lib/apuntes/descargaapunte.php?codigo=" + DailyCode + "&idapunte=" + note;

        Host.Invoke(() => new DownloadFile(Host.Current, file).Execute(url));
        var shown = app.Run("show");

        NoCrash(shown);
        Assert.Contains("Toast: Ocurrio un error en la descarga", Lines(shown));
        Assert.DoesNotContain("Intent:", shown);
        // GetFullPath resolves "../x" to the folder above Download, where a write that left the
        // folder would land.
        Assert.False(File.Exists(Path.GetFullPath(Path.Combine(TestApp.DownloadDir, file))));
    }

    [Fact]
    public void MainMenuOpenedWithoutTheSessionCodeUsesTheStoredOne()
    {
        using var app = new TestApp();
        app.SignIn(remember: true);
        // Clears the session code that the sign-in set, while the remembered sign-in stays in the
        // database.
        Vars.c_usr = null;   // as after Android restarted the app's process

        app.Run("menu NavMainMenu", "item lista 0");

        Assert.IsType<NewsDetailScreen>(Host.Current);
        // The opened detail must still receive today's code, so the menu rebuilt it from the
        // stored sign-in.
        Assert.Equal(DailyCode, Host.Current.Intent.GetStringExtra("HASHUSER"));
    }
}
