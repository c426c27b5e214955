/*
 * Reads and writes values under SOFTWARE\Microsoft\Windows\CurrentVersion in the current user's
 * registry hive, registers an executable for start-up through the Run subkey, and records which
 * client category the running executable belongs to. Client categories are stored as value names
 * under an ELDANORClient subkey, and each one holds a comma-joined list of MD5 hashes of
 * executable paths. ClientRegedit appends to that list and GetClientCategory searches it. The
 * BySystem methods reach the same data through HKEY_USERS when the process runs as SYSTEM,
 * impersonating the active console user just long enough to read that user's SID. Most path
 * arguments are resolved through ConvertPath first.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;
using System.Web.Security;
using System.Windows.Forms;
using ELDANOR.CS.Startup;

namespace ELDANOR.CS.Startup.Util
{
    public class RegeditHelper
    {
        /// <summary>
        /// Base key that ConvertPath prefixes; IsRegeditItemExist looks for child keys directly
        /// beneath it.
        /// </summary>
        private static string RegeditItem = @"SOFTWARE\Microsoft\Windows\CurrentVersion";
        /// <summary>
        /// Root hive for every method outside the BySystem region; the BySystem methods use
        /// Registry.Users instead.
        /// </summary>
        private static RegistryKey rKey = Registry.CurrentUser;

        /// <summary>
        /// These native calls are used only by GetTokenAsCurrentUser and GetCurrentUserSID, to
        /// obtain and impersonate the console user's token.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "WTSGetActiveConsoleSessionId")]
        private static extern uint WTSGetActiveConsoleSessionId();

        [DllImport("Wtsapi32.dll", EntryPoint = "WTSQueryUserToken")]
        private static extern bool WTSQueryUserToken(uint sessionId, out IntPtr phToken);

        [DllImport("advapi32.DLL", EntryPoint = "ImpersonateLoggedOnUser")]
        private static extern bool ImpersonateLoggedOnUser(IntPtr intPtr);

        [DllImport("Kernel32.dll", EntryPoint = "CloseHandle")]
        private static extern void CloseHandle(IntPtr intPtr);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool RevertToSelf();

 
        /// <summary>
        /// Turns a relative path into one under RegeditItem; for example, Run becomes
        /// SOFTWARE\Microsoft\Windows\CurrentVersion\Run. The check upper-cases the path and strips
        /// leading backslashes before comparing it with RegeditItem plus a backslash. That check
        /// only decides whether the prefix is added; the path returned is built from the original
        /// argument, not from the trimmed or upper-cased copy.
        /// </summary>
        private static string ConvertPath(string path)
        {
            if (!path.ToUpper().TrimStart('\\').StartsWith(RegeditHelper.RegeditItem + @"\"))
            {
                path = RegeditHelper.RegeditItem + @"\" + path;
            }
            return path;
        }

        /// <summary>
        /// 判断子键是否存在
        /// </summary>
        public static bool IsRegeditItemExist(string name)
        {
            //项不存在
            bool blExist = false;
            using (RegistryKey key = rKey)
            {
                //判断对应的项名下是否存在键
                string[] items = key.OpenSubKey(RegeditItem).GetSubKeyNames();
                foreach (string item in items)
                {
                    // Only direct children of RegeditItem are compared, ignoring case under the
                    // current culture, so name must be a single key name such as Run and not a
                    // nested path.
                    if (item.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        blExist = true;
                        break;
                    }
                }
            }
            return blExist;
        }

        /// <summary>
        /// 判断注册表的item键是否存在
        /// </summary>
        public static bool IsRegeditKeyExist(string path, string name)
        {
            //key不存在
            bool blExist = false;
            using (RegistryKey key = rKey)
            {
                //对应的项名下的所有键
                string[] keys = key.OpenSubKey(ConvertPath(path)).GetValueNames();
                foreach (string k in keys)
                {
                    // This matches a value name, not a subkey, under the converted path, ignoring
                    // case under the current culture.
                    if (k.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        blExist = true;
                        break;
                    }
                }
            }
            return blExist;
        }

        /// <summary>
        /// 创建子项
        /// </summary>
        public static void CreateSubKey(string path)
        {
            using (RegistryKey key = rKey)
            {
                // RegistryKey.CreateSubKey opens the key if it already exists and creates any
                // missing intermediate keys, so repeated calls do no harm.
                key.CreateSubKey(ConvertPath(path));
            }
        }

        /// <summary>
        /// 删除子项
        /// </summary>
        public static void DeleteSubKey(string path)
        {
            using (RegistryKey key = rKey)
            {
                // Existence is checked by passing the raw path as a direct child name, while
                // deletion uses the converted path. Passing false stops DeleteSubKey from throwing
                // when the key is absent, but it still fails if the key has subkeys of its own.
                if (IsRegeditItemExist(path)) key.DeleteSubKey(ConvertPath(path), false);
            }
        }

        /// <summary>
        /// 写入键值
        /// </summary>
        /// <param name="name">键值名</param>
        /// <param name="value">键值</param>
        public static void SetValue(string path, string name, object value)
        {
            using (RegistryKey key = rKey)
            {
                //打开子项下的子项
                RegistryKey software = key.OpenSubKey(ConvertPath(path), true);
                // The key is opened writable and must already exist, for example via CreateSubKey,
                // because OpenSubKey returns null for a missing key. The registry value kind is
                // inferred from the runtime type of value, so a string is stored as REG_SZ.
                software.SetValue(name, value);
            }
        }

        /// <summary>
        /// 读取健值
        /// </summary>
        public static object ReadValue(string path, string name)
        {
            using (RegistryKey key = rKey)
            {
                path = ConvertPath(path);
                // The key is opened with full-control rights on the whole subtree. Null comes back
                // when the key is missing, and GetValue also returns null for a missing name, so
                // callers treat null as not found and fall back to ReadValueBySystem.
                RegistryKey software = key.OpenSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);

                if (software == null) return null;
                return software.GetValue(name);
            }
        }

        /// <summary>
        /// 读取注册表的所有健值
        /// </summary>
        public static string[] GetValueNames(string path)
        {
            using (RegistryKey key = rKey)
            {
                path = ConvertPath(path);

                // Returns null for a missing key and an empty array for a key with no values;
                // GetClientCategory relies on the null case to try GetValueNamesBySystem.
                RegistryKey software = key.OpenSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
                if (software == null) return null;
                return software.GetValueNames();
            }
        }

        /// <summary>
        /// 应用程序设为开机启动或开机不启动
        /// </summary>
        /// <param name="strPath">应用程序的路径</param>
        /// <param name="flag">true为开机启动，false为开机不启动</param>
        public static void RegistryApp(string strPath, string keyName, bool flag)
        {
            try
            {
                // A failed validation passes a message key to LanguageHelper.Language and returns
                // without touching the registry.
                if (string.IsNullOrEmpty(strPath))
                {
                    LanguageHelper.Language("PleaseSelectFile");
                    return;
                }
                //判断文件是*.exe类型文件
                if (!System.IO.Path.GetExtension(strPath).Equals(".exe", StringComparison.CurrentCultureIgnoreCase))
                {
                    LanguageHelper.Language("FileSelectionError");
                    return;
                }


                // Without an explicit name, the Run value is named after the file; for example,
                // C:\App\client.exe gives client.
                if (string.IsNullOrEmpty(keyName))
                    keyName = System.IO.Path.GetFileNameWithoutExtension(strPath);
                // A path to a missing file returns silently. Run is a direct child of RegeditItem,
                // so the existence check below passes the bare name. SelfStart is set to true in
                // the INI file only when Run has to be created.
                if (!System.IO.File.Exists(strPath)) return;
                ///Computer\HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Run
                string regPath = "Run";
                //判断对应的项(跟着的run项)下的键值是否存在,不存在则创建
                if (!IsRegeditItemExist(regPath))
                {
                    //默认添加            
                    CreateSubKey(regPath);

                    //写入自动启动标记至配置文件
                    IniHelper.IniWriteValue("ELDANORClient", "SelfStart", "true");
                }
                // Enabling writes a Run value whose data is the executable path followed by the -s
                // argument, then writes the SelfStart setting with null. Disabling opens Run
                // writable and removes the value, and the false argument suppresses an exception
                // if the value is absent.
                if (flag)
                {
                    SetValue(regPath, keyName, strPath + " -s");//只有参数值-s的时候才隐藏启动软件
                    //写入自动启动标记至配置文件
                    IniHelper.IniWriteValue("ELDANORClient", "SelfStart", null);
                }
                else
                    rKey.OpenSubKey(ConvertPath(regPath), true).DeleteValue(keyName, false);
            }
            catch (Exception ex)
            {
                // Any registry or INI failure is logged in full and its message is shown through
                // MethodHelper, so callers never see the exception.
                MethodHelper.WriteLog(ex.ToString());
                MethodHelper.ELDANORMessage(ex.Message);
            }
        }

        /// <summary>
        /// 记录客户端类型并设置开机启动
        /// </summary>
        public static void ClientRegedit(string value, bool blSelfStart)
        {
            ///取exe路径
            string path = Application.ExecutablePath;
            ///exe路径的MD5值
            string strvalue = FormsAuthentication.HashPasswordForStoringInConfigFile(path, "MD5");

            //判断对应的项下的键值是否存在,不存在则创建
            string key = "ELDANORClient";
            // The MD5 hex hash of the executable path identifies this install. It serves both as
            // the Run value name and as the entry appended to the client-category value.
            if (!RegeditHelper.IsRegeditItemExist(key)) RegeditHelper.CreateSubKey(key);

            //根据key的值查询原值，再拼接新值
            object orgValue = ReadValue(key, value);
            // The previous list is read before anything is written, first from the current user's
            // hive and then through HKEY_USERS. The second lookup returns an empty string rather
            // than null when it finds nothing or the process is not running as SYSTEM.
            if (orgValue == null)
                orgValue = ReadValueBySystem(key, value);
            // Self-start is set with the hash as the Run value name, before the hash is joined
            // with the old list.
            RegistryApp(path, strvalue, blSelfStart);//设置开机启动
            // Appending puts the newest hash first; for example, new hash B with existing A yields
            // B,A. When the fallback returned an empty string, the result is the hash followed by
            // a comma. No check is made for an existing copy, so calling twice stores the hash
            // twice.
            if (orgValue != null)
                strvalue += "," + orgValue.ToString();
            SetValue(key, value, strvalue);
        }

        /// <summary>
        /// 获取客户端类型
        /// </summary>
        public static string GetClientCategory()
        {
            // Each value name under ELDANORClient is a client category. The first name, in
            // enumeration order, whose data contains this executable's upper-cased MD5 hash is
            // returned. An empty string means there was no match or no key.
            string value = "ELDANORClient";
            string[] names = GetValueNames(value);
            if (names == null)
                names = GetValueNamesBySystem(value);
            if (names == null) return "";

            ///exe路径的MD5值
            string strvalue = FormsAuthentication.HashPasswordForStoringInConfigFile(Application.ExecutablePath, "MD5").ToUpper();
            foreach (string name in names)
            {
                object temp = ReadValue(value, name);
                if (temp == null)
                    temp = ReadValueBySystem(value, name);
                // Contains is a case-sensitive substring test against the stored comma-joined
                // list.
                if (temp != null && temp.ToString().Contains(strvalue))
                    return name;
            }
            return "";
        }

        //以指定用户身份修改注册表
        #region 以指定用户身份修改注册表
        public static bool IsRegeditItemExistBySystem(string name)//判断子键是否存在
        {
            //项不存在
            bool blExist = false;
            string CurrentUserSID = string.Empty;
            // This succeeds only when the process runs as SYSTEM with an active console user;
            // otherwise the method returns false without opening HKEY_USERS.
            if (GetCurrentUserSID(ref CurrentUserSID))//获取当前用户的SID
            {
                using (RegistryKey key = Registry.Users)
                {
                    // HKEY_USERS\<SID>\SOFTWARE\Microsoft\Windows\CurrentVersion is that user's
                    // view of RegeditItem. It is opened writable although only read here, and a
                    // missing key yields false.
                    RegistryKey rSubKey = key.OpenSubKey(CurrentUserSID + @"\" + RegeditItem, true);
                    if (rSubKey == null) return false;
                    //判断对应的项名下是否存在键
                    string[] items = rSubKey.GetSubKeyNames();
                    foreach (string item in items)
                    {
                        if (item.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            blExist = true;
                            break;
                        }
                    }
                }
            }
            return blExist;
        }
        public static string ReadValueBySystem(string path, string name)//读取健值
        {
            string CurrentUserSID = string.Empty;
            if (GetCurrentUserSID(ref CurrentUserSID))//获取当前用户的SID
            {
                using (RegistryKey key = Registry.Users)
                {
                    path = ConvertPath(path);//获取带文件名的路径
                    // The method returns the value as a string, or an empty string when the SID is
                    // unavailable or the key or value is missing; unlike ReadValue, it never
                    // returns null.
                    RegistryKey software = key.OpenSubKey(CurrentUserSID + @"\" + path, true);
                    if (software != null)
                    {
                        object value = software.GetValue(name);
                        if (value != null)
                        {
                            return value.ToString();
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Returns null when the SID is unavailable or the key is missing.
        /// </summary>
        public static string[] GetSubKeyNamesBySystem(string path)//读取注册表指定路径下的所有项
        {
            string CurrentUserSID = string.Empty;
            if (GetCurrentUserSID(ref CurrentUserSID))//获取当前用户的SID
            {
                using (RegistryKey key = Registry.Users)
                {
                    path = ConvertPath(path);//获取带文件名的路径

                    RegistryKey software = key.OpenSubKey(CurrentUserSID + @"\" + path, true);
                    if (software != null)
                    {
                        return software.GetSubKeyNames();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns null in the same cases as GetSubKeyNamesBySystem; GetClientCategory uses it as
        /// its fallback source of category names.
        /// </summary>
        public static string[] GetValueNamesBySystem(string path)//读取注册表的所有健值
        {
            string CurrentUserSID = string.Empty;
            if (GetCurrentUserSID(ref CurrentUserSID))//获取当前用户的SID
            {
                using (RegistryKey key = Registry.Users)
                {
                    path = ConvertPath(path);//获取带文件名的路径
                    RegistryKey software = key.OpenSubKey(CurrentUserSID + @"\" + path, true);
                    if (software != null)
                    {
                        return software.GetValueNames();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 以SYSTEM身份运行时，获取当前控制台会话用户的访问令牌
        /// </summary>
        private static IntPtr GetTokenAsCurrentUser()
        {
            // IntPtr.Zero is returned unless the process identity is NT AUTHORITY\SYSTEM, compared
            // case-insensitively.
            IntPtr ptr = IntPtr.Zero;
            string WindowsIdentityUserName = WindowsIdentity.GetCurrent().Name;//获取用户的标识名称
            if (string.Compare(@"NT AUTHORITY\SYSTEM", WindowsIdentityUserName, true) == 0)//判断
            {
                // Queries the token of the session attached to the physical console, not of any
                // remote session.
                WTSQueryUserToken(WTSGetActiveConsoleSessionId(), out ptr);
                return ptr;
            }
            return ptr;
        }
        /// <summary>
        /// 获取当前用户SID
        /// </summary>
        private static bool GetCurrentUserSID(ref string CurrentUserSID)
        {
            // Impersonation makes WindowsIdentity.GetCurrent report the console user, whose SID is
            // read before RevertToSelf returns the thread to SYSTEM. The token handle is closed
            // once impersonation has started.
            IntPtr ptr = GetTokenAsCurrentUser();
            if (ptr != IntPtr.Zero)
            {
                if (!ImpersonateLoggedOnUser(ptr)) return false;
                CloseHandle(ptr);
                WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
                CurrentUserSID = windowsIdentity.User.ToString();
                RevertToSelf();
                return true;
            }
            return false;
        }
        #endregion
    }
}
