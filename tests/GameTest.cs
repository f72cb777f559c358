using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

// Every test starts on an empty world: the game is full of static singletons. The engine logs exceptions thrown by game
// scripts instead of throwing them, so a test fails when one was logged, unless it expects it.
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly List<string> Log = new List<string>();
    protected bool ExceptionsExpected;
    readonly string serverUrl = GameHttps.Https.ServerUrl;
    readonly CultureInfo culture = CultureInfo.CurrentCulture; // a test may play a device of another culture
    RankServerStandIn rankServer;

    protected GameTest()
    {
        UnityHost.Reset();
        Console.SetOut(new LogWriter(this));
    }

    public virtual void Dispose()
    {
        Console.SetOut(console);
        rankServer?.Stop();
        GameHttps.Https.ServerUrl = serverUrl;
        CultureInfo.CurrentCulture = culture;
        UnityHost.Reset();
        string thrown = Log.Find(l => l.StartsWith("Exception: "));
        if (thrown != null && !ExceptionsExpected) throw new Exception("A game script threw: " + thrown);
    }

    // The rank server on loopback, the game's server setting pointed at it (the success screen uploads the time).
    protected void StartRankServer() { GameHttps.Https.ServerUrl = (rankServer = new RankServerStandIn()).Start(); }

    class LogWriter : StringWriter
    {
        readonly GameTest test;
        public LogWriter(GameTest test) { this.test = test; }
        public override void WriteLine(string value) { test.Log.Add(value); test.console.WriteLine(value); }
    }
}
