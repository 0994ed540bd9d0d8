/*
 * Routes diagnostic output to the Unity console through static helpers. Each Log method joins its
 * own fixed prefix to the caller's message and passes the result to Debug.Log. Each
 * ReportException method hands the exception to Debug.LogError. No fields are kept, so calls share
 * no state and may come in any order.
 */
using UnityEngine;
using System;

/// <summary>
/// The ReportException methods have identical bodies, so moving a caller from one number to another
/// leaves the logged output unchanged; only the call site tells them apart.
/// </summary>
public class GameLogger
{
    public static void LogType1(string message)
    {
        // The prefix is joined with no separator, so a message of "A" logs the prefix immediately
        // followed by A. A null message logs just the prefix, because C# concatenation treats null
        // as an empty string.
        Debug.Log("Kiểu 1" + message);
    }

    public static void LogColonMessage(string message)
    {
        // Here the separator comes first, so a message "x" logs as ": x".
        Debug.Log(": " + message);
    }

    public static void ReportException01(Exception exception)
    {
        // The exception object itself is passed, and Unity turns it into text and logs it at error
        // level.
        Debug.LogError(exception);
    }

    public static void ReportException02(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void ReportException03(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void ReportException04(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void LogBoatEffectPath(string message)
    {
        Debug.Log("/bg/boateff3.png" + message);
    }

    public static void ReportException05(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void ReportException06(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void ReportException07(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void LogMpCost(string message)
    {
        // A message of " 12" logs as "MP Cost 12"; any spacing has to come from the caller.
        Debug.Log("MP Cost" + message);
    }

    public static void ReportException08(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void LogDeathRefusal(string message)
    {
        Debug.Log("  - Nhận từ chối tử thần" + message);
    }

    public static void LogPurplePickup(string message)
    {
        Debug.Log("Nhặt vật phẩm tím trở lên" + message);
    }

    public static void LogPlainMessage(string message)
    {
        // With an empty prefix this logs the message unchanged, or an empty string when message is
        // null.
        Debug.Log("" + message);
    }

    public static void LogMultiTargetRange(string message)
    {
        Debug.Log("Multi Target Range" + message);
    }

    public static void ReportException09(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void ReportException10(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void LogDiscipleMessage(string message)
    {
        Debug.Log("Đệ tử" + message);
    }

    public static void LogGuideMessage(string message)
    {
        Debug.Log("Hướng dẫn" + message);
    }

    public static void LogRegistrationSuccess(string message)
    {
        Debug.Log("Bạn đã đang ký thành công tài khoản." + message);
    }

    public static void ReportException11(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void LogDeleteCancelled(string message)
    {
        Debug.Log("Thao tác xóa nhân vật đã được hủy." + message);
    }

    public static void LogDeputyBoardMessage(string message)
    {
        Debug.Log("Phó Bảng" + message);
    }

    public static void LogAaaMessage(string message)
    {
        // This prefix ends in ": ", so "ok" logs as "aaa: ok".
        Debug.Log("aaa: " + message);
    }

    public static void ReportException12(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void LogFocusDefense(string message)
    {
        Debug.Log("Tập trung phòng thủ" + message);
    }

    public static void LogTitleAwarded(string message)
    {
        Debug.Log("Phong chức" + message);
    }

    public static void LogCrewAnnouncement(string message)
    {
        Debug.Log("Crew Annoucement" + message);
    }

    public static void ReportException13(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void ReportException14(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void ReportException15(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void ReportException16(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void ReportException17(Exception exception)
    {
        Debug.LogError(exception);
    }

    public static void ReportException18(Exception exception)
    {
        Debug.LogError(exception);
    }
}
