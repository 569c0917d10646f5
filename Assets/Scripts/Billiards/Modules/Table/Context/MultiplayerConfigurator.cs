/*
 * Registers the multiplayer table's dependencies in a strange MVCS context. These cover a drag
 * policy, table services, models, signals and the signal-to-command chains that drive turns,
 * shooting, rematches, results and power-ups. MapBindings runs the groups in a fixed order:
 * services, models, signals, then commands. Player and opponent share model types and are told
 * apart by binding names. AfterShootSignal and TableContextStartSignal use GetBinding, so their
 * bindings must already exist in the context and are extended rather than created.
 */
using Assets.Scripts.Billiards.App.Analytics.Commands;
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Commands;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Table.Chat;
using Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Billiards.Modules.Table.PowerUp.Commands;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.context.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
    public class MultiplayerConfigurator : AbstractContextConfigurator
    {
        public override void MapBindings(MVCSContext context)
        {
            // Bound without ToSingleton, so strange builds a new MultiplayerDragPolicy for each
            // injection of IDragPolicy.
            context.injectionBinder.Bind<IDragPolicy>().To<MultiplayerDragPolicy>();
            BindServices(context);
            BindModels(context);
            BindSignals(context);
            BindCommands(context);
        }

        private void BindServices(MVCSContext context)
        {
            context.injectionBinder.Bind<TableService>().ToSingleton();
            context.injectionBinder.Bind<IGhostBallWrong>().To<GhostBallWrong>().ToSingleton();
        }

        private void BindModels(MVCSContext context)
        {
            context.injectionBinder.Bind<ChatModel>().ToSingleton();
            // Two singletons of one type are separated only by name, so injection points must ask
            // for "PlayerAvatarModel" or "OpponentAvatarModel" explicitly.
            context.injectionBinder.Bind<PlayerInformationModel>().ToSingleton().ToName("PlayerAvatarModel");
            context.injectionBinder.Bind<PlayerInformationModel>().ToSingleton().ToName("OpponentAvatarModel");
            context.injectionBinder.Bind<PocketDeclarationModel>().ToSingleton();
            context.injectionBinder.Bind<GameResultsModel>().ToSingleton();
            // The same naming rule applies here: "PlayerResultsModel" and "OpponentResultsModel"
            // are distinct instances.
            context.injectionBinder.Bind<PlayerGameResultsModel>().ToSingleton().ToName("PlayerResultsModel");
            context.injectionBinder.Bind<PlayerGameResultsModel>().ToSingleton().ToName("OpponentResultsModel");
        }

        private void BindSignals(MVCSContext context)
        {
            // Signals are singletons so every command and mediator injecting a signal shares one
            // instance, and one dispatch reaches all its listeners.
            context.injectionBinder.Bind<DisplayChatMessage>().ToSingleton();
            context.injectionBinder.Bind<RematchResponseSignal>().ToSingleton();
            context.injectionBinder.Bind<OpponentLeftTableSignal>().ToSingleton();
            context.injectionBinder.Bind<OpponentRequestedRematchSignal>().ToSingleton();
            context.injectionBinder.Bind<RematchSuccededSignal>().ToSingleton();
            context.injectionBinder.Bind<RematchRequestedSignal>().ToSingleton();
            context.injectionBinder.Bind<ParseGameResultsSignal>().ToSingleton();
            context.injectionBinder.Bind<PrepareEndGameSummarySignal>().ToSingleton();
            context.injectionBinder.Bind<ShowResultsScreenSignal>().ToSingleton();
            context.injectionBinder.Bind<PlayResultsSoundSignal>().ToSingleton();
            context.injectionBinder.Bind<PlayLevelUpSoundSignal>().ToSingleton();
            context.injectionBinder.Bind<PlayerConcedeSignal>().ToSingleton();
            context.injectionBinder.Bind<EndTurnSignal>().ToSingleton();
        }

        private void BindCommands(MVCSContext context)
        {
            // Once() removes this binding after its first dispatch, so the table is built from the
            // first BallsPositionSignal only.
            context.commandBinder.Bind<BallsPositionSignal>().To<CreateMultiplayerTableCommand>().Once();
            // Without InSequence these three commands all start within one dispatch and do not
            // wait for a retained command; contrast the results chain below.
            context.commandBinder.Bind<TableStartSignal>().To<MultiplayerTableStartCommand>().To
                <GetGameStateCommand>().To<GameStatusCommand>();
            context.commandBinder.Bind<ShootSignal>().To
                <SendShootCommand>();
            context.commandBinder.Bind<SimulationStopSignal>().To<MultiplayerStopBallMoveCommand>();
            context.commandBinder.Bind<EndTurnSignal>().To<EndTurnCommand>();
            // Turn start runs four commands in the listed order. They are not sequential, so one
            // that retains does not hold back the rest.
            context.commandBinder.Bind<StartTurnSignal>().To<CheckIsMyTurnCommand>()
                .To<CheckActuallCueCommand>()
                .To<MultiplayerSimulationStopCommand>()
                .To<CloseAllWindowsOnMyTurnCommand>();
            context.commandBinder.Bind<RematchResponseSignal>().To<CheckRematchStatusCommand>();
            context.commandBinder.Bind<BallsPositionImportedSignal>().To<AfterBallsPositionUpdateCommand>();    
            // Adds the multiplayer handler to the existing AfterShootSignal binding instead of
            // replacing it.
            context.commandBinder.GetBinding<AfterShootSignal>().To<MultiplayerAfterShootCommand>();
            context.commandBinder.Bind<TimeoutSignal>().To<TimeoutCommand>();
            context.commandBinder.Bind<LogicStatusSignal>().To<HandleLogicStatusCommand>();   
            context.commandBinder.Bind<RematchRequestedSignal>().To<TryRematchCommand>();
            context.commandBinder.Bind<AnsweredSignal>().To<OnAnswerCommand>();
            // InSequence makes each command wait for the previous one to finish. GameStatusCommand
            // therefore runs only after parsing and game-end handling, and a Fail stops the
            // remaining commands.
            context.commandBinder.Bind<ParseGameResultsSignal>().InSequence().To<ParseGameResultsCommand>().To<OnMultiplayerGameEndedCommand>().To<GameStatusCommand>();
            context.commandBinder.Bind<PrepareEndGameSummarySignal>().To<PrepareEndGameSummaryCommand>();
            context.commandBinder.Bind<ShowResultsScreenSignal>().To<ShowResultsScreenCommand>();

            context.commandBinder.Bind<PlayerProfileUpdatedSignal>().To<GetOpponentPlayerProfileCommand>();
            // Extends the existing context-start binding so multiplayer sounds are mapped when the
            // table context starts.
            context.commandBinder.GetBinding<TableContextStartSignal>().To<MapMulitplayerTableSoundsCommand>();
            // After a successful rematch the game state is requested again and every window is
            // closed.
            context.commandBinder.Bind<RematchSuccededSignal>().To<OnRematchSuccessCommand>()
                .To<GetGameStateCommand>().To<CloseAllWindowsCommand>();

            context.commandBinder.Bind<PlayerLevelUpSignal>().To<PlayerLevelUpCommand>();

            // A power-up attempt is turned into a server request rather than applied locally.
            context.commandBinder.Bind<TryToUsePowerUpSignal>().To<AskServerForPowerUpCommand>();
        }
    }
}
