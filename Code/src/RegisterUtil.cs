/*
 * Checks whether this installation is licensed, either by a registration code kept in the
 * local-machine registry or by a hardware key read through SoftKeyPWD. The result comes back as a
 * ValidObj. A registration code is decrypted with DESUtil and must begin with the last segment of
 * the machine's hardware UUID; CreateMachineCode encrypts that same segment as the machine code.
 * RegeditHasAndCompare validates a stored code without rewriting it, while CompareKeyIfTrueSet
 * validates a new code and by default stores it through RegeditUtil.write. ReadSoftKey needs
 * LoadSoftKey to have run first, because it uses the key object that call creates.
 */
using System;
using System.Management;
using System.Text.RegularExpressions;

namespace Code
{
    public class RegeditUtil
    {
        /// <summary>
        /// Opens the subkey read-only under HKEY_LOCAL_MACHINE and returns the value as text, or an
        /// empty string when the value is absent. Any failure, including a missing subkey
        /// (OpenSubKey then returns null), surfaces as the same generic exception.
        /// </summary>
        public static string read(string path, string key)
        {
            Microsoft.Win32.RegistryKey myreg = null;
            string result = string.Empty;
            try
            {
                myreg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, false);
                if (myreg.GetValue(key) != null)
                {
                    result = myreg.GetValue(key).ToString();
                }
                else
                {
                    myreg.Close();
                }

            }
            catch
            {
                throw new Exception("Read regedit fail！");
            }
            return result;

        }
        /// <summary>
        /// 写注册表，成功返回该注册表key的path
        /// </summary>
        /// <param name="mainPath"></param>
        /// <param name="subPath"></param>
        /// <param name="writeKey"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string write(string mainPath, string subPath, string writeKey, string value)
        {
            Microsoft.Win32.RegistryKey myreg = Microsoft.Win32.Registry.LocalMachine;
            myreg.CreateSubKey(mainPath); //创建
            // Opens mainPath writable, then creates or opens subPath beneath it; the value is
            // written to that key.
            Microsoft.Win32.RegistryKey key = myreg.OpenSubKey(mainPath, true).CreateSubKey(subPath);
            try
            {
                // Removes a child subkey named writeKey if one exists. The exception thrown when
                // none exists is ignored, so the write still goes ahead.
                key.DeleteSubKey(writeKey);
            }
            catch
            {
            }
            key.SetValue(writeKey, value);
            // key.Name is the full path starting with HKEY_LOCAL_MACHINE, and that path is what
            // the method returns.
            string _path = key.Name;
            myreg.Close();
            key.Close();
            return _path;
        }

