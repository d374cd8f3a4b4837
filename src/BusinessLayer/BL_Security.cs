using System.Collections.Generic;
using System.Data;
using DataAccessLayer;

namespace BusinessLayer
{
    /// <summary>
    /// The methods the logged-in user may call.
    /// </summary>
    public static class BL_Security
    {
        private static readonly HashSet<string> methods = new HashSet<string>();

        /// <summary>
        /// Loads the permissions of the user, its own and its group's.
        /// </summary>
        public static void SetUserType(long userId)
        {
            methods.Clear();
            foreach (DataRow row in new DL_General().Table("sp_GetUserMethods", DL_General.Parameters("@UserId", userId)).Rows)
                methods.Add(row[0].ToString());
        }

        public static bool IsValidUser(object methodId)
        {
            return methods.Contains(methodId.ToString());
        }
    }
}
