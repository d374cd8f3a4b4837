/*
 * Deletes a user group by sending its code as @Id to sp_DeleteGroup.
 */
namespace DataAccessLayer
{
    /// <summary>
    /// Security: groups.
    /// </summary>
    public partial class DL_General
    {
        public bool DeleteGroup(int groupCode)
        {
            return sp_ExecuteSqlNonQuery("sp_DeleteGroup", Parameters("@Id", groupCode));
        }
    }
}
