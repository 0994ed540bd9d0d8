/*
 * Holds one tile map's cell grids along with shared object, template and name tables, and fills
 * them from server byte payloads. LoadMapHeader reads the map size and one tile id per cell, and
 * sorts each cell into a walk flag. LoadObjects then places object templates, marks their cells
 * solid and files the objects into the static layer lists. Objects whose template layer is -1 wait
 * in a pending list until ApplyObjectsForward finds their template loaded. FindWay copies
 * GameClient.Map's walk flags into its BlockGrid and runs a best-first search there, returning the
 * path as packed cell coordinates. DrawTilesAlt draws the visible cells from lazily loaded tile
 * sheets and animates a range of tile ids.
 */
using System;

public class TileMap
{
    public const int NoneKind = -1;
    public const int EmptyKind = 0;
    public const int SolidKind = 1;
    public const int BlockedKind = 2;
    public const int LAYER_COLLISION_AREA = 0;
    public const int LAYER_PAINTED1 = 1;
    public const int LAYER_PAINTED2 = 2;
    public const int LAYER_PAINTED3 = 3;
    public const int LAYER_CLOUD1 = 4;
    public const int LAYER_CLOUD2 = 5;
    public const int LAYER_CLOUD3 = 6;
    public const int LAYER_FOREGROUND1 = 7;
    public const int LAYER_FOREGROUND2 = 8;
    public const int LAYER_FOREGROUND3 = 9;
    public const int LAYER_BLOCK_CLOUD1 = 10;
    public const int LAYER_BLOCK_CLOUD2 = 11;
    public const int LAYER_BLOCK_CLOUD3 = 12;
    public const int POS_CENTER = 995;
    public const int POS_X_NUM_DISPLAY_HP_CHANGE = 997;
    public const int POS_HP_CHANGE = 996;
    public const int POS_Y_NUM_DISPLAY_HP_CHANGE = 986;
    public const int POS_Y_WHITE_SQUARE = 987;
    public const int POS_Y_NUMBER = 985;
    public const int POINT_CHANGE_TILE_ALPHA = 158;
    public const int POINT_CHANGE_TILE_1 = 160;
    public const int POINT_CHANGE_TILE_2 = 162;
    public const int POINT_CHANGE_MAP_TST3_ALPHA = 157;
    public const int POINT_CHANGE_MAP_TSK1_ALPHA = 159;
    public const int POINT_OPEN_GATE = 161;
    /// <summary>
    /// Holds two thresholds per tileset index. Entry 2*index is the lowest animated tile id, and
    /// entry 2*index+1 is the first id past that range. LoadMapHeader copies them into minVal and
    /// maxVal.
    /// </summary>
    public static sbyte[] TileThresholdsA;
    public static short[] VisibleMapIds;
    public static short[][] MapIdTable;
    public int CurrentMapId;
    public int ViewX;
    public int CellColumns;
    public int CellRows;
    public int MaxScrollX;
    public int MaxScrollY;
    public int CellCount;
    public int VisibleColumns;
    public int VisibleRows;
    public int PixelWidth;
    public int PixelHeight;
    public int ViewY;
    /// <summary>
    /// Holds one tile id per cell in row-major order (index = row * CellColumns + column). An id of
    /// 0 means no tile, since DrawTilesAlt subtracts one and skips -1.
    /// </summary>
    public int[] CellTileIds;
    /// <summary>
    /// Holds a walk flag per cell, indexed like CellTileIds. 1 is solid (tile 0, ids at or above
    /// maxVal, or object cells), 2 is an id in [minVal, maxVal), and 0 is open. FindWay treats 2 as
    /// open.
    /// </summary>
    public int[] CellWalkFlags;
    public static int[] PassableTileIds;
    /// <summary>
    /// Column-major search grid ([column][row]): -1 is a wall, 0 is unvisited open ground, 1 is the
    /// search start, and 2 and up are the step labels FindWay assigns.
    /// </summary>
    public sbyte[][] BlockGrid;
    /// <summary>
    /// Tile sheets for the current tileset. They are cleared when the tileset index changes and
    /// reloaded lazily by DrawTilesAlt; the overlay sheet holds the animation frames.
    /// </summary>
    public static SeriesAverager MainTileImage;
    public static SeriesAverager OverlayTileImage;
    public static LoadedImage MapTextureSet;
    public static sbyte typeConvert;
    public static sbyte numConvert;
    public static string[] MapNameList;
    /// <summary>
    /// Tile-id bounds of the animated range for the loaded tileset, copied from TileThresholdsA.
    /// </summary>
    private int maxVal;
    private int minVal;
    /// <summary>
    /// Cell offset subtracted from FindWay's coordinates; it is copied from baseOffsetX/Y on each
    /// call, so packed path values use the shifted coordinates.
    /// </summary>
    private int searchOffsetX;
    private int searchOffsetY;
    private int baseOffsetX;
    private int baseOffsetY;
    public string Label = "";
    public static ObjectList VecPointChangeName = new ObjectList("Loadmap.vecPointChange");
    public static NamedTable ObjectTemplateTable = new NamedTable();
    /// <summary>
    /// Six drawing layers, filled by LoadObjects and ApplyObjectsForward and sorted after loading.
    /// A template layer of 6 still creates the object and marks its cells, but stores the object in
    /// no list.
    /// </summary>
    public static ObjectList[] ObjectLayers = new ObjectList[6];
    /// <summary>
    /// Objects whose template layer is -1. They stay here until ApplyObjectsForward finds their
    /// template loaded and moves them into ObjectLayers.
    /// </summary>
    public static ObjectList ObjectList = new ObjectList();
    public static int[] OrderIds = { 5, 4, 1, 0 };
    public static int CurrentMapIndex = -1;
    /// <summary>
    /// Cell size in pixels. MarkBlockedArea, MarkAreaSolid and ApplyObjectsForward use the literal
    /// 24, so they agree with the other methods only while this value is 24.
    /// </summary>
    public static int TileSize = 24;
    public static int yPaint = 0;
    public static int cavanday = 0;
    public static int frameW = 0;
    public static sbyte HpValue = 0;
    public static sbyte cMapSelected = 10;
    /// <summary>
    /// A value of 4 makes FindWay in mode 0 also wall off the cells under other actors.
    /// </summary>
    public static sbyte PathMode = 0;
    public static string[] MapNames = { "aa", "bb", "cc", "dd", "ee", "ff" };
    public static bool isPaint = true;
    /// <summary>
    /// Counts template requests made by GetOrCreateTemplate; the first request moves it from 0 to
    /// 1001.
    /// </summary>
    public static int NewObjectCounter = 0;

