/*
 * Keeps one live instance and turns application pause and focus changes into static Paused and
 * Resumed events, with isPaused ensuring each transition is announced once.
 */
using UnityEngine;
using System;

public class GameLifecycle : MonoBehaviour
{
    private static GameLifecycle instance;
    private bool isPaused;

    public static event Action Paused;
    public static event Action Resumed;
    public static event Action Quitting;
    
    /// <summary>
    /// A later copy destroys its own game object, so the first instance stays.
    /// </summary>
    private void Awake() { if (instance != null && instance != this) { 
        Destroy(gameObject); return; } instance = this; }
    
    private void OnApplicationPause(bool pauseStatus) { if (isPaused == pauseStatus) return; isPaused = pauseStatus; 
        if (pauseStatus) Paused?.Invoke(); else Resumed?.Invoke(); }
    
    private void OnApplicationFocus(bool hasFocus) { 
        // Focus gain resumes only after a pause or focus loss set isPaused.
        if (PlatformFlags.IsReady || PlatformFlags.IsFullScreen) { 
            if (!hasFocus && !isPaused) { isPaused = true; Paused?.Invoke(); }
            else if (hasFocus && isPaused) { isPaused = false; Resumed?.Invoke(); } } }
}
