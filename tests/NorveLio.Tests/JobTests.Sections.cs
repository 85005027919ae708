// Job tests: the main menu's floating-menu sections, signed in as Ana (seed: stubs/CampusWS/seed/seed.json).
using System.Globalization;
using System.Text.Json;
using Xunit;

namespace NorveLio.Tests;

public partial class JobTests
{
    /// <summary>
    /// Builds a TestApp with a wiped database and signs in with TestApp.SignIn's default account
    /// and no remember-me, so the test starts on the main menu with nothing left from an earlier
    /// test; the caller owns the returned app and disposes it with using.
    /// </summary>
    static TestApp SignedIn()
    {
        var app = new TestApp();
        var menu = app.SignIn();
        // When sign-in does not reach OptionMenu, the app is disposed here before the assertion
        // throws, because the caller's using never receives the instance and the phone and
        // in-process service would otherwise stay alive.
        if (!menu.Contains("== OptionMenu")) app.Dispose();
        Assert.Contains("== OptionMenu", menu);
        return app;
    }

    /// <summary>From a screen with the drawer, logs out and signs in as Benjamín; returns the menu screen.</summary>
    static string SignInAsBenjamin(TestApp app)
    {
        app.Run("home", "menu NavLogout", "back");   // back from the sign-in screen: the welcome screen
        // This sign-in runs on the same phone and the same service instance, so whatever the
        // service kept from the first account, such as read notifications, is still there.
        var menu = app.SignIn("benjamin.soto", "Soto.4321");
        // The name check proves that the menu now shows the second account's data and not the
        // previous session's.
        Assert.Contains("TextView #nombre: BENJAMÍN SOTO LAGOS", menu);
        return menu;
    }

    [Fact]
    public void Courses_NotesGrid_NoteDownloadedAndOpenedWithItsType()
    {
        using var app = SignedIn();
        // Opens the courses section and then the notes button of its floating menu; the newline
        // and indent in the expected text require the teacher line to come right after the course
        // title.
        var courses = app.Run("tap menu_asignaturas", "tap fabDranotorClass");
        Assert.Contains("== CourseScreen", courses);
        Assert.Contains("TextView #textTitle: CÁLCULO II\n      TextView #textSubTitle: PAULA SILVA", courses);

        // Row 1 is the second course in the list; its notes grid holds two entries, and the
        // checked title is one of them.
        var notes = app.Run("item listView 1");
        Assert.Contains("== NotesScreen", notes);
        Assert.Contains("GridView #gridView: 2 rows", notes);
        Assert.Contains("TextView #Text: PLANILLA DE DATOS", notes);

        // Grid item 1 is downloaded into the device's Download folder and then opened through a
        // VIEW intent, which is read from the returned screen.
        var opened = app.Run("item gridView 1");
        var file = Path.Combine(TestApp.DownloadDir, "PLANILLA DE DATOS.XLSX");
        Assert.True(File.Exists(file), file + " was not downloaded");
        // The downloaded size must equal the size of the seed file the service serves, so a
        // partial or truncated download fails here.
        var served = new FileInfo(Path.Combine(AppContext.BaseDirectory, "seed", "files", "planilla_datos.xlsx")).Length;
        Assert.Equal(served, new FileInfo(file).Length);
        // Archivo gives .XLSX the Excel type (the service serves it as the OpenXML one).
        Assert.Contains("Intent: android.intent.action.VIEW file://", opened);
        // The file URI carries the space of the name as %20, followed by the MIME type that was
        // picked from the extension.
        Assert.Contains("PLANILLA%20DE%20DATOS.XLSX application/vnd.ms-excel", opened);
    }

    [Fact]
    public void Attendance_ListAndACourseDetailByDay()
    {
        using var app = SignedIn();
        // Same section as above, but through the attendance button of the floating menu.
        var list = app.Run("tap menu_asignaturas", "tap fabDranotorAssistance");
        Assert.Contains("== CourseScreenAssistance", list);
        // The absence icon must sit on the line right after the course name, which ties the icon
        // to that course's row.
        Assert.Contains("TextView #nombreclase: CÁLCULO II - PAULA SILVA\n      ImageView #img1: drawable/image_aus", list);

        // Row 0 opens a detail of 13 days; the expected block checks the month, day and status of
        // one day in that order.
        var detail = app.Run("item lista 0");
        Assert.Contains("== AssistanceDetailActivity", detail);
        Assert.Contains("TextView #textViewcurso: ASISTENCIA CURSO: PROGRAMACIÓN I", detail);
        Assert.Contains("ListView #listViewItems: 13 rows", detail);
        Assert.Contains("TextView #textMes: ABR\n    TextView #textDia: 10\n    TextView #textAsiste: Ausente", detail);
    }