    /// <summary>
    /// Sizes the view in cells, adding one column and one row for a partly shown tile (a width of
    /// 480 gives 480 / 24 + 1 = 21). It then replaces the six shared layer lists, so constructing a
    /// map discards the objects held by any earlier map.
    /// </summary>
    public TileMap()
    {
        VisibleColumns = InputRouter.ScaledWidth / TileSize + 1;
        VisibleRows = InputRouter.ScaledHeight / TileSize + 1;
        for (int i = 0; i < ObjectLayers.Length; i++)
        {
            ObjectLayers[i] = new ObjectList();
        }
    }

    /// <summary>
    /// Mode 1 skips the step that walls off other actors when PathMode is 4.
    /// </summary>
    public short[] FindPath(int xStart, int yStart, int endX, int endY, int maxStep, Actor3 actor)
    {
        return FindWay(xStart, yStart, endX, endY, maxStep, actor, 1);
    }

    /// <summary>
    /// Mode 0 lets PathMode 4 add the other actors as obstacles.
    /// </summary>
    public short[] FindWay(int xStart, int yStart, int endX, int endY, int maxStep, Actor3 actor)
    {
        return FindWay(xStart, yStart, endX, endY, maxStep, actor, 0);
    }

    /// <summary>
    /// Takes pixel coordinates and returns that cell's walk flag. It returns 0 for positions
    /// outside the map in pixels (x from 0, y from 1, both below the pixel size) or for an index
    /// above CellCount. Example: x 50, y 30 with 40 columns gives index 1 * 40 + 2 = 42.
    /// </summary>
    public int GetCellValue(int x, int y)
    {
        int id = y / TileSize * CellColumns + x / TileSize;
        if (id > CellCount || x < 0 || x >= MaxScrollX + InputRouter.ScaledWidth || y < 1 || y >= MaxScrollY + InputRouter.ScaledHeight)
        {
            return 0;
        }
        return CellWalkFlags[id];
    }

    /// <summary>
    /// Marks solid the cells under a width-by-height pixel box centred on (px, py). It takes one
    /// sample per whole 24 pixels of size, each 13 pixels into its tile so it lands inside a cell,
    /// so a size below 24 marks nothing. Example: px 100 and width 48 sample x 89 and 113, which
    /// are columns 3 and 4.
    /// </summary>
    public void MarkBlockedArea(int px, int py, int width, int height)
    {
        for (int i = 0; i < width / 24; i++)
        {
            for (int j = 0; j < height / 24; j++)
            {
                int x = px - width / 2 + i * 24 + 13;
                int y = py - height / 2 + j * 24 + 13;
                if (x >= 0 && x < PixelWidth && y >= 0 && y < PixelHeight)
                {
                    CellWalkFlags[y / 24 * CellColumns + x / 24] = 1;
                }
            }
        }
    }

    /// <summary>
    /// Converts pixel coordinates to a row-major cell index, with no bounds check.
    /// </summary>
    public int CellIndex(int px, int py)
    {
        return py / TileSize * CellColumns + px / TileSize;
    }

