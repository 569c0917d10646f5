using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Xunit;

namespace GameTests;

public class StartTests
{
    [Fact]
    public void RootContextViewRunsTheStartCommand()
    {
        var view = Harness.StartGame();

        // RootStartCommand ran: the vocabulary is initialised for the locale, the coroutine runner started, the
        // loading screen is loaded, and the log is switched off.
        Assert.Equal(Globalization.GetLocale(), Harness.Get<IVocabularyService>().CurrentLanguage);
        Assert.NotNull(view.GetComponent<CoroutineRunnerBehaviour>());
        Assert.NotNull(GameObject.Find("LoadingScreen(Clone)"));
        Assert.False(Debug.logger.logEnabled);
    }
}
