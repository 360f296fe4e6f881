// Stand-in for the Ixberex framework's sign system and security check services: they log and do nothing else.
namespace Ixberex
{
    public class SignSystem : TSingleton<SignSystem>
    {
        public void InitSignSystem()
        {
            Log.i("SignSystem: stand-in, nothing to start here.");
        }
    }

    public class SecurityMgr : TSingleton<SecurityMgr>
    {
        public void DoSecurityChecker()
        {
            Log.i("SecurityMgr: stand-in, no security check here.");
        }
    }
}
