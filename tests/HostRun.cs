using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// Runs the host as the player would: a fresh process on a data folder, typed commands on its input; returns what it printed.
/// A second run on the same folder is a restart.
/// </summary>
public sealed class HostRun : IDisposable
{
    public readonly string DataDir = Directory.CreateTempSubdirectory("velnotia-test").FullName;

    public string Run(string commands, params string[] args)
    {
        var host = typeof(Program).Assembly.Location;
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.ArgumentList.Add(host);
        start.ArgumentList.Add("--data");
        start.ArgumentList.Add(DataDir);
        foreach (var arg in args) start.ArgumentList.Add(arg);
        using var process = Process.Start(start);
        process.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
        process.StandardInput.Close();
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output + error.Result;
    }

    /// <summary>The values the game has saved (its prefs file in the data folder).</summary>
    public Dictionary<string, string> Saved()
    {
        var path = Path.Combine(DataDir, "ObscuredPrefs.json");
        return File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
    }

    /// <summary>Writes values into the game's store, as the game (or a purchase) would have saved them.</summary>
    public void Save(IDictionary<string, string> values)
    {
        var prefs = Saved();
        foreach (var pair in values) prefs[pair.Key] = pair.Value;
        File.WriteAllText(Path.Combine(DataDir, "ObscuredPrefs.json"), JsonConvert.SerializeObject(prefs));
    }

    public void Dispose()
    {
        Directory.Delete(DataDir, true);
    }
}
