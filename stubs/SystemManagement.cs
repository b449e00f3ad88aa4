// Stand-in for WMI (System.Management), which Mono does not implement: ManagementObjectSearcher.Get()
// throws there. RegisterUtil reads Win32_ComputerSystemProduct.UUID for the machine code; this
// answers that query from the machine's own DMI product UUID (/sys/class/dmi/id/product_uuid) or,
// where that is not readable, from /etc/machine-id written as a UUID. Other queries find nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    internal class ManagementObjectSearcher : IDisposable
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public List<ManagementObject> Get()
        {
            List<ManagementObject> result = new List<ManagementObject>();
            // Only the class name after "from" is read, so a where clause or a select list is
            // ignored, unlike WMI, which applies both; the one object returned carries only UUID,
            // while WMI's Win32_ComputerSystemProduct objects carry more properties.
            Match m = Regex.Match(queryString, @"from\s+(\w+)", RegexOptions.IgnoreCase);
            if (m.Success && m.Groups[1].Value.Equals("Win32_ComputerSystemProduct", StringComparison.OrdinalIgnoreCase))
            {
                string uuid = ReadMachineUuid();
                if (uuid != null)
                {
                    ManagementObject mo = new ManagementObject();
                    mo.properties["UUID"] = uuid;
                    result.Add(mo);
                }
            }
            return result;
        }

        private static string ReadMachineUuid()
        {
            foreach (string path in new[] { "/sys/class/dmi/id/product_uuid", "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                try
                {
                    string text = File.ReadAllText(path).Trim();
                    string hex = text.Replace("-", string.Empty);
                    if (Regex.IsMatch(hex, "^[0-9a-fA-F]{32}$"))
                    {
                        hex = hex.ToUpperInvariant();
                        return hex.Substring(0, 8) + "-" + hex.Substring(8, 4) + "-" + hex.Substring(12, 4) + "-"
                            + hex.Substring(16, 4) + "-" + hex.Substring(20);
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        public void Dispose()
        {
        }
    }

    internal class ManagementObject : IDisposable
    {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }

        public void Dispose()
        {
        }
    }
}
