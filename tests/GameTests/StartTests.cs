using Assets.Scripts.ActionPool.Gacha;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;
using Xunit;

namespace GameTests;

public class StartTests
{
    [Fact]
    public void RootContextViewBuildsTheContextFromEveryConfiguratorAndRunsTheStartCommand()
    {
        var view = Harness.StartGame();

        Assert.Same(view.context, Harness.Context);
        // RootStartCommand ran: the vocabulary is initialised for the locale and the coroutine runner started.
        Assert.Equal(Globalization.GetLocale(), Harness.Get<IVocabularyService>().CurrentLanguage);
        Assert.NotNull(view.GetComponent<CoroutineRunnerBehaviour>());
        // Bound by RootContext, and by a feature configurator after it, in one context.
        Assert.Same(Harness.Get<RootContext>(), Harness.Get<RootContext>());
        Assert.NotNull(Harness.Get<GachaConfigModel>());
        Assert.NotNull(view.AppStateModel);
    }
}
