/*
 * Keeps one process-wide table of images loaded by integer id, keyed by the id's decimal string,
 * so each image file is read once and then served from memory. Every GetCachedImageSlot method
 * runs the same lookup: on a miss the constructor loads the image and stamps the time, then the
 * entry is stored; on a hit only the timestamp is refreshed. ReleaseStaleImagesPass13 reads those
 * timestamps and drops entries idle longer than a given number of seconds. The ResetImageCacheStep
 * methods each pass the whole table to one NamedTable operation and never look at single entries.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One cache entry: the image loaded for an id plus the time it was last handed out. The getters
/// build instances on a miss and store them as values of Cache, which is why the getters and the
/// sweep can cast every value they read back to CachedImage.
/// </summary>
public class CachedImage {
    /// <summary>
    /// Copied from GameClient.LastServerTime when the entry is built and on every cache hit. The
    /// sweep divides the gap by 1000 and compares the result with a count of seconds, so it reads
    /// this value in thousandths of a second.
    /// </summary>
    private long lastUsedTime;
    private int imageId;
    /// <summary>
    /// Result of the load in the constructor. It keeps its default value if that load threw, and
    /// the getters then return that default for the id.
    /// </summary>
    private LoadedImage image;
    /// <summary>
    /// Passes the whole shared table to Cache.EmptyEntries and touches no entry or timestamp
    /// itself. If an id is no longer found afterwards, the next getter call for it builds a new
    /// entry and reads the file again.
    /// </summary>
    public static void ResetImageCacheStep01() {
        Cache.EmptyEntries();
    }
    public static void ResetImageCacheStep02() {
        Cache.EmptyEntries();
    }
    public static void ResetImageCacheStep03() {
        Cache.EmptyEntries();
    }
    /// <summary>
    /// A static field initializer, so it runs before the class's static methods first use it, even
    /// though those methods appear above it in the file. Every getter, reset and sweep in the class
    /// works on this one instance.
    /// </summary>
    public static NamedTable Cache = new NamedTable();
    public static void ResetImageCacheStep04() {
        Cache.EmptyEntries();
    }
    /// <summary>
    /// Looks the id up by its string key. A null result counts as a miss: a new entry is built,
    /// which loads the file, and is stored. Any other result is an existing entry whose timestamp
    /// is refreshed. Either way the caller gets the entry's image field, not the entry.
    /// </summary>
    public static LoadedImage GetCachedImageSlot01(int id) {
        // The key is the id's decimal text, so id 42 is stored under "42" and id -3 under "-3".
        // The sweep relies on this when it casts each key back to string.
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            // Storing the entry before returning is what makes the next call for the same id a hit
            // instead of another file read.
            Cache.SetValue(id.ToString(), entry);
        } else {
            // Only the hit path writes the timestamp here, because on a miss the constructor has
            // already stamped the new entry.
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        // The image can be the default value when the load failed. The entry is cached anyway, so
        // the caller has to handle that case.
        return entry.image;
    }
    /// <summary>
    /// Works on the same Cache as the other getters, so an image first loaded through one of them
    /// is returned by this one from the same entry.
    /// </summary>
    public static LoadedImage GetCachedImageSlot02(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    /// <summary>
    /// Goes through Cache.ClearAll instead of EmptyEntries. Whatever that call does is defined by
    /// NamedTable, not by this class.
    /// </summary>
    public static void ResetImageCacheStep05() {
        Cache.ClearAll();
    }
    /// <summary>
    /// A hit never reloads the file. An id whose load failed keeps returning the default image
    /// until its entry leaves the table through the sweep or a reset.
    /// </summary>
    public static LoadedImage GetCachedImageSlot03(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot04(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep06() {
        Cache.EmptyEntries();
    }
    public static LoadedImage GetCachedImageSlot05(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot06(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    /// <summary>
    /// Uses Cache.ResetEntries. The getters rebuild any id they no longer find, so this class
    /// relies on no further effect of the call.
    /// </summary>
    public static void ResetImageCacheStep07() {
        Cache.ResetEntries();
    }
    public static LoadedImage GetCachedImageSlot07(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot08(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep08() {
        Cache.ClearAll();
    }
    public static void ResetImageCacheStep09() {
        Cache.ClearAll();
    }
    public static void ResetImageCacheStep10() {
        Cache.ClearAll();
    }
    public static LoadedImage GetCachedImageSlot09(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    /// <summary>
    /// Uses Cache.WipeEntries on the whole table, like the other reset methods use their own
    /// NamedTable call.
    /// </summary>
    public static void ResetImageCacheStep11() {
        Cache.WipeEntries();
    }
    public static void ResetImageCacheStep12() {
        Cache.FlushEntries();
    }
    public static LoadedImage GetCachedImageSlot10(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep13() {
        Cache.ResetEntries();
    }
    public static LoadedImage GetCachedImageSlot11(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    /// <summary>
    /// Removes every entry whose last use is more than maxIdleSeconds whole seconds before
    /// GameClient.LastServerTime. It works in two phases: first it collects the keys of idle
    /// entries while walking the table, then it removes them once the walk is over.
    /// </summary>
    public static void ReleaseStaleImagesPass13(short maxIdleSeconds) {
        ObjectList staleKeys = new ObjectList();
        // Each item the enumerator yields has the key string as Key and the CachedImage as Value.
        IDictionaryEnumerator it = Cache.EnumerateEntries();
        while (it.MoveNext()) {
            CachedImage entry = (CachedImage)it.Value;
            // Integer division truncates. With LastServerTime 125000 and lastUsedTime 60000 the
            // gap is 65000, giving 65 seconds; with maxIdleSeconds 60 the entry is dropped. A gap
            // of 60999 gives 60, which is not greater than 60, so that entry stays. If the clock
            // value is below the stamp, the result is zero or negative and the entry stays for any
            // non-negative limit. A negative limit drops every entry whose gap is above -1000.
            if ((GameClient.LastServerTime - entry.lastUsedTime) / 1000L > maxIdleSeconds) {
                // Keys were written as id.ToString(), so this cast matches how the getters store
                // entries.
                string key = (string)it.Key;
                staleKeys.PushBack(key);
            }
        }
        // Removal waits until the enumeration has finished, so the table is not changed while its
        // enumerator is still walking it. The count is read again on each pass, but the loop body
        // only reads staleKeys.
        for (int i = 0; i < staleKeys.CountNullSafe(); i++) {
            // Removes the entry under its original string key. A later getter call for that id
            // builds a new entry and reloads the file.
            Cache.UnsetTextKey((string)staleKeys.LookupAt(i));
        }
    }
    public static void ResetImageCacheStep14() {
        Cache.ResetEntries();
    }
    public static LoadedImage GetCachedImageSlot12(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot13(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot14(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep17() {
        // Another whole-table call to Cache.EmptyEntries, and it has no effect on timestamps
        // beyond removing their entries if the call does so.
        Cache.EmptyEntries();
    }
    public static LoadedImage GetCachedImageSlot15(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot16(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep18() {
        Cache.WipeEntries();
    }
    public static void ResetImageCacheStep19() {
        // Uses Cache.PurgeEntries; any id missing afterwards is rebuilt on demand by the getters.
        Cache.PurgeEntries();
    }
    public static LoadedImage GetCachedImageSlot17(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot18(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot19(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep23() {
        Cache.WipeEntries();
    }
    public static LoadedImage GetCachedImageSlot20(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep16() {
        Cache.EmptyEntries();
    }
    public static LoadedImage GetCachedImageSlot21(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep20() {
        Cache.FlushEntries();
    }
    public static void ResetImageCacheStep21() {
        Cache.ResetEntries();
    }
    public static LoadedImage GetCachedImageSlot22(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep15() {
        Cache.ClearAll();
    }
    public static LoadedImage GetCachedImageSlot23(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot24(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep22() {
        Cache.ResetEntries();
    }
    public static LoadedImage GetCachedImageSlot25(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot26(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot27(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep24() {
        Cache.ResetEntries();
    }
    public static LoadedImage GetCachedImageSlot28(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep27() {
        Cache.WipeEntries();
    }
    public static LoadedImage GetCachedImageSlot29(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep28() {
        Cache.PurgeEntries();
    }
    public static void ResetImageCacheStep29() {
        Cache.ResetEntries();
    }
    /// <summary>
    /// Stores the id, tries to load its image, and then stamps the entry with the current server
    /// time. Any exception thrown by the load is caught, so construction always completes, and the
    /// getter still caches the entry with the image left at its default.
    /// </summary>
    public CachedImage(int id) {
        imageId = id;
        try {
            // The path joins "/eff/g", the id's decimal text and ".png": id 7 reads "/eff/g7.png"
            // and id -3 reads "/eff/g-3.png".
            image = LoadedImage.LoadImageFromText("/eff/g" + id.ToString() + ".png");
        } catch (System.Exception) {
        }
        // The stamp comes after the load, so a new entry counts as just used. The sweep does not
        // drop it straight away, whatever the load took.
        lastUsedTime = GameClient.LastServerTime;
    }
    /// <summary>
    /// The getter itself never reads lastUsedTime. It writes the value only so that
    /// ReleaseStaleImagesPass13 can later judge how long the entry has been idle.
    /// </summary>
    public static LoadedImage GetCachedImageSlot30(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static void ResetImageCacheStep25() {
        Cache.ClearAll();
    }
    public static void ResetImageCacheStep26() {
        Cache.FlushEntries();
    }
    public static LoadedImage GetCachedImageSlot31(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot32(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot33(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    public static LoadedImage GetCachedImageSlot34(int id) {
        CachedImage entry = (CachedImage)Cache.GetValue(id.ToString());
        if (entry == null) {
            entry = new CachedImage(id);
            Cache.SetValue(id.ToString(), entry);
        } else {
            entry.lastUsedTime = GameClient.LastServerTime;
        }
        return entry.image;
    }
    /// <summary>
    /// Uses Cache.WipeEntries on the whole table. As with every reset, any id no longer found is
    /// loaded again by the next getter call through the constructor.
    /// </summary>
    public static void ResetImageCacheStep30() {
        Cache.WipeEntries();
    }
}
