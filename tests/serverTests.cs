/*
 * Serves the game's HTTP requests from a loopback listener and tests the version check, the
 * house-ad banner and the ads-off switch against it. The server sets HttpClient.DefaultProxy to
 * itself, so requests reach it whatever host they name. It answers each one by the file name at
 * the end of the URL path, records the name in asked, and closes the connection. Dispose stops the
 * listener and restores the previous proxy. The proxy is process-wide, which is why the assembly
 * runs tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>A small web server on 127.0.0.1 that stands in for the game's server while it lives; it serves files by name.</summary>
sealed class server : IDisposable
{
	/// <summary>
	/// Port 0 lets the system pick a free port, read back after Start.
	/// </summary>
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly IWebProxy before = HttpClient.DefaultProxy;
	public readonly Dictionary<string, string> files = new Dictionary<string, string>();
	public readonly List<string> asked = new List<string>();

	public server()
	{
		listener.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		// The task is discarded; its loop ends when Stop makes the pending accept throw.
		_ = serve();
	}

	async Task serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			using (client)
			{
				var stream = client.GetStream();
				var reader = new StreamReader(stream);
				// Only the last path segment is kept, so studio.example/img/banner.png is looked
				// up as banner.png.
				var path = Path.GetFileName(new Uri((await reader.ReadLineAsync()).Split(' ')[1]).AbsolutePath);
				// The blank line ends the headers; any request body is ignored.
				while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
				// serve runs asynchronously beside the test thread, so additions to asked are
				// locked.
				lock (asked) asked.Add(path);
				var body = Encoding.UTF8.GetBytes(files.GetValueOrDefault(path, ""));
				// A missing name gets 404 with an empty body; a present entry, even an empty one
				// such as admobDisable.txt, gets 200.
				var head = "HTTP/1.1 " + (files.ContainsKey(path) ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
				await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
				await stream.WriteAsync(body);
			}
		}
	}

	public void Dispose()
	{
		listener.Stop();
		HttpClient.DefaultProxy = before;
	}
}

public class serverTests
{
	[Fact]
	public void theServerShowsTheNewVersionTheDownloadedHouseAdAndSwitchesAdsOff()
	{
		// Files are set before game.start because the launch itself makes the requests.
		using var s = new server();
		s.files["ver.txt"] = "1.1";
		s.files["ad0.txt"] = "https://link.example/cat\r\nhttp://studio.example/img/banner.png";
		s.files["banner.png"] = "png";
		s.files["admobDisable.txt"] = "";
		game.start();
		var update = game.get<uiScene>("uiNewVersion");
		Assert.True(update.visible);
		Assert.Equal("http://studio.example/img/banner.png", game.find("selfAd").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Contains("OpenURL https://link.example/cat", game.run("send gameManager goSelfAdUrl"));
		game.run("send uiManager newVersionHide", "wait 1");
		Assert.False(update.visible);
		var shown = game.run("send gameManager setScene selectCat", "wait 1");
		// Serving admobDisable.txt turns ads off, so later play prints no ads lines.
		Assert.Contains("ads: off\nads: banner hidden", shown);
		Assert.DoesNotContain("ads:", game.play() + game.fall());
	}

	[Fact]
	public void aBundledBannerNeedsNoDownloadAndAFailedOneStaysHidden()
	{
		using var s = new server();
		s.files["ad1.txt"] = "https://link.example/cat\nlastBanacatAd_k";
		// ad0.txt names a file the server lacks, so the download gets 404 and selfAd stays hidden.
		s.files["ad0.txt"] = "https://link.example/cat\nhttp://studio.example/img/missing.png";
		game.start();
		Assert.False(game.find("selfAd"));
		Assert.Contains("missing.png", s.asked);
		Assert.Contains("banner shown", game.run("send gameManager setScene selectCat", "wait 1"));
		// After language 1 is saved, the relaunch takes its banner from ad1.txt, whose second line
		// is a bundled texture name that needs no download.
		game.ud.lang = 1;
		game.run("send gameManager savePlayerPrefs");
		game.start(game.save);
		Assert.Equal("Textures/lastBanacatAd_k", game.find("selfAd").GetComponent<Renderer>().material.mainTexture.name);
		// ver.txt is not served, so the new-version window stays hidden.
		Assert.False(game.get<uiManager>("uiManager").uiNewVersion.activeSelf);
	}
}