    /// <summary>
    /// Parses the header as three signed bytes (columns, rows, tileset index), then one signed tile
    /// byte per cell in row-major order, so neither dimension can exceed 127. On any exception the
    /// status is reported and the map stays as far as it was built.
    /// </summary>
    public void LoadMapHeader(sbyte[] result)
    {
        try
        {
            AssetReader dos = new AssetReader(new BytePayload(result));
            CellColumns = dos.ReadRawSByte();
            CellRows = dos.ReadRawSByte();
            int mapIndex = dos.ReadRawSByte();
            // Thresholds and sheets are reset only when the tileset index differs from the
            // previous load's. A map with the same index keeps whatever thresholds this instance
            // already holds.
            if (CurrentMapIndex != mapIndex)
            {
                CurrentMapIndex = mapIndex;
                MainTileImage = null;
                OverlayTileImage = null;
                minVal = TileThresholdsA[CurrentMapIndex * 2];
                maxVal = TileThresholdsA[CurrentMapIndex * 2 + 1];
                ImageResources.LoadFlagImage((short)CurrentMapIndex, 20);
                // Tileset indexes 11 and 14 use PreferredMode 1 and all others use 0. Images are
                // reloaded only when the mode actually changes.
                if (CurrentMapIndex == LAYER_BLOCK_CLOUD2 || CurrentMapIndex == 14)
                {
                    if (AutoPlayBot.PreferredMode != 1)
                    {
                        AutoPlayBot.PreferredMode = 1;
                        ContentLoader.LoadImages();
                    }
                    AutoPlayBot.PreferredMode = 1;
                }
                else
                {
                    if (AutoPlayBot.PreferredMode != 0)
                    {
                        AutoPlayBot.PreferredMode = 0;
                        ContentLoader.LoadImages();
                    }
                    AutoPlayBot.PreferredMode = 0;
                }
            }
            PixelWidth = CellColumns * TileSize;
            PixelHeight = CellRows * TileSize;
            MaxScrollX = PixelWidth - InputRouter.ScaledWidth;
            MaxScrollY = PixelHeight - InputRouter.ScaledHeight;
            // Scroll limits are the map size minus the screen size, so a map smaller than the
            // screen gives a negative limit. The scroll origin starts from the player position
            // minus the viewport size.
            GameState.ScrollOrigin.ConfigureBoundsLoose(MaxScrollX, MaxScrollY, GameScreen.Player.PositionX - InputRouter.ViewportWidth, GameScreen.Player.PositionY - InputRouter.ViewportHeight);
            CellTileIds = new int[CellColumns * CellRows];
            CellWalkFlags = new int[CellColumns * CellRows];
            // BlockGrid is column-major, unlike the flat arrays, and only FindWay and
            // MarkAreaSolid write its contents.
            BlockGrid = new sbyte[CellColumns][];
            for (int i = 0; i < CellColumns; i++)
            {
                BlockGrid[i] = new sbyte[CellRows];
            }
            CellCount = CellColumns * CellRows;
            for (int j = 0; j < CellColumns * CellRows; j++)
            {
                sbyte block = dos.ReadRawSByte();
                CellTileIds[j] = block;
                // Example with minVal 20 and maxVal 30: tiles 0 and 35 give flag 1, tile 25 gives
                // 2, and tile 10 gives 0.
                if (block >= maxVal || block == 0)
                {
                    CellWalkFlags[j] = 1;
                }
                else if (block >= minVal)
                {
                    CellWalkFlags[j] = 2;
                }
                else
                {
                    CellWalkFlags[j] = 0;
                }
            }
        }
        catch (Exception)
        {
            RuntimeUtils.ReportStatus("loi load map 2");
        }
    }

    public static sbyte Identity(sbyte value)
    {
        return (sbyte)(value + 0);
    }

    public void ResetCache()
    {
    }

    public void ClearCache()
    {
    }

    /// <summary>
    /// Marks solid each cell given as a (column, row) offset pair from (cellX, cellY), skipping
    /// cells off the map. A null list, or a pair with fewer than two entries, throws; the exception
    /// is reported, not rethrown.
    /// </summary>
    public void MarkObjectCells(int cellX, int cellY, int[][] cells)
    {
        try
        {
            for (int i = 0; i < cells.Length; i++)
            {
                if (cellX + cells[i][0] >= 0 && cellX + cells[i][0] < CellColumns && cellY + cells[i][1] >= 0 && cellY + cells[i][1] < CellRows)
                {
                    CellWalkFlags[(cellY + cells[i][1]) * CellColumns + (cellX + cells[i][0])] = 1;
                }
            }
        }
        catch (Exception)
        {
            RuntimeUtils.ReportStatus("loi load map 4");
        }
    }

