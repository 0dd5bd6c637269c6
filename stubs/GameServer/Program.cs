// Stand-in for the game's server: answers the client's protobuf POSTs to <base>/<op> on 127.0.0.1,
// from what it was sent and what it stored (in memory). Usage: GameServer [port]; with no port a
// free one is chosen. The first line printed is the base address, e.g. http://127.0.0.1:5123.
// An operator or a test adds mail with POST /addMail?udid=..&title=..&content=..&item=itemId:count.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Google.Protobuf;
using Protocol;

class Player
{
    public string Udid, DeviceId;
    public LoginResponse Save;
    public List<MailData> Mails = new List<MailData>();
    public HashSet<int> Read = new HashSet<int>();
}

static class GameServer
{
    static readonly Dictionary<string, Player> ByLogin = new Dictionary<string, Player>();
    static readonly Dictionary<string, Player> ByUdid = new Dictionary<string, Player>();
    static int _lastMailId;

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : FreePort();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("http://127.0.0.1:" + port);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try
            {
                byte[] reply = Answer(ctx.Request.Url.AbsolutePath.Trim('/'), ctx.Request);
                ctx.Response.StatusCode = reply == null ? 404 : 200;
                ctx.Response.OutputStream.Write(reply ?? new byte[0]);
                ctx.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("error " + e.Message);
                ctx.Response.Abort();
            }
        }
    }

    static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static byte[] Answer(string op, HttpListenerRequest request)
    {
        var body = new System.IO.MemoryStream();
        request.InputStream.CopyTo(body);
        byte[] data = body.ToArray();
        switch (op)
        {
            case "fetchUserData":
            {
                LoginInfo req = LoginInfo.Parser.ParseFrom(data);
                Player p = Find(req.LoginId, null) ?? Create(req.LoginId, req.DeviceId);
                p.Read.UnionWith(req.MailRead);
                LoginResponse res = Reply(p, req.LoginId, p.Save == null ? Code.SuccessNoData : Code.SuccessWithData);
                Log(op, p, res.ReturnCode);
                return res.ToByteArray();
            }
            case "saveUserData":
            {
                DataRequest req = DataRequest.Parser.ParseFrom(data);
                Player p = Find(req.LoginId, req.UDID) ?? Create(req.LoginId, req.DeviceId);
                Store(p, req);
                Log(op, p, Code.SuccessNoData);
                return new LoginResponse { ReturnCode = Code.SuccessNoData }.ToByteArray();
            }
            case "bindUserData":
            {
                // A social id already bound brings its player's data; a new one is bound to the sender.
                DataRequest req = DataRequest.Parser.ParseFrom(data);
                Player p = Find(req.LoginId, null);
                if (p == null)
                {
                    p = Find(null, req.UDID) ?? Create(req.LoginId, req.DeviceId);
                    ByLogin[req.LoginId] = p;
                    Store(p, req);
                }
                Log(op, p, Code.SuccessWithData);
                return Reply(p, req.LoginId, Code.SuccessWithData).ToByteArray();
            }
            case "untieUserData":
            {
                // The social id is let go; the player goes on under the device's own login.
                DataRequest req = DataRequest.Parser.ParseFrom(data);
                Player p = Find(req.LoginId, req.UDID) ?? Create(req.DeviceId, req.DeviceId);
                ByLogin.Remove(req.LoginId);
                ByLogin[req.DeviceId] = p;
                Store(p, req);
                Log(op, p, Code.SuccessWithData);
                return Reply(p, req.DeviceId, Code.SuccessWithData).ToByteArray();
            }
            case "fetchMail":
            {
                CommonRequest req = CommonRequest.Parser.ParseFrom(data);
                Player p = Find(null, req.UDID);
                var res = new ResponseMail { ReturnCode = Code.SuccessNoData };
                if (p != null) res.Mails.AddRange(Unread(p));
                if (res.Mails.Count > 0) res.ReturnCode = Code.SuccessWithData;
                Log(op, p, res.ReturnCode);
                return res.ToByteArray();
            }
            case "sendUserQuestion":
            {
                UserQuestionData req = UserQuestionData.Parser.ParseFrom(data);
                Console.WriteLine("question from " + req.UDID + ": " + req.Title + " / " + req.Content);
                return new byte[0];
            }
            case "getPayStatus":
            {
                // No payment is ever made here: every order is unpaid.
                AthenaPayResult req = AthenaPayResult.Parser.ParseFrom(data);
                Console.WriteLine(op + " " + req.OrderInfo?.OrderId + " -> " + Code.PayNoResult);
                return new ResponseAPayResult { ReturnCode = Code.PayNoResult, OrderInfo = req.OrderInfo }.ToByteArray();
            }
            case "addMail":
            {
                Player p = Find(null, request.QueryString["udid"]);
                if (p == null) return null;
                var mail = new MailData { Id = ++_lastMailId, Title = request.QueryString["title"] ?? "", Content = request.QueryString["content"] ?? "", Sender = "server" };
                foreach (string item in request.QueryString.GetValues("item") ?? new string[0])
                {
                    string[] parts = item.Split(':');
                    mail.Items.Add(new UserItem { ItemId = int.Parse(parts[0]), Quantity = int.Parse(parts[1]) });
                }
                p.Mails.Add(mail);
                Console.WriteLine("mail " + mail.Id + " to " + p.Udid);
                return System.Text.Encoding.UTF8.GetBytes(mail.Id.ToString());
            }
        }
        return null;
    }

    static Player Find(string loginId, string udid)
    {
        if (loginId != null && ByLogin.TryGetValue(loginId, out Player p)) return p;
        return udid != null && ByUdid.TryGetValue(udid, out p) ? p : null;
    }

    static Player Create(string loginId, string deviceId)
    {
        var p = new Player { Udid = (100001 + ByUdid.Count).ToString(), DeviceId = deviceId };
        ByUdid[p.Udid] = p;
        ByLogin[loginId] = p;
        return p;
    }

    static void Store(Player p, DataRequest req)
    {
        p.Save = new LoginResponse { UData = req.UData, QData = req.QData };
        p.Save.RData.AddRange(req.RData);
        p.DeviceId = req.DeviceId;
        p.Read.UnionWith(req.MailRead);
    }

    static IEnumerable<MailData> Unread(Player p)
    {
        return p.Mails.Where(m => !p.Read.Contains(m.Id));
    }

    static LoginResponse Reply(Player p, string loginId, Code code)
    {
        var res = new LoginResponse { ReturnCode = code, LoginId = loginId, UDID = p.Udid, RecentDeviceId = p.DeviceId };
        if (p.Save != null)
        {
            res.UData = p.Save.UData;
            res.QData = p.Save.QData;
            res.RData.AddRange(p.Save.RData);
        }
        res.Mails.AddRange(Unread(p));
        return res;
    }

    static void Log(string op, Player p, Code code)
    {
        Console.WriteLine(op + " " + p?.Udid + " -> " + code);
    }
}
