/*
 * Reads Excel worksheets through OLE DB and either copies attendee details onto drawn seat shapes
 * or returns sign-in and vote records as a table. importExcelFile builds a SELECT over the
 * non-empty entries of the static excelColumnNames against the static sheetName. It then writes
 * each row's values onto the DrawRectangle in graphicsList whose MicID equals that row's first
 * column. ShowSignDetail builds a similar query from a fixed sign-in or vote column list and
 * returns the filled DataTable. Both methods report failures in a message box and return false or
 * null instead of throwing.
 */
using Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using Code;

namespace DrawTools
{
    class OfficeFileManage
    {
        //列名数组
        private string[] VoteDetailColumns = { "ID", "姓名", "表决" };
        /// <summary>
        /// The names become the SELECT list in this order, so each must match a header in the
        /// sheet's first row, because HDR=YES treats that row as column names.
        /// </summary>
        private string[] SignDetailColumns = { "ID", "姓名", "签到" };
        /// <summary>
        /// Read only by ShowSignDetail; importExcelFile reads the static sheetName instead.
        /// </summary>
        private string SheetNam = "Sheet1";

        public static string sheetName;
        /// <summary>
        /// Index 0 is the row key compared with MicID and must be non-empty. Indexes 1 to 8 feed
        /// personName, position, about, SeatID, nation, birthPlace, birthDay and graduateCollege in
        /// that order. A null or empty entry is left out of the query, and its field is not
        /// written.
        /// </summary>
        public static string[] excelColumnNames;//Item1为ID,Item2为姓名,Item3为职位,item4为简介,item5为座位号;
        /// <summary>
        /// Runs once before first use and sets nine slots, the exact indexes importExcelFile reads,
        /// with the last four null until a caller fills them.
        /// </summary>
        static OfficeFileManage()
        {
            excelColumnNames = new string[] { "ID", "姓名", "职位", "简介", "座位号",
                null, null, null, null };
            sheetName = "Sheet1";

        }

        RootNodeSingle m_RootNodeSingle = RootNodeSingle.GetInstance();

