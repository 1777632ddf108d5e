/*
 * Startup macro command: PureMVC runs its sub-commands in the order they are added, so the proxies
 * are registered before the view is prepared.
 */
using PureMVC.Patterns;

namespace WelriRex
{
    public class AppStartCommand : MacroCommand
    {
        public AppStartCommand()
            : base()
        { }
        protected override void InitializeMacroCommand()
        {
            AddSubCommand(typeof(ModelPrepCommand));
            AddSubCommand(typeof(ViewPrepCommand));
        }
    }
}
