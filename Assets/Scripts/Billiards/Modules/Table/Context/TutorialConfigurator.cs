/*
 * Builds on the single-player bindings, then swaps in the tutorial's drag policy and ghost-ball
 * check, and adds the tutorial model, signals and end command. base.MapBindings must run first,
 * because the swaps remove keys that it bound.
 */
using Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Tutorial;
using Assets.Scripts.Billiards.Modules.Tutorial.Commands;
using strange.extensions.context.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
    /// <summary>
    /// The tutorial table: a single-player table where only the ball of the current step counts,
    /// no ball is moved by hand and the balls pulse.
    /// </summary>
    public class TutorialConfigurator : SingleplayerConfigurator
    {
        public override void MapBindings(MVCSContext context)
        {
            base.MapBindings(context);
            // Unbinding before binding leaves only the tutorial class on the key, rather than the
            // base's single-player one. The same holds for IGhostBallWrong below.
            context.injectionBinder.Unbind<IDragPolicy>();
            context.injectionBinder.Bind<IDragPolicy>().To<ZeroDragPolicy>();
            context.injectionBinder.Unbind<IGhostBallWrong>();
            context.injectionBinder.Bind<IGhostBallWrong>().To<GhostBallWrongTutorial>().ToSingleton();
            context.injectionBinder.Bind<ITableTutorialModel>().To<TableTutorialModel>().ToSingleton();
            ConfiguratorHelper.DecorateAndBind<IPrepareBall, PrepareTutorialBallDecorator>(context);

            // Single instances let the tutorial engine and its listeners dispatch and hear the
            // same signal objects.
            context.injectionBinder.Bind<TutorialStartedSignal>().ToSingleton();
            context.injectionBinder.Bind<TutorialStepEndedSignal>().ToSingleton();
            context.injectionBinder.Bind<TutorialFailingSignal>().ToSingleton();
            context.commandBinder.Bind<TutorialEndedSignal>().To<TableTutorialEndedCommand>();
        }
    }
}
