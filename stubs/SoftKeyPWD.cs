// Stand-in for the USB licence dongle's SDK class (SoftKeyPWD, a vendor HID wrapper with native
// calls). No dongle exists here: every call reports that no key is present, so RegisterUtil falls
// back to the registration-code check.
namespace Code
{
    public class SoftKeyPWD
    {
        /// <summary>The SDK's "no key found" result; 0 would mean a key answered.</summary>
        private const int NO_KEY = -1;

        public int FindPort(int start, ref string keyPath)
        {
            keyPath = string.Empty;
            return NO_KEY;
        }

        public int YReadEx(byte[] buf, short address, short len, string hKey, string lKey, string keyPath)
        {
            return NO_KEY;
        }

        public int YReadString(ref string outString, short address, short len, string hKey, string lKey, string keyPath)
        {
            outString = string.Empty;
            return NO_KEY;
        }

        /// <summary>Nothing was read from a key, so there is nothing to decrypt.</summary>
        public string StrDec(string s, string key)
        {
            return string.Empty;
        }
    }
}
