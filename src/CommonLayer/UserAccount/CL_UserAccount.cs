/*
 * A user's id, credentials, a field for a new password, and the user's group id.
 */
namespace CommonLayer.UserAccount
{
    public class CL_UserAccount
    {
        public long Id { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string NewPassword { get; set; }
        public long GroupId { get; set; }
    }
}
