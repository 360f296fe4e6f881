/*
 * Fills the start-up process with four nodes, appended in this order: environment init, table
 * load, module init and finally LoginNode.
 */
using Ixberex;

namespace SydaTia.Game
{

    public class StartProcessModule : AbstractStartProcess
    {
        public StartProcessModule()
            : base()
        {
        }

        protected override void InitExechuteContainer()
        {
            Append(new InitEnvironmentNode());
            Append(new LoadTableNode());
            Append(new InitModuleNode());
            Append(new LoginNode());

        }
    }
}
