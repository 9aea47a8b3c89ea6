/*
 * Checks the online account and the server-fed tables by running the game against a separate
 * GameServer process, or against ports that never answer. Server writes an accounts file, starts
 * the process on a free loopback port and waits for its first output line. Each test sets
 * ServerUrl or TableUrl through the setup hook of Play.Start and steps the game with script lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Player;
using Xunit;

/// <summary>
/// The online account and the server tables, against the game server stand-in started here.
/// </summary>
public class WebTests
{
    static int FreePort()
    {
        // Binding to port 0 lets the OS pick an unused port, which is read back and then released
        // for the caller.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static string B64(string _s)
    {
        // The accounts file stores each account as its name, then '=', then its ini text in UTF-8
        // Base64.
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(_s));
    }

    /// <summary>
    /// The stand-in on a free port, serving the example's item table; the account "player" holds 500 coins.
    /// </summary>
    static Process Server(out string _url)
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        string accounts = Path.Combine(dir, "accounts.txt");
        File.WriteAllText(accounts, "player=" + B64("id=1\naccount=player\nnick=Player\nlevel=3\nexp=0\nscore=900\ncoin=500\nsaving=\nbag=\nboxbag=\n") + "\n");
        int port = FreePort();
        string exe = Path.Combine(AppContext.BaseDirectory, "GameServer.dll");
        string table = Path.Combine(new Settings().DataFolder, "..", "..", "example", "Player", "scripts", "web-items.txt");
        // DOTNET_HOST_PATH names the running dotnet host when it is set. The arguments are the
        // server dll, the port, the item table and the accounts file.
        ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet");
        foreach (string a in new[] { exe, port.ToString(), table, accounts })
            start.ArgumentList.Add(a);
        start.RedirectStandardOutput = true;
        Process server = Process.Start(start);
        // Blocks until the server prints its first line, so the game does not send a request
        // before the server is ready.
        server.StandardOutput.ReadLine();
        _url = "http://127.0.0.1:" + port;
        return server;
    }

    [Fact]
    public void AccountLoadedSavedAndLoadedBackThroughTheServer()
    {
        Process server = Server(out string url);
        try
        {
            Play.Start("MainScene", null, s => s.ServerUrl = url);
            Play.Do("wait 2");
            Assert.Contains("MainPage/coinText: x500", Game.Screen());
            Assert.Equal("Server bomb", NBItemData.s_Instance["1"].name);
            Assert.Equal(3, GameData.SaveData.Level);

            // The shop is built a second after the server's item table is read.
            Play.Do("wait 1", "click Shop", "click goods Server bomb", "click BuyIt", "wait 2");
            Assert.Equal(0, Game.ErrorCount);

            // Play.Start makes a new prefs file, so the 400 coins and the bag below can only come
            // from the account the server saved. 500 - 400 shows the bomb cost 100.
            Play.Start("MainScene", null, s => s.ServerUrl = url);
            Play.Do("wait 2");
            Assert.Contains("MainPage/coinText: x400", Game.Screen());
            Assert.Equal("1=1;", GameData.SaveData.bag.ToString());
            Assert.Equal(3, GameData.SaveData.Level);
        }
        finally
        {
            server.Kill();
            server.WaitForExit();
        }
    }

    /// <summary>
    /// A closed port fails at once, a silent one after the waits: the tables fall back to the game's own,
    /// and the account's request reports the failure; the local save is played and saved.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ServerThatDoesNotAnswerFallsBackToTheLocalTables(bool _silent)
    {
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        // The listener never accepts, so a request to it waits until it times out. The port
        // released by FreePort has nothing listening and refuses at once. The page state below
        // tells the two cases apart.
        string url = "http://127.0.0.1:" + (_silent ? ((IPEndPoint)silent.LocalEndpoint).Port : FreePort()) + "/";
        try
        {
            Play.Start("MainScene", "NBCoin=i:50\nNBLevelNum=i:3\nNBBag=s:1=2;\n", s => { s.TableUrl = url; s.ServerUrl = url; });
            Play.Do("wait 5");
            Assert.Equal("Bomb", NBItemData.s_Instance["1"].name);
            Assert.True(NBCommodityData.s_Instance.loaded);
            ICWebPage page = ICWebCenter.CENTER.transform.Find("AccInfo").GetComponent<ICWebPage>();
            Assert.False(page.isRunning);
            Assert.Equal(_silent ? ICWebState.plTimeOver : ICWebState.plFaild, page.State);
            Assert.True(GameData.SaveData.ACC.Loaded);
            Assert.Contains("MainPage/coinText: x50", Game.Screen());

            Play.Do("click Start", "wait 8", "key S");
            Assert.Contains("uiBox/levelTxt: Level - 3", Game.Screen());
            // With LevelTime zeroed and one more second run, the prefs file holds 130 coins, 80
            // more than the 50 loaded. This shows the local save is written even though the
            // account request failed.
            BD.Instance.LevelTime = 0;
            Play.Do("wait 1");
            Assert.Contains("NBCoin=i:130\n", Game.Prefs());
        }
        finally
        {
            silent.Stop();
        }
    }

    [Fact]
    public void CachedTableIsReadForAnAtUrl()
    {
        Play.Start("MainScene", null, s =>
        {
            // Setup runs after the prefs path is set, so Item.txt lands in this test's fresh temp
            // folder.
            s.TableUrl = "@";
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(s.PrefsFile), "Item.txt"), "id\tname\n1\tCached bomb\n");
        });
        Play.Do("wait 2");
        Assert.Equal("Cached bomb", NBItemData.s_Instance["1"].name);
        // A count of 1 shows that only the cached file's rows are loaded.
        Assert.Equal(1, NBItemData.s_Instance.Count);
    }
}
