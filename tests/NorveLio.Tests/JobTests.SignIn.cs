// Job tests: launching, the welcome screen, signing in and out, the drawer.
// Each test drives the app on the device (TestApp) and checks the screen it prints.
using Xunit;

namespace NorveLio.Tests;

public partial class JobTests
{
    [Fact]
    public void WelcomeScreen_WithoutSignIn_ShowsPublicNewsAndOpensADetail()
    {
        // Without a sign-in the launcher opens the welcome screen, which lists the public news.
        using var app = new TestApp();
        Assert.Contains("== BeginScreenActivity", app.Screen);
        Assert.Contains("ListView #listView: 3 rows", app.Screen);
        Assert.Contains("TextView #textTitleNews: FERIA DE PRÁCTICAS PROFESIONALES", app.Screen);

        // Row 1 opens its detail; the subtitle joins the author and the publication time.
        var detail = app.Run("item listView 1");
        Assert.Contains("== NewsDetailScreen", detail);
        Assert.Contains("TextView #textViewTitle: NUEVA BIBLIOTECA ABRE SUS PUERTAS", detail);
        Assert.Contains("TextView #textViewSubtitle: EQUIPO BIBLIOTECA - 02-04-2025 12:30", detail);
        Assert.Contains("Salas de estudio grupal Préstamo de notebooks", detail);
    }

    [Fact]
    public void SignIn_WithRememberMe_NextLaunchGoesStraightToTheMenu()
    {
        // The first app signs in with remember-me and is disposed; the second one starts with
        // wipe: false on the same database and a new service, and must land directly on the menu.
        using (var first = new TestApp())
            Assert.Contains("== OptionMenu", first.SignIn(remember: true));

        using var app = new TestApp(wipe: false);
        Assert.Contains("== OptionMenu", app.Screen);
        Assert.Contains("TextView #nombre: ANA MARÍA ROJAS PÉREZ", app.Screen);
    }

    [Fact]
    public void SignIn_Good_ShowsMenuWithStudentNameNewsAndUnreadBadge()
    {
        using var app = new TestApp();
        // Uses the second seed account, not the default one, so the name, career and badge are
        // that account's.
        var menu = app.SignIn("benjamin.soto", "Soto.4321");
        Assert.Contains("== OptionMenu", menu);
        Assert.Contains("TextView #nombre: BENJAMÍN SOTO LAGOS", menu);
        Assert.Contains("TextView #carrera: PSICOLOGÍA", menu);
        // Benjamín has 2 unread notifications in the seed (Ana has 4).
        Assert.Contains("TextView #notification_count: 2", menu);
        // The menu lists three news items of its own.
        Assert.Contains("ListView #lista: 3 rows", menu);
        Assert.Contains("TextView #textTitleNews: INICIO DEL AÑO ACADÉMICO 2025", menu);
    }

    [Fact]
    public void SignIn_WrongPassword_ShowsServiceMessageClearsFieldsAndStoresNothing()
    {
        using (var first = new TestApp())
        {
            // Remember me checked: the app writes the sign-in before it reads the reply, so it must remove it again.
            var screen = first.SignIn("ana.rojas", "Campus2024", remember: true);
            // The screen stays on sign-in, and the fields show only their hints in parentheses, so
            // both were cleared.
            Assert.Contains("== MainActivity", screen);
            Assert.Contains("Toast: Usuario o clave incorrecta", screen);
            Assert.Contains("EditText #Username: (Usuario)", screen);
            Assert.Contains("EditText #Password: (Contraseña)", screen);
        }

        // A relaunch without wiping must open the welcome screen, which proves the rejected
        // sign-in was not kept.
        using var app = new TestApp(wipe: false);
        Assert.Contains("== BeginScreenActivity", app.Screen);
    }

    [Fact]
    public void SignIn_EmptyPassword_DoesNothing()
    {
        using var app = new TestApp();
        // The password is never typed; tapping the login button keeps the screen and the typed
        // user name, and no toast appears, so no service reply is shown.
        var screen = app.Run("tap buttonLogin", "type Username ana.rojas", "tap MyButton");
        Assert.Contains("== MainActivity", screen);
        Assert.Contains("EditText #Username: ana.rojas", screen);
        Assert.DoesNotContain("Toast:", screen);
    }

    [Fact]
    public void PasswordRecovery_OpensTheIntranetPageInTheBrowser()
    {
        using var app = new TestApp();
        var screen = app.Run("tap buttonLogin", "tap buttonContrasena", "tap buttonOlvidopass");
        Assert.Contains("== PwdRecoverActivity", screen);
        // Keeps only the VIEW intent lines; exactly one must be fired, and it must point to the
        // recovery page.
        var opened = screen.Split('\n').Where(l => l.Contains("Intent: android.intent.action.VIEW")).ToArray();
        Assert.Equal(new[] { "Intent: android.intent.action.VIEW http://www.intranet.campus.example/indexintranet.php?_pagina=pwdolvido" }, opened);
    }

    [Fact]
    public void Drawer_OpensASectionAndReturnsToTheMainMenu()
    {
        using var app = new TestApp();
        app.SignIn();   // without remember me: the menu's data comes from the session, not the database
        // The drawer's courses entry opens the course list directly.
        var courses = app.Run("menu NavCourses");
        Assert.Contains("== CourseScreen", courses);
        Assert.Contains("TextView #textTitle: BASES DE DATOS", courses);

        // Back to the menu through the drawer, which must still show the session's name and
        // career.
        var menu = app.Run("menu NavMainMenu");
        Assert.Contains("== OptionMenu", menu);
        Assert.Contains("TextView #nombre: ANA MARÍA ROJAS PÉREZ", menu);
        Assert.Contains("TextView #carrera: INGENIERÍA CIVIL INFORMÁTICA", menu);
    }

    [Fact]
    public void Logout_ReturnsToSignInAndForgetsTheStoredSignIn()
    {
        using (var first = new TestApp())
        {
            first.SignIn(remember: true);
            // Logs out from the drawer after a remembered sign-in; the screen returns to the
            // sign-in form with its login button.
            var screen = first.Run("menu NavLogout");
            Assert.Contains("== MainActivity", screen);
            Assert.Contains("Button #MyButton: Ingresar", screen);
        }

        // A relaunch without wiping must open the welcome screen, so logging out removed the
        // stored sign-in.
        using var app = new TestApp(wipe: false);
        Assert.Contains("== BeginScreenActivity", app.Screen);
    }
}
