namespace Excel
{
    /// <summary>
    /// Excel 文件版本：Excel8 为 .xls（Excel 97-2003），Excel12 为 .xlsx（Excel 2007 起）
    /// </summary>
    public static class ExcelVersion
    {
        public const string Excel8 = "Excel8";
        public const string Excel12 = "Excel12";
    }
}
