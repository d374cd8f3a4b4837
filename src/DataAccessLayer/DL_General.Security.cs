namespace DataAccessLayer
{
    public partial class DL_General
    {
        public bool DeleteGroup(int groupCode) { return sp_ExecuteSqlNonQuery("sp_DeleteGroup", P("@Id", groupCode)); }
    }
}
