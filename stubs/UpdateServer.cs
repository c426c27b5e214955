// Stand-in for the update server: serves a folder over HTTP on 127.0.0.1 (port on the command line).
// A ".rar" asked for whose folder (the same path less ".rar") is there is packed on the fly as the launcher
// unpacks it: a GZip stream of entries (name, length, bytes), a subfolder as an inner package named
// ELDANOR_RAR_<folder>. Other files are served as they are; anything else is 404.
using System.IO;
using System.IO.Compression;
using System.Net;

public class UpdateServer
{
    public static void Main(string[] args)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + args[1] + "/");
        listener.Start();
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string path = Path.Combine(args[0], WebUtility.UrlDecode(context.Request.Url.AbsolutePath).Trim('/'));
            string folder = path.EndsWith(".rar") ? path.Substring(0, path.Length - 4) : null;
            byte[] body = folder != null && Directory.Exists(folder) ? Pack(folder) : File.Exists(path) ? File.ReadAllBytes(path) : null;
            if (body == null)
                context.Response.StatusCode = 404;
            else
                context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public static byte[] Pack(string folder)
    {
        MemoryStream memory = new MemoryStream();
        using (BinaryWriter writer = new BinaryWriter(new GZipStream(memory, CompressionMode.Compress)))
        {
            foreach (string file in Directory.GetFiles(folder))
                Write(writer, Path.GetFileName(file), File.ReadAllBytes(file));
            foreach (string subfolder in Directory.GetDirectories(folder))
                Write(writer, "ELDANOR_RAR_" + Path.GetFileName(subfolder), Pack(subfolder));
        }
        return memory.ToArray();
    }

    private static void Write(BinaryWriter writer, string name, byte[] bytes)
    {
        writer.Write(name);
        writer.Write(bytes.Length);
        writer.Write(bytes);
    }
}
