// A stand-in for the game's ranking/registration server (the game's real
// server is not rebuilt here). It answers only the two calls the game makes:
//   .../loginj.php                                  -> [{"uuid": "<new guid>"}]
//   .../getrankingj.php?&uid=<base64>&rank_type=0|1 -> that ranking from ranking.json
// Usage: dotnet run -- [port]   (default port 8080)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

class Program
{
	static void Main(string[] args)
	{
		int port = 8080;
		if (args.Length > 0) port = int.Parse(args[0]);
		string prefix = "http://127.0.0.1:" + port + "/";
		string rankingPath = Path.Combine(AppContext.BaseDirectory, "ranking.json");

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		Console.WriteLine("game server stand-in on " + prefix);

		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			string body = null;
			if (path.EndsWith("loginj.php"))
			{
				body = "[{\"uuid\": \"" + Guid.NewGuid().ToString() + "\"}]";
			}
			else if (path.EndsWith("getrankingj.php"))
			{
				string rankType = request.QueryString["rank_type"];
				if (string.IsNullOrEmpty(rankType)) rankType = "0";
				body = "[]";
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(rankingPath)))
				{
					JsonElement list;
					if (doc.RootElement.TryGetProperty(rankType, out list)) body = list.GetRawText();
				}
			}

			HttpListenerResponse response = context.Response;
			response.StatusCode = body == null ? 404 : 200;
			response.ContentType = "application/json; charset=utf-8";
			byte[] bytes = Encoding.UTF8.GetBytes(body == null ? "[]" : body);
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
			Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + response.StatusCode);
		}
	}
}