    /// <summary>
    /// The payload is a big-endian count, then a template id and a cell position per placement;
    /// when not frozen, a count of text entries follows. The layers are emptied before parsing, so
    /// a failed parse leaves them partly filled.
    /// </summary>
    public void LoadObjects(sbyte[] data)
    {
        for (int k = 0; k < ObjectLayers.Length; k++)
        {
            ObjectLayers[k].DropAll();
        }
        try
        {
            AssetReader dos = new AssetReader(new BytePayload(data));
            short count = dos.ReadInt16BigEndian();
            for (int i = 0; i < count; i++)
            {
                short templateId = dos.ReadInt16BigEndian();
                BoundsProbe template = GetOrCreateTemplate(templateId);
                // GetOrCreateTemplate always returns a template, so this branch only consumes the
                // two position values to keep the reader aligned.
                if (template == null)
                {
                    dos.ReadInt16BigEndian();
                    dos.ReadInt16BigEndian();
                }
                else
                {
                    short x = dos.ReadInt16BigEndian();
                    short y = dos.ReadInt16BigEndian();
                    // In the frozen state a placement is still built if its layer is 2, it
                    // occupies cells, or its template is still unloaded; all other placements are
                    // skipped.
                    if (!GameClient.IsInFrozenState() || template.Layer == 2 || template.Cells.Length != 0 || !template.IsLoaded)
                    {
                        GateScreen obj = new GateScreen(template.TypeId, template.LookupIndex, template.OffsetX, template.OffsetY, template.Cells, template.Layer);
                        // Objects with lookup index 312 start in state 1 on every fourth placement
                        // by payload position (i = 0, 4, 8, ...), and in state 0 otherwise.
                        if (template.LookupIndex == 312)
                        {
                            obj.State = 0;
                            if (i % 4 == 0)
                            {
                                obj.State = 1;
                            }
                        }
                        // Cells are marked even for objects that end up in no list.
                        MarkObjectCells(x, y, template.Cells);
                        // Positions in the payload are in cells and the anchor is in pixels, so
                        // cell (3, 5) anchors at (72, 120).
                        obj.SetAnchor(x * TileSize, y * TileSize);
                        if (template.Layer == -1)
                        {
                            ObjectList.PushBack(obj);
                        }
                        else
                        {
                            obj.CreateBaseSprite();
                            if (template.Layer != 6)
                            {
                                ObjectLayers[template.Layer].PushBack(obj);
                            }
                        }
                    }
                }
            }
            // The text section is read only when not frozen; in the frozen state its bytes are
            // left unread.
            if (!GameClient.IsInFrozenState())
            {
                short numCountDart = dos.ReadInt16BigEndian();
                if (numCountDart > 0)
                {
                    for (int i = 0; i < numCountDart; i++)
                    {
                        // Each string is a signed length byte followed by one byte per character,
                        // with each byte cast to char.
                        int lenText = dos.ReadRawSByte();
                        string content = "";
                        for (int k = 0; k < lenText; k++)
                        {
                            content += ((char)dos.ReadRawSByte()).ToString();
                        }
                        lenText = dos.ReadRawSByte();
                        string optionMenu = "";
                        for (int j = 0; j < lenText; j++)
                        {
                            optionMenu += ((char)dos.ReadRawSByte()).ToString();
                        }
                        ObjectLayers[3].PushBack(GameScreen.CreateComponent(content, optionMenu));
                    }
                }
            }
            // Sorting runs once, after all objects and text entries have been added.
            for (int i = 0; i < ObjectLayers.Length; i++)
            {
                TrigLookup.SortRankedAll(ObjectLayers[i]);
            }
        }
        catch (Exception)
        {
            RuntimeUtils.ReportStatus("loi load map 3");
        }
    }

    /// <summary>
    /// Returns true when any of the four side neighbours of (px, py) is 0, meaning still unvisited
    /// and open. The caller must pass coordinates inside the grid.
    /// </summary>
    private bool HasOpenNeighbor(int px, int py, sbyte[][] grid)
    {
        if (px + 1 < grid.Length && grid[px + 1][py] == 0)
        {
            return true;
        }
        if (px - 1 >= 0 && grid[px - 1][py] == 0)
        {
            return true;
        }
        if (py + 1 < grid[px].Length && grid[px][py + 1] == 0)
        {
            return true;
        }
        if (py - 1 >= 0 && grid[px][py - 1] == 0)
        {
            return true;
        }
        return false;
    }

    public static bool IsUnitDirection(int direction)
    {
        if (direction == -1 || direction == 1)
        {
            return true;
        }
        return false;
    }

    public static string GetMapNameOrEmpty(int id)
    {
        if (id >= MapNames.Length)
        {
            return "";
        }
        return MapNames[id];
    }

