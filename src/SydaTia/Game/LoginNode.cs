/*
 * Logs its own type name and marks itself finished in the same call, doing no other work.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class LoginNode : ExecuteNode
    {
        public LoginNode()
        {

        }
        public override void OnExecute()
        {

            Log.i("ExecuteNode:" + GetType().Name);

            isFinish = true;
        }
    }
}
