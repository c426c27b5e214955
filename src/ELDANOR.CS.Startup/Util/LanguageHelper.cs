/*
 * Maps message keys to the Chinese text shown in the launcher's forms and message boxes.
 */
using System.Collections.Generic;

namespace ELDANOR.CS.Startup.Util
{
    /// <summary>
    /// 界面与提示文字
    /// </summary>
    public class LanguageHelper
    {
        /// <summary>
        /// Keys are the names callers pass, for example the key given to
        /// MethodHelper.ELDANORMessage.
        /// </summary>
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "SystemSettings", "系统设置" },
            { "SystemAddress", "系统地址:" },
            { "Program", "程序:" },
            { "Save", "保存" },
            { "PowerOnSelfStart", "开机自启动" },
            { "UpdateELDANORVersion", "ELDANOR 版本更新" },
            { "Updating", "更新……" },
            { "Decompressing", "解压……" },
            { "UpdateComplete", "更新完成" },
            { "PleaseSelectFile", "请选择文件" },
            { "FileSelectionError", "文件选择错误" },
            { "Cancel", "更新已取消" },
            { "Abnormal", "更新异常" },
            { "SystemAddressNoEmpty", "系统地址不能为空" },
            { "InputCorrectSystemAddress", "请输入正确的系统地址" },
            { "InputCompleteSystemAddress", "请输入完整的系统地址" },
            { "ProgramAlreadyRunning", "程序已在运行" },
            { "ProgramUpdateException", "程序更新异常" },
            { "SystemAddressError", "系统地址错误" },
            { "TheServerAddressCannotBeEmpty", "服务器地址不能为空" }
        };

        /// <summary>
        /// 取键对应的文字，未知的键原样返回
        /// </summary>
        public static string Language(string key)
        {
            string text;
            // An unknown key comes back unchanged, so a missing entry shows its key rather than
            // failing.
            return Texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
