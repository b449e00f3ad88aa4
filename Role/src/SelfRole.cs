/*
 * Keeps one process-wide role string and checks menu roles against it; callers set RoleString on
 * the eagerly created instance, then call the static HasRole.
 */
using System;

namespace Role
{
    public class SelfRole
    {
        private static SelfRole mInstance = new SelfRole();

        /// <summary>
        /// 含有的角色字符串， 用 / 分割
        /// </summary>
        private string roleString = string.Empty;

        private SelfRole()
        {
        }
        public static SelfRole getInstance()
        {
            return mInstance;
        }

        public string RoleString
        {
            get { return roleString; }
            set { roleString = value; }
        }

        /// <summary>
        /// 判断是否有某个角色
        /// </summary>
        public static bool HasRole(MenuRole role)
        {
            int roleInt = (int)role;


            // Each '/'-separated part is parsed as an integer and compared with the role's value,
            // so "2/7/x" matches IC (7); non-numeric or empty parts are skipped, and an empty
            // string returns false.
            string[] splits = mInstance.RoleString.Split('/');
            foreach(var item in splits)
            {
                int temp = 0;
                if(int.TryParse(item, out temp)&&(temp==roleInt))
                {
                    return true;
                }

            }
            return false;
        }
        
    }
}
