/*
 * Runs a local SMTP debugging server as a child process and collects its printed output, so tests
 * can wait for the text of a sent mail.
 */
using System.Diagnostics;
using System.Text;

namespace Shop.Tests;

/// <summary>The machine's mail receiver on 127.0.0.1:25 (Python's smtpd), which prints each message it gets.</summary>
public static class MailReceiver
{
    static readonly StringBuilder received = new();
    static Process process;

    public static void Start()
    {
        lock (received)
        {
            // Only one server is started, however often tests call Start; the same lock also
            // guards the collected output.
            if (process != null) return;
            var info = new ProcessStartInfo("python3", "-u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:25")
            { RedirectStandardOutput = true, UseShellExecute = false };
            process = Process.Start(info);
            process.OutputDataReceived += (_, e) => { lock (received) received.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            AppDomain.CurrentDomain.ProcessExit += (_, _) => process.Kill();
            // Gives the server a second to bind the port before the first mail is sent.
            Thread.Sleep(1000);
        }
    }

    /// <summary>Waits until a received message holds the text.</summary>
    public static bool Got(string text)
    {
        // Polls 50 times at 100 ms, about five seconds, before giving up.
        for (int i = 0; i < 50; i++)
        {
            lock (received) if (received.ToString().Contains(text)) return true;
            Thread.Sleep(100);
        }
        return false;
    }
}
