namespace Code.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly-typed access to Resources.resx (base name Code.Properties.Resources). DataTemplete
    /// and root are the bytes of the two template databases that the build makes from
    /// DataTemplete.sql and root.sql; the B32System_Data_SQLite* entries are the served
    /// System.Data.SQLite assemblies that SQLiteDll writes beside the exe.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Code.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap 锁定
        {
            get { return (Bitmap)ResourceManager.GetObject("锁定"); }
        }

        internal static Bitmap 解锁
        {
            get { return (Bitmap)ResourceManager.GetObject("解锁"); }
        }

        internal static byte[] B32System_Data_SQLite
        {
            get { return (byte[])ResourceManager.GetObject("B32System_Data_SQLite"); }
        }

        internal static byte[] B32System_Data_SQLite_Linq
        {
            get { return (byte[])ResourceManager.GetObject("B32System_Data_SQLite_Linq"); }
        }

        internal static byte[] DataTemplete
        {
            get { return (byte[])ResourceManager.GetObject("DataTemplete"); }
        }

        internal static byte[] root
        {
            get { return (byte[])ResourceManager.GetObject("root"); }
        }
    }
}
