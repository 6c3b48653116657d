/*
 * Tests UpdateClass downloads against a local HTTP server process that serves one temp folder,
 * saving into a second one. The constructor writes a text file and 300000 seeded random bytes
 * under app/, finds a free loopback port, starts the server and waits until it accepts
 * connections. Dispose kills the server and removes both folders. Each test builds an UpdateClass
 * with Update, whose handlers count UpdateComplete and UpdateError. It then runs StartUpdate
 * through Dialogs.Run with ConfirmWhenDone closing the windows, and checks the texts Run returns,
 * the saved files and the two counters.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using UpdateModule;
using Xunit;

/// <summary>UpdateClass as UpdateSale uses it, against a static HTTP server (python3 -m http.server) on loopback.</summary>
public class UpdateTests : IDisposable
{
    /// <summary>
    /// served is the server's root; saved is where downloads land.
    /// </summary>
    readonly string served = Temp(), saved = Temp();
    readonly Process server;
    readonly int port;
    /// <summary>
    /// Raised by the event handlers set in Update.
    /// </summary>
    int completed, failed;

    public UpdateTests()
    {
        Directory.CreateDirectory(Path.Combine(served, "app"));
        File.WriteAllText(Path.Combine(served, "app", "readme.txt"), "新版本");
        byte[] program = new byte[300000];
        // Seed 7 gives the same bytes on every run, and 300000 bytes is more than the 65536-byte
        // buffer, so the copy takes five reads.
        new Random(7).NextBytes(program);
        File.WriteAllBytes(Path.Combine(served, "app", "valvovo.exe"), program);

        // Binding port 0 makes the system pick a free port; the listener is stopped at once so the
        // server can bind that number.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        // Standard error goes to a pipe instead of the test output.
        server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + served) { UseShellExecute = false, RedirectStandardError = true });
        // Polls up to 100 times, 100 ms apart, about ten seconds, then carries on whether or not
        // the server is up.
        for (int i = 0; i < 100 && !Listening(); i++) System.Threading.Thread.Sleep(100);
    }

    public void Dispose()
    {
        server.Kill();
        Directory.Delete(served, true);
        Directory.Delete(saved, true);
    }

    static string Temp()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "valvovo-update-" + Guid.NewGuid().ToString("N"))).FullName;
    }

    bool Listening()
    {
        try
        {
            // A refused connection throws SocketException, which means not listening yet.
            new TcpClient("127.0.0.1", port).Close();
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    UpdateClass Update(params string[] files)
    {
        // RemoteUrl points at the app/ folder that holds the files.
        UpdateClass update = new UpdateClass { FileList = new ArrayList(files), RemoteUrl = "http://127.0.0.1:" + port + "/app/", SavePath = saved, BufferSize = 65536 };
        // The complete event must report IsComplete, or the assert fails.
        update.UpdateComplete += (s, e) => { Assert.True(e.IsComplete); completed++; };
        update.UpdateError += (s, e) => failed++;
        return update;
    }

    /// <summary>Presses 确定 once every file has come (the button is enabled then); closes message boxes.</summary>
    static bool ConfirmWhenDone(Form form)
    {
        // Looks up the control by its Name; a form without it is handled as a message box.
        Button confirm = form.Controls["btnConfirm"] as Button;
        if (confirm == null)
        {
            // BeginInvoke runs the change on the form's own thread after this callback returns;
            // setting DialogResult closes a modal form.
            form.BeginInvoke((Action)(() => form.DialogResult = DialogResult.OK));
            return true;
        }
        // Returns false while the button is disabled, leaving the form open.
        if (!confirm.Enabled) return false;
        form.BeginInvoke((Action)(() => Dialogs.Press(form, "确定")));
        return true;
    }

    [Fact]
    public void DownloadsEveryFileAndCompletesWhenConfirmed()
    {
        // The updater window's text is the only one: no message box appears.
        Assert.Equal(new[] { "自动更新程序" }, Dialogs.Run(() => Update("valvovo.exe", "readme.txt").StartUpdate(), ConfirmWhenDone));
        Assert.Equal(File.ReadAllBytes(Path.Combine(served, "app", "valvovo.exe")), File.ReadAllBytes(Path.Combine(saved, "valvovo.exe")));
        Assert.Equal("新版本", File.ReadAllText(Path.Combine(saved, "readme.txt")));
        // Two files still give one completion.
        Assert.Equal(new[] { 1, 0 }, new[] { completed, failed });
    }

    [Fact]
    public void AFileTheServerLacksRaisesUpdateErrorNamingIt()
    {
        // The server answers missing.dll with an error status, so a second text, the error
        // message, follows the window's.
        var texts = Dialogs.Run(() => Update("readme.txt", "missing.dll").StartUpdate(), ConfirmWhenDone);
        Assert.Equal(2, texts.Count);
        Assert.Equal("自动更新程序", texts[0]);
        Assert.StartsWith("下载文件：missing.dll发生错误。", texts[1]);
        // The good readme.txt does not bring a completion once another file has failed.
        Assert.Equal(new[] { 0, 1 }, new[] { completed, failed });
    }

    [Fact]
    public void AFileCutShortRaisesUpdateError()
    {
        // A server that announces more bytes than it sends and then ends the connection
        TcpListener cut = new TcpListener(IPAddress.Loopback, 0);
        cut.Start();
        new System.Threading.Thread(() =>
        {
            // Answers up to two connections in the same way; as a background thread it doesn't
            // keep the test process alive if fewer come.
            for (int i = 0; i < 2; i++)
            {
                using (Socket client = cut.AcceptSocket())
                {
                    client.Receive(new byte[4096]);
                    // The header promises 100000 bytes but only 1000 follow, and shutting the send
                    // side ends the stream early.
                    client.Send(System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 100000\r\n\r\n" + new string('x', 1000)));
                    client.Shutdown(SocketShutdown.Send);
                }
            }
        }) { IsBackground = true }.Start();
        UpdateClass update = Update("valvovo.exe");
        update.RemoteUrl = "http://127.0.0.1:" + ((IPEndPoint)cut.LocalEndpoint).Port + "/app/";
        var texts = Dialogs.Run(() => update.StartUpdate(), ConfirmWhenDone);
        cut.Stop();
        Assert.Equal(2, texts.Count);
        Assert.StartsWith("下载文件：valvovo.exe发生错误。", texts[1]);
        Assert.Equal(new[] { 0, 1 }, new[] { completed, failed });
    }

    [Fact]
    public void MissingParametersStartNoDownloadAndSayWhatIsMissing()
    {
        // With nothing set, one message lists all three missing items, each ending in a newline,
        // and no window opens.
        Assert.Equal(new[] { "没有提供下载文件。\n没有提供下载地址。\n没有提供存储路径。\n" }, Dialogs.Run(() => new UpdateClass().StartUpdate()));
        UpdateClass noFolder = Update("readme.txt");
        noFolder.SavePath = "";
        Assert.Equal(new[] { "没有提供存储路径。\n" }, Dialogs.Run(() => noFolder.StartUpdate()));
        // Nothing is saved when a parameter is missing.
        Assert.Empty(Directory.GetFiles(saved));
    }
}