        /// <summary>
        /// 如果filenameurl是代表信息或议员名单使用此方法加载
        /// </summary>
        /// <param name="filenameurl">文件路径</param>
        /// <param name="version">文件版本</param>
        /// <param name="graphicsList">图形列表</param>
        /// <returns></returns>
        public bool importExcelFile(String filenameurl, string version, DrawTools.GraphicsList graphicsList)
        {
            try
            {
                string strConn = "";
                // If version matches neither constant, strConn stays empty and opening the
                // connection fails, which lands in the catch and returns false.
                if (version == ExcelVersion.Excel8)
                {
                    // IMEX=1 makes the Jet provider read mixed-type columns as text; the ACE
                    // string below does not set it.
                    strConn
                      = "Provider=Microsoft.Jet.OleDb.4.0;"
                      + "data source=" + filenameurl + ";"
                      //Excel的版本09年前Excel 8.0,09年后Excel 12.0 Xml
                      //HDR代表是否把第一行认为是标题加载进去
                      + "Extended Properties='Excel 8.0; HDR=YES; IMEX=1'";
                }
                if (version == ExcelVersion.Excel12)
                {
                    strConn
                         = "Provider=Microsoft.ACE.OLEDB.12.0;"
                         + "Data Source=" + filenameurl + ";"
                         + "Extended Properties='Excel 12.0 Xml;HDR=YES'";
                }

                //如果是代表信息或议员名单下面步骤取出数据
                string tableColumns = "";
                // Joins the usable names with commas, for example the defaults give
                // "ID,姓名,职位,简介,座位号,".
                for (int i = 0; i < excelColumnNames.Count(); i++)
                {
                    if (excelColumnNames[i] != null && excelColumnNames[i].Length > 0)
                    {
                        tableColumns += excelColumnNames[i] + ",";
                    }
                }
                // Drops the trailing comma, giving "select ID,姓名,职位,简介,座位号 from [Sheet1$]" for the
                // defaults. If every entry is null or empty, Remove(-1) throws and the import
                // fails through the catch.
                tableColumns = tableColumns.Remove(tableColumns.Length - 1);
                //加载数据
                string strExcel = string.Format("select {0} from [{1}$]", tableColumns, sheetName);


                using (OleDbConnection conn = new OleDbConnection(strConn))
                {
                conn.Open();
                DataSet ds = new DataSet();
                OleDbDataAdapter odda = new OleDbDataAdapter(strExcel, conn);
                // The named table is the only one filled, so Tables[0] below is this result.
                odda.Fill(ds, "代表信息");
                DrawRectangle dr = null;


                DataTable dt = ds.Tables[0];
                for (int q = 0; q < dt.Rows.Count; q++)
                {
                    // Rows with a blank key are skipped. A non-numeric key makes int.Parse throw,
                    // which stops the import, although rows already applied keep their values.
                    if (dt.Rows[q][excelColumnNames[0]].ToString().Length > 0)
                    {
                        // Scans from the end, so when several shapes share a MicID only the last
                        // one in the list is updated. A matched item that is not a DrawRectangle
                        // throws at the cast.
                        for (int j = graphicsList.Count - 1; j >= 0; j--)
                        {
                            if (graphicsList[j].MicID == int.Parse(dt.Rows[q][excelColumnNames[0]].ToString()))
                            {
                                dr = (DrawRectangle)graphicsList[j];
                                if (excelColumnNames[1] != null && excelColumnNames[1].Length > 0)
                                {
                                    dr.personName = dt.Rows[q][excelColumnNames[1]].ToString();
                                }
                                if (excelColumnNames[2] != null && excelColumnNames[2].Length > 0)
                                {
                                    dr.position = dt.Rows[q][excelColumnNames[2]].ToString();
                                }
                                if (excelColumnNames[3] != null && excelColumnNames[3].Length > 0)
                                {
                                    dr.about = dt.Rows[q][excelColumnNames[3]].ToString();
                                }
                                if (excelColumnNames[4] != null && excelColumnNames[4].Length > 0)
                                {
                                    dr.SeatID = dt.Rows[q][excelColumnNames[4]].ToString();
                                }
                                if (excelColumnNames[5] != null && excelColumnNames[5].Length > 0)
                                {
                                    dr.nation = dt.Rows[q][excelColumnNames[5]].ToString();
                                }
                                if (excelColumnNames[6] != null && excelColumnNames[6].Length > 0)
                                {
                                    dr.birthPlace = dt.Rows[q][excelColumnNames[6]].ToString();
                                }
                                if (excelColumnNames[7] != null && excelColumnNames[7].Length > 0)
                                {
                                    dr.birthDay = dt.Rows[q][excelColumnNames[7]].ToString();
                                }
                                if (excelColumnNames[8] != null && excelColumnNames[8].Length > 0)
                                {
                                    dr.graduateCollege = dt.Rows[q][excelColumnNames[8]].ToString();
                                }
                                // Stops after the first match. If the sheet repeats a key, later
                                // rows overwrite the fields written by earlier ones.
                                break;
                            }
                        }
                    }
                }
                ds.Dispose();

                // Returns true even when no row matched any shape.
                return true;
                }
            }
            catch (Exception ex)
            {
                // The localized text is a format string that receives the full exception text.
                MessageBox.Show(string.Format(LanguageHelper.get("office_file_manage_import_failure"), ex.ToString()), "Error",
                          MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// 读取签到或表决明细
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="version"></param>
        /// <param name="issign"></param>
        /// <returns></returns>
        public DataTable ShowSignDetail(string filename, string version, bool issign)
        {
            try
            {
                string strConn = "";
                if (version == ExcelVersion.Excel8)
                {
                    strConn
                      = "Provider=Microsoft.Jet.OleDb.4.0;"
                      + "data source=" + filename + ";"
                      + "Extended Properties='Excel 8.0; HDR=YES; IMEX=1'";
                }
                if (version == ExcelVersion.Excel12)
                {
                    strConn
                         = "Provider=Microsoft.ACE.OLEDB.12.0;"
                         + "Data Source=" + filename + ";"
                         + "Extended Properties='Excel 12.0 Xml;HDR=YES'";
                }
                //Excel不存在
                if (!System.IO.File.Exists(filename))
                {
                    // The path is checked only after the connection string is built but before
                    // anything is opened.
                    System.Windows.Forms.MessageBox.Show(filename, "not exist", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                //记录顺序
                string tableColumns = "";
                string strExcel;
                // issign selects the sign-in columns; false selects the vote columns.
                if (issign)//签到
                {
                    for (int i = 0; i < SignDetailColumns.Count(); i++)
                    {
                        if (SignDetailColumns[i] != null && SignDetailColumns[i].Length > 0)
                        {
                            tableColumns += SignDetailColumns[i] + ",";
                        }
                    }
                }
                else//表决
                {
                    for (int i = 0; i < VoteDetailColumns.Count(); i++)
                    {
                        if (VoteDetailColumns[i] != null && VoteDetailColumns[i].Length > 0)
                        {
                            tableColumns += VoteDetailColumns[i] + ",";
                        }
                    }
                }
                // Both column arrays are non-empty, so the Remove here always has a trailing comma
                // to strip.
                tableColumns = tableColumns.Remove(tableColumns.Length - 1);
                //加载数据
                strExcel = string.Format("select {0} from [{1}$]", tableColumns, SheetNam);
                using (OleDbConnection conn = new OleDbConnection(strConn))
                {
                if (conn.State == ConnectionState.Open)
                {
                    MessageBox.Show(LanguageHelper.get("office_file_manage_use_ing"), "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }
                conn.Open();

                DataSet ds = new DataSet();
                OleDbDataAdapter odda = new OleDbDataAdapter(strExcel, conn);
                // The DataSet is filled without a table name, so the result is Tables[0]. It stays
                // readable after the using block closes the connection.
                odda.Fill(ds);

                return ds.Tables[0];
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a header missing from the sheet, shows the raw exception
                // text and returns null.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                return null;
            }
        }
    }

}
