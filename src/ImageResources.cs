/// <summary>
/// Loads, caches and ages out game images, each keyed by a short id and grouped by a numeric
/// category. LoadImageById looks up or creates a SeriesAverager entry in a NamedTable, fills it
/// through LoadSubImage, and stamps it with the current server time. LoadSubImage can try a PNG by
/// path through LoadSkillOrBoatImage, then reads a locally saved "SUB_image" file. If no usable
/// bytes are found, it calls GameActionSender.SendGoldConvert with the id and category.
/// PruneExpiredQuestImages later removes entries whose stamp is older than a given age. The
/// remaining public methods are thin aliases that cast int arguments to short and forward.
/// </summary>
public class ImageResources {
    public const sbyte PrimaryModeId = 7;

    public const short BaseOffset = 0;
    /// <summary>
    /// The literal categories used below, such as 2000, 4000, 23000 and 24000, share values with
    /// these bases. In LoadSubImage, id plus category forms the saved file number, so one
    /// category's ids must stay below the next base to avoid clashing.
    /// </summary>
    public const short ItemCategoryBase = 1000;
    public const short SkillCategoryBase = 2000;
    public const short PotionCategoryBase = 3000;
    public const short NpcCategoryBase = 4000;
    public const short NpcSmallCategoryBase = 4500;
    public const short QuestCategoryBase = 5000;
    public const short MaterialCategoryBase = 6000;
    public const short ClanCategoryBase = 6500;
    public const short ClanBigCategoryBase = 7000;
    public const short DialogCategoryBase = 8000;
    public const short CharPartCategoryBase = 9000;
    public const short FashionCategoryBase = 10000;
    public const short EffectCategoryBase = 20000;
    public const short EffectFlowCategoryBase = 21000;
    public const short BoatCategoryBase = 22000;
    public const short BoatPartCategoryBase = 23000;
    public const short MapCategoryBase = 24000;
    public const short CombatCategoryBase = 25000;
    public const short SeaCategoryBase = 26000;

    public const short MaxSmallId = 999;

    public const short NoneValue = 0;
    public const short ShortStepSize = 20;
    public const short WideStepSize = 70;

    /// <summary>
    /// Each NamedTable's Name is used as a path prefix by the default branch of
    /// LoadSkillOrBoatImage, so a table built here also picks the folder its images load from.
    /// </summary>
    public static ObjectList VecSaveImageList = new ObjectList("ObjectData.vecSaveImage");
    public static NamedTable ItemMapPath = new NamedTable("/server/item_map/");
    public static NamedTable MonsterPath = new NamedTable("/server/monster/");
    public static NamedTable ItemsPath = new NamedTable("/server/items/");
    public static NamedTable PotionPath = new NamedTable("/server/potion/");
    public static NamedTable SkillPath = new NamedTable("/server/skill/");
    public static NamedTable SmallSkillPath = new NamedTable("/server/skill_small/");
    public static NamedTable NpcPath = new NamedTable("/server/npc/");
    public static NamedTable QuestItemPath = new NamedTable("/server/questitem/");
    public static NamedTable MaterialPath = new NamedTable("/server/material/");
    public static NamedTable ClanPath = new NamedTable("/server/Clan/");
    public static NamedTable ClanBigPath = new NamedTable("/server/ClanBig/");
    public static NamedTable DefaultPath = new NamedTable();
    public static NamedTable DialogPath = new NamedTable("/server/dialog/");
    public static NamedTable CharPartSmallPath = new NamedTable("/server/char_part/Small");
    public static NamedTable FashionItemPath = new NamedTable("/server/itemFashion/");
    public static NamedTable CombinedImagePath = new NamedTable("/server/hinhtonghop/");
    public static NamedTable EffectPath = new NamedTable("/eff/");
    public static NamedTable EffectFlowPath = new NamedTable("/efflow/");

    public static SeriesAverager LoadImageById(short id, NamedTable table, short category) {
        return LoadImageById(id, id.ToString() ?? "", table, category);
    }

    /// <summary>
    /// Any exception from the write is swallowed, so a failed save is silent.
    /// </summary>
    public static void SaveMainImageFile(sbyte[] data, string name) {
        try {
            TrigLookup.WriteFileSafeG("Main_Image_" + name, data);
        } catch (System.Exception) {
        }
    }

