using System;
using System.Diagnostics;
using System.IO;
using Assets.Scripts.Billiards.App;
using strange.extensions.context.impl;
using UnityEngine;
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

    public static MVCSContext Context => MVCSContext.firstContext;

    public static RootContextView StartGame()
    {
        StartServer();
        var old = GameObject.Find("RootContext");
        if (old != null) UnityEngine.Object.DestroyImmediate(old);
        var view = new GameObject("RootContext").AddComponent<RootContextView>();
        EngineLoop.RunFrame();
        return view;
    }

    public static T Get<T>(string name = null) => name == null ? Context.injectionBinder.GetInstance<T>() : Context.injectionBinder.GetInstance<T>(name);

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
