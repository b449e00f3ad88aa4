/*
 * Writes DataTables to an Excel workbook whose format follows the target path's extension:
 * NewWorkbook picks HSSF for .xls and XSSF otherwise. export and exportCount both build their
 * sheets row by row through WriteRow and WriteRows, which write every value as text. Both end with
 * Save, which overwrites the target file.
 */
using System;
using System.Data;
using System.IO;
using Code;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Excel
{
    /// <summary>
    /// Excel 导出（NPOI）：文件扩展名为 .xls 时写 Excel 97-2003 格式，否则写 .xlsx
    /// </summary>
    public static class NPOIExcelFile
    {
        /// <summary>
        /// 导出一张表：第一行为 titles，其下为 dt 的各行
        /// </summary>
        public static void export(DataTable dt, string[] titles, string path)
        {
            IWorkbook book = NewWorkbook(path);
            ISheet sheet = book.CreateSheet("Sheet1");
            WriteRow(sheet, 0, titles);
            WriteRows(sheet, 1, dt);
            Save(book, path);
        }

        /// <summary>
        /// 导出表决、签到记录：明细表（第一行标题，第二行列名，其下明细）和统计表（第一行列名，其下统计）。
        /// anonymous：不记名记录，标题后注明
        /// </summary>
        public static void exportCount(DataTable detail, string[] detailHeaders, DataTable count, string[] countHeaders, string path,
            string title, string detailSheetName, string countSheetName, bool anonymous)
        {
            IWorkbook book = NewWorkbook(path);
            ISheet sheet = book.CreateSheet(detailSheetName);
            // For anonymous records, the localized not-marked-name text is appended to the title
            // after a space.
            WriteRow(sheet, 0, new[] { anonymous ? title + " " + LanguageHelper.get("sign_detail_frm_not_mark_name") : title });
            if (detailHeaders.Length > 1)
            {
                // The title cell is merged across all detail columns, so five headers give columns
                // 0 to 4; a single header needs no merge.
                sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, detailHeaders.Length - 1));
            }
            WriteRow(sheet, 1, detailHeaders);
            WriteRows(sheet, 2, detail);
            ISheet countSheet = book.CreateSheet(countSheetName);
            WriteRow(countSheet, 0, countHeaders);
            WriteRows(countSheet, 1, count);
            Save(book, path);
        }

        private static IWorkbook NewWorkbook(string path)
        {
            // The comparison ignores case, so .XLS also gives the old format; .xlsx and any other
            // extension give the .xlsx format.
            if (string.Equals(Path.GetExtension(path), ".xls", StringComparison.OrdinalIgnoreCase))
            {
                return new HSSFWorkbook();
            }
            return new XSSFWorkbook();
        }

        private static void WriteRow(ISheet sheet, int index, object[] values)
        {
            IRow row = sheet.CreateRow(index);
            for (int i = 0; i < values.Length; i++)
            {
                // Every value becomes a string cell; null becomes empty, and DBNull from a DataRow
                // also prints as empty.
                row.CreateCell(i).SetCellValue(values[i] == null ? "" : values[i].ToString());
            }
        }

        private static void WriteRows(ISheet sheet, int first, DataTable dt)
        {
            for (int r = 0; r < dt.Rows.Count; r++)
            {
                // Table row r goes to sheet row first + r, so with first 2 the table's first row
                // lands on the third sheet row.
                WriteRow(sheet, first + r, dt.Rows[r].ItemArray);
            }
        }

        private static void Save(IWorkbook book, string path)
        {
            // FileMode.Create replaces an existing file.
            using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                book.Write(file);
            }
        }
    }
}
