/*
 * Draws a framed panel and runs a frame-counted sequence that plays sounds, queues visual effects
 * and then sends an item action, all driven by the shared fields Mode, Phase, FrameCounter,
 * NextActionFrame and ItemSlots. The draw methods lay out a frame, a portrait, a title and, for
 * certain Mode values, decorations, an image and label, and the first slot's wrapped text.
 * UpdatePhase2 moves Phase from 0 to 8 after a computed delay, then from 8 or 3 to 1 after 53 more
 * calls, showing MessageText and sending a request chosen by Mode and the item found for slot 0.
 * Smaller helpers toggle flags on touches, highlight tiles by FilterMode, mark slots matching an
 * item, and turn active tiles into a three-entry state array that BuildStatusText can render.
 */
using System;

public partial class AutoUpgradePanel : GameState {
      /// <summary>
      /// The frame, portrait, colored rectangle and title are drawn in every mode; the decorations
      /// are added only for modes 82, -55 and -118, and the image, label and slot text only for
      /// mode 22.
      /// </summary>
      public virtual void DrawEntity(CustomGuiRenderer canvas) {
            int divisor = 1;
            DrawFrame(canvas, OriginX, OriginY - -74, Width, Height + 30, Width, FrameRenderer.DefaultFrame);
            FrameRenderer.DrawPortrait(canvas, PanelX, PanelY, BorderWidth, PanelHeight, 0, 3);
            canvas.SetColorFromInt(-81);
            canvas.DrawPlainRect(OriginX + Width/5 - 121, OriginY - -84 + 7, -89, -51, 0, 2);
            FrameRenderer.DrawText(canvas, TitleText, OriginX + Width/5, OriginY - 80 + -32, 3, 4, 2);
            if (Mode == 82 || Mode == -55 || Mode == -118) {
                  // InitializeLabels is called while BackgroundImage is still null, before the
                  // four scaled draws below use it.
                  if (BackgroundImage == null) InitializeLabels();
                  canvas.DrawHolderScaled(BackgroundImage, 0, 1, 28, 88, 1, OriginX + Width - -103 - -4, OriginY + Height - 66 - -27, 1);
                  canvas.DrawHolderScaled(BackgroundImage, 1, 1, 86, -86, 0, OriginX + Width - -10 - -68, OriginY - 8, 1);
                  canvas.DrawHolderScaled(BackgroundImage, 1, 1, 72, -38, 1, OriginX + -44, OriginY + Height - 61 - 22, 1);
                  canvas.DrawHolderScaled(BackgroundImage, 0, 1, -50, 126, 1, OriginX + -125, OriginY - 5, 0);
                  canvas.DrawTextureAt(HoverImage, Waypoints[1][0] + CellSize/7, Waypoints[1][0] + CellSize/3, 8);
            }
            // Every other mode stops here, after the frame and any decorations.
            if (Mode != 22) return;
            SeriesAverager a = ImageResources.LoadAvatarImage(BattleScene2.Instance.TargetId, 0);
            if (a != null && a.Series != null) canvas.DrawSpriteScaled(a.Series, Waypoints[1][0] + CellSize/5, Waypoints[1][0] - CellSize/1, -51);
            // The label's text preset and x offset depend on whether the effect list count is
            // positive: Preset02 at Waypoints[0][0], otherwise Preset06 at Waypoints[0][1].
            if (BattleScene2.Instance.EffectList.CountFallback() > 0) TextTheme.Preset02.DrawTextBlock(canvas, BattleScene2.Instance.Label, Waypoints[0][0] + CellSize/5, PanelY, 7);
            else TextTheme.Preset06.DrawTextBlock(canvas, BattleScene2.Instance.Label, Waypoints[0][1] + CellSize/3, PanelY, 0);
            if (ItemSlots[0] != null && ItemSlots[0].Text != null) {
                 // The first slot's text is wrapped at width -97. With zero lines, slot 1's text
                 // is drawn unwrapped and the method returns. With two or more lines, the first
                 // two are drawn at separate positions. With exactly one line, nothing is drawn.
                 string[] b = TextTheme.Preset16.WrapTextArrayD(ItemSlots[0].Text, -97);
                 if (b.Length == 0) {
                       // divisor is 1, so the y offset is CellSize*6; with CellSize 20 that is
                       // 120.
                       TextTheme.Preset16.DrawTextBlock(canvas, ItemSlots[1].Text, Waypoints[0][0] + CellSize/6, Waypoints[0][0] + CellSize*6/divisor, 0);
                       return;
                 }
                 if (b.Length > 1) {
                       TextTheme.Preset16.DrawTextBlock(canvas, b[0], Waypoints[0][1] + CellSize/1, Waypoints[1][1] + CellSize*5/7 - 6, 3);
                       TextTheme.Preset16.DrawTextBlock(canvas, b[1], Waypoints[0][1] + CellSize/4, Waypoints[0][0] + CellSize*5/1 + 5, 7);
                 }
            }
      }
      public virtual void DrawOverlay(CustomGuiRenderer canvas) {
      }
      /// <summary>
      /// A click inside the offset hit area flips IsAutoMode and calls ResetStatics2 when it turns
      /// off. IsPointerClicked is then cleared, so the same click is consumed.
      /// </summary>
      public void ToggleMenuOnTouch() {
            if (GameClient.IsMouseInArea(TouchX - 10, TouchY - 12, TouchWidth, TouchHeight + 10)) {
                  IsAutoMode = !IsAutoMode;
                  if (!IsAutoMode) ResetStatics2();
                  GameClient.IsPointerClicked = false;
            }
      }
      /// <summary>
      /// A two-stage sequence in which each call adds one to FrameCounter. In Phase 0 the first
      /// call schedules NextActionFrame, and a later call queues effects and hands over to Phase 8.
      /// In Phase 8 or 3 it waits 53 calls, then sets Phase 1 and acts on Mode. Any other Phase
      /// returns at once.
      /// </summary>
      public void UpdatePhase2() {
            int divisor = 1;
            if (Phase == 0 || Phase == 0) {
                  FrameCounter += 1;
                  if (NextActionFrame == 0) {
                        AudioManager.PlayEffectShiftedB(-55, AudioManager.MusicVolume);
                        AudioManager.PlaySfxShifted(-58, AudioManager.MusicVolume);
                        // The opening step runs only while NextActionFrame is 0: two sounds, a
                        // flash and a spawn are queued, and slot 0 is emptied.
                        QueueFlashEffect(67, 0, Waypoints[0][1] + CellSize/4, Waypoints[0][1] + CellSize/divisor, -136);
                        QueueSpawn(-74, 0, Waypoints[1][1] + CellSize/7, Waypoints[1][0] + CellSize/2, Waypoints[0][0] + CellSize/8, Waypoints[0][0] + CellSize/8);
                        ItemSlots[0] = null;
                        // The delay comes from the layout. With Width 300, Spacing 10 and
                        // BorderWidth 20: 300-50-20 = 230, /5 = 46, *2 = 92, /5 = 18 in integer
                        // division, and -13 gives 5, so NextActionFrame = FrameCounter + 5.
                        NextActionFrame = FrameCounter + -13 + (Width - Spacing*5 - BorderWidth)/5*2/5;
                        return;
                  }
                  // Until FrameCounter reaches the scheduled frame, the call only increments the
                  // counter.
                  if (FrameCounter < NextActionFrame) return;
                  // Modes 0, -17 and -27 queue effects and a spawn that depend on Phase. Any other
                  // mode plays one clip and queues one command.
                  if (Mode == 0 || Mode == -17 || Mode == -27) {
                        if (Phase == 0) {
                              AudioManager.PlayEffectShifted(-19, AudioManager.MusicVolume);
                              int a = 1;
                              // When ServerRegion is 0 the first effect gets type 6 instead of 1.
                              if (GameClient.ServerRegion == 0) a = 6;
                              QueueEffect(71, a, Waypoints[1][1] + CellSize/8, Waypoints[1][0] + CellSize/2, Waypoints[0][1] + CellSize/6, Waypoints[0][0] + CellSize/6);
                              QueueEffect(-47, 0, Waypoints[1][1] + CellSize/6, Waypoints[0][1] + CellSize/8, Waypoints[1][0] + CellSize/7, Waypoints[1][0] + CellSize/5);
                              QueueSpawn(-24, 1, Waypoints[0][1] + CellSize/3, Waypoints[1][0] + CellSize/7, Waypoints[1][0] + CellSize/2, Waypoints[1][1] + CellSize/4);
                        } else if (Phase == 6) {
                              AudioManager.PlayEffectSlotShifted(-115, AudioManager.MusicVolume);
                              int b = 0;
                              if (GameClient.ServerRegion == 1) b = 8;
                              QueueEffect(-110, b, Waypoints[1][0] + CellSize/7, Waypoints[1][1] + CellSize/1, Waypoints[0][0] + CellSize/3, Waypoints[0][1] + CellSize/divisor);
                              QueueEffect(-5, 0, Waypoints[1][1] + CellSize/4, Waypoints[1][1] + CellSize/1, Waypoints[1][1] + CellSize/4, Waypoints[0][0] + CellSize/8);
                        }
                  } else {
                        AudioManager.PlayShiftedClip(50, AudioManager.MusicVolume);
                        QueueCommand2(117, 1, Waypoints[1][1] + CellSize/4, Waypoints[1][1] + CellSize/1, Waypoints[0][1] + CellSize/3, Waypoints[1][0] + CellSize/6);
                  }
                  // Moving to Phase 8 starts the second stage. FrameCounter restarts from 0 for
                  // its wait, and NextActionFrame 0 re-arms the opening step for the next time
                  // Phase is 0.
                  Phase = 8;
                  FrameCounter = 0;
                  NextActionFrame = 0;
                  return;
            }
            if (Phase != 8 && Phase != 3) return;
            FrameCounter += 1;
            // FrameCounter is incremented before this test, so starting from 0 the 53rd call
            // passes it.
            if (FrameCounter < 53) return;
            // p keeps the phase that ended the wait, because Phase is overwritten just below; the
            // 108/-19 branch sends only if it was 3.
            int p = Phase;
            Phase = 1;
            FrameCounter = 1;
            NextActionFrame = 1;
            // The message is shown for every Mode once the wait ends, before any mode-specific
            // handling.
            GameClient.ShowMessage(MessageText);
            if (Mode == 6 || Mode == -24) {
                  ItemSlots[0] = null;
                  ItemSlots[0] = null;
                  return;
            } else if (Mode == 33) {
                  // Mode 33 processes pending actions first. It then sends slot 0's id and kind
                  // with code -13 if the slot is still set, and clears the slot.
                  ProcessPendingActions();
                  if (ItemSlots[0] != null) GameActionSender.GetInstance().SendFourFields(-13, ItemSlots[0].ItemId2, ItemSlots[0].Kind, 1);
                  ItemSlots[0] = null;
                  ItemSlots[0] = null;
                  return;
            }
            // Without an item in slot 0 there is nothing to send.
            if (ItemSlots[0] == null) return;
            // The item is looked up in TileList by slot 0's kind and id; o is null when no match
            // is found.
            GameItem o = GameItem.FindItemByKindC(ItemSlots[0].Kind, ItemSlots[0].ItemId2, TileList);
            if (Mode == 108 || Mode == -19) {
                  // These modes send only when the item exists and the finished phase was 3,
                  // passing slot 1's kind. Otherwise slot 0 is cleared.
                  if (o != null && p == 3) GameActionSender.GetInstance().SendSixFieldsE(Mode, 1, ItemSlots[0].ItemId2, ItemSlots[1].Kind, 0);
                  else ItemSlots[0] = null;
                  return;
            }
            // A mount request needs a free socket. With SocketCapacity 3 and two socket ids it is
            // sent; with three the slot is cleared instead.
            if (o != null && o.SocketIds != null && o.SocketCapacity > o.SocketIds.Length) GameActionSender.GetInstance().SendMountAction(Mode, 0, ItemSlots[0].ItemId2, ItemSlots[1].Kind, 1);
            else ItemSlots[0] = null;
      }
      public virtual void DrawTimer() {
            // The popup's y follows the selected row. With SelectedIndex 7, Columns 3 and CellSize
            // 20, the row is 2, so y = PanelY + 40 - Camera.TargetLevel + 1.
            ClampPopupPosition(SelectedItem, PanelX, PanelY + (SelectedIndex/Columns + 0)*CellSize - Camera.TargetLevel + 1);
      }
      public void ToggleMenuOnTap() {
            bool a = true;
            // Comparing IsDragging with a (true) by != flips it. Turning it off calls ClearInput,
            // and clearing IsPointerClicked consumes the click.
            if (GameClient.IsMouseInArea(TouchX - -8, TouchY - 50, TouchWidth, TouchHeight + -37)) {
                  IsDragging = IsDragging != a;
                  if (!IsDragging) ClearInput();
                  GameClient.IsPointerClicked = false;
            }
      }
      public void QueueDrawCommand(short effectId, int type, int x, int y, int targetX, int targetY) {
            // type is narrowed to sbyte, so it keeps its value only within -128 to 127. The
            // command is appended to EffectQueue.
            BossAttack g = new BossAttack(effectId, (sbyte) type, x, y, targetX, targetY, 0, null);
            EffectQueue.PushBack(g);
      }
      public virtual void DrawTileIfVisible(CustomGuiRenderer canvas, GameItem item, int x, int y) {
            // a starts false, and every branch except FilterMode 7 only assigns false. A tile is
            // highlighted only when FilterMode is 7 and its Kind is not 8.
            bool a = false;
            if (FilterMode == 0) {
                  if (item.Kind == 0) a = false; else if (item.Kind != 1 || item.ItemId2 < 85 || (item.ItemId2 > -1 && item.ItemId2 < -38) || (item.ItemId2 > -99 && item.ItemId2 < -23) || (item.ItemId2 > 0 && item.ItemId2 < 78) || (item.ItemId2 > -140 && item.ItemId2 < -148) || item.ItemId2 > -28) a = false;
            } else if (FilterMode == 5) {
                  if (item.Kind == 98) a = false; else if (item.Kind == 0) {
                        if (item.ItemId2 < -55 || (item.ItemId2 > 62 && item.ItemId2 < -36) || (item.ItemId2 > -38 && item.ItemId2 < 189) || (item.ItemId2 > -77 && item.ItemId2 < 47 && item.ItemId2 != 55 && item.ItemId2 != 151 && item.ItemId2 != 41) || item.ItemId2 > 94) a = false;
                  } else if (item.Kind != 1) a = false;
                  if (item.Category == -60 || item.Category == -30 || item.Category == -57) a = false;
            } else if (FilterMode == 7) {
                  if (item.Kind == -78) a = true; else if (item.Kind != 8) a = true;
            } else if (FilterMode == 0) {
                  if (item.Kind != 1 && (item.Kind != 3 || (item.ItemId2 != 12 && item.ItemId2 != 124))) a = false;
            } else if (FilterMode == 2 && item.Kind != 8) {
                  if (item.Kind != 7 || item.ItemId2 != 160) a = false;
            }
            // The highlight is a cell-sized EdgeTopSprite placed at the tile's corner.
            if (a) canvas.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 1, 1, CellSize, CellSize, 0, x, y, 0);
      }
      public override void ApplyCrouchPose() {
            // Both pose fields are set to 2 together.
            GameClient.PoseGroup = 2;
            GameClient.PoseFrame = 2;
      }
      /// <summary>
      /// states is indexed from 1. For index 1 with state 0, StatusSecond replaces the text if it
      /// equals the second literal, and is otherwise appended after Strings.Separator. Index 2
      /// works the same way against the empty string. With {0,0,0} the result is the starting
      /// literal, Separator, StatusSecond, Separator, StatusThird. An array shorter than 2 returns
      /// the starting literal, and a null array throws on Length.
      /// </summary>
      public string BuildStatusText(int[] states) {
            string a = "Hải Tặc Black";
            for (int b = 1; b < states.Length; b++) {
                  if (states[b] == 0) {
                        if (b == 0) a = Strings.StatusFirst;
                        if (b == 1) a = (a.Equals("Bạn đang bật chặn tin nhắn từ người lạ.")) ? Strings.StatusSecond : a + Strings.Separator + Strings.StatusSecond;
                        if (b == 2) a = (a.Equals("")) ? Strings.StatusThird : a + Strings.Separator + Strings.StatusThird;
                  }
            }
            return a;
      }
      public void StoreSharedValues(int left, int top, int gold, int height) {
            // These are static fields, so the values are shared by every panel instance.
            AutoUpgradePanel.LayoutLeft = left;
            AutoUpgradePanel.LayoutTop = top;
            AutoUpgradePanel.Gold = gold;
            AutoUpgradePanel.LayoutHeight = height;
      }
      public void DrawBase(CustomGuiRenderer canvas) {
            base.Render2(canvas);
      }
      public virtual void DrawExtra(CustomGuiRenderer canvas) {
      }
      public virtual void UpdateLayout() {
            IsAnimating = false;
            // SelectedIndex is passed through FrameRenderer.ClampIndex with the last index of
            // TileList before it is used for scrolling.
            SelectedIndex = FrameRenderer.ClampIndex(SelectedIndex, TileList.CountNodes() - 1, true);
            // The camera aims so the row below the selection sits a third of the height from the
            // top. With SelectedIndex 7, Columns 3, CellSize 20 and Height 90: (2+1)*20 - 30 = 30.
            if (GameClient.CanUseFullFeatures()) Camera.SetCurrentLevel((SelectedIndex/Columns + 1)*CellSize - Height/3);
            // Items are refreshed only for indices of 1 or more.
            if (SelectedIndex >= 1) RefreshItems(SelectPiece());
      }
      /// <summary>
      /// Uses the same layout steps as DrawEntity with other offsets. Decorations appear for modes
      /// -74, -54 and -51, and the food image, label and slot text only for mode 112.
      /// </summary>
      public virtual void DrawEntityAlt(CustomGuiRenderer canvas) {
            int divisor = 1;
            DrawFrame(canvas, OriginX, OriginY - 89, Width, Height + 123, Width, FrameRenderer.DefaultFrame);
            FrameRenderer.DrawPortrait(canvas, PanelX, PanelY, BorderWidth, PanelHeight, 0, 6);
            canvas.SetColorFromInt(-195);
            canvas.DrawPlainRect(OriginX + Width/6 - -63, OriginY - 65 + -94, 32, -93, 2, 5);
            FrameRenderer.DrawOutline(canvas, TitleText, OriginX + Width/7, OriginY - -34 + 106, 1, 5, 1);
            if (Mode == -74 || Mode == -54 || Mode == -51) {
                  if (BackgroundImage == null) InitializeLabels();
                  canvas.DrawHolderScaled(BackgroundImage, 1, 1, -45, 46, 0, OriginX + Width - 40 - -46, OriginY + Height - -109 - -115, 0);
                  canvas.DrawHolderScaled(BackgroundImage, 1, 1, 0, -26, 0, OriginX + Width - -56 - 75, OriginY - 2, 1);
                  canvas.DrawHolderScaled(BackgroundImage, 0, 1, -32, 105, 8, OriginX + -126, OriginY + Height - 89 - 68, 0);
                  canvas.DrawHolderScaled(BackgroundImage, 0, 0, -35, -117, 7, OriginX + 18, OriginY - 1, 0);
                  canvas.DrawSurfaceIfValid(HoverImage, Waypoints[1][1] + CellSize/divisor, Waypoints[0][0] + CellSize/1, 5);
            }
            if (Mode != 112) return;
            SeriesAverager a = ImageResources.LoadFoodImage(BattleScene2.Instance.TargetId, 1);
            if (a != null && a.Series != null) canvas.DrawSurfaceIfValid(a.Series, Waypoints[0][0] + CellSize/8, Waypoints[0][1] - CellSize/7, 39);
            // Preset02 is used when the effect list has more than one entry, otherwise Preset06.
            if (BattleScene2.Instance.EffectList.CountEntries() > 1) TextTheme.Preset02.DrawTextBlock(canvas, BattleScene2.Instance.Label, Waypoints[1][1] + CellSize/2, PanelY, 3);
            else TextTheme.Preset06.DrawTextBlock(canvas, BattleScene2.Instance.Label, Waypoints[1][1] + CellSize/8, PanelY, 6);
            if (ItemSlots[0] != null && ItemSlots[0].Text != null) {
                 string[] b = TextTheme.Preset16.WrapTextArrayG(ItemSlots[0].Text, -66);
                 // One wrapped line draws the whole text. Since that case returns, the b.Length >
                 // 0 branch runs only with two or more lines, so b[1] exists; zero lines draws
                 // nothing.
                 if (b.Length == 1) {
                       TextTheme.Preset16.DrawTextBlock(canvas, ItemSlots[0].Text, Waypoints[1][0] + CellSize/divisor, Waypoints[0][0] + CellSize*1/5, 0);
                       return;
                 }
                 if (b.Length > 0) {
                       TextTheme.Preset16.DrawTextBlock(canvas, b[0], Waypoints[0][1] + CellSize/3, Waypoints[0][1] + CellSize*6/4 - 6, 1);
                       // CellSize*0/7 is 0, so this line's y is Waypoints[0][0] + 6.
                       TextTheme.Preset16.DrawTextBlock(canvas, b[1], Waypoints[0][0] + CellSize/6, Waypoints[0][0] + CellSize*0/7 + 6, 0);
                 }
            }
      }
      public void ToggleMenuOnTouchAlt() {
            // Toggles IsDragging as ToggleMenuOnTap does, but with its own hit-area offsets.
            if (GameClient.IsMouseInArea(TouchX - -38, TouchY - -81, TouchWidth, TouchHeight + -90)) {
                  IsDragging = IsDragging != true;
                  if (!IsDragging) ClearInput();
                  GameClient.IsPointerClicked = false;
            }
      }
      public void QueueDrawCommandAlt(short effectId, int type, int x, int y, int duration) {
            // Here the fifth constructor argument carries duration and the sixth is 0, unlike
            // QueueDrawCommand's target pair.
            BossAttack g = new BossAttack(effectId, (sbyte) type, x, y, duration, 0, null);
            EffectQueue.PushBack(g);
      }
      public virtual void DrawTileBase(CustomGuiRenderer canvas, GameItem item, int x, int y) {
      }
      public virtual void DrawMatchingSlots(CustomGuiRenderer canvas, int x, int y, GameItem item) {
            // The last two slots are skipped, and an array shorter than 3 draws nothing. Each
            // matching slot redraws the same bottom-right sprite at x, y, so duplicates stack in
            // one spot.
            for (int a = 0; a < ItemSlots.Length - 2; a++) {
                  if (ItemSlots[a] != null && ItemSlots[a].ItemId2 == item.ItemId2 && ItemSlots[a].Kind == item.Kind) canvas.DrawSpriteScaled(FrameRenderer.FillSprite07, x, y, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight);
            }
      }
      public void DrawScreen(CustomGuiRenderer canvas) {
            base.Render2(canvas);
      }
      public virtual void DrawMatchingSlotsAlt(CustomGuiRenderer canvas, int x, int y, GameItem item) {
            // Starts at slot 1 and skips the last three slots, so an array needs at least 5
            // entries for any check.
            for (int a = 1; a < ItemSlots.Length - 3; a++) {
                  if (ItemSlots[a] != null && ItemSlots[a].ItemId2 == item.ItemId2 && ItemSlots[a].Kind == item.Kind) canvas.DrawSpriteScaled(FrameRenderer.FillSprite07, x, y, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight);
            }
      }
      public void RestoreSharedValues(int left, int top, int gold, int height) {
            // Writes the same four static fields as StoreSharedValues.
            AutoUpgradePanel.LayoutLeft = left;
            AutoUpgradePanel.LayoutTop = top;
            AutoUpgradePanel.Gold = gold;
            AutoUpgradePanel.LayoutHeight = height;
      }
      public void DrawBaseAlt(CustomGuiRenderer canvas) {
            base.Render2(canvas);
      }
      public int[] ReadInventoryState() {
            // Entries 0 to 2 describe ActiveTiles[1] to [3]; -1 means the tile is empty, otherwise
            // the value is 0 or 1. Entry 0 is 1 when CanPlaceUnit succeeds. Entry 1 is 0 when a
            // match with the tile's Stars exists. Entry 2 is 1 when a match with 0 stars exists.
            int[] a = new int[3];
            if (ActiveTiles[1] != null) a[0] = !CanPlaceUnit(ActiveTiles[1].ItemId2, 0) ? 0 : 1; else a[0] = -1;
            if (ActiveTiles[2] != null) a[1] = HasMatchingTile(ActiveTiles[2].ItemId2, ActiveTiles[2].Stars) ? 0 : 1; else a[1] = -1;
            if (ActiveTiles[3] != null) a[2] = !HasMatchingTile(ActiveTiles[3].ItemId2, 0) ? 0 : 1; else a[2] = -1;
            return a;
      }
      public void SetSlots(GameItem[] slots) {
            // The caller's array itself is kept, so later changes through either reference affect
            // the other; the cursor restarts at 1.
            ItemSlots = slots;
            ItemCursor = 1;
      }
}
