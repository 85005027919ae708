// Replacement of the campus web service (POST /WSUBOAppMovil...) and of the intranet download page
// (/lib/apuntes/descargaapunte.php) that the NorveLio app calls: a stand-in answering from
// seed/seed.json, not the real service. Start it with
//   dotnet run --project stubs/CampusWS -- --urls http://127.0.0.1:8181
// or in-process with CampusServer.Start("http://127.0.0.1:0").
namespace CampusWS;

public static class Program
{
    public static void Main(string[] args) => CampusServer.Build(args).Run();
}
