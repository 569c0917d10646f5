/*
 * Drives the app's jobs end to end through xUnit facts: each one starts the game, usually logs in
 * as a guest, then dispatches signals or calls services resolved from the context and checks the
 * models, windows and HTTP bodies that result. Host answers one host name's requests on a free
 * loopback port with a fixed reply and records each decoded body; it is mapped through an
 * environment variable for as long as the test holds it. Listeners are always added with AddOnce
 * before the action whose signal they catch. Dispose takes off the components a test put on the
 * shared prefabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Assets;
using Assets.Scripts.Billiards.App.Services.FindGame;
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.Services.VirtualPayment;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Login;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;
using Gamedesire.SGS.Applogic;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using WindowType = Assets.Scripts.Billiards.App.WindowManager.Window;

namespace GameTests;

/// <summary>
/// The app's jobs through the context as the start builds it and the server stand-in. Prefabs are blank
/// placeholders, so a test puts on them the components the engine's prefabs would hold, and takes them off after.
/// </summary>
public class AppTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each fact and disposes it afterwards, so the components
    /// supplied in one fact are gone before the next one starts.
    /// </summary>
    public void Dispose() => Harness.TakeOffSupplied();

    /// <summary>
    /// Loads the prefab from its Resources path and hands it, with the (field, value) pairs, to the
    /// harness; the component it gives back comes off again in Dispose.
    /// </summary>
    static T Hold<T>(string path, params (string field, object value)[] fields) where T : Component => Harness.Supply<T>(Resources.Load<GameObject>(path), fields);

    /// <summary>A window of the given type whose controller the window manager drives.</summary>
    static WindowContentVO NewWindow(WindowType type)
    {
        // Interactable reads the CanvasGroup, and the WindowController is the component the window
        // manager works through, so a shown window needs both.
        var go = new GameObject(type.ToString(), typeof(CanvasGroup), typeof(WindowController));
        return new WindowContentVO(go, false, type, true);
    }

    static bool Interactable(WindowContentVO window) => window.GameObject.GetComponent<CanvasGroup>().interactable;

    /// <summary>
    /// Answers the requests for a host on a loopback port of its own, as that host's server would, keeping each
    /// request's body; the host is mapped there (UNITY_STANDIN_HOSTS) until disposed.
    /// </summary>
    sealed class Host : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// The mappings in force before this host was added; Dispose restores them, so hosts
        /// declared with using in one test unwind in reverse order.
        /// </summary>
        readonly string hosts = Environment.GetEnvironmentVariable("UNITY_STANDIN_HOSTS");
        public readonly List<string> Bodies = new List<string>();

        public Host(string host, string answer)
        {
            // Port 0 lets the system choose a free port; the listener is stopped at once so that
            // HttpListener can take the same port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Puts this host ahead of the earlier mappings: with none set, a host on port 50123
            // gives "host=50123,", because a null string concatenates as empty.
            Environment.SetEnvironmentVariable("UNITY_STANDIN_HOSTS", host + "=" + port + "," + hosts);
            // Serve is async void, so it runs until its first await and then returns, leaving the
            // constructor free; requests are answered on later continuations.
            Serve(answer);
        }

        async void Serve(string answer)
        {
            // The loop ends once Dispose closes the listener: the pending GetContextAsync then
            // throws, the empty catch takes the exception, and IsListening is false on the next
            // check.
            while (listener.IsListening)
            {
                try
                {
                    var context = await listener.GetContextAsync();
                    using (var reader = new System.IO.StreamReader(context.Request.InputStream))
                        lock (Bodies) Bodies.Add(WebUtility.UrlDecode(reader.ReadToEnd()));
                    // Every request gets this same answer, whatever its path or body, with the
                    // default status of 200.
                    var bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Locked like the writes in Serve, so a RunUntil condition polling it never reads the list
        /// mid-add.
        /// </summary>
        public int Count { get { lock (Bodies) return Bodies.Count; } }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("UNITY_STANDIN_HOSTS", hosts);
            listener.Close();
        }
    }

    /// <summary>A store receipt as the game's verifier reads it: the signed purchase data inside its payload.</summary>
    static string Receipt(string json) => System.Text.Json.JsonSerializer.Serialize(new { Payload = System.Text.Json.JsonSerializer.Serialize(new { json, signature = "sig" }) });

    /// <summary>
    /// Resolved from the context on each access rather than held, so after a new login it gives
    /// what the context binds at that point.
    /// </summary>
    static PlayerGamestateModel Player => Harness.Get<PlayerGamestateModel>();

    [Fact]
    public void GuestLoginConnectsTheGamestateServiceAndParsesThePlayerIntoTheModels()
    {
        Harness.StartGame();
        Harness.LoginAsGuest();

        var connection = Harness.Get<GamestateConnectionModel>();
        int id = Player.PlayerSocialModel.ID;
        Assert.True(id > 0);
        // The port comes as the string "18086", and user_id must be the same number the login
        // parsed into the social model.
        Assert.Equal(("127.0.0.1", "18086", id), (connection.host, connection.ports, connection.user_id));
        Assert.False(string.IsNullOrEmpty(connection.sid));
        Assert.Equal(SimpleConnectionStatuses.Ready, Harness.Get<LogicConnectionStatusModel>().PlayerServiceConnectionStatus);
        Assert.True(Harness.Get<LoginModel>().IsLoggedIn.Value);
        Assert.Equal(LoginTypes.GUEST, Harness.Get<LoginModel>().LoginType.Value);
        Assert.True(Harness.Get<AutoLoginModel>().IsLoggedTo(LoginProviders.GUEST));
        Assert.Equal("", Player.PlayerSocialModel.Nickname);
        // The guest's starting 1000 chips are the baseline that the purchase tests below compare
        // against.
        Assert.Equal(1000, Player.PlayerInventoryModel.InGameCurrency.Gamechips.Value);
        Assert.Equal("cue_0", Player.ActiveCollectible.ActiveCue.Value);
    }

    [Fact]
    public void ServerRepliesReachTheirCommandsAndUpdateTheModels()
    {
        Harness.StartGame();
        Harness.LoginAsGuest();
        // The server announces the warmup bonus after the game state; a profile request comes back parsed.
        Harness.RunUntil(() => Player.ExtrasModel.ShouldShowWarmupBonus);
        Assert.Equal(100, Player.ExtrasModel.FirstMatchPrize);
        PlayerProfileModel profile = null;
        // Added before the request so the reply can't arrive unobserved.
        Harness.Get<LoadedPlayerProfileSignal>().AddOnce(p => profile = p);
        // Set before the profile is loaded, so the loaded profile's Nick shows the new name.
        Harness.Get<IPlayerService>().SetSocialInfo("Shark7");
        Harness.Get<IPlayerService>().LoadPlayerProfile(Player.PlayerSocialModel.ID);
        Harness.RunUntil(() => profile != null);
        Assert.Equal((Player.PlayerSocialModel.ID, "Shark7", "US"), (profile.UserID, profile.Nick, profile.Country));
        Assert.Equal(1, profile.gamesStatistics.Level);
    }

    [Fact]
    public void APaidVirtualPurchaseGoesToTheServerAndItsReplyUpdatesTheInventory()
    {
        Harness.StartGame();
        Harness.LoginAsGuest();
        bool updated = false;
        Harness.Get<PlayerInfoUpdatedSignal>().AddOnce(() => updated = true);
        Harness.Get<IVirtualPaymentService>().BuyTableItem("cue_1");
        Harness.RunUntil(() => updated);
        // From 1000 chips at login, 800 means cue_1 cost 200.
        Assert.Equal(800, Player.PlayerInventoryModel.InGameCurrency.Gamechips.Value);
        Assert.Contains(Player.PlayerInventoryModel.TableItems.Value, item => item.id == "cue_1");
    }

    [Fact]
    public void AnErrorReplyToAPurchaseLeavesThePlayerModelsAsTheyWere()
    {
        Harness.StartGame();
        Harness.LoginAsGuest();
        bool replied = false, updated = false;
        Harness.Get<OnBuyTableItemMessageSignal>().AddOnce(_ => replied = true);
        Harness.Get<PlayerInfoUpdatedSignal>().AddOnce(() => updated = true);
        // Already owned: the server refuses.
        Harness.Get<IVirtualPaymentService>().BuyTableItem("cue_0");
        Harness.RunUntil(() => replied);
        // One more frame after the reply gives an update signal that would follow it time to fire
        // before the test asserts that it didn't.
        EngineLoop.RunFrame();
        Assert.False(updated);
        // Still the 1000 of the login, so the refusal took nothing.
        Assert.Equal(1000, Player.PlayerInventoryModel.InGameCurrency.Gamechips.Value);
    }

    [Fact]
    public void APaidNativePurchaseStaysPendingWhileTheVerificationServerDoesNotSayOk()
    {
        Harness.StartGame();
        Harness.LoginAsGuest();
        // The shop's items parsed: the native payments are registered with the store.
        Harness.Get<ShopItemsParsedSignal>().Dispatch();
        // The verification server (the stand-in) does not answer OK: the purchase is held pending.
        Assert.Equal(PurchaseProcessingResult.Pending, PurchasingTestHook.CompletePurchase("gem_50", Receipt("{}")));
        // Thirty frames give any late answer time to arrive; the purchase must still be pending
        // after all of them.
        for (int i = 0; i < 30; i++) EngineLoop.RunFrame();
        Assert.True(PurchasingTestHook.IsPending("gem_50"));
    }

    [Fact]
    public void APaidNativePurchaseIsConfirmedWhenTheVerificationServerSaysOk()
    {
        Harness.StartGame();
        Harness.LoginAsGuest();
        Harness.Get<ShopItemsParsedSignal>().Dispatch();
        using var payments = new Host("payments.example", "{\"status\":\"OK\"}");
        PurchasingTestHook.CompletePurchase("gem_1450", Receipt("{\"orderId\":\"1\"}"));
        // Waits for exactly one verification request and for the store to no longer hold the
        // purchase pending.
        Harness.RunUntil(() => payments.Count == 1 && !PurchasingTestHook.IsPending("gem_1450"));
        // The inner json of Receipt goes up as data and its signature as signature, here shown
        // URL-decoded by Host.
        Assert.Equal("data={\"orderId\":\"1\"}&signature=sig", payments.Bodies.Single());
    }

    [Fact]
    public void AfterANewLoginTheAnalyticsEventsNameThePlayerNowLoggedIn()
    {
        Harness.StartGame();
        Harness.LoginAsGuest();
        int first = Player.PlayerSocialModel.ID;
        Harness.Get<LogoutRequestedSignal>().Dispatch();
        // Mapped after the logout, so only the events of the second login are recorded.
        using var stats = new Host("stats.example", "");
        // A new guest's login, loading and paid store purchase, each event posted through WWW.
        Harness.LoginAsGuest();
        Harness.Get<LoadingFinishedSignal>().Dispatch();
        PurchasingTestHook.CompletePurchase("gem_50", Receipt("{}"));
        // At least three bodies: the login, the loading finished and the purchase.
        Harness.RunUntil(() => stats.Count >= 3);
        Assert.NotEqual(first, Player.PlayerSocialModel.ID);
        // Substring(5) skips the five characters of "data=", leaving the event's JSON; every event
        // must carry the new player's ID, not the first one's.
        Assert.All(stats.Bodies, body => Assert.Equal(Player.PlayerSocialModel.ID, (int)new JSON(body.Substring(5))["Player_ID"].n));
    }

    [Fact]
    public void AfterANewLoginTheFindGameRequestNamesThePlayerNowLoggedIn()
    {
        Harness.StartGame();
        Harness.LoginAsGuest();
        Harness.Get<ChooseLevelModel>().ActualLevel = LevelType.Level1;
        var findGame = Harness.Get<IFindGameService>();
        Player.PlayerSocialModel.Nickname = "Ann";
        findGame.FindGame();
        // A first search as Ann, left at once, so the later request could still name Ann if
        // anything from it lingered across the logout.
        findGame.FindGameExit();
        Harness.Get<LogoutRequestedSignal>().Dispatch();
        Harness.LoginAsGuest();
        Player.PlayerSocialModel.Nickname = "Bob";
        // The opponent, waiting at the table, is shown the new player as his search request names him.
        var opponent = new TableTests.Opponent();
        opponent.NextLobby();
        findGame.FindGame();
        // The lobby the opponent gets after the second search must name Bob.
        Assert.Equal("Bob", (string)opponent.NextLobby()["opponent_name"]);
    }

    [Fact]
    public void OnlyAGuestsFirstLoginIsReportedAsAFirstLogin()
    {
        Harness.StartGame();
        // Mapped before the first login so that its event is the first body.
        using var stats = new Host("stats.example", "");
        Harness.LoginAsGuest();
        Harness.RunUntil(() => stats.Count == 1);
        // The same guest once more: a login, but not the first.
        Harness.Get<LogoutRequestedSignal>().Dispatch();
        // The same guest logs in again, through the signal rather than the harness.
        Harness.Get<SgsLoginViaGuestRequestedSignal>().Dispatch();
        Harness.RunUntil(() => stats.Count == 2);
        // Substring(5) strips "data=" from each body before parsing.
        var logins = stats.Bodies.Select(body => new JSON(body.Substring(5))).ToList();
        Assert.Equal(("Guest", "1", "log_in", true), (logins[0]["Login_type"].str, logins[0]["Affiliate_ID"].str, logins[0]["Event_name"].str, logins[0]["Succcess"].b));
        Assert.Equal(("log_in", false), (logins[1]["Event_name"].str, logins[1]["Succcess"].b));
    }

    [Fact]
    public void LoggingOutIsNoLostConnectionButLoggingInElsewhereLogsOutAndShowsItsWindow()
    {
        Harness.StartGame();
        Harness.SupplyModalWindows();
        bool lost = false;
        Harness.Get<ShowLostConnectionWindowSignal>().AddOnce(() => lost = true);
        // The player's own logout is no lost connection.
        Harness.LoginAsGuest();
        Harness.Get<LogoutRequestedSignal>().Dispatch();
        // One frame for a lost-connection signal to fire if the logout had caused one.
        EngineLoop.RunFrame();
        Assert.False(lost);
        Harness.LoginAsGuest();
        var connection = Harness.Get<GamestateConnectionModel>();
        // The same player logs in from another device: the server drops this session with an error.
        using var other = new TcpClient(connection.host, int.Parse(connection.ports));
        // One newline-terminated JSON line asking to log in as the same user with the same sid.
        var line = Encoding.UTF8.GetBytes("{\"t\":\"login\",\"uid\":" + connection.user_id + ",\"sid\":\"" + connection.sid + "\",\"gid\":1,\"gs\":" + connection.user_id + "}\n");
        other.GetStream().Write(line, 0, line.Length);
        Harness.RunUntil(() => lost);

        Assert.False(Harness.Get<LoginModel>().IsLoggedIn.Value);
        Assert.Equal(AppStates.LOGIN, Harness.Get<AppStateModel>().FSM.CurrentState);
        // The player's ID is back to 0, so the session's player data was cleared.
        Assert.Equal(0, Harness.Get<PlayerGamestateModel>().PlayerSocialModel.ID);
        var windows = Harness.Get<WindowManagerModel>();
        Assert.Equal(WindowType.MODAL, windows.CurrentActiveWindow());
    }

    [Fact]
    public void ADroppedConnectionShowsTheReconnectingNoticeUntilTheServiceReconnects()
    {
        Harness.StartGame();
        Harness.SupplyModalWindows();
        Harness.LoginAsGuest();
        var status = Harness.Get<LogicConnectionStatusModel>();
        bool reconnected = false;
        Harness.Get<SGSReconnectionSuccessSignal>().AddOnce((_, _) => reconnected = true);
        // The network drops under the client's connection.
        var client = typeof(SgsService).GetField("socialClient", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Harness.Get<IMessageHandler>());
        var session = client.GetType().GetField("current", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(client);
        session.GetType().GetMethod("Close").Invoke(session, null);
        Harness.RunUntil(() => status.ReconnectionNotificationActive);
        Assert.Equal(SimpleConnectionStatuses.RECONNECTING, status.PlayerServiceConnectionStatus);
        Assert.Equal(WindowType.MODAL, Harness.Get<WindowManagerModel>().CurrentActiveWindow());

        // Waits for the reconnection success signal, passing 3000 as the limit where other waits
        // pass none.
        Harness.RunUntil(() => reconnected, 3000);
        Assert.Equal(SimpleConnectionStatuses.Ready, status.PlayerServiceConnectionStatus);
        Assert.False(status.ReconnectionNotificationActive);
        // No windows are left, so the reconnecting notice was closed again.
        Assert.Equal(0, Harness.Get<WindowManagerModel>().Count);
    }

    [Fact]
    public void WithoutAConnectionALoginAttemptKeepsTheOneRetryDialogWhichClosesOnceTheServerAnswers()
    {
        Harness.StartGame();
        Harness.SupplyModalWindows();
        // The retry dialog's button is built from this prefab, so it needs the DialogButton
        // component.
        Hold<DialogButton>("Prefabs/ModalWindow/Buttons/BLUE");
        var windows = Harness.Get<WindowManagerModel>();
        Harness.Get<ConnectToInternetModel>().CanConnectToInternet.Value = false;
        // Builds the controller that checks the connection; CanConnectToInternet was set false
        // before it starts.
        new GameObject("CheckInternet").AddComponent<CheckInternetConnectionStatusController>();
        // A frame so that the new controller runs its first update before the login attempt.
        EngineLoop.RunFrame();
        Harness.Get<LoginStatusSignal>().Dispatch(LoginStatuses.Attempt);
        // Exactly one window, the modal, is open.
        Assert.Equal((1, WindowType.MODAL), (windows.Count, windows.CurrentActiveWindow()));

        // The dialog closes by itself once the server answers; the model then says the app can
        // connect.
        Harness.RunUntil(() => windows.Count == 0);
        Assert.True(Harness.Get<ConnectToInternetModel>().CanConnectToInternet.Value);
    }

    [Fact]
    public void WindowsShowCloseTopAndCloseAllThroughTheWindowManagerAndModalDialogsComeFromTheConstructor()
    {
        Harness.StartGame();
        Harness.SupplyModalWindows();
        var windows = Harness.Get<WindowManagerModel>();
        var shop = NewWindow(WindowType.SHOP);
        Harness.Get<ShowWindowSignal>().Dispatch(shop);
        WindowContentVO shown = null;
        // Added after the shop was shown, so it catches only the modal window.
        Harness.Get<ShowWindowSignal>().AddOnce(w => shown = w);
        Harness.Get<ShowLostConnectionWindowSignal>().Dispatch();
        EngineLoop.RunFrame();
        Assert.Equal((2, WindowType.MODAL), (windows.Count, windows.CurrentActiveWindow()));
        Assert.False(Interactable(shop));
        var modal = shown.GameObject.GetComponent<ModalWindowController>();
        // The dialog shows the string key as it stands.
        Assert.Equal("IDS_ERROR_LOST_CONNECTION", modal.GetComponentsInChildren<Text>().First().text);

        // Its OK button closes the top window.
        modal.GetComponentInChildren<Button>().onClick.Invoke();
        EngineLoop.RunFrame();
        Assert.Equal(WindowType.SHOP, windows.CurrentActiveWindow());
        Assert.True(Interactable(shop));
        // A destroyed Unity object compares false, so the modal's object was destroyed.
        Assert.False(modal);

        bool allClosed = false;
        Harness.Get<AllWindowClosedSignal>().AddOnce(() => allClosed = true);
        Harness.Get<CloseAllWindowsSignal>().Dispatch();
        EngineLoop.RunFrame();
        Assert.Equal(0, windows.Count);
        Assert.True(allClosed);
        // The shop's game object has been destroyed too.
        Assert.False(shop.GameObject);
    }

    [Fact]
    public void ShowingAnOpenWindowAgainBringsItToTheTopAndOnlyTheTopWindowTakesInput()
    {
        Harness.StartGame();
        var windows = Harness.Get<WindowManagerModel>();
        var show = Harness.Get<ShowWindowSignal>();
        var a = NewWindow(WindowType.SHOP);
        var b = NewWindow(WindowType.RANKINGS);
        var c = NewWindow(WindowType.OTHER);
        show.Dispatch(a);
        show.Dispatch(b);
        show.Dispatch(c);
        // Showing a again moves it to the top without a second entry, so there are three windows
        // and only a takes input.
        show.Dispatch(a);
        Assert.Equal(3, windows.Count);
        Assert.Equal(new[] { true, false, false }, new[] { a, b, c }.Select(Interactable));

        Harness.Get<CloseTopWindowSignal>().Dispatch();
        // Closing a leaves c, the window shown before it, on top and interactable.
        Assert.Equal(WindowType.OTHER, windows.CurrentActiveWindow());
        Assert.True(Interactable(c));
        Harness.Get<CloseTopWindowSignal>().Dispatch();
        // Then b, the one below c.
        Assert.Equal(WindowType.RANKINGS, windows.CurrentActiveWindow());
    }

    [Fact]
    public void DuringMaintenanceTheLoginShowsItsWindowInsteadOfConnectingAndThenGoesBackToLogin()
    {
        Harness.StartGame();
        Hold<MaintenanceWaitingController>("Prefabs/Preloader/CheckMaintenance");
        // The portal replies that games are down, with current_time equal to end_time.
        using var portal = new Host("www.game-portal.example", "{\"type\":\"gamesdown\",\"data\":{\"current_time\":\"100\",\"end_time\":\"100\"}}");
        WindowContentVO shown = null;
        Harness.Get<ShowWindowSignal>().AddOnce(w => shown = w);
        Harness.Get<SgsLoginViaGuestRequestedSignal>().Dispatch();
        Harness.RunUntil(() => shown != null);
        // The maintenance window is shown with the type NONE.
        Assert.Equal(WindowType.NONE, shown.Type);
        // No host was set, so the login never went on to connect.
        Assert.Null(Harness.Get<GamestateConnectionModel>().host);

        // The wait is over: the window closes and the app is back at login, not logged in.
        Harness.RunUntil(() => Harness.Get<WindowManagerModel>().Count == 0);
        Assert.False(Harness.Get<LoginModel>().IsLoggedIn.Value);
        Assert.False(Harness.Get<AutoLoginModel>().IsLogged());
        Assert.Null(Harness.Get<GamestateConnectionModel>().host);
    }

    [Fact]
    public void AssetRequestsWaitingForALoadingSlotAreAllAnsweredThoughSomeAskForAPathLoadedMeanwhile()
    {
        Harness.StartGame();
        var assets = Harness.Get<IAssetsRepository>();
        var answered = new List<string>();
        void Request(string path) => assets.GetByNameAsync<TextAsset>(path, _ => answered.Add(path), null);
        // Four different table descriptions.
        foreach (var table in new[] { 1, 2, 3, 4 }) Request("TableDescription/table_" + table);
        // Five requests for the same path, some of them waiting for a loading slot while that path
        // is already being loaded.
        for (int i = 0; i < 5; i++) Request("avatar_names");
        Request("toc");
        EngineLoop.RunFrames(10);
        // Four tables, five avatar_names and one toc make ten, so no request was lost, duplicate
        // paths included.
        Assert.Equal(10, answered.Count);
        // toc was asked for last and is answered last.
        Assert.Equal("toc", answered.Last());
    }
}
