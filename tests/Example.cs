/*
 * Runs the example as a child dotnet process in a chosen working folder, writes every command to
 * its standard input at once, and splits its standard output into screens at "---" lines. Run
 * gives each call a new temporary folder, while RunIn lets a test reuse one folder across
 * launches. Line and Pillar pick values out of a screen's "key: value" lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start, the example, as a process with typed commands and reads its screens.
/// </summary>
static class Example
{
    public static string NewFolder() => Directory.CreateTempSubdirectory("game").FullName;

    /// <summary>
    /// Screens printed in _folder: the launch's first, then one per command.
    /// </summary>
    public static string[] RunIn(string _folder, params string[] _commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = _folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        using var p = Process.Start(start);
        // Reading standard error in the background keeps the child from blocking on a full error
        // pipe while standard output is read.
        var errors = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(string.Join("\n", _commands) + "\n");
        // Closing input signals end of commands, letting the program finish.
        p.StandardInput.Close();
        var output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        // RemoveEmptyEntries drops the empty piece left after a trailing separator.
        return output.Split("---\n", StringSplitOptions.RemoveEmptyEntries);
    }

    public static string[] Run(params string[] _commands) => RunIn(NewFolder(), _commands);

    /// <summary>
    /// First throws when no line starts with the key; Substring skips the key and ": ".
    /// </summary>
    public static string Line(string _screen, string _key) =>
        _screen.Split('\n').First(l => l.StartsWith(_key + ": ")).Substring(_key.Length + 2);

    /// <summary>
    /// For "pillars: a=1.5 b=2" and name "b", this returns 2.
    /// </summary>
    public static float Pillar(string _screen, string _name) =>
        float.Parse(Line(_screen, "pillars").Split(' ').First(p => p.StartsWith(_name + "=")).Split('=')[1]);
}
