// Stand-in for the Windows Script Host's WshShell COM object (IWshRuntimeLibrary), which Mono does not have:
// CreateShortcut gives a shortcut whose Save() writes its fields to the file as plain text lines.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string path)
        {
            return new WshShortcut(path);
        }
    }

    public class WshShortcut : IWshShortcut
    {
        public WshShortcut(string path)
        {
            FullName = path;
        }

        public string FullName { get; }
        public string Description { get; set; }
        public string Hotkey { get; set; }
        public string IconLocation { get; set; }
        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }

        public void Save()
        {
            File.WriteAllLines(FullName, new[] { "TargetPath=" + TargetPath, "WorkingDirectory=" + WorkingDirectory, "Hotkey=" + Hotkey, "Description=" + Description });
        }
    }
}
