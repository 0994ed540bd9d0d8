/*
 * Sends error text to Unity's console through static methods that take a string and need no
 * instance or setup. Only the methods whose names begin with Report do anything: each passes its
 * argument unchanged to Debug.LogError, so all of them produce the same kind of error entry and
 * any one can stand in for another. The other methods take a string and return without reading it.
 * No method body reads or writes shared state, so the calls can come in any order.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so callers go through the type name; an instance would carry no state of
/// its own.
/// </summary>
public class ErrorReporter
{
    public static int Counter;

    public static void ApplyConfig(string message)
    {
    }

    public static void LoadConfig(string message)
    {
    }

    public static void StoreConfig(string message)
    {
    }

    public static void RouteConfig(string message)
    {
    }

    public static void QueueConfig(string text)
    {
    }

    /// <summary>
    /// The text goes to Debug.LogError with no prefix, timestamp or category, so the console line
    /// shows exactly the string the caller built. Any subsystem name or identifier has to be part
    /// of that string.
    /// </summary>
    public static void ReportFault(string message)
    {
        Debug.LogError(message);
    }

    public static void FlushConfig(string message)
    {
    }

    public static void SyncConfig(string text)
    {
    }

    public static void ParseConfig(string message)
    {
    }

    public static void FormatConfig(string message)
    {
    }

    /// <summary>
    /// Logging at error level neither throws nor halts execution, and control returns to the caller
    /// right after the entry is written. A caller that must stop needs its own return or exception.
    /// </summary>
    public static void ReportFailure(string message)
    {
        Debug.LogError(message);
    }

    public static void ResolveConfig(string message)
    {
    }

    public static void ValidateConfig(string message)
    {
    }

    /// <summary>
    /// The entry carries LogType.Error, so handlers attached to Application.logMessageReceived
    /// receive it with that type. They see the same thing from every Report method here and cannot
    /// tell which one produced it.
    /// </summary>
    public static void ReportProblem(string message)
    {
        Debug.LogError(message);
    }

    public static void NotifyConfig(string message)
    {
    }

    public static void PublishConfig(string message)
    {
    }

    /// <summary>
    /// Unity takes the attached stack trace at this call, so its top frame is this method and the
    /// caller's frame comes after it.
    /// </summary>
    public static void ReportMistake(string message)
    {
        Debug.LogError(message);
    }

    public static void DispatchConfig(string message)
    {
    }

    public static void FetchConfig(string message)
    {
    }

    public static void SaveConfig(string message)
    {
    }

    public static void RemoveConfig(string message)
    {
    }

    public static void RegisterConfig(string message)
    {
    }

    public static void UpdateConfig(string message)
    {
    }

    public static void ResetConfig(string message)
    {
    }

    public static void ApplyRecord(string message)
    {
    }

    public static void LoadRecord(string text)
    {
    }

    public static void StoreRecord(string message)
    {
    }

    public static void RouteRecord(string message)
    {
    }

    public static void QueueRecord(string message)
    {
    }

    public static void FlushRecord(string text)
    {
    }

    public static void SyncRecord(string message)
    {
    }

    public static void ParseRecord(string message)
    {
    }

    public static void FormatRecord(string message)
    {
    }

    public static void ResolveRecord(string message)
    {
    }

    public static void ValidateRecord(string message)
    {
    }

    public static void NotifyRecord(string message)
    {
    }

    public static void PublishRecord(string message)
    {
    }

    public static void DispatchRecord(string message)
    {
    }

    public static void FetchRecord(string text)
    {
    }

    public static void SaveRecord(string message)
    {
    }

    public static void RemoveRecord(string text)
    {
    }

    /// <summary>
    /// Has the same effect as ReportFault; choosing one Report method over another changes nothing
    /// in the output.
    /// </summary>
    public static void ReportAlarm(string message)
    {
        Debug.LogError(message);
    }

    public static void RegisterRecord(string message)
    {
    }

    /// <summary>
    /// Writes one error entry and returns; nothing here ends the frame or quits the application.
    /// </summary>
    public static void ReportCrash(string message)
    {
        Debug.LogError(message);
    }

    public static void UpdateRecord(string message)
    {
    }

    public static void ResetRecord(string message)
    {
    }

    public static void ApplyBatch(string message)
    {
    }

    public static void LoadBatch(string message)
    {
    }

    public static void StoreBatch(string message)
    {
    }

    public static void RouteBatch(string text)
    {
    }

    public static void QueueBatch(string message)
    {
    }

    /// <summary>
    /// Takes only a string, not an exception object. To keep the exception's type and trace in the
    /// log, callers must put its message or its ToString result into the text.
    /// </summary>
    public static void ReportException(string message)
    {
        Debug.LogError(message);
    }

    public static void ReportIssue(string message)
    {
        Debug.LogError(message);
    }

    public static void FlushBatch(string message)
    {
    }

    public static void ReportBreakdown(string message)
    {
        Debug.LogError(message);
    }

    public static void ReportDefect(string message)
    {
        Debug.LogError(message);
    }

    public static void SyncBatch(string message)
    {
    }

    public static void ParseBatch(string text)
    {
    }

    public static void FormatBatch(string message)
    {
    }

    public static void ResolveBatch(string message)
    {
    }

    public static void ValidateBatch(string message)
    {
    }

    public static void NotifyBatch(string message)
    {
    }

    public static void PublishBatch(string message)
    {
    }

    public static void DispatchBatch(string message)
    {
    }

    public static void FetchBatch(string message)
    {
    }

    public static void SaveBatch(string message)
    {
    }

    public static void RemoveBatch(string message)
    {
    }

    public static void RegisterBatch(string message)
    {
    }

    public static void UpdateBatch(string message)
    {
    }

    public static void ResetBatch(string message)
    {
    }

    public static void ApplyToken(string message)
    {
    }

    public static void LoadToken(string message)
    {
    }

    public static void StoreToken(string text)
    {
    }

    public static void RouteToken(string message)
    {
    }

    public static void QueueToken(string text)
    {
    }

    public static void FlushToken(string message)
    {
    }

    /// <summary>
    /// An identical message is written again on every call, because nothing here removes duplicates
    /// or limits the rate. Calling it every frame adds one entry per frame.
    /// </summary>
    public static void ReportMalfunction(string message)
    {
        Debug.LogError(message);
    }

    public static void SyncToken(string message)
    {
    }

    public static void ParseToken(string message)
    {
    }

    public static void FormatToken(string message)
    {
    }

    public static void ResolveToken(string text)
    {
    }

    public static void ValidateToken(string message)
    {
    }

    public static void NotifyToken(string message)
    {
    }

    public static void PublishToken(string message)
    {
    }

    public static void DispatchToken(string message)
    {
    }

    public static void FetchToken(string message)
    {
    }

    public static void ReportTrouble(string message)
    {
        Debug.LogError(message);
    }

    public static void SaveToken(string message)
    {
    }

    /// <summary>
    /// Debug.LogError also runs in player builds, so these entries reach the player log as well as
    /// the editor console.
    /// </summary>
    public static void ReportBug(string message)
    {
        Debug.LogError(message);
    }

    public static void RemoveToken(string message)
    {
    }

    public static void RegisterToken(string message)
    {
    }

    public static void UpdateToken(string message)
    {
    }

    public static void ResetToken(string message)
    {
    }

    public static void ApplyBuffer(string text)
    {
    }

    public static void LoadBuffer(string text)
    {
    }

    public static void StoreBuffer(string message)
    {
    }

    public static void ReportGlitch(string message)
    {
        Debug.LogError(message);
    }

    public static void RouteBuffer(string message)
    {
    }

    public static void ReportSnag(string message)
    {
        Debug.LogError(message);
    }

    public static void QueueBuffer(string message)
    {
    }

    public static void FlushBuffer(string message)
    {
    }

    public static void SyncBuffer(string text)
    {
    }

    public static void ParseBuffer(string text)
    {
    }

    public static void FormatBuffer(string text)
    {
    }

    public static void ResolveBuffer(string text)
    {
    }

    public static void ValidateBuffer(string message)
    {
    }

    public static void NotifyBuffer(string text)
    {
    }

    public static void PublishBuffer(string message)
    {
    }

    public static void DispatchBuffer(string message)
    {
    }

    public static void FetchBuffer(string message)
    {
    }

    public static void SaveBuffer(string message)
    {
    }

    /// <summary>
    /// Returns nothing, so a caller cannot learn from it whether or where the entry was written.
    /// </summary>
    public static void ReportFlaw(string message)
    {
        Debug.LogError(message);
    }

    public static void RemoveBuffer(string text)
    {
    }

    public static void RegisterBuffer(string message)
    {
    }

    public static void UpdateBuffer(string message)
    {
    }

    public static void ResetBuffer(string message)
    {
    }

    public static void ApplySession(string message)
    {
    }

    public static void LoadSession(string text)
    {
    }

    public static void StoreSession(string text)
    {
    }
}
