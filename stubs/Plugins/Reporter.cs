// Stand-in of the Reporter log viewer for this build: it keeps the log lines it is given (AddLog) and
// OnGUIDraw, which ReporterGUI calls every OnGUI pass, writes the ones not shown yet to the console.
// (The engine stand-in has no log event to subscribe to.)
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    readonly List<string> lines = new List<string>();
    int shown;

    /// <summary>Keeps one log line for the next OnGUIDraw.</summary>
    public void AddLog(string line)
    {
        lines.Add(line);
    }

    public void OnGUIDraw()
    {
        for (; shown < lines.Count; shown++)
        {
            Console.Out.WriteLine("[Reporter] " + lines[shown]);
        }
    }
}
