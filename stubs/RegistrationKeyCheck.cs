// Stand-in for the vendor's registration key check, which is not part of this program. It
// accepts no key, so no copy runs as registered.
namespace WebCamSaver
{
    internal static class RegistrationKeyCheck
    {
        public static bool IsValid(string email, int key)
        {
            return false;
        }
    }
}
