// Stand-in for the trading back end, which cannot be had here. It listens on 127.0.0.1
// (port 9095 unless given), reads its accounts from users.txt (userId|groupId|password|status|streaming)
// and answers LOGON, LOGOUT and FORCELOGOUT: one request line, one reply line, fields split by |.
using System.Net;
using System.Net.Sockets;

List<string[]> accounts = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "users.txt"))
    .Where(line => line.Trim() != "").Select(line => line.Trim().Split('|')).ToList();
Dictionary<string, string[]> sessions = new Dictionary<string, string[]>();
Dictionary<string, string> messages = new Dictionary<string, string>
{
    { "0", "Logon successful" },
    { "5", "Your password is about to expire. Please change it" },
    { "6", "Your password has expired. Please change it" },
    { "7", "You must change your password before you trade" }
};

TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 9095);
listener.Start();
Console.WriteLine("Trading server stand-in listening on " + listener.LocalEndpoint);
while (true)
{
    using TcpClient client = listener.AcceptTcpClient();
    NetworkStream stream = client.GetStream();
    string[] request = (new StreamReader(stream).ReadLine() ?? "").Split('|');
    StreamWriter writer = new StreamWriter(stream);
    writer.WriteLine(Answer(request));
    writer.Flush();
}

string Answer(string[] request)
{
    string[]? account;
    switch (request[0])
    {
        case "LOGON":
            account = Find(request);
            if (account == null)
                return "1|Invalid User Id or Password";
            string token = Guid.NewGuid().ToString("N");
            sessions[token] = account;
            return account[3] + "|" + messages.GetValueOrDefault(account[3], "Logon refused") + "|" + token + "|" + account[1] + "|" + account[4];
        case "LOGOUT":
            return sessions.Remove(request[1]) ? "0|Logged out" : "1|Unknown session";
        case "FORCELOGOUT":
            account = Find(request);
            if (account == null)
                return "1|Invalid User Id or Password";
            foreach (string key in sessions.Where(s => s.Value == account).Select(s => s.Key).ToList())
                sessions.Remove(key);
            return "0|All sessions of " + account[0] + " are logged out";
    }
    return "1|Unknown request";
}

string[]? Find(string[] request)
{
    return request.Length < 4 ? null : accounts.FirstOrDefault(a => a[0] == request[1] && a[2] == request[3] && (request[2] == "" || a[1] == request[2]));
}
