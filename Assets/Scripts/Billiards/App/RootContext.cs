/*
 * Fills the root MVCSContext with the app-wide bindings. MapBindings binds whole namespaces of
 * signals as singletons and adds the gamestate message poller to the context view. It then binds
 * services, models and per-session models, maps the app's commands, and last runs the lobby and
 * shop sections, which extend some signals mapped before. All injection bindings except CueFactory
 * are CrossContext, so child contexts get the same instances. ResetSessionModelsBindings can be
 * called later with the same binder to bind the session models again.
 */
using System;
using Assets.Scripts.Billiards.App.Commands;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App
{
    /// <summary>
    /// The app's own bindings: services behind their interfaces, models, and the app's signals with their
    /// commands. All cross-context, so the table and feature contexts see them too.
    /// </summary>
    public class RootContext : AbstractContextConfigurator
    {
        /// <summary>
        /// MapLobby and MapShop must come after MapCommands. Their AddComandBinding calls look up
        /// bindings made there, such as ChangeStateSignal's and OnBuyItemMessageSignal's, and add
        /// commands to them.
        /// </summary>
        public override void MapBindings(MVCSContext context)
        {
            // CoroutineRunner binds itself through its [Implements] attribute.
            context.scannedNamespaces = new[] { "Assets.Scripts.Common.Helpers" };
            // CrossContext bindings go to the binder shared by every context, so a table or
            // feature context created under this one resolves these same singletons instead of
            // binding its own.
            var injectionBinder = context.injectionBinder;
            // Binding this configurator as a value makes it injectable, so
            // ResetSessionModelsBindings can be called wherever it is injected.
            injectionBinder.Bind<RootContext>().ToValue(this).CrossContext();
            // Each call binds every concrete signal class declared in the same namespace as the
            // given type. The given type only marks the namespace, so a new signal added to that
            // namespace is bound with no change here.
            BindSignals(injectionBinder, typeof(RootStartSignal));
            BindSignals(injectionBinder, typeof(Analytics.Signals.StartSessionSignal));
            BindSignals(injectionBinder, typeof(Services.LoginService.SgsLoginViaGuestRequestedSignal));
            BindSignals(injectionBinder, typeof(WindowManager.ShowWindowSignal));
            BindSignals(injectionBinder, typeof(SceneAnimationManager.ChangeSceneSignal));
            // The scene's root object handles the gamestate connection's messages each frame.
            context.contextView.gameObject.AddComponent<Components.GamestateMessagesPoller>();
            // ToSingleton instances are made on first request, not here. The order of the binding
            // calls below therefore does not decide the order in which objects are built.
            BindServices(injectionBinder);
            BindModels(injectionBinder);
            // The session models are bound here for the first time; ResetSessionModelsBindings
            // calls the same method to bind them again.
            BindSessionModels(injectionBinder);
            // Command mappings for the app's own signals. The lobby and shop sections below add
            // more, some of them to the same signals.
            MapCommands(context.commandBinder);
            MapLobby(context);
            MapShop(context);
        }

        /// <summary>
        /// Binds fresh player models and the services holding them, so a logout leaves nothing of the last session;
        /// the services and models that stay one instance for the whole run are injected anew with those models.
        /// </summary>
        public void ResetSessionModelsBindings(ICrossContextInjectionBinder injectionBinder)
        {
            // Calls the same BindSessionModels that MapBindings uses. The five objects listed next
            // are then injected again, so their [Inject] properties are read from the bindings as
            // they stand now.
            BindSessionModels(injectionBinder);
            // Only these five are injected again here. Another long-lived object holding a session
            // model would have to be added to this list to be injected anew.
            foreach (var type in new[] { typeof(Services.FindGame.IFindGameService), typeof(Modules.Cup.CupModel), typeof(Modules.Lobby.Models.ConvertGuestWindowModel),
                typeof(ActionPool.Currency.CurrencyWindow.NotEnoughCurrencyWindowManager), typeof(ActionPool.Currency.CurrencyWindow.OfferCurrencyWindowManager) })
            {
                // GetInstance with a null name returns the type's singleton, building it first if
                // nothing has asked for it yet, and Inject sets its [Inject] properties again. For
                // IFindGameService this is the FindGameService bound in BindServices.
                injectionBinder.injector.Inject(injectionBinder.GetInstance(type, null));
            }
        }

        private void BindSessionModels(ICrossContextInjectionBinder injectionBinder)
        {
            // These six bindings make up the per-session set: three player models, the native shop
            // service, and two AnalyticsEvents classes.
            injectionBinder.Bind<Models.PlayerModels.PlayerGamestateModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Models.PlayerModels.PlayerFriendsModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Models.PlayerModels.PendingAchievementsModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Shop.Models.INativeShopService>().To<Payments.NativeShopService>().ToSingleton().CrossContext();
            // The two AnalyticsEvents classes are distinct types from different namespaces, so
            // these two bindings don't affect each other.
            injectionBinder.Bind<Analytics.Event.AnalyticsEvents>().ToSingleton().CrossContext();
            injectionBinder.Bind<ActionPool.Analytics.AnalyticsEvents>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Every signal of the namespace of the given signal, one for the whole app.
        /// </summary>
        private void BindSignals(ICrossContextInjectionBinder injectionBinder, Type signalOfNamespace)
        {
            // Each call walks every type in the given signal's assembly. MapBindings makes five
            // such calls, MapLobby three and MapShop two, so there are ten full scans in all.
            foreach (var type in signalOfNamespace.Assembly.GetTypes())
            {
                // The namespace must match exactly, so signals in nested namespaces are left out,
                // and abstract signal bases are skipped because they can't be instantiated. For
                // example, given Modules.Lobby.CreateTableSignal, signals in Modules.Lobby are
                // bound but those in Modules.Lobby.Cup are not, which is why Cup gets its own call
                // in MapLobby.
                if (type.Namespace == signalOfNamespace.Namespace && typeof(BaseSignal).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    // There is one instance per signal type for the whole app, so a dispatch from
                    // any context reaches every listener added to that signal.
                    injectionBinder.Bind(type).ToSingleton().CrossContext();
                }
            }
        }

        private void BindServices(ICrossContextInjectionBinder injectionBinder)
        {
            // Services with a named interface are reached through it; the rest are injected by
            // their own class.
            injectionBinder.Bind<IVocabularyService>().To<VocabularyService>().ToSingleton().CrossContext();
            injectionBinder.Bind<AppsFlyerService>().ToSingleton().CrossContext();
            // GamestateMessagesPoller, added in MapBindings, resolves IMessageHandler, so its
            // per-frame PollMessages calls go to this GamestateService instance.
            injectionBinder.Bind<IMessageHandler>().To<GamestateService>().ToSingleton().CrossContext();
            // GamestateService makes every bound IGamestateServiceHandler register its messages on connect.
            injectionBinder.Bind<Services.Player.IPlayerService>().To<Services.Player.PlayerService>().ToSingleton().CrossContext();
            // The item, virtual payment, friend challenge, find game and rematch services follow
            // the same interface-to-class pattern. IVirtualPaymentService here is the service
            // PerformInGamePurchaseCommand calls.
            injectionBinder.Bind<Services.Item.IItemService>().To<Services.Item.ItemService>().ToSingleton().CrossContext();
            injectionBinder.Bind<Services.VirtualPayment.IVirtualPaymentService>().To<Services.VirtualPayment.VirtualPaymentService>().ToSingleton().CrossContext();
            injectionBinder.Bind<Services.FriendChallenge.IFriendChallengeService>().To<Services.FriendChallenge.FriendChallengeService>().ToSingleton().CrossContext();
            injectionBinder.Bind<Services.FindGame.IFindGameService>().To<Services.FindGame.FindGameService>().ToSingleton().CrossContext();
            injectionBinder.Bind<Services.RematchService.IRematchService>().To<Services.RematchService.RematchService>().ToSingleton().CrossContext();
            injectionBinder.Bind<BonusService>().ToSingleton().CrossContext();
            injectionBinder.Bind<ExtrasService>().ToSingleton().CrossContext();
            injectionBinder.Bind<AdsService>().ToSingleton().CrossContext();
            injectionBinder.Bind<Services.LoginService.GuestLoginService>().ToSingleton().CrossContext();
            // AssetsManager serves IAssetsRepository. The bundle and Resources repositories are
            // also bound by their own classes, so they can be injected directly.
            injectionBinder.Bind<Services.Assets.IAssetsRepository>().To<Services.Assets.AssetsManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<Services.Assets.AssetBundlesRepository>().ToSingleton().CrossContext();
            injectionBinder.Bind<Services.Assets.ResourcesRepository>().ToSingleton().CrossContext();
            injectionBinder.Bind<Services.Assets.RequiredBundlesService>().ToSingleton().CrossContext();
            // Payment verification is bound to the Android verifier with no platform condition in
            // this binding.
            injectionBinder.Bind<Payments.IPaymentVerifier>().To<Payments.AndroidPaymentsVerifier>().ToSingleton().CrossContext();
            // Two different AnalyticsService classes, from the Analytics and ActionPool.Analytics
            // namespaces, are each bound as their own singleton.
            injectionBinder.Bind<Analytics.Service.AnalyticsService>().ToSingleton().CrossContext();
            injectionBinder.Bind<Analytics.Helpers.PaymentService>().ToSingleton().CrossContext();
            injectionBinder.Bind<ActionPool.Analytics.AnalyticsService>().ToSingleton().CrossContext();
            injectionBinder.Bind<Tooltip.TooltipFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<DynamicSprite>().ToSingleton().CrossContext();
        }

        private void BindModels(ICrossContextInjectionBinder injectionBinder)
        {
            // Each model bound here is one instance for the whole run, and
            // ResetSessionModelsBindings leaves them alone.
            injectionBinder.Bind<ApplicationModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<AppStateModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<AppTutorialModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<AndroidBackButtonStateModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<AvatarCacheModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<BlockInputModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<BonusConfigModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ConfigModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<FeaturesAvailabilityModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<GamesInfoModel>().ToSingleton().CrossContext();
            // GuestModeModel keeps its guest id in PlayerPrefs, so the id outlives this instance
            // and the app run.
            injectionBinder.Bind<GuestModeModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<LoginModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ServerTimeModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShopStateModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<TableConnectionModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Logic.Models.GamestateConnectionModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Logic.Models.LogicConnectionStatusModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Analytics.Model.ABTestModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Analytics.Model.SessionActiveButtonModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<WindowManager.WindowManagerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<WindowManager.WindowAnimationModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Payments.PaymentButtonsModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<AutoLoginModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenDataModel>().ToSingleton().CrossContext();
            // This binding has a name, so only injections asking for "OpponentPlayerInfoModel" get
            // this instance. An unnamed PlayerInfoModel injection does not resolve to it.
            injectionBinder.Bind<ActionPool.Player.PlayerInfoModel>().ToSingleton().ToName("OpponentPlayerInfoModel").CrossContext();
        }

        private void MapCommands(ICommandBinder commandBinder)
        {
            // Both commands run on each dispatch, RootStartCommand first. Without InSequence, the
            // second does not wait for a first command that retains itself.
            commandBinder.Bind<RootStartSignal>().To<RootStartCommand>().To<Analytics.Commands.FirstApplicationEnterCommand>();
            commandBinder.Bind<MapRootSoundSignal>().To<MapRootSoundsCommand>();
            // ChangeStateSignal gets four commands here and three more from MapLobby, so each
            // state change runs seven, in the order they were added.
            commandBinder.Bind<ChangeStateSignal>().To<OnConnectingToTableCommand>().To<CheckRateAppCommand>().To<CheckShouldShowConvertGuestWindowCommand>().To<Analytics.Commands.TrainingModeCommand>();
            // Windows
            commandBinder.Bind<WindowManager.ShowWindowSignal>().To<WindowManager.ShowWindowCommand>();
            commandBinder.Bind<WindowManager.CloseWindowSignal>().To<WindowManager.CloseWindowCommand>();
            commandBinder.Bind<WindowManager.CloseTopWindowSignal>().To<WindowManager.CloseTopWindowCommand>();
            commandBinder.Bind<CloseAllWindowsSignal>().To<WindowManager.CloseAllWindowsCommand>();
            commandBinder.Bind<ShowWaitingWindowSignal>().To<Commands.ModalWindow.ShowWaitingWindowCommand>();
            commandBinder.Bind<ShowLostConnectionWindowSignal>().To<Commands.ModalWindow.ShowLostConnectionWindowCommand>();
            commandBinder.Bind<ShowMaintenanceSignal>().To<ShowMaintenanceCommand>();
            commandBinder.Bind<ShowScratchcardsWindowSignal>().To<ShowScratchcardsWindowCommand>();
            commandBinder.Bind<ShowConvertGuestWindowSignal>().To<ShowConvertGuestWindowCommand>();
            commandBinder.Bind<OpenRateAppWindowSignal>().To<OpenRateAppWindowCommand>();
            commandBinder.Bind<ShowShopSignal>().To<OpenShopCommand>();
            commandBinder.Bind<AndroidBackButtonClickedSignal>().To<AndroidBackButtonCommand>();
            commandBinder.Bind<BackButtonPressedSignal>().To<BackButtonPressedCommand>();
            commandBinder.Bind<LobbyBackButtonActionSignal>().To<LobbyBackButtonActionCommand>();
            commandBinder.Bind<SetBackButtonStateSignal>().To<SetAndroidBackButtonStateCommand>();
            commandBinder.Bind<EnableMultitouchSignal>().To<Commands.Multitouch.EnableMultitouchCommand>();
            commandBinder.Bind<DisableMultitouchSignal>().To<Commands.Multitouch.DisableMultitouchCommand>();
            // Login and connection
            commandBinder.Bind<Services.LoginService.SgsLoginViaGuestRequestedSignal>().To<Commands.LoginCommands.SgsLoginViaGuestCommand>();
            commandBinder.Bind<Services.LoginService.SgsLoginViaNewGuestRequestedSignal>().To<Commands.LoginCommands.SgsLoginViaNewGuestCommand>();
            commandBinder.Bind<Services.LoginService.LoginStatusSignal>().To<Analytics.Commands.LoginCommand>();
            commandBinder.Bind<LogoutRequestedSignal>().To<Commands.LoginCommands.SgsLogoutAndCleanupCommand>();
            // The model cleanup command runs before the login screen command.
            commandBinder.Bind<LoggedOutFromSgsSignal>().To<Commands.LoginCommands.CleanupModelsCommand>().To<ShowLoginScreenCommand>();
            commandBinder.Bind<SucceedConvertGuestSignal>().To<Commands.GuestConvertToFb.SucceedConvertGuestToFbCommand>();
            commandBinder.Bind<FailConvertGuestSignal>().To<Commands.GuestConvertToFb.FailConvertGuestToFbCommand>();
            commandBinder.Bind<SGSConnectedSignal>().To<Commands.Logic.SGSConnectedCommand>();
            commandBinder.Bind<SGSDisonnectedSignal>().To<Commands.Logic.SGSDisconnectedCommand>();
            commandBinder.Bind<SGSReconnectionBeginSignal>().To<Commands.Logic.SGSReconnectionBeginCommand>();
            commandBinder.Bind<SGSReconnectionSuccessSignal>().To<Commands.Logic.SGSReconnectionSuccessCommand>();
            commandBinder.Bind<SGSReconnectionTimeoutSignal>().To<Commands.Logic.SGSReconnectionTimeoutCommand>();
            commandBinder.Bind<PlayerServiceConnectionIssueSignal>().To<PlayerServiceConnectionIssueCommand>();
            // Server messages
            commandBinder.Bind<OnLoadConfigMessageSignal>().To<Commands.MessageHandlingCommands.OnLoadConfigMessageCommand>();
            // InSequence makes FirstGamestateLoadedCommand wait until
            // OnLoadGamestateMessageCommand has finished, even if that command retains itself. If
            // the first command fails, the second is skipped.
            commandBinder.Bind<OnLoadGamestateMessageSignal>().InSequence().To<Commands.MessageHandlingCommands.OnLoadGamestateMessageCommand>().To<Commands.LoginCommands.FirstGamestateLoadedCommand>();
            commandBinder.Bind<OnLoadPlayerInfoSignal>().To<Commands.MessageHandlingCommands.OnLoadPlayerInfoCommand>();
            commandBinder.Bind<OnGetPlayerProfileSignal>().To<Commands.MessageHandlingCommands.OnLoadPlayerProfileMessageCommand>();
            commandBinder.Bind<OnGamestateGameResultsSignal>().To<Commands.MessageHandlingCommands.OnGamestateGameResultsCommand>();
            commandBinder.Bind<OnLoadGamesInfoMessageSignal>().To<OnLoadGamesInfoMessageCommand>();
            commandBinder.Bind<OnSubscribeToTournamentSignal>().To<OnSubscribeToTournamentCommand>();
            commandBinder.Bind<OnFriendsTotalWinnigsSignal>().To<Commands.MessageHandlingCommands.OnFriendsTotalWinningsCommand>();
            commandBinder.Bind<OnOnlineFriendsSignal>().To<Commands.MessageHandlingCommands.OnOnlineFriendsCommand>();
            commandBinder.Bind<OnAchievementsGrantedMessageSignal>().To<Commands.MessageHandlingCommands.OnAchievementsGrantedMessageCommand>();
            commandBinder.Bind<OnChangeLanguageMessageSignal>().To<Commands.MessageHandlingCommands.OnChangeLanguageMessageCommand>();
            commandBinder.Bind<OnWarmupBonusGrantedSignal>().To<Commands.MessageHandlingCommands.OnWarmupBonusGrantedCommand>();
            commandBinder.Bind<OnFindGameMessageSignal>().To<Commands.MessageHandlingCommands.OnFindGameMessageCommand>();
            commandBinder.Bind<OnGameCanceledMessageSignal>().To<Commands.MessageHandlingCommands.OnGameCancelledCommand>();
            commandBinder.Bind<OnInviteOponentMessageSignal>().To<Commands.MessageHandlingCommands.OnInviteOponentMessageCommand>();
            commandBinder.Bind<OnAcceptInviteMessageSignal>().To<Commands.MessageHandlingCommands.OnAcceptInviteMessageCommand>();
            commandBinder.Bind<OnChallengeMessageSignal>().To<Commands.MessageHandlingCommands.OnChallengeMessageCommand>();
            commandBinder.Bind<OnSetSocialInfoMessageSignal>().To<Commands.MessageHandlingCommands.OnSetSocialInfoCommand>();
            // OnBuyItemMessageSignal gets a second command in MapShop, so a buy reply also runs
            // OnLoadPlayerInfoCommand after this one.
            commandBinder.Bind<OnBuyItemMessageSignal>().To<Commands.MessageHandlingCommands.OnBuyItemMessageCommand>();
            commandBinder.Bind<OnBuyCurrencyMessageSignal>().To<Commands.MessageHandlingCommands.OnBuyCurrencyMessageCommand>();
            commandBinder.Bind<OnBuyTableItemMessageSignal>().To<Commands.MessageHandlingCommands.OnBuyTableItemMessageCommand>();
            commandBinder.Bind<OnGoldPurchasedMessageSignal>().To<Commands.MessageHandlingCommands.OnGoldPurchasedMessageCommand>();
            commandBinder.Bind<OnGamechipsPurchasedMessageSignal>().To<Commands.MessageHandlingCommands.OnGamechipsPurchasedMessageCommand>();
            commandBinder.Bind<OnScratchCardsPurchasedMessageSignal>().To<Commands.MessageHandlingCommands.OnScratchCardsPurchasedMessageCommand>();
            commandBinder.Bind<ParsePlayerInfoSignal>().To<ParsePlayerInfoCommand>();
            commandBinder.Bind<ParsePlayerProfileSignal>().To<ParsePlayerProfileCommand>();
            commandBinder.Bind<ParseSocialFriendsSignal>().To<ParseFriendsCommand>();
            // Bonuses and purchases
            commandBinder.Bind<ClaimBonusCoinsClickedSignal>().To<ClaimBonusCoinsCommand>();
            commandBinder.Bind<BonusCoinsClaimResponseSignal>().To<OnBonusCoinsClaimedCommand>().To<Commands.Analytics.HalfHourBonusCollectedCommand>();
            commandBinder.Bind<CollectWarmupBonusSignal>().To<CollectWarmupBonusCommand>();
            commandBinder.Bind<ConfirmBuyInGameItemSignal>().To<ConfirmBuyInGameItemCommand>();
            commandBinder.Bind<ShopItemsParsedSignal>().To<RegisterNativePaymentsCommand>();
            commandBinder.Bind<StartPaymentSignal>().To<Commands.Analytics.ItemPurchaseAttemptCommand>();
            // The three purchase signals share one analytics command, which runs once for each
            // dispatch of any of them.
            commandBinder.Bind<GoldPurchasedSignal>().To<Commands.Analytics.PurchasedItemCommand>();
            commandBinder.Bind<GamechipsPurchasedSignal>().To<Commands.Analytics.PurchasedItemCommand>();
            commandBinder.Bind<ScratchCardsPurchasedSignal>().To<Commands.Analytics.PurchasedItemCommand>();
            // Analytics
            commandBinder.Bind<Analytics.Signals.StartSessionSignal>().To<Analytics.Commands.StartSessionCommand>();
            commandBinder.Bind<Analytics.Signals.ParseABTestSignal>().To<Analytics.Commands.ParseABTestCommand>();
            commandBinder.Bind<Analytics.Signals.MatchingProgressSignal>().To<Analytics.Commands.MatchingProgressCommand>();
            commandBinder.Bind<Analytics.Signals.TournamentProgressSignal>().To<Analytics.Commands.TournamentProgressCommand>();
            commandBinder.Bind<LoadingStartedSignal>().To<Commands.Analytics.LoaderStartedCommand>();
            commandBinder.Bind<LoadingFinishedSignal>().To<Commands.Analytics.LoaderEndedCommand>();
            commandBinder.Bind<AppOpenedFromNotificationSignal>().To<Commands.Analytics.SendOpenedFromNotificationAnalyticsEventCommand>();
        }

        /// <summary>
        /// The lobby's, preloader's, cup's and notifications' models, services and commands.
        /// </summary>
        private void MapLobby(MVCSContext context)
        {
            var injectionBinder = context.injectionBinder;
            // Modules.Lobby, Modules.Lobby.Cup and Modules.Lobby.Cup.Data each need their own
            // call, because BindSignals matches one namespace exactly.
            BindSignals(injectionBinder, typeof(Modules.Lobby.CreateTableSignal));
            BindSignals(injectionBinder, typeof(Modules.Lobby.Cup.ReconnectToTournamentSignal));
            BindSignals(injectionBinder, typeof(Modules.Lobby.Cup.Data.ParsePlayersStatusUpdateSignal));
            // A constructed generic type such as
            // NewNotificationSignal<InviteFromOponentNotification> never appears in
            // Assembly.GetTypes, so BindSignals can't find it and it is bound by hand.
            injectionBinder.Bind<NewNotificationSignal<Modules.Notifications.InviteFromOponentNotification>>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Settings.SettingsModel>().ToSingleton().CrossContext();
            // CupModel and ConvertGuestWindowModel, bound in this section, are among the objects
            // ResetSessionModelsBindings injects again.
            injectionBinder.Bind<Modules.Cup.CupModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Cup.CupService>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Rankings.Models.FriendsRankingListModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Notifications.LobbyNotificationManagerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Lobby.Models.ChooseLevelModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Lobby.Models.ConnectToInternetModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Lobby.Models.ConvertGuestWindowModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Preloader.BilliardsAssetManager>().ToSingleton().CrossContext();
            // The cue-bought window's cue spawner builds its cue here; the tables bind their own.
            injectionBinder.Bind<Modules.Table.Cue.CueFactory>().ToSingleton();

            // Each Bind below is for a signal no other section maps, unlike the AddComandBinding
            // calls after them.
            var commandBinder = context.commandBinder;
            commandBinder.Bind<Modules.Lobby.CreateTableSignal>().To<Modules.Lobby.Commands.CreateTableCommand>();
            commandBinder.Bind<Modules.Lobby.OpenPracticeSignal>().To<Modules.Lobby.Commands.OpenPracticeCommand>();
            commandBinder.Bind<Modules.Lobby.OpenTutorialSignal>().To<Modules.Lobby.Commands.OpenTutorialCommand>();
            commandBinder.Bind<Modules.Lobby.LoginFlowFinishedSignal>().To<Modules.Lobby.Commands.OnLoginFlowFinishedCommand>();
            commandBinder.Bind<GamesInfoResultSignal>().To<Modules.Lobby.Commands.ParseGamesInfoCommand>();
            commandBinder.Bind<TryReconnectToTableSignal>().To<Modules.Lobby.Commands.TryReconnectToTableCommand>();
            commandBinder.Bind<ReconnectingToTableSignal>().To<Modules.Lobby.Commands.ReconnectingToTableCommand>();
            commandBinder.Bind<FailReconnectingToTableSignal>().To<Modules.Lobby.Commands.FailReconnectingToTableCommand>();
            commandBinder.Bind<ShowReconnectWindowSignal>().To<Modules.Lobby.Commands.TryReconnectWindowCommand>();
            commandBinder.Bind<ShowFriendsRankingsSignal>().To<Modules.Lobby.Commands.ShowFriendsRankingsCommand>();
            commandBinder.Bind<FinishedParsingTotalWinningsSignal>().To<Modules.Lobby.Commands.CreateTotalWinningsListCommand>();
            commandBinder.Bind<NewNotificationSignal<Modules.Notifications.InviteFromOponentNotification>>().To<InviteFromOponentNotificationCommand>();
            commandBinder.Bind<Modules.Lobby.Cup.Data.ParsePlayersStatusUpdateSignal>().To<Modules.Lobby.Cup.Commands.ParsePlayersStatusUpdateCommand>();
            commandBinder.Bind<Modules.Lobby.Cup.ReconnectToTournamentSignal>().To<Modules.Lobby.Cup.Commands.TryReconnectToTournamentCommand>();
            commandBinder.Bind<Modules.Lobby.EnterTournamentSignal>().To<EnterCupCommand>();
            // Signals other sections also map commands to: added to, not replaced.
            AddComandBinding<GameConfigResultSignal, Modules.Lobby.Commands.ParseGameConfigCommand>(context);
            // GameConfigResultSignal has no command binding before this section, so the first
            // AddComandBinding creates it and later calls append. With MapShop's two, it runs five
            // commands in this order: game config, features, achievements, shop items, daily
            // bonus.
            AddComandBinding<GameConfigResultSignal, Modules.Lobby.Commands.ParseFeaturesConfigCommand>(context);
            AddComandBinding<GameConfigResultSignal, Modules.Lobby.Commands.ParseAchievementsCommand>(context);
            // These run after the four ChangeStateSignal commands from MapCommands, because they
            // are appended to that binding.
            AddComandBinding<ChangeStateSignal, Modules.Lobby.Commands.SetMatchTypeCommand>(context);
            AddComandBinding<ChangeStateSignal, Modules.Lobby.Commands.CheckFirstTimeLobbySeenCommand>(context);
            AddComandBinding<ChangeStateSignal, Modules.Lobby.Commands.CheckWarmupBonusCommand>(context);
        }

        /// <summary>
        /// The shop's, special offers', daily bonus', player profile's and tutorial's.
        /// </summary>
        private void MapShop(MVCSContext context)
        {
            var injectionBinder = context.injectionBinder;
            var commandBinder = context.commandBinder;
            BindSignals(injectionBinder, typeof(Modules.Shop.FilterClickedSignal));
            BindSignals(injectionBinder, typeof(Modules.PlayerProfile.OpenPlayerProfileSignal));
            injectionBinder.Bind<Modules.Shop.Models.ShopModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Shop.SortNFiltr.FiltersModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Shop.SortNFiltr.SortingModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.Scratch.ScratchModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.DailyBonus.Models.DailyBonusModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.DailyBonus.Models.DailyBonusAnimationModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.SpecialOffer.Models.SpecialOffersModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<Modules.SpecialOffer.Models.ShowedSpecialOffersModel>().ToSingleton().CrossContext();

            // The shop and the profile window are made once, hidden under the app's object, and shown when opened.
            foreach (var (name, path) in new[] { ("ShopScene", ResourcePath.SHOP_SCENE_PREFAB), ("PlayerProfile", ResourcePath.PLAYER_PROFILE + "PlayerProfile") })
            {
                // Each prefab is instantiated as a child of the context view, so it is destroyed
                // with it. A missing prefab makes Resources.Load return null and Instantiate
                // throw, which stops MapShop there.
                var sceneObject = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>(path), context.contextView.transform);
                // The name replaces Unity's "(Clone)" suffix and matches the binding name below.
                sceneObject.name = name;
                // The object is made inactive at once, so it isn't shown until something activates
                // it.
                sceneObject.SetActive(false);
                // Both objects are bound as GameObject under different names, so an injection must
                // ask for "ShopScene" or "PlayerProfile" to get one. ToValue hands out this very
                // object each time.
                injectionBinder.Bind<UnityEngine.GameObject>().ToValue(sceneObject).ToName(name).CrossContext();
            }

            commandBinder.Bind<Modules.PlayerProfile.OpenPlayerProfileSignal>().To<Modules.PlayerProfile.OpenPlayerProfileCommand>();
            commandBinder.Bind<Modules.Shop.FilterCreatedSignal>().To<Modules.Shop.SortNFiltr.FilterCreatedCommand>();
            commandBinder.Bind<Modules.Shop.FilterClickedSignal>().To<Modules.Shop.SortNFiltr.FilterClickedCommand>();
            commandBinder.Bind<Modules.Shop.FiltersClearSignal>().To<Modules.Shop.SortNFiltr.FiltersClearCommand>();
            commandBinder.Bind<Modules.Shop.SortingSelectedSignal>().To<Modules.Shop.SortNFiltr.SortingSelectedCommand>();
            // Appends the shop items parser to GameConfigResultSignal, after the three lobby
            // parsers.
            AddComandBinding<GameConfigResultSignal, Modules.Shop.Commands.ParseShopItemsCommand>(context);
            // The command's Item and PurchasePlace are filled from this signal's arguments when
            // the signal is dispatched.
            commandBinder.Bind<PerformInGamePurchaseSignal>().To<PerformInGamePurchaseCommand>();
            // The buy reply carries the player's new balances and items too.
            AddComandBinding<OnBuyItemMessageSignal, Commands.MessageHandlingCommands.OnLoadPlayerInfoCommand>(context);

            // This is the fifth and last command on GameConfigResultSignal.
            AddComandBinding<GameConfigResultSignal, Modules.DailyBonus.Commands.ParseDailyBonusCommand>(context);
            commandBinder.Bind<LoadDailyBonusSignal>().To<Modules.DailyBonus.Commands.LoadDailyBonusCommand>();
            commandBinder.Bind<OnGetProgressiveBonusSignal>().To<Modules.DailyBonus.Commands.OnGetProgressiveBonusCommand>();
            commandBinder.Bind<ScheduleDailyBonusCheckSignal>().To<Modules.DailyBonus.Commands.ScheduleDailyBonusCheckCommand>();
            commandBinder.Bind<ShowDailyBonusTicketScreenSignal>().To<Modules.DailyBonus.Commands.ShowDailyBonusTicketScreenCommand>();
            commandBinder.Bind<ShowDailyBonusSuitcaseScreenSignal>().To<Modules.DailyBonus.Commands.ShowDailyBonusSuitcaseScreenCommand>();
            commandBinder.Bind<CollectProgressiveBonusSignal>().To<Modules.DailyBonus.Commands.CollectProgressiveBonusCommand>();
            // The collect reply carries the player's new balances too.
            commandBinder.Bind<OnCollectProgressiveBonusSignal>().To<Modules.DailyBonus.Commands.ParseProgressiveBonusCollectedResponse>()
                .To<Commands.MessageHandlingCommands.OnLoadPlayerInfoCommand>();

            commandBinder.Bind<GetSpecialOfferSignal>().To<Modules.SpecialOffer.Commands.GetSpecialOfferCommand>();
            // InSequence applies to the whole binding even though it is written last, so
            // CheckShowSpecialOfferCommand starts only after ParseSpecialOfferCommand has
            // finished.
            commandBinder.Bind<OnGetSpecialOfferSignal>().To<Modules.SpecialOffer.Commands.ParseSpecialOfferCommand>()
                .To<Modules.SpecialOffer.Commands.CheckShowSpecialOfferCommand>().InSequence();
            commandBinder.Bind<PrepareGoToSpecialOfferSignal>().To<Modules.SpecialOffer.Commands.PrepareGoToSpecialOfferCommand>();
            commandBinder.Bind<PrepareBuyItemSpecialOfferSignal>().To<Modules.SpecialOffer.Commands.PrepareBuyItemSpecialOfferCommand>();
            commandBinder.Bind<PrepareAddItemSpecialOfferSignal>().To<Modules.SpecialOffer.Commands.PrepareAddItemSpecialOfferCommand>();
            commandBinder.Bind<PrepareOpenUrlSpecialOfferSignal>().To<Modules.SpecialOffer.Commands.PrepareOpenUrlSpecialOfferCommand>();
            commandBinder.Bind<PrepareDisplayMessageSpecialOfferSignal>().To<Modules.SpecialOffer.Commands.PrepareDisplayMessageSpecialOfferCommand>();
            commandBinder.Bind<PrepareShowAdsSpecialOfferSignal>().To<Modules.SpecialOffer.Commands.PrepareShowAdsSpecialOfferCommand>();
            commandBinder.Bind<ShowSpecialOfferWindowSignal>().To<Modules.SpecialOffer.Commands.ShowSpecialOfferWindowCommand>();
        }
    }
}
