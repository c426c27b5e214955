/*
 * Reads and writes key=value lines in INI files by rewriting the whole file each time. A missing
 * file behaves as empty. Files live in the config folder under the start folder unless a folder is
 * given. FindKey locates a key inside a section, and every read and write goes through it.
 * IniSetReadValue combines a read and a write so that a default is stored on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ELDANOR.CS.Startup.Util
{
    /// <summary>
    /// 读写启动目录下 config 文件夹中的 INI 文件
    /// </summary>
    public class IniHelper
    {
        /// <summary>
        /// Ends with a separator because file names are appended to it directly.
        /// </summary>
        private static string ConfigFolder
        {
            get { return Path.Combine(MethodHelper._strPath, "config") + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// 读取键值，没有时返回空字符串
        /// </summary>
        public static string IniReadValue(string section, string key, string name = "Config")
        {
            List<string> lines = ReadLines(ConfigFolder + name + ".ini");
            int index = FindKey(lines, section, key);
            return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 写入键值，值为 null 时删除该键
        /// </summary>
        public static void IniWriteValue(string section, string key, string value, string name = "Config")
        {
            IniWriteValue(ConfigFolder, section, key, value, name);
        }

        public static void IniWriteValue(string folder, string section, string key, string value, string name)
        {
            string file = folder + name + ".ini";
            List<string> lines = ReadLines(file);
            int index = FindKey(lines, section, key);
            // An existing key is replaced in place or removed when value is null. A null value for
            // an absent key leaves the lines unchanged but still rewrites the file.
            if (index >= 0)
            {
                if (value == null) lines.RemoveAt(index);
                else lines[index] = key + "=" + value;
            }
            else if (value != null)
            {
                // A missing section is appended at the end of the file. The new key always goes
                // directly under the section header.
                int sectionIndex = lines.FindIndex(line => IsSection(line, section));
                if (sectionIndex < 0)
                {
                    lines.Add("[" + section + "]");
                    sectionIndex = lines.Count - 1;
                }
                lines.Insert(sectionIndex + 1, key + "=" + value);
            }
            // Creates the folder on first write, since it may not exist yet.
            Directory.CreateDirectory(folder);
            File.WriteAllLines(file, lines);
        }

        /// <summary>
        /// 读取键值，没有时写入默认值并返回默认值
        /// </summary>
        public static string IniSetReadValue(string section, string key, string defaultValue, string name)
        {
            string value = IniReadValue(section, key, name);
            // An empty stored value counts as absent, so the default overwrites it.
            if (value != "") return value;
            IniWriteValue(section, key, defaultValue, name);
            return defaultValue;
        }

        private static List<string> ReadLines(string file)
        {
            return File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
        }

        private static bool IsSection(string line, string section)
        {
            return line.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Section and key names match case-insensitively, and the first match wins. Each line
        /// starting with '[' opens or closes the section being searched.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                    inSection = IsSection(line, section);
                else if (inSection && line.Contains("=") && line.Split('=')[0].Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
