// Game server stand-in (the game's server is not in the source): answers on 127.0.0.1 the form POSTs ICWebPage
// sends to {server}/{Function}, in the key=value reply NWResult.FromString reads (Error, Result as Base64, Log...).
//   AccInfo: Result = B64("info=" + B64(the account's NBAccountInfo key=value lines)); a new account is level 1.
//   AccInfoUpdate: keeps _level,_exp,_score,_coin,_saving,_bag,_boxBag for _acc; Result = B64("ok").
//   RequestProp: Result = B64(the item-table file's text, read on each request).
// Usage: GameServer <port> <item-table file> [accounts file, read at start, rewritten on each update]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

static class GameServer
{
    static readonly string[] Fields = { "id", "account", "nick", "level", "exp", "score", "coin", "saving", "bag", "boxbag" };

    static void Main(string[] args)
    {
        if (args.Length < 2) { Console.Error.WriteLine("usage: GameServer <port> <item-table file> [accounts file]"); return; }
        var accounts = new Dictionary<string, Dictionary<string, string>>();
        string store = args.Length > 2 ? args[2] : null;
        if (store != null && File.Exists(store))
            foreach (var kv in Pairs(File.ReadAllText(store), '\n', false)) accounts[kv.Key] = Pairs(B64Dec(kv.Value), '\n', false);
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
        listener.Start();
        Console.WriteLine("GameServer on http://127.0.0.1:" + args[0] + "/ table " + args[1]);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string fn = ctx.Request.Url.Segments.Last().TrimEnd('/'), acc = "", result = "", log;
            int err = 0;
            try
            {
                var form = Pairs(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd(), '&', true);
                acc = form.GetValueOrDefault("_acc", "");
                if (fn == "AccInfo" || fn == "AccInfoUpdate")
                {
                    if (!accounts.TryGetValue(acc, out var a))
                    {
                        a = accounts[acc] = Fields.ToDictionary(f => f, f => "");
                        a["id"] = accounts.Count.ToString(); a["account"] = acc; a["nick"] = form.GetValueOrDefault("_nicky", "");
                        a["level"] = "1"; a["exp"] = a["score"] = a["coin"] = "0";
                    }
                    if (fn == "AccInfoUpdate")
                    {
                        foreach (string f in new[] { "level", "exp", "score", "coin", "saving", "bag", "boxBag" })
                            if (form.TryGetValue("_" + f, out string v)) a[f.ToLowerInvariant()] = v.Replace("\n", "");
                        if (store != null) File.WriteAllLines(store, accounts.Select(kv => kv.Key + "=" + B64(Lines(kv.Value))));
                    }
                    result = fn == "AccInfo" ? "info=" + B64(Lines(a)) : "ok";
                    log = "level=" + a["level"] + " coin=" + a["coin"] + " bag=" + a["bag"] + " boxbag=" + a["boxbag"];
                }
                else if (fn == "RequestProp") { result = File.ReadAllText(args[1]); log = result.Length + " chars"; }
                else { err = 1; log = "unknown function '" + fn + "'"; }
            }
            catch (Exception e) { err = 1; result = ""; log = e.GetType().Name + ": " + e.Message.Replace('\n', ' '); }
            byte[] body = Encoding.UTF8.GetBytes("Error=" + err + "\nResult=" + B64(result) + "\nLog=" + (err == 0 ? "" : log) + "\nDebug=\nDelay=0\nFrom=\n");
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + fn + " acc=" + acc + (err == 0 ? " ok " : " ERROR ") + log);
        }
    }

    static string Lines(Dictionary<string, string> a) => string.Concat(Fields.Select(f => f + "=" + a[f] + "\n"));

    // key=value items split at the first '=' (bags and Base64 hold '='); form bodies are URL-decoded.
    static Dictionary<string, string> Pairs(string text, char sep, bool url) => text.Split(sep).Where(p => p.IndexOf('=') > 0)
        .Select(p => p.Split('=', 2).Select(s => url ? WebUtility.UrlDecode(s) : s).ToArray()).GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.Last()[1]);

    static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
    static string B64Dec(string s) => Encoding.UTF8.GetString(Convert.FromBase64String(s));
}