        /// <summary>
        /// 判断是否是流
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static Boolean IsStream(String text)
        {
            return Regex.IsMatch(text, "http|rtmp|rtsp|rtp|srtp|srtcp|rtmps|mms|hls");
        }

    }

    /// <summary>
    /// Result of a licence check. IsValidSuccess is the verdict, ValidTime is set only for
    /// time-limited codes, and RoleList carries the role text taken from the code or the hardware
    /// key.
    /// </summary>
    public class ValidObj
    {
        private ValidEnum validType;
        public ValidEnum ValidType
        {
            get { return validType; }
            set { validType = value; }
        }
        public string RoleList { get; set; }
        private DateTime validTime;
        public DateTime ValidTime
        {
            get { return validTime; }
            set { validTime = value; }
        }
        private bool isValidSuccess;

        public bool IsValidSuccess
        {
            get { return isValidSuccess; }
            set { isValidSuccess = value; }
        }
    }
    public class RegisterUtil
    {
        private static readonly string REGISTER_KEY = "RegisterKey";
        private static readonly string REGISTER_LIMIT_TIME = "RegisterLimitTime";

        /// <summary>
        /// 32、64位系统的不同COM注册表路径
        /// </summary>
        private static string regeditPath = null;
        /// <summary>
        /// Chosen once and then cached: the Wow6432Node form on a 64-bit OS, otherwise the plain
        /// form. Both are relative to HKEY_LOCAL_MACHINE, as RegeditUtil.read uses them.
        /// </summary>
        public static string RegeditPath
        {
            get
            {
                if (string.IsNullOrEmpty(regeditPath))
                {
                    regeditPath = "SOFTWARE\\Wow6432Node\\TELMELOR\\DIG\\Setting";
                    if (!Environment.Is64BitOperatingSystem)
                    {
                        regeditPath = "SOFTWARE\\TELMELOR\\DIG\\Setting";
                    }
                }
                return regeditPath;
            }
        }

        private static SoftKeyPWD ytsoftkey;
        /// <summary>
        /// Passed unchanged with every hardware-key read, together with the KeyPath that
        /// LoadSoftKey fills in.
        /// </summary>
        private static string R_Hkey = "FFFFFFFF";
        private static string R_Lkey = "FFFFFFFF";
        private static string KeyPath = "";
        public static bool hasSoftKey = false;

        //加载注册加密锁
        public static void LoadSoftKey()
        {
            ytsoftkey = new SoftKeyPWD();
            // The code treats a 0 result as a key being present; KeyPath then holds its path for
            // ReadSoftKey.
            if (ytsoftkey.FindPort(0, ref KeyPath) == 0)
            {
                hasSoftKey = true;
            }
            else
            {
                hasSoftKey = false;
            }
        }
        //检测是否有注册加密锁
        public static ValidObj ReadSoftKey()
        {
            short len = 0;
            byte[] bcdstr = new byte[1];
            string str = "";
            short address = 0;

            // The byte at address 0 gives the length, and a string of that length is then read
            // from address 0. Any nonzero error code returns a failed result.
            int err = ytsoftkey.YReadEx(bcdstr, address, 1, R_Hkey, R_Lkey, KeyPath);
            len = bcdstr[0];
            if (err != 0)
            {
                return new ValidObj { IsValidSuccess = false };
            }

            err = ytsoftkey.YReadString(ref str, address, len, R_Hkey, R_Lkey, KeyPath);
            if (err != 0)
            {
                return new ValidObj { IsValidSuccess = false };
            }

            string decResult = ytsoftkey.StrDec(str.ToString(), "telmelor");
            // The decrypted text must start with a digit from 2 to 9, followed by any run of
            // digits, '/', '+', '(' or ')'. For example, 3//45 passes and becomes 3/45 below,
            // while 1/2 fails on its first digit.
            if (string.IsNullOrEmpty(decResult) || !Regex.IsMatch(decResult, "^[2-9]{1}[(\\d+/)]*[2-9]*$"))
            {
                return new ValidObj { IsValidSuccess = false };
            }
            //把多个连续/变成1个/
            decResult = Regex.Replace(decResult, "/{2,}", "/");
            return new ValidObj { IsValidSuccess = true, ValidType = ValidEnum.永久, RoleList = decResult };
        }

        /**
        * 生成机器码
        */
        public static string CreateMachineCode()
        {
            // This is the same UUID segment that CompareKeyIfTrueSet expects as the first field of
            // a decrypted registration code.
            return DESUtil.StringEncoder(getMyComputerUUID());
        }

        /**
         * 方法思路：取得计算机的UUID，判断有没有注册的Key，如果有注册的Key
         * 对比UUID，如果UUID无法解密UUID，或者对比出来不相同，
         * 视为注册不成功
         */
        public static ValidObj RegeditHasAndCompare()
        {
            string read_regedit = string.Empty;
            try
            {
                read_regedit = RegeditUtil.read(RegeditPath, REGISTER_KEY);//从注册表读取注册码
            }
            catch
            {
                read_regedit = string.Empty;
            }
            if (string.IsNullOrEmpty(read_regedit))
            {//判断注册表里面是否有值，为空表示还没注册
                return new ValidObj { IsValidSuccess = false };
            }
            // isSet is false here, so a code already in the registry is validated without being
            // written back.
            return CompareKeyIfTrueSet(read_regedit, false);
        }
        /// <summary>
        /// 注册，或者比较注册码是否问题后设置已注册,
        /// </summary>
        /// <param name="registerKey"></param>
        /// <returns>返回的是注册得到的角色组</returns>
        public static ValidObj CompareKeyIfTrueSet(string registerKey, bool isSet = true)
        {
            // Hyphens are removed before decryption, so AB-CD-EF is handled as ABCDEF; the
            // hyphen-free form is also what gets stored.
            registerKey = registerKey.Replace("-", "");
            string[] registerArr = DESUtil.StringDecder(registerKey).Split(',');
            if (registerArr.Length < 3)
            {
                return new ValidObj { IsValidSuccess = false };
            }
            if (getMyComputerUUID() == registerArr[0])
            {
                // Three fields are UUID segment, role list and a fixed marker string. Four fields
                // are UUID segment, date, role list and marker. Any other count fails.
                if (registerArr.Length == 3)
                {//如果这个注册码没有时间的话，表示无限制注册
                    if ("telmelor" == registerArr[2])
                    {
                        if (isSet)
                        {
                            RegeditUtil.write(@"SOFTWARE\TELMELOR\DIG", "Setting", REGISTER_KEY, registerKey);//将注册码写到注册表
                        }
                        return new ValidObj { IsValidSuccess = true, ValidType = ValidEnum.永久, RoleList = registerArr[1] };
                    }
                }
                else if (registerArr.Length == 4)
                {//如果这个注册码带有时间的话，表示限制时间注册
                    DateTime date = DateUtils.ConvertStringToDateTime(registerArr[1]);
                    if ("telmelor" == registerArr[3])
                    {
                        // The code is stored before the expiry test, so an expired but otherwise
                        // matching code is still written to the registry and reported with
                        // IsValidSuccess false.
                        if (isSet)
                        {
                            RegeditUtil.write(@"SOFTWARE\TELMELOR\DIG", "Setting", REGISTER_KEY, registerKey);//将注册码写到注册表
                        }
                        if (DateTime.Now > date)
                        {//获取时间如果是过期了，就返回过期
                            return new ValidObj { IsValidSuccess = false, ValidTime = date, ValidType = ValidEnum.时间限制验证, RoleList = registerArr[2] };
                        }
                        return new ValidObj { IsValidSuccess = true, ValidTime = date, ValidType = ValidEnum.时间限制验证, RoleList = registerArr[2] };
                    }
                }
            }
            return new ValidObj { IsValidSuccess = false };
        }

        /**
         * 获取机器的UUID
         */
        private static string getMyComputerUUID()
        {

            string UUID = null;
            using (var searcher = new ManagementObjectSearcher("select * from Win32_ComputerSystemProduct"))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    using (mo)
                    {
                        UUID = mo["UUID"].ToString();
                    }
                }
            }
            // Each returned object overwrites UUID, so the last one wins. No result or an empty
            // value gives the "dote" fallback.
            if (string.IsNullOrEmpty(UUID))
            {
                return "dote";
            }
            string result = "dote";
            try
            {
                // Keeps the text after the last hyphen. For AAAA-BBBB-CCCC, LastIndexOf gives 9,
                // so the substring starts at 10 and yields CCCC. With no hyphen, the start index
                // is 0 and the whole value is kept.
                int hyphenIndex = UUID.LastIndexOf('-') + 1;
                result = UUID.Substring(hyphenIndex, UUID.Length - hyphenIndex).Replace("-", string.Empty);
            }
            catch { };

            return result;
        }
    }
}
