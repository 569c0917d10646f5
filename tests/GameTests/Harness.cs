using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests;

/// <summary>
/// Does the engine's part as the start does: the game server stand-in running (once per run, on its own
/// ports), a fresh scene object holding the game's RootContextView, frames on demand.
/// </summary>
public static class Harness
{
    static Process server;
    static readonly List<Component> supplied = new List<Component>();

    public static MVCSContext Context => MVCSContext.firstContext;

    public static RootContextView StartGame()
    {
        StartServer();
        var old = GameObject.Find("RootContext");
        if (old != null) UnityEngine.Object.DestroyImmediate(old);
        // The device has been through the tutorial, so a login goes to the lobby.
        PlayerPrefs.SetInt("TutorialFinished", 1);
        var view = new GameObject("RootContext").AddComponent<RootContextView>();
        EngineLoop.RunFrame();
        return view;
    }

    public static T Get<T>(string name = null) => name == null ? Context.injectionBinder.GetInstance<T>() : Context.injectionBinder.GetInstance<T>(name);

    /// <summary>Puts a component on a prefab placeholder, as the engine's prefab holds it, with its serialized fields set,
    /// until TakeOffSupplied.</summary>
    public static Component Supply(GameObject prefab, Type type, params (string field, object value)[] fields)
    {
        var c = prefab.AddComponent(type);
        supplied.Add(c);
        foreach (var (field, value) in fields)
            Set(c, field, value);
        return c;
    }

    public static T Supply<T>(GameObject prefab, params (string field, object value)[] fields) where T : Component => (T)Supply(prefab, typeof(T), fields);

    /// <summary>Takes off what Supply put on, after a test.</summary>
    public static void TakeOffSupplied()
    {
        foreach (var c in supplied) UnityEngine.Object.DestroyImmediate(c);
        supplied.Clear();
    }

    /// <summary>Sets a serialized field, the type's own or a base type's, as the editor would.</summary>
    public static void Set(object o, string field, object value)
    {
        for (var t = o.GetType(); t != null; t = t.BaseType)
            if (t.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is { } f) { f.SetValue(o, value); return; }
        throw new MissingFieldException(o.GetType().Name, field);
    }

    /// <summary>The modal windows' constructor and a dialog's parts, created and bound as the preloader's task does.</summary>
    public static void SupplyModalWindows()
    {
        GameObject Prefab(string name) => Resources.Load<GameObject>("Prefabs/ModalWindow/" + name);
        var dialog = Supply<ModalWindowController>(Prefab("Dialog"), ("DialogueWindow", Prefab("Dialog").transform));
        var constructor = Resources.Load<GameObject>(ResourcePath.MODAL_WINDOW);
        Supply<ModalWindowConstructor>(constructor, ("ModalWindowPrefab", dialog.transform), ("ExpandPanelPrefab", Prefab("ExpandPanel").transform));
        Supply<Text>(Prefab("Elements/TitleText"));
        Supply<VocabularyTextSetter>(Prefab("Elements/TitleText"));
        foreach (var button in new[] { "BLUE", "GREEN", "RED" })
        {
            Supply<Button>(Prefab("Buttons/" + button));
            Supply<VocabularyTextSetter>(Prefab("Buttons/" + button));
            Supply<CloseWindowController>(Prefab("Buttons/" + button));
        }
        GameObjectHelper.BindInstances(GameObjectHelper.InstantiateWithSubPrefabs(constructor, Get<IInjector>()));
        EngineLoop.RunFrame();
    }

    /// <summary>Runs frames until the condition holds; fails after maxFrames.</summary>
    public static void RunUntil(Func<bool> done, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (done()) return;
            EngineLoop.RunFrame();
            System.Threading.Thread.Sleep(1);
        }
        Assert.True(done(), "condition not reached after " + maxFrames + " frames");
    }

    /// <summary>
    /// Logs a new guest in as the login screen's guest button does (the game's login command against the
    /// server stand-in); returns once the game state reply is parsed into the player models.
    /// </summary>
    public static void LoginAsGuest()
    {
        bool parsed = false;
        Get<Assets.Scripts.Billiards.App.Signals.PlayerInfoUpdatedSignal>().AddOnce(() => parsed = true);
        Get<Assets.Scripts.Billiards.App.Services.LoginService.SgsLoginViaNewGuestRequestedSignal>().Dispatch();
        RunUntil(() => parsed, 1000);
    }

    static void StartServer()
    {
        if (server != null) return;
        Environment.SetEnvironmentVariable("UNITY_STANDIN_HOSTS", "*=18085");
        Environment.SetEnvironmentVariable("UNITY_STANDIN_PREFS", Path.Combine(Path.GetTempPath(), "gametests-prefs-" + Environment.ProcessId + ".txt"));
        server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" --stdin --http-port 18085 --sgs-port 18086")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        });
        if (server.StandardOutput.ReadLine() == null) throw new InvalidOperationException("the game server stand-in did not start");
        // The server logs each request: drained, so a full pipe never blocks it.
        new System.Threading.Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        AppDomain.CurrentDomain.ProcessExit += (_, _) => { server.StandardInput.Close(); server.WaitForExit(3000); };
    }
}
