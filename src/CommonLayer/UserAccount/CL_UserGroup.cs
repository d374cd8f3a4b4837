/*
 * A user group with its id and name.
 */
namespace CommonLayer.UserAccount
{
    public class CL_UserGroup
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
