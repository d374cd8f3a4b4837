/*
 * Exposes user-account, group, permission and log operations as static calls that mostly forward
 * to a DL_Security instance held in one shared static field. Most methods wrap the call so that an
 * EOS_Exception is rethrown as a new EOS_Exception carrying only its message, while any other
 * exception becomes an EOS_Exception tagged with OperatorCondition.Read. SetPermission instead
 * goes through FL_Main.DLSecurity and then BL_Security, and IsValidUser is answered entirely by
 * BL_Security. Since the constructor, UpdateLogin and SetCodedPassword each replace the shared
 * field, calls made after them use the newer instance.
 */
using System;
using System.Collections;
using System.Data;
using BusinessLayer;
using CommonLayer.Enums;
using CommonLayer.EOS_Exception;
using CommonLayer.UserAccount;
using CommonLayer.Variables;
using DataAccessLayer;

namespace FacadeLayer
{
    public class FL_EOSSecurity
    {
        private long myUserId = 0;
        /// <summary>
        /// Shared by every static member below. The constructor, UpdateLogin and
        /// SetCodedPassword replace it with a new instance.
        /// </summary>
        private static DL_Security dlSec = new DL_Security();

        /// <summary>
        /// Building any instance swaps the DL_Security object that every static method in this
        /// class then uses.
        /// </summary>
        public FL_EOSSecurity()
        {
            dlSec = new DL_Security();
        }

        public static void UpdateLogin(CL_UserAccount myUserAccount)
        {
            try
            {
                // A fresh DL_Security is created before the update, and it stays in the shared
                // field for the static calls that follow.
                dlSec = new DL_Security();
                dlSec.UpdateLogin(myUserAccount);
            }
            catch (EOS_Exception ex)
            {
                // Only the message moves to the new exception, so the original stack trace and any
                // inner exception are not passed on.
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                // The same two-branch rewrap appears in most methods below, and the Read tag is
                // applied here to a login update as well.
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

        public static string SetCodedPassword(string pass)
        {
            dlSec = new DL_Security();
            // The password is trimmed first, so " abc" and "abc" produce the same code. There is
            // no try/catch here, so failures reach the caller unwrapped, and a null pass throws at
            // Trim.
            return dlSec.SetPasswordCode(pass.Trim());
        }

        public static void SetPermission(CL_UserAccount myUserAccount)
        {
            try
            {
                // Goes through FL_Main's instance rather than the shared field.
                FL_Main.DLSecurity.SetPermission(myUserAccount);
                // This runs only if SetPermission did not throw. It uses CL_Variable.MainUser.Id
                // rather than myUserAccount's id, so it depends on the main user having been set
                // beforehand.
                BL_Security.SetUserType(CL_Variable.MainUser.Id);
            }
            catch (EOS_Exception ex)
            {
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

        public static bool AddUser(CL_UserAccount myUserAccount)
        {
            try
            {
                // The boolean comes straight from the data layer. Only exceptions are rewrapped.
                return dlSec.AddUser(myUserAccount);
            }
            catch (EOS_Exception ex)
            {
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

        public static bool EditUser(CL_UserAccount account, CL_UserGroup group, ArrayList methodList)
        {
            return true;
        }

        public static bool DeleteUser(CL_UserAccount account)
        {
            return true;
        }

        public static DataTable GetListGroupUser()
        {
            try
            {
                return dlSec.GetListGroupUser();
            }
            catch (EOS_Exception ex)
            {
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

        public static DataTable GetOnlyGroup()
        {
            try
            {
                return dlSec.GetOnlyGroup();
            }
            catch (EOS_Exception ex)
            {
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

        public static DataTable GetListUserAccessPerson(long perCode)
        {
            // This has no wrapper, so exceptions from the data layer reach the caller with their
            // original type.
            return dlSec.GetListUserAccessPerson(perCode);
        }
        public static void SetAccessUserBeCustomer(DataRow[] dr, long perCode)
        {
            try
            {
                // The rows and perCode are passed through together, and no checks for an empty or
                // null array are made here.
                dlSec.SetAccessUserBeCustomer(dr, perCode);
            }
            catch (EOS_Exception ex)
            {
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

        public static DataTable GetListUserForAccessCustomer()
        {
            try
            {
                return dlSec.GetListUserForAccessCustomer();
            }
            catch (EOS_Exception ex)
            {
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

        public static DataTable GetOnlyListUser()
        {
            try
            {
                return dlSec.GetOnlyListUser();
            }
            catch (EOS_Exception ex)
            {
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

        public static DataTable GetListGroup()
        {
            try
            {
                return dlSec.GetListGroup();
            }
            catch (EOS_Exception ex)
            {
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

        public static DataTable GetListLog()
        {
            try
            {
                return dlSec.GetListLog();
            }
            catch (EOS_Exception ex)
            {
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

        public static bool IsValidUser(object myMethodId)
        {
            // This uses BL_Security directly, with no exception rewrapping and no use of the
            // shared field.
            return BL_Security.IsValidUser(myMethodId);
        }

        public static bool StateLoginUser(CL_Enums.StateLogin myState)
        {
            try
            {
                // The result is whatever the data layer returns for the given login state, and
                // failures are rewrapped with the Read tag as above.
                return dlSec.StateLoginUser(myState);
            }
            catch (EOS_Exception ex)
            {
                throw new EOS_Exception(ex.Message);
            }
            catch (Exception ex)
            {
                throw new EOS_Exception(ex.Message, CL_Enums.OperatorCondition.Read);
            }
        }

    }
}
