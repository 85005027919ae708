// Stand-in of Java.Util and Java.Nio.FileNio (Mono.Android): NorveLio imports these namespaces but calls nothing in them.
namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
    }
}

namespace Java.Nio.FileNio
{
    public static class Paths
    {
    }
}