    [Fact]
    public void Grades_ListAndACourseBreakdown()
    {
        using var app = SignedIn();
        // textView3 shows the course's grade next to its name.
        var list = app.Run("tap menu_asignaturas", "tap fabDranotorMarks");
        Assert.Contains("== CourseScreenMark", list);
        Assert.Contains("TextView #textView1: CÁLCULO II", list);
        Assert.Contains("TextView #textView3: 3.4", list);

        // Row 0's breakdown has three grades, each activity followed by its weight with a percent
        // sign.
        var detail = app.Run("item listView 0");
        Assert.Contains("== MarkDetailActivity", detail);
        Assert.Contains("TextView #textViewcurso: NOTAS CURSO: PROGRAMACIÓN I", detail);
        Assert.Contains("ListView #listViewItems: 3 rows", detail);
        Assert.Contains("TextView #textActividad: Certamen 2\n      TextView #txtViewPonderado: 30%", detail);

        // Benjamín's NEUROCIENCIAS has a single grade: it is shown too.
        SignInAsBenjamin(app);
        // Opens the marks list of the second account; its row 2 is the course with one grade, and
        // the count must be printed as the singular "1 row".
        var single = app.Run("tap menu_asignaturas", "tap fabDranotorMarks", "item listView 2");
        Assert.Contains("TextView #textViewcurso: NOTAS CURSO: NEUROCIENCIAS", single);
        Assert.Contains("ListView #listViewItems: 1 row", single);
    }

    [Fact]
    public void Exams_ShowTheResitWithItsOwnDate()
    {
        // Reads the seed file copied next to the test binaries, so the expected dates come from
        // the seed instead of being written a second time.
        using var seed = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed", "seed.json")));
        // First student, second course of the seed.
        var exam = seed.RootElement.GetProperty("alumnos")[0].GetProperty("cursos")[1].GetProperty("examen");   // Ana, CÁLCULO II
        // Formats a seed date the way the exam screen shows it, day-month-year and 24-hour time in
        // the invariant culture, so the expected text does not depend on the machine's locale.
        string Shown(string key) => exam.GetProperty(key).GetDateTime().ToString("dd-MM-yyyy HH:mm", CultureInfo.InvariantCulture);
        // The test proves something only if the two dates differ; otherwise a screen that showed
        // the exam date twice would also pass.
        Assert.NotEqual(Shown("fecha"), Shown("fecharep"));

        using var app = SignedIn();
        var screen = app.Run("tap menu_asignaturas", "tap fabDranotorExams");
        Assert.Contains("== ExamActivity", screen);
        Assert.Contains("TextView #textFechaExa: " + Shown("fecha"), screen);
        Assert.Contains("TextView #textFechaExaRep: " + Shown("fecharep"), screen);
        Assert.Contains("TextView #textNotaExaRep: 4.2", screen);
    }

    [Fact]
    public void News_ListAndADetail()
    {
        using var app = SignedIn();
        // News is reached through the other floating menu, menu_dranotor, and its fabDranotorNew
        // button.
        var list = app.Run("tap menu_dranotor", "tap fabDranotorNew");
        Assert.Contains("== NewsScreen", list);
        Assert.Contains("ListView #listView: 3 rows", list);

        // Row 2 is the third item; the subtitle joins the author and the publication time.
        var detail = app.Run("item listView 2");
        Assert.Contains("== NewsDetailScreen", detail);
        Assert.Contains("TextView #textViewTitle: FERIA DE PRÁCTICAS PROFESIONALES", detail);
        Assert.Contains("TextView #textViewSubtitle: PRENSA CAMPUS - 20-05-2025 09:15", detail);
        // The body is checked by a phrase from its text.
        Assert.Contains("Más de cuarenta empresas estarán en el gimnasio", detail);
        Assert.Contains("Analytics: Noticia Click {", detail);   // signed in: not "No Login"
    }

