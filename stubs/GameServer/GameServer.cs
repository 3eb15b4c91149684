/*
 * Stand-in for the game's web server. It serves HTTP on 127.0.0.1, keeps accounts in memory and
 * answers the game's PHP pages. The game's URLs name the real server, so requests arrive through
 * the WWW stand-in's proxy setting in absolute form; a plain TcpListener takes them whatever their
 * Host header says.
 *   dotnet run --project stubs/GameServer -- [--port 8180] [--version 1.0.0] [--blocked ID,ID]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class GameServer
{
	private readonly TcpListener m_Listener;
	private readonly string m_strVersion;
	private readonly HashSet<string> m_setBlocked;
	// id -> gold, cash, free cash, day stage, night stage
	private readonly Dictionary<string, int[]> m_dicAccounts = new Dictionary<string, int[]>();

	public GameServer(int nPort, string strVersion, IEnumerable<string> blocked)
	{
		m_Listener = new TcpListener(IPAddress.Loopback, nPort);
		m_strVersion = strVersion;
		m_setBlocked = new HashSet<string>(blocked);
	}

	public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

	public static void Main(string[] args)
	{
		int nPort = 8180;
		string strVersion = "1.0.0";
		string[] blocked = new string[0];
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port") nPort = int.Parse(args[i + 1]);
			else if (args[i] == "--version") strVersion = args[i + 1];
			else if (args[i] == "--blocked") blocked = args[i + 1].Split(',');
		}
		GameServer server = new GameServer(nPort, strVersion, blocked);
		server.Start();
		Console.WriteLine("game server on 127.0.0.1:" + server.Port);
		Task.Delay(-1).Wait();
	}

	public void Start()
	{
		m_Listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client;
				try { client = await m_Listener.AcceptTcpClientAsync(); }
				catch (ObjectDisposedException) { return; }
				catch (SocketException) { return; }
				_ = Task.Run(() => Serve(client));
			}
		});
	}

	public void Stop() { m_Listener.Stop(); }

	public int[] GetAccount(string strID)
	{
		lock (m_dicAccounts)
		{
			int[] account;
			if (!m_dicAccounts.TryGetValue(strID ?? "", out account)) m_dicAccounts[strID ?? ""] = account = new int[5];
			return account;
		}
	}

	private void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			int nLength = 0;
			for (string strHeader; !string.IsNullOrEmpty(strHeader = reader.ReadLine());)
				if (strHeader.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) nLength = int.Parse(strHeader.Substring(15).Trim());
			char[] body = new char[nLength];
			for (int nRead = 0; nRead < nLength;) nRead += reader.Read(body, nRead, nLength - nRead);

			string strTarget = request.Length > 1 ? request[1] : "/";
			Uri uri = new Uri(new Uri("http://localhost/"), strTarget);
			Dictionary<string, string> args = Parse(uri.Query.TrimStart('?'));
			foreach (KeyValuePair<string, string> pair in Parse(new string(body))) args[pair.Key] = pair.Value;

			string strReply = Answer(uri.AbsolutePath.Substring(uri.AbsolutePath.LastIndexOf('/') + 1), args);
			Console.WriteLine("{0} {1} -> {2}", request[0], strTarget, strReply ?? "404");
			string strStatus = strReply == null ? "404 Not Found" : "200 OK";
			byte[] reply = Encoding.UTF8.GetBytes(strReply ?? "not found");
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + strStatus + "\r\nContent-Type: text/plain\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(reply, 0, reply.Length);
		}
	}

	private static Dictionary<string, string> Parse(string strQuery)
	{
		return strQuery.Split('&').Where(s => s.Length > 0).Select(s => s.Split(new[] { '=' }, 2))
			.GroupBy(kv => WebUtility.UrlDecode(kv[0])).ToDictionary(g => g.Key, g => WebUtility.UrlDecode(g.Last().Length > 1 ? g.Last()[1].Replace('+', ' ') : ""));
	}

	private static string Arg(Dictionary<string, string> args, string strKey)
	{
		string strValue;
		return args.TryGetValue(strKey, out strValue) ? strValue : "";
	}

	// The reply to a page, or null when there is no such page.
	public string Answer(string strPage, Dictionary<string, string> args)
	{
		string strID = Arg(args, "id");
		int nType, nValue;
		switch (strPage)
		{
			case "loginAccount.php":
				if (Arg(args, "ver") != m_strVersion) return "999";
				lock (m_setBlocked) return m_setBlocked.Contains(strID) ? "1000" : "0";
			case "checkversionurl.php":
				return "store.example/" + Arg(args, "device");
			case "reqWarning.php":
				lock (m_setBlocked) return m_setBlocked.Contains(strID) ? "1003" : "1004";
			case "unLockWarning.php":
				lock (m_setBlocked) m_setBlocked.Remove(strID);
				return "0";
			case "updateMoney.php":
				if (!int.TryParse(Arg(args, "type"), out nType) || nType < 0 || nType > 2 || !int.TryParse(Arg(args, "money"), out nValue)) return "-1";
				lock (m_dicAccounts) return (GetAccount(strID)[nType] += nValue).ToString();
			case "updateStage.php":
				if (!int.TryParse(Arg(args, "type"), out nType) || nType < 0 || nType > 1 || !int.TryParse(Arg(args, "stage"), out nValue)) return "-1";
				lock (m_dicAccounts) return (GetAccount(strID)[3 + nType] = nValue).ToString();
			default:
				return null;
		}
	}
}
