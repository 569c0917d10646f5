/*
 * Registers the shared injections of a table context in three passes, which MapBindings runs in
 * order. The first binds models and helpers. The second binds every signal that a reflection scan
 * finds in the table signals namespace, plus two power-up signals. The third maps signals to the
 * commands they trigger. All injection bindings are singletons within the context, so every
 * command and view of one table shares the same model and signal instances.
 */
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner;
using Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer;
using Assets.Scripts.Billiards.Modules.Table.Commands.Shared;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
    /// <summary>
    /// The bindings of every table, whatever its game type; the game type's configurator comes
    /// after it.
    /// </summary>
    public class SharedTableConfigurator : AbstractContextConfigurator
    {
        public override void MapBindings(MVCSContext context)
        {
            BindModels(context);
            BindSignals(context);
            BindCommands(context);
        }

        private void BindModels(MVCSContext context)
        {
            context.injectionBinder.Bind<TableModel>().ToSingleton();
            context.injectionBinder.Bind<PhysicsEngine>().ToSingleton();
            context.injectionBinder.Bind<GameplayCueModel>().ToSingleton();
            context.injectionBinder.Bind<DragModel>().ToSingleton();
            context.injectionBinder.Bind<InputEnabledModel>().ToSingleton();
            context.injectionBinder.Bind<TablePowerUpsModel>().ToSingleton();
            context.injectionBinder.Bind<AimAssistModel>().ToSingleton();
            context.injectionBinder.Bind<RullerModel>().ToSingleton();
            context.injectionBinder.Bind<StrengthMetterModel>().ToSingleton();
            context.injectionBinder.Bind<PreciseAimingModel>().ToSingleton();
            context.injectionBinder.Bind<PreciseAimingScrollModel>().ToSingleton();
            context.injectionBinder.Bind<SpinAimModel>().ToSingleton();
            context.injectionBinder.Bind<FirstNotificationModel>().ToSingleton();
            context.injectionBinder.Bind<CueFactory>().ToSingleton();
            // The balls collection is bound by name, so it is injected only where the "AllBalls"
            // name is requested.
            context.injectionBinder.Bind<BallsCollection>().ToSingleton().ToName("AllBalls");
            // Requests for IPrepareBall receive the single PrepareBallTexture instance.
            context.injectionBinder.Bind<IPrepareBall>().To<PrepareBallTexture>().ToSingleton();
        }

        /// <summary>
        /// Every signal of the table's Signals namespace, and the power-up ones, one per table.
        /// </summary>
        private void BindSignals(MVCSContext context)
        {
            // Scans every type in the assembly that holds TableStartSignal. A type is bound when
            // its namespace equals that signal's exactly and it derives from BaseSignal. A new
            // signal class placed in that namespace is therefore bound with no edit here, while
            // one in a nested namespace is not.
            foreach (var type in typeof(TableStartSignal).Assembly.GetTypes())
            {
                if (type.Namespace == typeof(TableStartSignal).Namespace && typeof(BaseSignal).IsAssignableFrom(type))
                {
                    context.injectionBinder.Bind(type).ToSingleton();
                }
            }
            // These two are bound explicitly, alongside whatever the scan found.
            context.injectionBinder.Bind<PowerUpUsedSignal>().ToSingleton();
            context.injectionBinder.Bind<TryToUsePowerUpSignal>().ToSingleton();
        }

        private void BindCommands(MVCSContext context)
        {
            // Each dispatch of a bound signal runs a new instance of its command, injected from
            // this context. The table context's start signal triggers the shared sound mapping.
            context.commandBinder.Bind<TableContextStartSignal>().To<MapSharedTableSoundsCommand>();
            context.commandBinder.Bind<MakeShootSignal>().To<MakeShootCommand>();
            context.commandBinder.Bind<AfterShootSignal>().To<AfterShootCommand>();
            context.commandBinder.Bind<BallMoveStartSignal>().To<StartBallMoveCommand>();
            context.commandBinder.Bind<BallMoveStopSignal>().To<StopBallMoveCommand>();
            context.commandBinder.Bind<DisableTableInputSignal>().To<DisableInputCommand>();
            context.commandBinder.Bind<EnableTableInputSignal>().To<EnableInputCommand>();
            context.commandBinder.Bind<ShowConcedeWindowSignal>().To<ShowConcedeQuestionCommand>();
            context.commandBinder.Bind<ConcedeConfirmedSignal>().To<ConcedeCommand>();
            context.commandBinder.Bind<TableConnectionIssueSignal>().To<TableConnectionIssueCommand>();
            context.commandBinder.Bind<CupConnectionIssueSignal>().To<CupConnectionIssueCommand>();
            context.commandBinder.Bind<ShowPendingAchievementsScreenSignal>().To<ShowPendingAchievementsScreenCommand>();
        }
    }
}
