// Stand-in of Java.IO (Mono.Android): File and the streams NorveLio's downloads use, over .NET files and streams.
using System;
using System.IO;

namespace Java.IO
{
    public class IOException : System.IO.IOException
    {
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }
        public File(string parent, string child) { Path = System.IO.Path.Combine(parent, child); }
        public File(File parent, string child) : this(parent.Path, child) { }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        /// <summary>
        /// Taken from the absolute path, so a bare name such as a.txt gives the working folder,
        /// where Java's getParent returns null.
        /// </summary>
        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath);
        public bool IsDirectory => Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public long Length() => System.IO.File.Exists(Path) ? new FileInfo(Path).Length : 0;
        public bool Mkdirs() { if (Directory.Exists(Path)) return false; Directory.CreateDirectory(Path); return true; }
        /// <summary>
        /// A non-empty folder throws IOException here, where Java's delete returns false.
        /// </summary>
        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            if (Directory.Exists(Path)) { Directory.Delete(Path); return true; }
            return false;
        }
        /// <summary>
        /// Both flags are ignored and permissions never change; the result only says whether the
        /// path exists.
        /// </summary>
        public bool SetReadable(bool readable) => Exists();
        public bool SetReadable(bool readable, bool ownerOnly) => Exists();

        public override string ToString() => Path;
    }

    // java.io.InputStream over a .NET stream: Read returns -1 at the end.
    public class InputStream : Java.Lang.Object
    {
        protected Stream BaseStream;
        public InputStream(Stream stream) { BaseStream = stream; }

        public virtual int Read()
        {
            return BaseStream.ReadByte();
        }

        public virtual int Read(byte[] b) => Read(b, 0, b.Length);

        public virtual int Read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            var n = BaseStream.Read(b, off, len);
            return n == 0 ? -1 : n;
        }

        /// <summary>
        /// Never overridden, so file and buffered streams give 0 here, unlike Java's, which count
        /// the bytes readable without blocking.
        /// </summary>
        public virtual int Available() => 0;
        public virtual void Close() => BaseStream.Dispose();
        public override void Dispose() => Close();
    }

    public class FilterInputStream : InputStream
    {
        public FilterInputStream(Stream stream) : base(stream) { }
    }

    public class BufferedInputStream : FilterInputStream
    {
        public BufferedInputStream(Stream stream) : base(new BufferedStream(stream)) { }
        public BufferedInputStream(Stream stream, int size) : base(new BufferedStream(stream, size)) { }
    }

    public class FileInputStream : InputStream
    {
        public FileInputStream(File file) : base(System.IO.File.OpenRead(file.Path)) { }
        public FileInputStream(string name) : base(System.IO.File.OpenRead(name)) { }
    }

    public class OutputStream : Java.Lang.Object
    {
        protected Stream BaseStream;
        public OutputStream(Stream stream) { BaseStream = stream; }

        public virtual void Write(int b) => BaseStream.WriteByte((byte)b);
        public virtual void Write(byte[] buffer) => BaseStream.Write(buffer, 0, buffer.Length);
        public virtual void Write(byte[] buffer, int offset, int count) => BaseStream.Write(buffer, offset, count);
        public virtual void Flush() => BaseStream.Flush();
        public virtual void Close() => BaseStream.Dispose();
        public override void Dispose() => Close();
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(File file) : this(file.Path) { }
        public FileOutputStream(string name) : base(Open(name, false)) { }
        public FileOutputStream(File file, bool append) : base(Open(file.Path, append)) { }

        static Stream Open(string name, bool append)
        {
            try { return new FileStream(name, append ? FileMode.Append : FileMode.Create, FileAccess.Write); }
            catch (DirectoryNotFoundException e) { throw new FileNotFoundException(name + ": open failed: ENOENT (" + e.Message + ")"); }
        }
    }
}
