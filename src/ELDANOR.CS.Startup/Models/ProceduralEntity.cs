/*
 * Holds shortcut settings (LnkEntity) and per-program entries (ProceduralEntity), where each entry
 * pairs a category, a program name, a new file name, an optional service name and one LnkEntity.
 * InitEntity fills a ProceduralEntity from its arguments. InitEntityList uses it to build a fixed
 * list that holds exactly one entry, made from a single prepared LnkEntity.
 */
using System.Collections.Generic;

namespace ELDANOR.CS.Startup.Models
{
    /// <summary>
    /// Every string property is backed by a field that starts as an empty string, so an unset value
    /// reads as "" rather than null.
    /// </summary>
    public class LnkEntity
    {
        private string _lnkTName = "";
        public string lnkTName
        {
            get { return _lnkTName; }
            set { _lnkTName = value; }
        }

        private string _lnkName = "";
        public string lnkName
        {
            get { return _lnkName; }
            set { _lnkName = value; }
        }

        private string _lnkHotkey = "";
        public string lnkHotkey
        {
            get { return _lnkHotkey; }
            set { _lnkHotkey = value; }
        }

        private string _lnkDescription = "";
        public string lnkDescription
        {
            get { return _lnkDescription; }
            set { _lnkDescription = value; }
        }
    }

    public class ProceduralEntity
    {
        /// <summary>
        /// Unlike the string fields this has no initialiser, so LnkEntity stays null until
        /// InitEntity or the setter assigns it.
        /// </summary>
        private LnkEntity _LnkEntity;

        /// <summary>
        /// ServiceName defaults to an empty string when it is omitted. The lnk reference is stored
        /// as given, so the caller's LnkEntity instance is shared and not duplicated.
        /// </summary>
        public static ProceduralEntity InitEntity(string Category, string ProceduralName, string NewFileName,
            LnkEntity lnk, string ServiceName = "")
        {
            ProceduralEntity entity = new ProceduralEntity();
            entity.Category = Category;
            entity.ProceduralName = ProceduralName;
            entity.NewFileName = NewFileName;
            entity.LnkEntity = lnk;
            entity.ServiceName = ServiceName;

            return entity;
        }

        /// <summary>
        /// Each call returns a new list with one entry: category WMSLableProline, program
        /// ELDANORProline, an empty new file name and service name, and a shortcut with hotkey
        /// Ctrl+Shift+A.
        /// </summary>
        public static List<ProceduralEntity> InitEntityList()
        {
            List<ProceduralEntity> rtns = new List<ProceduralEntity>();
            LnkEntity lnk1 = new LnkEntity();
            lnk1.lnkTName = "ELDANOR";
            lnk1.lnkName = "ELDANOR4";
            lnk1.lnkHotkey = "Ctrl+Shift+A";
            lnk1.lnkDescription = "ELDANORProline";
            rtns.Add(InitEntity("WMSLableProline", "ELDANORProline", "", lnk1, ""));
            return rtns;
        }

        private string _Category = "";
        /// <summary>
        /// 类别
        /// </summary>
        public string Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private string _ProceduralName = "";
        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProceduralName
        {
            get { return _ProceduralName; }
            set { _ProceduralName = value; }
        }

        private string _NewFileName = "";
        /// <summary>
        /// 新的文件名
        /// </summary>
        public string NewFileName
        {
            get { return _NewFileName; }
            set { _NewFileName = value; }
        }

        /// <summary>
        /// 快捷方式信息
        /// </summary>
        public LnkEntity LnkEntity
        {
            get { return _LnkEntity; }
            set { _LnkEntity = value; }
        }

        private string _ServiceName="";
        /// <summary>
        /// 服务名称
        /// </summary>
        public string ServiceName
        {
            get { return _ServiceName; }
            set { _ServiceName = value; }
        }
    }
}
