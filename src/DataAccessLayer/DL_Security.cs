/*
 * Wraps the stored procedures for accounts, groups, permissions, customer access and the login
 * log. Each method sends its parameters through the shared DL_General instance and returns a table
 * or a success flag. The login, add-user, update and password-change paths trim the password and
 * pass it through SetPasswordCode, so the same text always reaches the database as the same hash.
 * A successful SetPermission stores the account in CL_Variable.MainUser, and StateLoginUser later
 * reads that user's Id.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using CommonLayer.Enums;
using CommonLayer.EOS_Exception;
using CommonLayer.UserAccount;
using CommonLayer.Variables;

namespace DataAccessLayer
{
    /// <summary>
    /// Users, groups, permissions and the login log.
    /// </summary>
    public class DL_Security
    {
        private readonly DL_General dl = new DL_General();

        /// <summary>
        /// The stored form of a password: deterministic and one-way.
        /// </summary>
        public string SetPasswordCode(string pass)
        {
            // The UTF-8 bytes of the text go through SHA-256 and then Convert.ToHexString, giving
            // 64 uppercase hex characters for any input, an empty string included. Nothing is
            // trimmed here; the callers trim first.
            using (var sha = SHA256.Create())
                return Convert.ToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(pass)));
        }

        public bool GetUserName(CL_UserAccount account)
        {
            // True when TableOrNull returns a table for the username and false when it returns
            // null; only Username is read from the account.
            return dl.TableOrNull("sp_GetUserName", DL_General.Parameters("@Username", account.Username)) != null;
        }

        /// <summary>
        /// Checks the account's username and password; on success it becomes the main user.
        /// </summary>
        public void SetPermission(CL_UserAccount account)
        {
            // Only Username and the hash of the trimmed password are sent, so ' secret ' and
            // 'secret' log in alike.
            var dt = dl.TableOrNull("sp_Login", DL_General.Parameters("@Username", account.Username,
                "@Password", SetPasswordCode(account.Password.Trim())));
            if (dt == null)
                throw new EOS_Exception("Wrong username or password", CL_Enums.OperatorCondition.Message);
            // Only the first row is read, and Id and GroupId are copied onto this same account
            // object before it becomes the main user, so later readers of MainUser see both
            // values.
            account.Id = Convert.ToInt64(dt.Rows[0]["Id"]);
            account.GroupId = Convert.ToInt64(dt.Rows[0]["GroupId"]);
            CL_Variable.MainUser = account;
        }

        public void UpdateLogin(CL_UserAccount account)
        {
            // The trimmed and hashed new password is stored against the username alone; the
            // current Password property is not checked here.
            dl.sp_ExecuteSqlNonQuery("sp_UpdateLogin", DL_General.Parameters("@Username", account.Username,
                "@Password", SetPasswordCode(account.NewPassword.Trim())));
        }

        public bool AddUser(CL_UserAccount account)
        {
            return dl.sp_ExecuteSqlNonQuery("sp_AddUser", DL_General.Parameters("@Username", account.Username,
                "@Password", SetPasswordCode(account.Password.Trim()), "@GroupId", account.GroupId));
        }

        /// <summary>
        /// Saves the username, the group and, when given, the password.
        /// </summary>
        public bool UpdateUserAccount(CL_UserAccount account)
        {
            // A null or empty Password sends null for @Password. A password of only spaces is not
            // empty, so it is trimmed to an empty string and that hash is sent.
            return dl.sp_ExecuteSqlNonQuery("sp_UpdateUserAccount", DL_General.Parameters("@Id", account.Id,
                "@Username", account.Username, "@GroupId", account.GroupId,
                "@Password", string.IsNullOrEmpty(account.Password) ? null : SetPasswordCode(account.Password.Trim())));
        }

        public bool DeleteUser(long id)
        {
            return dl.sp_ExecuteSqlNonQuery("sp_DeleteUser", DL_General.Parameters("@Id", id));
        }

        public DataTable GetListCity()
        {
            return dl.Table("sp_GetListCity");
        }

        public DataTable GetListGroup()
        {
            return dl.Table("sp_GetListGroup");
        }

        public DataTable GetOnlyGroup()
        {
            // Runs the same procedure as GetListGroup, so both return the same table.
            return dl.Table("sp_GetListGroup");
        }

        public DataTable GetOnlyListUser()
        {
            return dl.Table("sp_GetListUser");
        }

        public DataTable GetListGroupUser()
        {
            return dl.Table("sp_GetListGroupUser");
        }

        public bool AddGroup(CL_UserGroup group)
        {
            return dl.sp_ExecuteSqlNonQuery("sp_AddGroup", DL_General.Parameters("@Name", group.Name));
        }

        public bool UpdateGroup(CL_UserGroup group)
        {
            return dl.sp_ExecuteSqlNonQuery("sp_UpdateGroup", DL_General.Parameters("@Id", group.Id, "@Name", group.Name));
        }

        public bool DeleteGroup(long id)
        {
            // The long id is narrowed to int before the call, so only ids within int range keep
            // their value.
            return dl.DeleteGroup((int)id);
        }

        public DataTable GetPermissionUser(long id)
        {
            // User and group permissions share sp_GetPermission; @IsGroup false selects a user's
            // rows and true selects a group's.
            return dl.Table("sp_GetPermission", DL_General.Parameters("@IsGroup", false, "@Id", id));
        }

        public DataTable GetPermissionGroup(long id)
        {
            return dl.Table("sp_GetPermission", DL_General.Parameters("@IsGroup", true, "@Id", id));
        }

        public bool UpdatePermissionUser(DataTable dt)
        {
            // User and group updates take the same path, because each row carries its own IsGroup
            // and OwnerId.
            return UpdatePermission(dt);
        }

        public bool UpdatePermissionGroup(DataTable dt)
        {
            return UpdatePermission(dt);
        }

        /// <summary>
        /// Saves the Allowed column of every row of a table that GetPermissionUser/Group gave.
        /// </summary>
        private bool UpdatePermission(DataTable dt)
        {
            // Makes one sp_UpdatePermission call per row, copying IsGroup, OwnerId, MethodId and
            // Allowed from that row. An exception stops the loop, and the rows already sent stay
            // saved.
            foreach (DataRow row in dt.Select())
                dl.sp_ExecuteSqlNonQuery("sp_UpdatePermission", DL_General.Parameters("@IsGroup", row["IsGroup"],
                    "@OwnerId", row["OwnerId"], "@MethodId", row["MethodId"], "@Allowed", row["Allowed"]));
            // Reached once every row has been sent, whatever each call returned.
            return true;
        }

        public DataTable GetListUserForAccessCustomer()
        {
            return dl.Table("sp_GetListUser");
        }

        public DataTable GetListUserAccessPerson(long customerCode)
        {
            return dl.Table("sp_GetListUserAccessPerson", DL_General.Parameters("@CustomerCode", customerCode));
        }

        /// <summary>
        /// Gives access to the customer to the users of the rows alone.
        /// </summary>
        public void SetAccessUserBeCustomer(DataRow[] rows, long customerCode)
        {
            // All existing access rows for the customer are removed first, so after the loop
            // exactly the rows' Id values hold access; an empty array leaves the customer with no
            // users.
            dl.sp_ExecuteSqlNonQuery("sp_DeleteAccessCustomer", DL_General.Parameters("@CustomerCode", customerCode));
            foreach (var row in rows)
                dl.sp_ExecuteSqlNonQuery("sp_SetAccessUserBeCustomer", DL_General.Parameters("@UserId", row["Id"], "@CustomerCode", customerCode));
        }

        public bool StateLoginUser(CL_Enums.StateLogin state)
        {
            // Uses CL_Variable.MainUser.Id, which SetPermission sets on a successful login.
            return dl.sp_ExecuteSqlNonQuery("sp_StateLoginUser", DL_General.Parameters("@UserId", CL_Variable.MainUser.Id, "@State", state));
        }

        public DataTable GetListLog()
        {
            return dl.Table("sp_GetListLog");
        }
    }
}
