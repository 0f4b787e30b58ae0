// Stand-in for the game's HTTP server on 127.0.0.1: the GameData/*.php endpoints that PlayerSave calls
// and the order URL that OrderApply posts to. Accounts are kept in files under DataFolder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace GameServer
{
    public class Server
    {
        HttpListener listener;
        Thread thread;

        public string DataFolder { get; private set; }
        public int Port { get; private set; }
        /// <summary>The value for GAME_SERVER_URL: PlayerSave.SERVER_PATH becomes RootUrl + "GameData/" and
        /// OrderApply posts to RootUrl + "mpay/games/&lt;game id&gt;/orders".</summary>
        public string RootUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        public Server(string dataFolder = null)
        {
            DataFolder = dataFolder ?? Environment.GetEnvironmentVariable("GAME_SERVER_DATA")
                ?? Path.Combine(Path.GetTempPath(), "GameServer");
        }

        public void Start(int port = 0)
        {
            Directory.CreateDirectory(DataFolder);
            for (int tries = 0; listener == null; tries++)
            {
                Port = port != 0 ? port : FreePort();
                HttpListener l = new HttpListener();
                l.Prefixes.Add(RootUrl);
                try { l.Start(); listener = l; }
                catch (HttpListenerException) { if (port != 0 || tries >= 5) throw; }
            }
            thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            listener = null;
            thread.Join();
        }

        static int FreePort()
        {
            TcpListener t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int p = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return p;
        }

        void Serve()
        {
            HttpListener l = listener;
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { return; }   // closed by Stop
                string answer;
                int status = 200;
                try { answer = Handle(ctx.Request); }
                catch (Exception e) { status = 500; answer = e.Message; }
                if (answer == null) { status = 404; answer = "not found"; }
                byte[] b = Encoding.UTF8.GetBytes(answer);
                try
                {
                    ctx.Response.StatusCode = status;
                    ctx.Response.ContentType = "text/plain; charset=utf-8";
                    ctx.Response.ContentLength64 = b.Length;
                    ctx.Response.OutputStream.Write(b, 0, b.Length);
                    ctx.Response.Close();
                }
                catch (Exception) { }           // Stop closed the listener, or the client went, meanwhile
            }
        }

        string Handle(HttpListenerRequest req)
        {
            string path = req.Url.AbsolutePath;
            string acc = req.QueryString["acc"];
            var form = HttpUtility.ParseQueryString(new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd());
            if (path.StartsWith("/mpay/games/") && path.EndsWith("/orders"))
            {
                string id = Guid.NewGuid().ToString("N");
                File.AppendAllText(Path.Combine(DataFolder, "orders.txt"),
                    id + "\t" + form["uid"] + "\t" + form["goods_name"] + "\t" + form["price"] + "\n");
                return "{\"order\":{\"id\":\"" + id + "\"}}";
            }
            switch (path)
            {
                case "/GameData/Ping.php":
                case "/GameData/Logout.php":
                    return "OK@";
                case "/GameData/LoadData.php":
                    string save = AccountFile(acc, "save.txt");
                    return "OK@" + (File.Exists(save) ? File.ReadAllText(save) : "");
                case "/GameData/SaveData.php":
                    File.WriteAllText(AccountFile(acc, "save.txt"), form["data"]);
                    string name = SavedName(form["data"], acc);
                    if (name != null) File.WriteAllText(AccountFile(acc, "name.txt"), name);
                    return "OK@";
                case "/GameData/ClearData.php":
                    File.Delete(AccountFile(acc, "save.txt"));
                    return "OK@";
                case "/GameData/ActionRecord.php":
                    string rec = ClientCodec.FromZipAndEcryptString(form["record"], acc);
                    if (rec == null) return "ERR@record";
                    File.AppendAllText(AccountFile(acc, "records.txt"), rec + "\n");
                    return "OK@";
                case "/GameData/UpdateRankingList.php":
                    return UpdateRankingList(acc, form["data"]);
            }
            return null;
        }

        string AccountDir(string acc)
        {
            return Path.Combine(DataFolder, "accounts", Convert.ToHexString(Encoding.UTF8.GetBytes(acc)));
        }

        string AccountFile(string acc, string file)
        {
            Directory.CreateDirectory(AccountDir(acc));
            return Path.Combine(AccountDir(acc), file);
        }

        /// <summary>The save string last sent for the account (null if none).</summary>
        public string SavedString(string acc)
        {
            string f = Path.Combine(AccountDir(acc), "save.txt");
            return File.Exists(f) ? File.ReadAllText(f) : null;
        }

        /// <summary>The decoded ActionRecord texts of the account ("BUY@..." / "PAY@..."), oldest first.</summary>
        public string[] Records(string acc)
        {
            string f = Path.Combine(AccountDir(acc), "records.txt");
            return File.Exists(f) ? File.ReadAllLines(f) : new string[0];
        }

        // The "name" entry of the save string (key:value pairs, each Base64, ending in ','): the
        // client's XML text of PlayerInfo.Auth.Name, which the ranking answer carries as it is.
        static string SavedName(string data, string acc)
        {
            string text = string.IsNullOrEmpty(data) ? null : ClientCodec.FromZipAndEcryptString(data, acc);
            if (text == null) return null;
            foreach (string kv in text.Split(','))
            {
                string[] v = kv.Split(':');
                if (v.Length == 2 && Encoding.UTF8.GetString(Convert.FromBase64String(v[0])) == "name")
                    return Encoding.UTF8.GetString(Convert.FromBase64String(v[1]));
            }
            return null;
        }

        // rank.txt: one line per list (JF, DIS, PTS): list \t value \t character
        Dictionary<string, string[]> ReadRanks(string dir)
        {
            string f = Path.Combine(dir, "rank.txt");
            var r = new Dictionary<string, string[]>();
            if (File.Exists(f))
                foreach (string line in File.ReadAllLines(f)) r[line.Split('\t')[0]] = line.Split('\t');
            return r;
        }

        // The client's "SETJF:j,m|GETJF|SETDIS:d,m|GETDIS|SETPTS:p,m|GETPTS" (any part, any order).
        // JF is the current total, so it replaces; DIS and PTS are a run's result, so the best stays.
        // Each GET answers "GETxx;<caller's 0-based place, -1 if none>:<place>,<Base64 name>,<value>,<character>&...".
        string UpdateRankingList(string acc, string data)
        {
            string text = ClientCodec.FromZipAndEcryptString(data, acc);
            if (text == null) return "ERR@data";
            List<string> answer = new List<string>();
            foreach (string part in text.Split('|'))
            {
                if (part.StartsWith("SET"))
                {
                    int c = part.IndexOf(':');
                    string list = part.Substring(3, c - 3);
                    string[] v = part.Substring(c + 1).Split(',');
                    double val = double.Parse(v[0], CultureInfo.InvariantCulture);
                    var mine = ReadRanks(AccountDir(acc));
                    if (list == "JF" || !mine.ContainsKey(list) || val > double.Parse(mine[list][1], CultureInfo.InvariantCulture))
                        mine[list] = new[] { list, val.ToString(CultureInfo.InvariantCulture), v[1] };
                    File.WriteAllLines(AccountFile(acc, "rank.txt"), mine.Values.Select(x => string.Join("\t", x)));
                }
                else if (part.StartsWith("GET"))
                {
                    answer.Add(part + ";" + RankingOf(part.Substring(3), acc));
                }
            }
            return "OK@" + string.Join("|", answer);
        }

        string RankingOf(string list, string acc)
        {
            var rows = new List<(string acc, double val, string chara, string name)>();
            string root = Path.Combine(DataFolder, "accounts");
            if (Directory.Exists(root))
                foreach (string dir in Directory.GetDirectories(root))
                {
                    string[] r;
                    if (!ReadRanks(dir).TryGetValue(list, out r)) continue;
                    string nameFile = Path.Combine(dir, "name.txt");
                    rows.Add((Encoding.UTF8.GetString(Convert.FromHexString(Path.GetFileName(dir))),
                        double.Parse(r[1], CultureInfo.InvariantCulture), r[2],
                        File.Exists(nameFile) ? File.ReadAllText(nameFile) : ""));
                }
            rows = rows.OrderByDescending(x => x.val).ThenBy(x => x.acc, StringComparer.Ordinal).ToList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rows.Count; i++)
                sb.Append(i + "," + Convert.ToBase64String(Encoding.UTF8.GetBytes(rows[i].name)) + ","
                    + rows[i].val.ToString(CultureInfo.InvariantCulture) + "," + rows[i].chara + "&");
            return rows.FindIndex(x => x.acc == acc) + ":" + sb;
        }
    }
}
