/*
 * Looks up interface text in a key=text table read from an embedded resource named after a region,
 * falling back to the en-US table. Only one table is cached at a time, and Table reloads whenever
 * the requested language differs from the cached one. get, which always asks for LANG, and
 * SetLang, which asks for its lang argument, therefore share that cache. SetLang uses reflection
 * to apply entries prefixed with a form type's name to that form's fields or string properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Code
{
    /// <summary>
    /// 界面语言。LANG 选语言表：嵌入资源 Code.Language.&lt;LANG&gt;.txt（src/Language），
    /// 没有该语言的表时用英文表 en-US。表的格式写在表文件的开头。
    /// </summary>
    public static class LanguageHelper
    {
        /// <summary>
        /// 当前语言（区域名，如 "en-US"），Program.Main 从 InstalledUICulture 设置。
        /// </summary>
        public static string LANG;

        //没有自己语言表的区域都用这张表
        private const string DefaultLang = "en-US";

        /// <summary>
        /// The language of the cached table, compared with the requested language on every lookup.
        /// </summary>
        private static string tableLang;
        private static Dictionary<string, string> table;

        /// <summary>
        /// 取 key 在当前语言表里的文本。表里没有的 key 原样返回，
        /// 与 LanguageSwitching.ObtainTranslation 对未知文字的处理一样。
        /// </summary>
        public static string get(string key)
        {
            string text;
            if (Table(LANG).TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }

        /// <summary>
        /// 按 lang 的语言表设置窗体的文字：表中 "窗体类型名.字段名" 的文本写到该字段的控件、
        /// 菜单项或列头上，"窗体类型名.属性名"（Text、TabText）写到窗体自己的属性上。
        /// isMain：主窗体的调用，把 lang 定为整个程序的语言；Program.Main 在主窗体创建前
        /// 以 form == null 调用，此时只选定并读入语言表。
        /// </summary>
        public static void SetLang(string lang, Form form, Type formType, bool isMain = false)
        {
            if (isMain)
            {
                LANG = lang;
            }
            // Loading here also replaces the cache, so a lang other than LANG makes the next get
            // reload the LANG table.
            Dictionary<string, string> texts = Table(lang);
            if (form == null)
            {
                return;
            }
            // For form type BMainFrm, only keys starting with "BMainFrm." are used; in
            // BMainFrm.Text the remainder, Text, names the member.
            string prefix = formType.Name + ".";
            foreach (KeyValuePair<string, string> entry in texts)
            {
                if (!entry.Key.StartsWith(prefix, StringComparison.Ordinal))
                {
                    continue;
                }
                string name = entry.Key.Substring(prefix.Length);
                // Private and public instance fields are both searched, and a field is tried
                // before a property of the same name.
                FieldInfo field = formType.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    SetText(field.GetValue(form), entry.Value);
                    continue;
                }
                // Only a writable property of type string is set, so BMainFrm.Text sets the form's
                // caption.
                PropertyInfo property = formType.GetProperty(name, typeof(string));
                if (property != null && property.CanWrite)
                {
                    property.SetValue(form, entry.Value, null);
                }
            }
        }

        /// <summary>
        /// Values of any other type are ignored.
        /// </summary>
        private static void SetText(object item, string text)
        {
            if (item is Control)
            {
                ((Control)item).Text = text;
            }
            else if (item is ToolStripItem)
            {
                ((ToolStripItem)item).Text = text;
            }
            else if (item is ColumnHeader)
            {
                ((ColumnHeader)item).Text = text;
            }
        }

        //lang 的语言表，换了语言才重新读
        private static Dictionary<string, string> Table(string lang)
        {
            // A null cache or a different language triggers a full reload from the assembly.
            if (table == null || tableLang != lang)
            {
                table = Load(lang);
                tableLang = lang;
            }
            return table;
        }

        //读语言表：每行 key=text，空行和 # 开头的行跳过，text 里的 \n 是换行，同一 key 后面的行为准
        private static Dictionary<string, string> Load(string lang)
        {
            Assembly assembly = typeof(LanguageHelper).Assembly;
            // A language with no embedded table uses the en-US resource.
            Stream stream = assembly.GetManifestResourceStream("Code.Language." + lang + ".txt")
                ?? assembly.GetManifestResourceStream("Code.Language." + DefaultLang + ".txt");
            Dictionary<string, string> texts = new Dictionary<string, string>();
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int index = line.IndexOf('=');
                    // index <= 0 skips lines without '=' and lines that start with it. For
                    // "BMainFrm.Text = Meeting" the key is BMainFrm.Text and the text is "
                    // Meeting", because only the key is trimmed.
                    if (line.StartsWith("#") || index <= 0)
                    {
                        continue;
                    }
                    // Assigning by indexer lets a later duplicate key override an earlier one, and
                    // a literal backslash-n in the text becomes a line break.
                    texts[line.Substring(0, index).Trim()] = line.Substring(index + 1).Replace("\\n", "\n");
                }
            }
            return texts;
        }
    }
}
