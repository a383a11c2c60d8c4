/*
 * Collects every log message sent through Unity's log callback while enabled and shows them in an
 * on-screen scroll view when toggled on.
 */
using UnityEngine;

public class ErrorDisplay : MonoBehaviour
{

    private string m_logs;
    public bool Log;
    
    internal void OnEnable() { Application.RegisterLogCallback(HandleLog); }
    
    internal void OnDisable() { Application.RegisterLogCallback(null); }
    
    /// <summary>
    /// Messages pile up without limit; the stack trace and log type are dropped.
    /// </summary>
    private void HandleLog(string logString, string stackTrace, LogType type) { m_logs = m_logs + logString + "\n"; }
    
    private Vector2 m_scroll;
    
    internal void OnGUI()
    {
        // F11 shows the log and F12 hides it; if both are pressed together, F11 wins because it is
        // checked last.
        if (Input.GetKeyDown(KeyCode.F12)) { Log = false; }
        
        if (Input.GetKeyDown(KeyCode.F11)) { Log = true; }
        
        if (!Log) { return; }
        
        m_scroll = GUILayout.BeginScrollView(m_scroll);
        GUILayout.Label(m_logs);
        GUILayout.EndScrollView();
    }
}
