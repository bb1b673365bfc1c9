using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

public class LauncherTests
{
    [Fact]
    public void StartsServerOrClientInEachFolderThatHoldsIt()
    {
        var bin = AppDomain.CurrentDomain.BaseDirectory;
        var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        var server = Path.Combine(root, "server");
        var client = Path.Combine(root, "client");
        var empty = Path.Combine(root, "empty");
        foreach (var folder in new[] { server, client, empty })
            Directory.CreateDirectory(folder);
        File.Copy(Path.Combine(bin, "АРМ_Мастер.exe"), Path.Combine(root, "АРМ_Мастер.exe"));
        File.Copy(Path.Combine(bin, "StandIn.exe"), Path.Combine(server, "Сервер системы Мастер.exe"));
        File.Copy(Path.Combine(bin, "StandIn.exe"), Path.Combine(client, "APM MACTEP.exe"));
        File.WriteAllText(Path.Combine(client, "noserverhere.txt"), "");
        File.WriteAllText(Path.Combine(empty, "noserverhere.txt"), "");

        var start = new ProcessStartInfo("mono", "АРМ_Мастер.exe")
        {
            WorkingDirectory = root,
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        // Lets Mono map backslash-separated and case-mismatched paths onto the file system.
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        string output;
        using (var launcher = Process.Start(start))
        {
            // Reading all output before waiting keeps a full output pipe from blocking the
            // launcher.
            output = launcher.StandardOutput.ReadToEnd();
            launcher.WaitForExit();
        }

        Assert.Contains("Запуск:\n" + server + "\\Сервер системы Мастер.exe", output);
        Assert.Contains("Запуск:\n" + client + "\\APM MACTEP.exe", output);
        Assert.Equal("Сервер системы Мастер.exe\n" + server, Started(server));
        Assert.Equal("APM MACTEP.exe\n" + client, Started(client));
        // The folder holding neither program must not be started.
        Assert.False(File.Exists(Path.Combine(empty, "started.txt")));
        Directory.Delete(root, true);
    }

    private static string Started(string folder)
    {
        var file = Path.Combine(folder, "started.txt");
        // Started programs may still be running after the launcher exits, so poll up to 100 times
        // 100 ms, then wait 200 ms more for the write to finish; a still-missing file makes the
        // read throw.
        for (var i = 0; i < 100 && !File.Exists(file); i++)
            Thread.Sleep(100);
        Thread.Sleep(200);
        return File.ReadAllText(file);
    }
}