    [Fact]
    public void Notifications_EachCategoryOpensItsScreen()
    {
        using var app = SignedIn();
        // fabweb opens the notification list: 7 rows, with a badge of 4 unread ones.
        var list = app.Run("tap fabweb");
        Assert.Contains("== NotificationScreen", list);
        Assert.Contains("ListView #listView: 7 rows", list);
        Assert.Contains("TextView #textTitulo: Nuevo apunte: Planilla de datos", list);
        Assert.Contains("TextView #notification_count: 4", list);

        // Rows 0 to 4 each open a different screen type, chosen by the notification's category; a
        // "back" between them returns to the list.
        var notice = app.Run("item listView 0");
        Assert.Contains("== NotificaAvisosScreen", notice);
        Assert.Contains("TextView #txtDetalle: El viernes 21 de marzo no habrá clases", notice);

        var news = app.Run("back", "item listView 1");
        Assert.Contains("== NotificaNoticiaScreen", news);
        Assert.Contains("TextView #txtTituloNoticia: Nueva biblioteca abre sus puertas", news);

        var note = app.Run("back", "item listView 2");
        Assert.Contains("== NotificaApuntesScreen", note);
        Assert.Contains("TextView #txtMsg: Guía de ejercicios de la unidad 1", note);
        Assert.Contains("TextView #txtIdapunte: 1001", note);

        var grade = app.Run("back", "item listView 3");
        Assert.Contains("== NotificaNotaScreen", grade);
        Assert.Contains("TextView #txtNombreApunte: Certamen 2", grade);
        // The grade is printed with a decimal comma, unlike the marks screens, which show a
        // decimal point.
        Assert.Contains("TextView #txtNota: 3,8", grade);

        var video = app.Run("back", "item listView 4");
        Assert.Contains("== NotificaAvisoVideoScreen", video);
        Assert.Contains("TextView #txttitle: Video: bienvenida del rector", video);

        // Each unread one opened from the list lowers the badge, and the service keeps it read.
        var read = app.Run("back");
        Assert.Contains("TextView #notification_count: 0", read);
        // "No leída" is the unread label of a list row; none may remain.
        Assert.DoesNotContain("No leída", read);

        // Benjamín's notice has an empty link, so no link button; his video is on another site, its
        // address HTML-encoded in the player.
        SignInAsBenjamin(app);
        // On the second account, row 1 is a notice; the btnUrl button must not appear anywhere on
        // its screen.
        var noLink = app.Run("tap fabweb", "item listView 1");
        Assert.Contains("TextView #txtTituloAviso: Cambio de sala", noLink);
        Assert.DoesNotContain("#btnUrl", noLink);
        var otherSite = app.Run("back", "item listView 4");
        // The ampersand of the video's query string must appear as &amp; inside the player's src
        // attribute.
        Assert.Contains("src=\"https://videos.campus.example/ver?id=611&amp;calidad=alta\"", otherSite);
    }

    [Fact]
    public void Notifications_SwipeToNextAndPreviousThenBackToTheList()
    {
        using var app = SignedIn();
        // Row 0 is the notice; a swipe left shows the next notification and a swipe right the
        // previous one, each with its own toast.
        app.Run("tap fabweb", "item listView 0");

        var next = app.Run("swipe left");
        Assert.Contains("== NotificaNoticiaScreen", next);
        Assert.Contains("Toast: Notificación Siguiente >>", next);
        Assert.Contains("TextView #txtTituloNoticia: Nueva biblioteca abre sus puertas", next);

        var previous = app.Run("swipe right");
        Assert.Contains("== NotificaAvisosScreen", previous);
        Assert.Contains("Toast: << Notificación Anterior", previous);
        Assert.Contains("TextView #txtTituloAviso: Suspensión de clases", previous);

        // Back from a notification reached by swiping returns to the list, not to the notification
        // shown before the swipe.
        var list = app.Run("back");
        Assert.Contains("== NotificationScreen", list);
        Assert.Contains("ListView #listView: 7 rows", list);
    }

    [Fact]
    public void Gallery_ShowsTheCampusImages()
    {
        using var app = SignedIn();
        var screen = app.Run("tap menu_dranotor", "tap fabDranotorImage");
        Assert.Contains("== ImageGalleryActivity", screen);
        // The grid has 16 entries, and the image view shows a remote address rather than a
        // drawable.
        Assert.Contains("GridView #gridView: 16 rows", screen);
        Assert.Contains("ImageView #imageGallery: http://www.campus.example/appmobile/img/16min.jpg", screen);
    }

    [Fact]
    public void Map_ShowsTheCampusMap()
    {
        using var app = SignedIn();
        var screen = app.Run("tap menu_dranotor", "tap fabDranotorMap");
        Assert.Contains("== DranotorMapActivity", screen);
        // The map is a drawable resource, shown as is.
        Assert.Contains("ImageView #imageMap: drawable/mapacampus", screen);
    }
}
