/*
 * Holds launcher state shared through static fields and small helpers for messages, logging,
 * commands, file moves and desktop shortcuts. Messages use thisForm as owner and the text from
 * LanguageHelper. The log and shortcuts are based on the start folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ELDANOR.CS.Startup.Models;
using IWshRuntimeLibrary;

namespace ELDANOR.CS.Startup.Util
{
    public class MethodHelper
    {
        /// <summary>
        /// 提示框的所属窗体
        /// </summary>
        public static Form thisForm;
        public static List<ProceduralEntity> listPEntity;
        public static ProceduralEntity entity;
        /// <summary>
        /// 启动目录
        /// </summary>
        public static string _strPath = Application.StartupPath;

        /// <summary>
        /// The caption "ELDANOR" is what the launcher tests use to find this message box.
        /// </summary>
        public static void ELDANORMessage(string key)
        {
            MessageBox.Show(thisForm, LanguageHelper.Language(key), "ELDANOR");
        }

        public static void WriteLog(string text)
        {
            // Each line is prefixed with a local timestamp and appended to ELDANOR.log in the
            // start folder.
            File.AppendAllText(Path.Combine(_strPath, "ELDANOR.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine);
        }

        public static void ExecuteCmd(string command)
        {
            // Runs through cmd /c with no window and blocks until the command exits.
            using (Process process = Process.Start(new ProcessStartInfo("cmd.exe", "/c " + command) { UseShellExecute = false, CreateNoWindow = true }))
            {
                process.WaitForExit();
            }
        }

        public static void MoveFile(string from, string to)
        {
            // Copying with overwrite before deleting replaces any existing target.
            File.Copy(from, to, true);
            File.Delete(from);
        }

        /// <summary>
        /// 在桌面创建经由启动器打开程序的快捷方式
        /// </summary>
        public static void CreateWshShell(ProceduralEntity entity)
        {
            // The shortcut targets the launcher executable, not the program it starts. The name,
            // hotkey and description come from the entity's LnkEntity; for the first entity in the
            // tests these are ELDANOR4, Ctrl+Shift+A and ELDANORProline.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), entity.LnkEntity.lnkName + ".lnk");
            IWshShortcut shortcut = (IWshShortcut)new WshShell().CreateShortcut(path);
            shortcut.TargetPath = Application.ExecutablePath;
            shortcut.WorkingDirectory = _strPath;
            shortcut.Hotkey = entity.LnkEntity.lnkHotkey;
            shortcut.Description = entity.LnkEntity.lnkDescription;
            shortcut.Save();
        }
    }
}