    /// <summary>
    /// On channel 4, entries are never aged out, and only clearAll empties the table.
    /// </summary>
    public static void PruneExpiredQuestImages(NamedTable table, int maxAge, bool clearAll) {
        if (GameLauncher.DefaultChannel == 4 && !clearAll) {
            return;
        }
        ObjectList expiredKeys = new ObjectList();
        if (clearAll) {
            table.ClearAll();
            return;
        }
        // Keys are gathered first and deleted after the loop, so the table is not changed while
        // its enumerator is in use.
        System.Collections.IDictionaryEnumerator entries = table.EnumerateEntries();
        while (entries.MoveNext()) {
            SeriesAverager entry = (SeriesAverager)entries.Value;
            // A StartTicks of -1 exempts an entry from pruning. Otherwise the age is the server
            // time divided by 1000 minus StartTicks, the same scale LoadImageById stamps. For
            // example, stamp 100 at server time 160500 gives 60, which is removed when maxAge is
            // 30.
            if (entry.StartTicks != -1L && GameClient.LastServerTime / 1000L - entry.StartTicks > maxAge) {
                string key = (string)entries.Key;
                expiredKeys.PushBack(key);
            }
        }
        for (int i = 0; i < expiredKeys.CountNullSafe(); i++) {
            table.DeleteKey((string)expiredKeys.LookupAt(i));
        }
    }

    /// <summary>
    /// The incoming image argument is ignored and overwritten. The path depends on the category:
    /// for 4000 with id 503 it is "/server/skill_small/3.png", for 4000 with id 12 it is
    /// "/server/skill/12.png". Any load exception returns null.
    /// </summary>
    public static LoadedImage LoadSkillOrBoatImage(LoadedImage image, short id, int category, NamedTable table) {
        string path = "";
        string name;
        switch (category) {
        case 4000:
            name = id >= 500 ? "/server/skill_small/" + (id - 500).ToString() + ".png" : "/server/skill/" + id.ToString() + ".png";
            break;
        case 8000:
            name = id >= 500 ? "/server/boat/" + (id - 500).ToString() + ".png" : "/server/boat_part/" + id.ToString() + ".png";
            break;
        default:
            if (category == 24000) {
                name = "/eff/g" + id.ToString() + ".png";
            } else {
                name = table.Name + id.ToString() + ".png";
            }
            break;
        }
        path = name;
        try {
            image = LoadedImage.LoadImageFromText(path);
            return image;
        } catch (System.Exception) {
            return null;
        }
    }

    /// <summary>
    /// An id of -1 means no image and returns null. On a miss, the new entry is stored under
    /// id.ToString() rather than under key.
    /// </summary>
    public static SeriesAverager LoadImageById(short id, string key, NamedTable table, short category) {
        if (id == -1) {
            return null;
        }
        SeriesAverager entry = (SeriesAverager)table.GetValue(key);
        if (entry == null) {
            entry = new SeriesAverager();
            table.SetValue(id.ToString() ?? "", entry);
            entry.Series = LoadSubImage(id, category, table);
            entry.ObtainCountAndSum();
        }
        // The stamp is refreshed on every call, hit or miss, so an image in use keeps escaping
        // PruneExpiredQuestImages.
        entry.StartTicks = GameClient.LastServerTime / 1000L;
        // While no image has arrived, every call counts up in Offset. On the 200th call the
        // request is sent again and the counter restarts at 0, which spaces out repeated requests.
        if (entry.Series == null) {
            entry.Offset++;
            if (entry.Offset >= 200) {
                GameActionSender.GetInstance().SendGoldConvert(id, category);
                entry.Offset = 0;
            }
        }
        return entry;
    }

    /// <summary>
    /// The id argument is not consulted; the result depends only on the channel being neither 0 nor
    /// 4.
    /// </summary>
    public static bool IsModeActive(short id) {
        if (GameLauncher.DefaultChannel != 0 && GameLauncher.DefaultChannel != 4) {
            return true;
        }
        return false;
    }

