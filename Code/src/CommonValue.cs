/*
 * Names fixed strings for the root node and for the temporary, database and template folders,
 * shared as compile-time constants.
 */
namespace Code
{
    public class CommonValue
    {
        /// <summary>
        /// 根节点的名字
        /// </summary>
        public const string _RootName = "root";
        /// <summary>
        /// 临时文件文件夹名
        /// </summary>
        public const string _TmepFile = "Tempfile";
        public const string _DataBase = "database";
        public const string _TemplateFile = "templates";
    }
}
