/*
 * Runs as the first sub-command of the startup macro and registers each data proxy with the
 * facade. After that, commands and mediators can retrieve the proxies from the facade.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace WelriRex
{
    public class ModelPrepCommand : SimpleCommand
    {
        public ModelPrepCommand()
            : base()
        { }
        public override void Execute(INotification notification)
        {
            // PureMVC calls each proxy's OnRegister as it is registered, so the proxies' setup
            // hooks run in the order of these lines.
            Facade.RegisterProxy(new VideoSelectionProxy());
            Facade.RegisterProxy(new CardListProxy());
            Facade.RegisterProxy(new CategoryListProxy());
            Facade.RegisterProxy(new GiantScreenProxy());
            Facade.RegisterProxy(new GiantScreenCatProxy());
            Facade.RegisterProxy(new SubHistoryListProxy());
            Facade.RegisterProxy(new VideoRecommendProxy());
            Facade.RegisterProxy(new LivePreviewWonderfulClipsProxy());
            Facade.RegisterProxy(new TidbitsSelectionProxy());
            Facade.RegisterProxy(new MovieLibraryCatProxy());
            Facade.RegisterProxy(new MovieLibraryProxy());
            Facade.RegisterProxy(new LiveProxy());
            Facade.RegisterProxy(new SearchResultProxy());
        }
    }
}
