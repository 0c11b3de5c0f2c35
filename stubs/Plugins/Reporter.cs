// Stand-in of the Reporter log viewer for this build: while enabled it keeps the lines of the engine's log
// (Application.logMessageReceived) and OnGUIDraw, which ReporterGUI calls every OnGUI pass, writes the ones
// not shown yet to the console.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    readonly List<string> lines = new List<string>();
    int shown;

    void OnEnable()
    {
        Application.logMessageReceived += CaptureLog;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= CaptureLog;
    }

    // Debug may be called from any thread.
    void CaptureLog(string condition, string stackTrace, LogType type)
    {
        lock (lines)
        {
            lines.Add(type == LogType.Log ? condition : type + ": " + condition);
        }
    }

    public void OnGUIDraw()
    {
        lock (lines)
        {
            for (; shown < lines.Count; shown++)
            {
                Console.Out.WriteLine("[Reporter] " + lines[shown]);
            }
        }
    }
}