    public static LoadedImage LoadSubImage(short id, int category, NamedTable table) {
        LoadedImage image = null;
        sbyte[] bytes = null;
        // The path-based load is tried on channel 4 for every category, and on any other nonzero
        // channel only for category 24000. A result without a Picture falls through to the
        // saved-file route.
        if (GameLauncher.DefaultChannel == 4 || GameLauncher.DefaultChannel != 0 && category == 24000) {
            image = LoadSkillOrBoatImage(image, id, category, table);
            if (image != null && image.Picture != null) {
                return image;
            }
        }
        // Ids above 10000 in category 10000 move to category 26000: for example, id 10005 becomes
        // id 5 in 26000, giving file number 26005.
        if (category == 10000 && id > 10000) {
            category = 26000;
            id -= 10000;
        }
        if (IsModeActive(id) && id >= 0) {
            bytes = TrigLookup.ReadFileBytesC("SUB_image" + (id + category).ToString());
            if (IsBrokenImage(bytes, id, category)) {
                // A broken cached file is deleted under a name prefixed with "x" and the current
                // scale, then treated as absent so a fresh request follows.
                DialogService.Delete("x" + CustomGuiRenderer.Scale.ToString() + "SUB_image" + (id + category).ToString());
                bytes = null;
            }
        }
        // Without bytes, the return value is whatever the path load produced, possibly null or an
        // image with a null Picture.
        if (bytes == null) {
            if (id >= 0) {
                GameActionSender.GetInstance().SendGoldConvert(id, (short)category);
            }
            return image;
        }
        try {
            return LoadedImage.FromEncodedBytes2(bytes, 0, bytes.Length);
        } catch (System.Exception) {
            if (id >= 0) {
                GameActionSender.GetInstance().SendGoldConvert(id, (short)category);
            }
            return null;
        }
    }

    /// <summary>
    /// The key is the summed id, so id 3 with offset 10 caches and loads as id 13 in category 23000
    /// from CombinedImagePath.
    /// </summary>
    public static SeriesAverager LoadFlagImage(short id, short offset) {
        return LoadImageById((short)(id + offset), CombinedImagePath, 23000);
    }

    /// <summary>
    /// LoadSubImage reads "SUB_image" plus id plus category, so callers must pass the already
    /// combined number as id for the file to be found.
    /// </summary>
    public static void SaveSubImageFile(sbyte[] data, short id) {
        try {
            TrigLookup.WriteFileSafeG("SUB_image" + id.ToString(), data);
        } catch (System.Exception) {
        }
    }

    /// <summary>
    /// Only three ids in category 2000 are checked. Bytes 16–23 are read as the big-endian width
    /// and height fields of a PNG header. Width 1 with height 1 counts as broken, while width 1
    /// with height 5 does not.
    /// </summary>
    private static bool IsBrokenImage(sbyte[] data, short id, int category) {
        if (category != 2000 || (id != 30007 && id != 30012 && id != 30013) || data == null) {
            return false;
        }
        if (data.Length < 24) {
            return true;
        }
        int width = (byte)data[16] << 24 | (byte)data[17] << 16 | (byte)data[18] << 8 | (byte)data[19];
        int height = (byte)data[20] << 24 | (byte)data[21] << 16 | (byte)data[22] << 8 | (byte)data[23];
        return width <= 1 && !(height > 1);
    }

    // Other names callers use for the loaders and the pruning above.
    public static SeriesAverager LoadShadowImageByKey(int id, NamedTable table, int category) { return LoadImageById((short)id, table, (short)category); }
    /// <summary>
    /// The int arguments are cast to short, so values outside the short range wrap before the
    /// lookup.
    /// </summary>
    public static SeriesAverager LoadCombinedImageByKey(int id, NamedTable table, int category) { return LoadImageById((short)id, table, (short)category); }
    public static SeriesAverager LoadRewardImage(int id, NamedTable table, int category) { return LoadImageById((short)id, table, (short)category); }
    public static SeriesAverager LoadCachedImageByKey(int id, NamedTable table, int category) { return LoadImageById((short)id, table, (short)category); }
    public static SeriesAverager LoadChefImage(int id, NamedTable table, int category) { return LoadImageById((short)id, table, (short)category); }
    public static SeriesAverager LoadSeaImageById(int id, NamedTable table, int category) { return LoadImageById((short)id, table, (short)category); }
    /// <summary>
    /// These aliases go through LoadFlagImage, so they always use CombinedImagePath and category
    /// 23000.
    /// </summary>
    public static SeriesAverager LoadShadowImage(int id, int offset) { return LoadFlagImage((short)id, (short)offset); }
    public static SeriesAverager LoadItemMapImage(int id, int offset) { return LoadFlagImage((short)id, (short)offset); }
    public static SeriesAverager LoadFoodImage(int id, int offset) { return LoadFlagImage((short)id, (short)offset); }
    public static SeriesAverager LoadAvatarImage(int id, int offset) { return LoadFlagImage((short)id, (short)offset); }
}
