/*
 * The signed-in user's sub and email claims, copied from the authentication state.
 */
namespace ValdeBex.MyAccount.Shared.Objects
{
    public class SessionUser
    {
        public string Sub { get; set; }
        public string Email { get; set; }
    }
}