    public bool IsMapListed()
    {
        for (int i = 0; i < VisibleMapIds.Length; i++)
        {
            if (CurrentMapId == VisibleMapIds[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// With no reader, it asks the server for data 6 and returns. Otherwise it reads a big-endian
    /// count and that many strings, replacing MapNames, then optionally reads a version number
    /// saved under the shown key. Errors are swallowed, which can leave MapNames as a new array
    /// with only its first entries filled.
    /// </summary>
    public static void ReadMapNamesV2(AssetReader dos, bool getMapVer)
    {
        if (dos == null)
        {
            GameActionSender.GetInstance().GetData(6);
            return;
        }
        try
        {
            short leg = dos.ReadInt16BigEndian();
            MapNames = new string[leg];
            for (int i = 0; i < leg; i++)
            {
                MapNames[i] = dos.ReadString();
            }
            if (getMapVer)
            {
                GameActionSender.MapNameDataVersion = dos.ReadInt16BigEndian();
                ClientSession.SaveMainImage(GameActionSender.MapNameDataVersion, "VerdataNameMap");
            }
            dos.Close();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns one more than HpValue without storing it; at 127 the cast wraps to -128.
    /// </summary>
    public static sbyte NextHpValue()
    {
        return (sbyte)(HpValue + 1);
    }

    /// <summary>
    /// Searches from start to end in cell coordinates on GameClient.Map's grid. It returns the path
    /// as shorts packed as (column &lt;&lt; 8) + row, ordered from the end cell back to the start.
    /// It returns null when the two cells are within one tile or the start is off the map. When the
    /// search gives up, it returns a zero-filled array of length maxStep + 1.
    /// </summary>
    public short[] FindWay(int xStart, int yStart, int endX, int endY, int maxStep, Actor3 actor, int mode)
    {
        // Start and end are compared as pixel positions (cell * 24), so any two cells whose
        // Distance is at most one tile return null without a search.
        if (Actor3.Distance(xStart * TileSize, yStart * TileSize, endX * TileSize, endY * TileSize) <= TileSize)
        {
            return null;
        }
        if (xStart < 0 || yStart < 0 || xStart >= CellColumns || yStart >= CellRows)
        {
            return null;
        }
        searchOffsetX = (sbyte)baseOffsetX;
        searchOffsetY = (sbyte)baseOffsetY;
        xStart -= searchOffsetX;
        yStart -= searchOffsetY;
        endX -= searchOffsetX;
        endY -= searchOffsetY;
        // Works on the grids of GameClient.Map, not this instance, and overwrites them on
        // every call.
        sbyte[][] grid = GameClient.Map.BlockGrid;
        int[] flags = GameClient.Map.CellWalkFlags;
        // Rebuilds the search grid from the walk flags. For actors with nonzero PassThrough, every
        // cell is open. Otherwise flags 1 and -1 become walls and every other flag, including 2,
        // is open.
        for (int i = 0; i < grid.Length; i++)
        {
            for (int j = 0; j < grid[i].Length; j++)
            {
                int index = (searchOffsetY + j) * GameClient.Map.CellColumns + (searchOffsetX + i);
                if (index < flags.Length - 1)
                {
                    if (actor.PassThrough != 0)
                    {
                        grid[i][j] = 0;
                    }
                    else if (flags[index] == 1 || flags[index] == -1)
                    {
                        grid[i][j] = -1;
                    }
                    else
                    {
                        grid[i][j] = 0;
                    }
                }
            }
        }
        // MarkAreaSolid writes this instance's BlockGrid, so these actor walls reach the grid
        // being searched only when this map is GameClient.Map.
        if (PathMode == 4 && mode == 0)
        {
            for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
            {
                Actor3 other = (Actor3)GameScreen.ActorList.LookupAt(i);
                if (other != actor && other.Renderer != null && other.Renderer.OwnerId == other.OwnerId)
                {
                    other.Renderer.RefreshBounds();
                    MarkAreaSolid(other.Renderer.X, other.Renderer.Y, other.Renderer.Width, other.Renderer.Height);
                }
            }
        }
        int curX = xStart;
        int curY = yStart;
        short originX = (short)curX;
        short originY = (short)curY;
        // The start is labelled 1 and each later cell gets the step at which it was reached, so a
        // cell's label minus one is its step count from the start.
        grid[curX][curY] = 1;
        short step = 2;
        int columns = grid.Length;
        int rows = grid[0].Length;
        int guard = 0;
        bool reached = false;
        // Each round labels every open side neighbour of the current cell with step. It then moves
        // to the neighbour that TrigLookup.SumAbsDeltasG rates nearest the end, with ties going to
        // the first in the order +x, -x, +y, -y. More than 1000 rounds gives the failure array.
        do
        {
            guard++;
            if (guard > 1000)
            {
                return new short[maxStep + 1];
            }
            int nextX = -1;
            int nextY = -1;
            if (curX + 1 < columns && grid[curX + 1][curY] == 0)
            {
                grid[curX + 1][curY] = (sbyte)step;
                nextX = curX + 1;
                nextY = curY;
            }
            if (curX - 1 >= 0 && grid[curX - 1][curY] == 0)
            {
                grid[curX - 1][curY] = (sbyte)step;
                if (nextX != -1)
                {
                    if (TrigLookup.SumAbsDeltasG(nextX, nextY, endX, endY) > TrigLookup.SumAbsDeltasG(curX - 1, curY, endX, endY))
                    {
                        nextX = curX - 1;
                        nextY = curY;
                    }
                }
                else
                {
                    nextX = curX - 1;
                    nextY = curY;
                }
            }
            if (curY + 1 < rows && grid[curX][curY + 1] == 0)
            {
                grid[curX][curY + 1] = (sbyte)step;
                if (nextX != -1)
                {
                    if (TrigLookup.SumAbsDeltasG(nextX, nextY, endX, endY) > TrigLookup.SumAbsDeltasG(curX, curY + 1, endX, endY))
                    {
                        nextX = curX;
                        nextY = curY + 1;
                    }
                }
                else
                {
                    nextX = curX;
                    nextY = curY + 1;
                }
            }
            if (curY - 1 >= 0 && grid[curX][curY - 1] == 0)
            {
                grid[curX][curY - 1] = (sbyte)step;
                if (nextX != -1)
                {
                    if (TrigLookup.SumAbsDeltasG(nextX, nextY, endX, endY) > TrigLookup.SumAbsDeltasG(curX, curY - 1, endX, endY))
                    {
                        nextX = curX;
                        nextY = curY - 1;
                    }
                }
                else
                {
                    nextX = curX;
                    nextY = curY - 1;
                }
            }
            int found = -1;
            if (nextX != -1)
            {
                found = 0;
                curX = nextX;
                curY = nextY;
            }
            else
            {
                // With no open neighbour, the current cell becomes (1000, 1000); its huge estimate
                // lets the scan below pick any frontier cell.
                curX = curY = 1000;
            }
            // Scans for a labelled cell with an open neighbour whose label plus estimate is below
            // the current step plus estimate, lowering the bar with each match. It ends on the
            // first-scanned cell with the smallest total. Taking that cell's label as step keeps
            // each new label one more than its parent's.
            for (short i = 0; i < columns; i++)
            {
                for (short j = 0; j < rows; j++)
                {
                    if (grid[i][j] > 1 && HasOpenNeighbor(i, j, grid) && grid[i][j] + TrigLookup.SumAbsDeltasG(i, j, endX, endY) < step + TrigLookup.SumAbsDeltasG(curX, curY, endX, endY))
                    {
                        curX = i;
                        curY = j;
                        step = grid[i][j];
                        found = 0;
                    }
                }
            }
            if (curX == endX && curY == endY)
            {
                reached = true;
                break;
            }
            // found stays -1 only when there is neither an open neighbour nor a frontier cell,
            // meaning the end is unreachable.
            if (found != 0)
            {
                return new short[maxStep + 1];
            }
            step++;
        }
        while (step <= maxStep);
        // The loop ends when step passes maxStep. Labels never exceed maxStep, so step is then
        // maxStep + 1, and this is the same zero-filled failure array.
        if (!reached)
        {
            return new short[step];
        }
        // Labels are stored as sbyte, so a path whose end label reaches 127 cannot be traced back
        // and is returned as the failure array.
        if (step >= 127)
        {
            return new short[maxStep + 1];
        }
        // Traces back from the end, each time moving to a side neighbour labelled one less,
        // checked in the order +x, -x, +y, -y. Example: from start (2, 3) to end (4, 3) on open
        // ground, (3, 3) is labelled 2 and (4, 3) is labelled 3. Step is then 3 and the path is
        // 1027, 771, 515.
        int pathIndex = 0;
        short[] path = new short[step];
        try
        {
            while (true)
            {
                path[pathIndex] = (short)((curX << 8) + curY);
                if (curX + 1 < columns && grid[curX + 1][curY] == grid[curX][curY] - 1)
                {
                    curX++;
                }
                else if (curX - 1 >= 0 && grid[curX - 1][curY] == grid[curX][curY] - 1)
                {
                    curX--;
                }
                else if (curY + 1 < rows && grid[curX][curY + 1] == grid[curX][curY] - 1)
                {
                    curY++;
                }
                else if (curY - 1 >= 0 && grid[curX][curY - 1] == grid[curX][curY] - 1)
                {
                    curY--;
                }
                // The loop never writes the origin itself. If no neighbour matches, the position
                // stays put and the index runs past the array; that exception returns the failure
                // array.
                if (curX == originX && curY == originY)
                {
                    break;
                }
                pathIndex++;
            }
            // The last slot holds the start, filled here because the loop breaks before writing
            // it.
            path[step - 1] = (short)((xStart << 8) + yStart);
            return path;
        }
        catch (Exception)
        {
            return new short[maxStep + 1];
        }
    }

    /// <summary>
    /// Returns the cached template for an id if there is one. Otherwise it stores an unloaded
    /// placeholder, sends request 98 for the real template and returns the placeholder. A later
    /// lookup finds the placeholder and sends nothing, so this never returns null.
    /// </summary>
    public BoundsProbe GetOrCreateTemplate(short templateId)
    {
        BoundsProbe template = (BoundsProbe)ObjectTemplateTable.GetValue(templateId.ToString());
        if (template == null)
        {
            template = new BoundsProbe(templateId);
            template.IsLoaded = false;
            ObjectTemplateTable.SetValue(templateId.ToString(), template);
            GameActionSender.GetInstance().SendSbyteShortB(98, templateId);
            if (NewObjectCounter == 0)
            {
                NewObjectCounter = 1000;
            }
            NewObjectCounter++;
        }
        return template;
    }

    /// <summary>
    /// Reads one template record: id, lookup index, layer, pixel offsets, then a signed count of
    /// (column, row) cell offsets. The result is stored under the id, replacing any placeholder.
    /// Read errors are swallowed and nothing is stored.
    /// </summary>
    public void ReadObjectTemplate(AssetReader ds)
    {
        try
        {
            short templateId = ds.ReadInt16BigEndian();
            short lookupIndex = ds.ReadInt16BigEndian();
            sbyte layer = ds.ReadRawSByte();
            short offsetX = ds.ReadInt16BigEndian();
            short offsetY = ds.ReadInt16BigEndian();
            sbyte cellCount = ds.ReadRawSByte();
            int[][] cells = new int[cellCount][];
            for (int i = 0; i < cellCount; i++)
            {
                cells[i] = new int[2];
                cells[i][0] = ds.ReadRawSByte();
                cells[i][1] = ds.ReadRawSByte();
            }
            ObjectTemplateTable.SetValue(templateId.ToString(), new BoundsProbe(templateId, lookupIndex, offsetX, offsetY, cells, layer));
            ds.Close();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Draws the visible cells, from one column and row before the scrolled-to cell to
    /// VisibleColumns + 2 and VisibleRows + 2 later, clamped to the map. Example: scroll x 100
    /// gives start column 100 / 24 - 1 = 3 and, with 21 visible columns, end column 26.
    /// </summary>
    public void DrawTilesAlt(CustomGuiRenderer g)
    {
        if (AutomationController.GetSharedInstance().BackgroundEnabled)
        {
            return;
        }
        int startCol = GameState.ScrollOrigin.X / TileSize - 1;
        int startRow = GameState.ScrollOrigin.Y / TileSize - 1;
        if (startCol < 0)
        {
            startCol = 0;
        }
        if (startRow < 0)
        {
            startRow = 0;
        }
        int endCol = startCol + VisibleColumns + 2;
        int endRow = startRow + VisibleRows + 2;
        if (endCol > CellColumns)
        {
            endCol = CellColumns;
        }
        if (endRow > CellRows)
        {
            endRow = CellRows;
        }
        if (OverlayTileImage == null || OverlayTileImage.Series == null)
        {
            if (!GameClient.IsLowGraphics)
            {
                OverlayTileImage = ImageResources.LoadFlagImage((short)CurrentMapIndex, 70);
            }
        }
        // Until the main sheet is loaded, the viewport is filled with a flat colour and no tiles
        // are drawn that frame.
        if (MainTileImage == null || MainTileImage.Series == null)
        {
            MainTileImage = ImageResources.LoadFlagImage((short)CurrentMapIndex, 20);
            g.SetColorFromInt(15445332);
            g.DrawRect(GameState.ScrollOrigin.X, GameState.ScrollOrigin.Y, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
            return;
        }
        for (int col = startCol; col < endCol; col++)
        {
            for (int row = startRow; row < endRow; row++)
            {
                int index = row * CellColumns + col;
                if (index < CellTileIds.Length)
                {
                    // Tile ids are 1-based, so 0 becomes -1 and is skipped. Sheets are laid out in
                    // columns of 10 tiles, so tile 23 is read from x 48, y 72.
                    int tile = CellTileIds[index] - 1;
                    // Animated cells use the overlay sheet during the first 7 of every 14 frames
                    // and add the shift on even 14-frame periods, so two frame sets alternate. On
                    // the other 7 frames the normal tile is drawn. Tileset 3 animates tiles 35 to
                    // 37 with a shift of 3. Other tilesets animate cell ids in [minVal, maxVal)
                    // with a shift equal to the range's width.
                    if (!GameClient.IsLowGraphics && CurrentMapIndex == 3 && tile >= 35 && tile <= 37 && GameClient.FrameCounter % 14 < 7)
                    {
                        int frameShift = 0;
                        if (GameClient.FrameCounter / 14 % 2 == 0)
                        {
                            frameShift = 3;
                        }
                        // If the overlay sheet is missing on an animation frame, the cell is left
                        // undrawn.
                        if (OverlayTileImage != null && OverlayTileImage.Series != null)
                        {
                            g.DrawHolderScaled(OverlayTileImage.Series, (frameShift + tile - 35) / LAYER_BLOCK_CLOUD1 * TileSize, (frameShift + tile - 35) % LAYER_BLOCK_CLOUD1 * TileSize, TileSize, TileSize, 0, col * TileSize, row * TileSize, 0);
                        }
                    }
                    else if (!GameClient.IsLowGraphics && tile >= minVal - 1 && tile < maxVal - 1 && GameClient.FrameCounter % 14 < 7 && CurrentMapIndex != 3)
                    {
                        int frameShift = 0;
                        if (GameClient.FrameCounter / 14 % 2 == 0)
                        {
                            frameShift = maxVal - minVal;
                        }
                        if (OverlayTileImage != null && OverlayTileImage.Series != null)
                        {
                            g.DrawHolderScaled(OverlayTileImage.Series, (frameShift + tile - (minVal - 1)) / LAYER_BLOCK_CLOUD1 * TileSize, (frameShift + tile - (minVal - 1)) % LAYER_BLOCK_CLOUD1 * TileSize, TileSize, TileSize, 0, col * TileSize, row * TileSize, 0);
                        }
                    }
                    else if (tile > -1 && MainTileImage != null && MainTileImage.Series != null)
                    {
                        g.DrawHolderScaled(MainTileImage.Series, tile / LAYER_BLOCK_CLOUD1 * TileSize, tile % LAYER_BLOCK_CLOUD1 * TileSize, TileSize, TileSize, 0, col * TileSize, row * TileSize, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves pending objects whose template is now loaded into their layers, rebuilding each from
    /// the template at its stored pixel position. Loaded entries leave the pending list even when
    /// the frozen-state test skips them, and i steps back so the entry shifted into the slot is not
    /// missed. Entries with unloaded templates stay pending.
    /// </summary>
    public void ApplyObjectsForward()
    {
        for (int i = 0; i < ObjectList.CountNullSafe(); i++)
        {
            GateScreen cp = (GateScreen)ObjectList.LookupAt(i);
            BoundsProbe c = GetOrCreateTemplate(cp.TypeId);
            if (c.IsLoaded)
            {
                if (!GameClient.IsInFrozenState() || c.Layer == 2 || c.Cells.Length != 0)
                {
                    GateScreen cp1 = new GateScreen(cp.TypeId, c.LookupIndex, c.OffsetX, c.OffsetY, c.Cells, c.Layer);
                    // The stored position is in pixels, so it is divided by 24 to get the cell to
                    // mark.
                    MarkObjectCells(cp.PositionX / 24, cp.PositionY / 24, c.Cells);
                    cp1.SetAnchor(cp.PositionX, cp.PositionY);
                    cp1.CreateBaseSprite();
                    if (c.LookupIndex == 312)
                    {
                        cp1.State = 0;
                        // The every-fourth rule here uses the index in the shrinking pending list,
                        // not the original payload order.
                        if (i % 4 == 0)
                        {
                            cp1.State = 1;
                        }
                    }
                    if (cp1.Layer != 6)
                    {
                        ObjectLayers[cp1.Layer].PushBack(cp1);
                    }
                }
                ObjectList.DeleteSlot(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Reads the whole template table: a count, then records laid out like ReadObjectTemplate's but
    /// without an id. Each record's id is its position, 0 to count - 1. An optional version number
    /// follows and is saved.
    /// </summary>
    public static void ReadObjectTemplates(AssetReader ds, bool getMapVer)
    {
        try
        {
            short count = ds.ReadInt16BigEndian();
            for (short id = 0; id < count; id++)
            {
                short lookupIndex = ds.ReadInt16BigEndian();
                sbyte layer = ds.ReadRawSByte();
                short offsetX = ds.ReadInt16BigEndian();
                short offsetY = ds.ReadInt16BigEndian();
                sbyte cellCount = ds.ReadRawSByte();
                int[][] cells = new int[cellCount][];
                for (int i = 0; i < cellCount; i++)
                {
                    cells[i] = new int[2];
                    cells[i][0] = ds.ReadRawSByte();
                    cells[i][1] = ds.ReadRawSByte();
                }
                ObjectTemplateTable.SetValue(id.ToString(), new BoundsProbe(id, lookupIndex, offsetX, offsetY, cells, layer));
            }
            if (getMapVer)
            {
                GameActionSender.ItemMapVersion = ds.ReadInt16BigEndian();
                ClientSession.SaveMainImage(GameActionSender.ItemMapVersion, "VerdataItemMap");
            }
            ds.Close();
        }
        catch (Exception)
        {
            RuntimeUtils.ReportStatus("loi load map 1");
        }
    }

    /// <summary>
    /// Walls off in BlockGrid the cells under a width-by-height pixel box centred on (px, py),
    /// sampling every 24 pixels plus the far edge. Example: width 50 samples offsets 0, 24, 48 and
    /// 50, and width 0 samples only the centre line. Samples outside the map are skipped.
    /// </summary>
    public void MarkAreaSolid(int px, int py, int width, int height)
    {
        for (int i = 0; i <= width; )
        {
            for (int j = 0; j <= height; )
            {
                int x = px - width / 2 + i;
                int y = py - height / 2 + j;
                if (j == height || j + 24 <= height)
                {
                    j += 24;
                }
                else if (j + 24 > height)
                {
                    j = height;
                }
                if (x >= 0 && x < PixelWidth && y >= 0 && y < PixelHeight)
                {
                    BlockGrid[x / 24][y / 24] = -1;
                }
            }
            if (i == width || i + 24 <= width)
            {
                i += 24;
            }
            else if (i + 24 > width)
            {
                i = width;
            }
        }
    }

    /// <summary>
    /// The map type the map-enter message gives (for example 5 a map without its own picture data),
    /// and the other names callers read it by.
    /// </summary>
    public static sbyte MapType;
    public static sbyte ZoneType { get { return MapType; } }
    public static sbyte Mode { get { return MapType; } }
    public static sbyte CurrentMode { get { return MapType; } }
    public static sbyte DisplayMode { get { return MapType; } }
    /// <summary>
    /// Ticks the screen still shakes for (GameScreen counts it down).
    /// </summary>
    public static int ShakeTicks;
    /// <summary>
    /// Map state the packets and screens keep here.
    /// </summary>
    public static bool IsLoaded;
    public static int FlashTicks;
    public static int Progress;
    public static int ProgressMax;
    public static int CoordX;
    public static int CoordY;
    public static int ServerTick;
    public static int ServerTime;
    public static sbyte SettingPrimary;
    public static sbyte SettingSecondary;
    public static int LightLevel;
    public static int LoadCounter;
    public static int PendingEffect;
    public static int ActiveLayer;
    public int PreviousMapId;
    public int WasActive;
    public int SavedMapId;
    /// <summary>
    /// ViewWidth and ViewHeight return the map's cell counts, the same as MapWidth and MapHeight,
    /// not the visible counts.
    /// </summary>
    public int Active { get { return CurrentMapId; } }
    public int MapWidth { get { return CellColumns; } }
    public int ViewWidth { get { return CellColumns; } }
    public int MapHeight { get { return CellRows; } }
    public int ViewHeight { get { return CellRows; } }
    public int BottomY { get { return PixelHeight; } }
    /// <summary>
    /// The water line: y in pixels of the first map row that has an open cell (walk flag 0), where
    /// the sea the boats sail on begins. 0 before a map is loaded.
    /// </summary>
    public int WaterLine
    {
        get
        {
            for (int i = 0; CellWalkFlags != null && i < CellWalkFlags.Length; i++)
            {
                if (CellWalkFlags[i] == 0)
                {
                    // Dividing the cell index by CellColumns gives the row. With 40 columns, a
                    // first open cell at index 85 is in row 2, at y 48.
                    return i / CellColumns * TileSize;
                }
            }
            return 0;
        }
    }
    /// <summary>
    /// More map state the screens keep here: the zone (area) the player is in, the skill points shown
    /// with it, the frame and colour of each marker size, and codes the screens set.
    /// </summary>
    public static int AreaId;
    public static int SkillPoints;
    public static int[] FrameIndices = { 0, 0, 0, 0 };
    public static int[] MarkerColors = { 0, 0, 0, 0 };
    public static bool EdgeWrapAllowed;
    public static int LastBotStateCode;
    public static int KDHBCOIJHPM;
    /// <summary>
    /// The numbers as shown: area, points and quantity are displayed as they are stored.
    /// </summary>
    public static int GetAreaNumber(int areaId) { return areaId; }
    public static int GetValue(int value) { return value; }
    public static int FormatQuantity(sbyte quantity) { return quantity; }
    /// <summary>
    /// A path with the search limit the long map walks use (200 steps) and no acting actor.
    /// </summary>
    public short[] FindPath(int xStart, int yStart, int endX, int endY) { return FindPath(xStart, yStart, endX, endY, 200, null); }
}
