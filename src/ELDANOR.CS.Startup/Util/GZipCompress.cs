/*
 * Downloads update files over HTTP and unpacks update packages into folders. A package is a GZip
 * stream of entries, each a name, an Int32 length and that many bytes. A subfolder travels as an
 * inner package whose name is a prefix plus the folder name. DeCompress writes out one level.
 * SearchFile then finds the inner packages it left behind, unpacks each into its own folder,
 * deletes it and repeats the search inside.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace ELDANOR.CS.Startup.Util
{
    /// <summary>
    /// 下载并解压更新包：GZip 流中依次为文件名、长度、内容；子文件夹是名为 ELDANOR_RAR_文件夹名 的内层包
    /// </summary>
    public class GZipCompress
    {
        /// <summary>
        /// 取地址上的文字
        /// </summary>
        public static string DownloadFile(string url)
        {
            // The body is read as UTF-8 text. Any failure propagates as a WebException.
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(url);
            }
        }

        /// <summary>
        /// 下载文件，服务器上没有该文件时返回 false
        /// </summary>
        public static bool DownloadFile(string url, string file)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, file);
                }
                return true;
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
            {
                return false;
            }
        }

        /// <summary>
        /// 把包解压到文件夹，包不存在或无法读取时返回 false
        /// </summary>
        public static bool DeCompress(string package, string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
                using (BinaryReader reader = new BinaryReader(new GZipStream(File.OpenRead(package), CompressionMode.Decompress)))
                {
                    try
                    {
                        // Entries carry no count, so reading runs until the stream ends. That
                        // EndOfStreamException marks a complete package.
                        while (true)
                        {
                            string name = reader.ReadString();
                            // The name is appended straight to folder, so folder must end with a
                            // separator.
                            File.WriteAllBytes(folder + name, reader.ReadBytes(reader.ReadInt32()));
                        }
                    }
                    catch (EndOfStreamException)
                    {
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, a non-GZip file or a path that cannot be
                // created, is logged and reported as false.
                MethodHelper.WriteLog(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 解开文件夹及其子文件夹中以 prefix 开头的内层包，并删除该包
        /// </summary>
        public static void SearchFile(string folder, string prefix)
        {
            foreach (string file in Directory.GetFiles(folder, prefix + "*", SearchOption.AllDirectories))
            {
                // For example, dir/x/ELDANOR_RAR_sub with prefix ELDANOR_RAR_ unpacks into
                // dir/x/sub/. The trailing separator is what DeCompress needs.
                string target = Path.Combine(Path.GetDirectoryName(file), Path.GetFileName(file).Substring(prefix.Length)) + Path.DirectorySeparatorChar;
                DeCompress(file, target);
                File.Delete(file);
                // The file list was taken before this package was unpacked. Inner packages it
                // produced are therefore only found by searching the new folder.
                SearchFile(target, prefix);
            }
        }
    }
}
