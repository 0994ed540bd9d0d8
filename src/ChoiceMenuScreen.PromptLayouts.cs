/*
 * Builds several prompt layouts for a choice screen and draws them. Each Show method empties the
 * shared menuItems list and clamps the global server selection so ServerGroups can be indexed. It
 * then adds either a header label, two buttons and a detail label when ClientSession.StatusText is
 * long enough, or only the two buttons and the detail label. Finally it sets selectedIndex and,
 * unless touch input is active and a GameClient access check fails, marks the unit at that index
 * as hovered and clears every other unit. Render2 paints the menu layers, then every unit in
 * menuItems, then the base screen, while NextPage picks one of two flows from a single lookup
 * result.
 */
using UnityEngine;

public partial class ChoiceMenuScreen : GameState
{
  /// <summary>
  /// Builds the quantity prompt. The header branch needs StatusText longer than one character, and
  /// the detail text ends with the currently selected server name.
  /// </summary>
  private void ShowQuantityPrompt()
  {
    // The list is emptied first; without this, units from the previous layout would stay in
    // menuItems and Render2 would still draw them.
    this.menuItems.DropAll();
    // This clamp only acts from above: with three groups, a ServerRegion of 5 becomes 0, the first
    // group, not the last.
    if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
      GameClient.ServerRegion = 0;
    // ServerIndex is pulled back to the last entry of the chosen group, so 9 becomes 3 in a group
    // of four. Both clamps must run before the ServerGroups lookups below.
    if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
      GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
    // The threshold is Length > 1, so a one-character status still takes the else branch, which
    // has no header.
    if (ClientSession.StatusText.Length > 1)
    {
      // HeaderLabel is a reused instance whose Name is overwritten here and then passed into
      // Place, so Name must be set first for the placement to carry the new text.
      this.HeaderLabel.Name = Strings.HeaderPrefix + "/" + ClientSession.StatusText;
      // Subtracting a negative is addition: with ViewportWidth 640 and ScaledHeight 360, the
      // header goes to (671, 328).
      this.HeaderLabel.Place(InputRouter.ViewportWidth - -31, InputRouter.ScaledHeight - 32, null, this.HeaderLabel.Name);
      this.HeaderLabel.LoadLines();
      this.menuItems.PushItem(this.HeaderLabel);
      // Unlike the two labels, the buttons are new Unit objects on every call, so nothing from an
      // earlier layout carries over to them.
      this.PrimaryButton = new Unit(Strings.PrimaryCaption, 2, 0, this);
      // With a 640 by 360 view this is (698, 401), because ScaledHeight - -41 adds 41.
      this.PrimaryButton.Place(InputRouter.ViewportWidth + 58, InputRouter.ScaledHeight - -41, null, this.PrimaryButton.Name);
      this.PrimaryButton.LoadLines();
      // Units are added with differently named add calls, and the positions they end up at in
      // menuItems decide which unit selectedIndex reaches.
      this.menuItems.EnqueueItem(this.PrimaryButton);
      this.ActionButton = new Unit(Strings.ActionCaption, 0, 0, this);
      this.ActionButton.Place(InputRouter.ViewportWidth - -95, InputRouter.ScaledHeight - -4, null, this.ActionButton.Name);
      this.ActionButton.LoadLines();
      this.menuItems.AppendValue(this.ActionButton);
      // The detail text reads ServerGroups[ServerRegion][ServerIndex], and the clamps above keep
      // that lookup from running past the end of either array.
      this.DetailLabel.Name = Strings.DetailPrefix + "How many you want to get " + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
      this.DetailLabel.Spawn(InputRouter.ViewportWidth + 40, InputRouter.ScaledHeight - -118, null, this.DetailLabel.Name);
      this.DetailLabel.LoadLines();
      this.menuItems.StackItem(this.DetailLabel);
    }
    else
    {
      // Without a status there is no header, so this branch adds three units instead of four and
      // the positions in menuItems shift.
      this.PrimaryButton = new Unit(Strings.PrimaryCaption, 8, 1, this);
      this.PrimaryButton.Place(InputRouter.ViewportWidth - 82, InputRouter.ScaledHeight - 120, null, this.PrimaryButton.Name);
      this.PrimaryButton.LoadLines();
      this.menuItems.IncludeItem(this.PrimaryButton);
      this.ActionButton = new Unit(Strings.ActionCaption, 0, 1, this);
      this.ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 30, null, this.ActionButton.Name);
      this.ActionButton.LoadLines();
      this.menuItems.AddEntry(this.ActionButton);
      // string.Empty adds nothing, so the detail text is just DetailPrefix followed by the server
      // name.
      this.DetailLabel.Name = Strings.DetailPrefix + string.Empty + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
      this.DetailLabel.Place(InputRouter.ViewportWidth + 44, InputRouter.ScaledHeight - -10, null, this.DetailLabel.Name);
      this.DetailLabel.LoadLines();
      this.menuItems.AppendNode(this.DetailLabel);
    }
    // Index 0 refers to whichever unit sits first in menuItems, and that unit differs between the
    // four-unit and three-unit layouts.
    this.selectedIndex = 0;
    // In touch mode this returns early when IsRestricted is false. The new buttons then keep
    // whatever IsHovered their constructor gave them, and the reused labels keep their earlier
    // value.
    if (GameClient.IsTouchMode && !GameClient.IsRestricted())
      return;
    // The loop sets IsHovered on every unit, true only where index equals selectedIndex, so at
    // most one unit is highlighted.
    for (int index = 0; index < this.menuItems.CountFallback(); ++index)
    {
      // The cast throws InvalidCastException if menuItems holds anything that is not a Unit.
      Unit unit = (Unit) this.menuItems.ObtainAt(index);
      if (index == this.selectedIndex)
        unit.IsHovered = true;
      else
        unit.IsHovered = false;
    }
  }

  /// <summary>
  /// Chooses between two flows depending on whether TrigLookup.ReadFileBytesC returns a non-null
  /// result for the given string.
  /// </summary>
  public void NextPage()
  {
    if (TrigLookup.ReadFileBytesC("Bạn đang ở trang cuối cùng") != null)
    {
      // StartJumping runs before ApplyLogin, which receives false, 1 and the current texts of the
      // login screen's LeftMenuButton and Bounds.
      GameClient.LoginScreen.StartJumping();
      GameClient.LoginScreen.ApplyLogin(false, 1, GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
    }
    else
    {
      // On this path ShowRangeInfo(true) runs before BuildCriticalPanel.
      this.ShowRangeInfo(true);
      this.BuildCriticalPanel();
    }
  }

  /// <summary>
  /// Follows the same build-and-highlight sequence as the quantity prompt, but the header branch
  /// opens for any non-empty StatusText and selectedIndex starts at 1.
  /// </summary>
  private void ShowUpgradeChoices()
  {
    this.menuItems.EmptyList();
    if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
      GameClient.ServerRegion = 0;
    if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
      GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
    if (ClientSession.StatusText.Length > 0)
    {
      this.HeaderLabel.Name = Strings.HeaderPrefix + "/bg/sea7.png" + ClientSession.StatusText;
      this.HeaderLabel.Place(InputRouter.ViewportWidth - 101, InputRouter.ScaledHeight - -54, null, this.HeaderLabel.Name);
      this.HeaderLabel.LoadLines();
      this.menuItems.AddItemTail(this.HeaderLabel);
      this.PrimaryButton = new Unit(Strings.PrimaryCaption, 0, 0, this);
      this.PrimaryButton.Place(InputRouter.ViewportWidth + -70, InputRouter.ScaledHeight - -8, null, this.PrimaryButton.Name);
      this.PrimaryButton.LoadLines();
      this.menuItems.AddEndNode(this.PrimaryButton);
      this.ActionButton = new Unit(Strings.ActionCaption, 1, 0, this);
      this.ActionButton.Place(InputRouter.ViewportWidth - 115, InputRouter.ScaledHeight - 72, null, this.ActionButton.Name);
      this.ActionButton.LoadLines();
      this.menuItems.PushItem(this.ActionButton);
      // The upgrade description and the server name are joined with no separator, so the name
      // directly follows the closing parenthesis.
      this.DetailLabel.Name = Strings.DetailPrefix + "Increase 1 of 3:\n +5% HP\n +3% Evade\n +20 Heal HP\n(chat 'super' to change hair)" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
      this.DetailLabel.Place(InputRouter.ViewportWidth + 98, InputRouter.ScaledHeight - -31, null, this.DetailLabel.Name);
      this.DetailLabel.LoadLines();
      this.menuItems.AddTrailing(this.DetailLabel);
    }
    else
    {
      this.PrimaryButton = new Unit(Strings.PrimaryCaption, 2, 0, this);
      this.PrimaryButton.Place(InputRouter.ViewportWidth - 15, InputRouter.ScaledHeight - 125, null, this.PrimaryButton.Name);
      this.PrimaryButton.LoadLines();
      this.menuItems.EnlistItem(this.PrimaryButton);
      this.ActionButton = new Unit(Strings.ActionCaption, 1, 1, this);
      // ScaledHeight - 0 leaves the height unchanged, so the action button spawns at the raw
      // (ViewportWidth, ScaledHeight) point.
      this.ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - 0, null, this.ActionButton.Name);
      this.ActionButton.LoadLines();
      this.menuItems.AppendItem(this.ActionButton);
      this.DetailLabel.Name = Strings.DetailPrefix + "Chạm vào đây để hiện các chức năng khác trong trò chơi" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
      this.DetailLabel.Spawn(InputRouter.ViewportWidth + 43, InputRouter.ScaledHeight - 18, null, this.DetailLabel.Name);
      this.DetailLabel.LoadLines();
      this.menuItems.EnqueueItem(this.DetailLabel);
    }
    // With selectedIndex 1 the highlight lands on the second entry of menuItems, which is a
    // different unit in the three-unit layout than in the four-unit one.
    this.selectedIndex = 1;
    // On touch input the highlight pass runs only when HasFullAccess returns true.
    if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
      return;
    for (int index = 0; index < this.menuItems.CountOrDefault(); ++index)
    {
      Unit unit = (Unit) this.menuItems.RetrieveAt(index);
      if (index == this.selectedIndex)
        unit.IsHovered = true;
      else
        unit.IsHovered = false;
    }
  }

  /// <summary>
  /// Draws from back to front: the primary menu state's three layers, the main menu objects and
  /// cursor, then the choice units, then the base screen.
  /// </summary>
  public override void Render2(CustomGuiRenderer canvas)
  {
    // When PrimaryMenuState is null, its three layers are skipped and drawing starts with
    // MainMenuScreen.
    if (GameClient.PrimaryMenuState != null)
    {
      GameClient.PrimaryMenuState.DrawBackground(canvas);
      GameClient.PrimaryMenuState.DrawMiddle(canvas);
      GameClient.PrimaryMenuState.DrawForeground(canvas);
    }
    MainMenuScreen.DrawAllObjects(canvas);
    MainMenuScreen.DrawCursor(canvas, InputRouter.ViewportWidth);
    // The transform reset comes before the units, so they are drawn after whatever the main menu
    // drawing did to the canvas.
    GameClient.ResetCanvasTransform(canvas);
    for (int index = 0; index < this.menuItems.CountNullSafe(); ++index)
    {
      // Each unit draws at its stored X and Y in list order.
      Unit unit = (Unit) this.menuItems.LookupAt(index);
      unit.Render2(canvas, unit.X, unit.Y);
    }
    // base.Render2 is called last, after every unit has been drawn.
    base.Render2(canvas);
  }

  /// <summary>
  /// Builds the item-result layout. Like the quantity prompt, its header branch needs StatusText
  /// longer than one character and it highlights index 0.
  /// </summary>
  private void ShowItemResult()
  {
    this.menuItems.PurgeItems();
    if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
      GameClient.ServerRegion = 0;
    if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
      GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
    if (ClientSession.StatusText.Length > 1)
    {
      this.HeaderLabel.Name = Strings.HeaderPrefix + ": " + ClientSession.StatusText;
      this.HeaderLabel.Place(InputRouter.ViewportWidth - 54, InputRouter.ScaledHeight - -57, null, this.HeaderLabel.Name);
      this.HeaderLabel.LoadLines();
      this.menuItems.PushItem(this.HeaderLabel);
      this.PrimaryButton = new Unit(Strings.PrimaryCaption, 3, 1, this);
      this.PrimaryButton.Place(InputRouter.ViewportWidth + -68, InputRouter.ScaledHeight - 64, null, this.PrimaryButton.Name);
      this.PrimaryButton.LoadLines();
      this.menuItems.AppendItem(this.PrimaryButton);
      this.ActionButton = new Unit(Strings.ActionCaption, 1, 1, this);
      this.ActionButton.Spawn(InputRouter.ViewportWidth - -71, InputRouter.ScaledHeight - -37, null, this.ActionButton.Name);
      this.ActionButton.LoadLines();
      this.menuItems.PutItem(this.ActionButton);
      // With string.Empty the detail text is DetailPrefix plus the server name, the same text the
      // quantity prompt shows when there is no status.
      this.DetailLabel.Name = Strings.DetailPrefix + string.Empty + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
      this.DetailLabel.Spawn(InputRouter.ViewportWidth + 80, InputRouter.ScaledHeight - 124, null, this.DetailLabel.Name);
      this.DetailLabel.LoadLines();
      this.menuItems.PushItem(this.DetailLabel);
    }
    else
    {
      this.PrimaryButton = new Unit(Strings.PrimaryCaption, 4, 1, this);
      this.PrimaryButton.Place(InputRouter.ViewportWidth - 114, InputRouter.ScaledHeight - 79, null, this.PrimaryButton.Name);
      this.PrimaryButton.LoadLines();
      this.menuItems.IncludeItem(this.PrimaryButton);
      this.ActionButton = new Unit(Strings.ActionCaption, 0, 0, this);
      this.ActionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -77, null, this.ActionButton.Name);
      this.ActionButton.LoadLines();
      this.menuItems.AddEndNode(this.ActionButton);
      // The literal is joined straight to the server name with no space between them.
      this.DetailLabel.Name = Strings.DetailPrefix + "Bạn" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
      this.DetailLabel.Place(InputRouter.ViewportWidth + 117, InputRouter.ScaledHeight - 33, null, this.DetailLabel.Name);
      this.DetailLabel.LoadLines();
      this.menuItems.PushBack(this.DetailLabel);
    }
    // Index 0 is highlighted here, and HasFullAccess rather than IsRestricted decides the touch
    // early return.
    this.selectedIndex = 0;
    // On touch input the highlight pass runs only when HasFullAccess returns true.
    if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
      return;
    for (int index = 0; index < this.menuItems.CountEntries(); ++index)
    {
      Unit unit = (Unit) this.menuItems.GetEntryAt(index);
      if (index == this.selectedIndex)
        unit.IsHovered = true;
      else
        unit.IsHovered = false;
    }
  }

  /// <summary>
  /// Builds the gift notice layout. The header branch needs StatusText longer than one character,
  /// and the highlight goes to index 1.
  /// </summary>
  private void ShowGiftNotice()
  {
    this.menuItems.EmptyCollection();
    if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
      GameClient.ServerRegion = 0;
    if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
      GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
    if (ClientSession.StatusText.Length > 1)
    {
      this.HeaderLabel.Name = Strings.HeaderPrefix + "Wear flag" + ClientSession.StatusText;
      this.HeaderLabel.Place(InputRouter.ViewportWidth - 127, InputRouter.ScaledHeight - -75, null, this.HeaderLabel.Name);
      this.HeaderLabel.LoadLines();
      this.menuItems.AppendItem(this.HeaderLabel);
      this.PrimaryButton = new Unit(Strings.PrimaryCaption, 0, 1, this);
      this.PrimaryButton.Place(InputRouter.ViewportWidth - 95, InputRouter.ScaledHeight - -119, null, this.PrimaryButton.Name);
      this.PrimaryButton.LoadLines();
      this.menuItems.StackItem(this.PrimaryButton);
      this.ActionButton = new Unit(Strings.ActionCaption, 0, 0, this);
      this.ActionButton.Place(InputRouter.ViewportWidth - -60, InputRouter.ScaledHeight - 124, null, this.ActionButton.Name);
      this.ActionButton.LoadLines();
      this.menuItems.QueueItem(this.ActionButton);
      this.DetailLabel.Name = Strings.DetailPrefix + ".png" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
      this.DetailLabel.Place(InputRouter.ViewportWidth + -6, InputRouter.ScaledHeight - -94, null, this.DetailLabel.Name);
      this.DetailLabel.LoadLines();
      this.menuItems.AppendValue(this.DetailLabel);
    }
    else
    {
      this.PrimaryButton = new Unit(Strings.PrimaryCaption, 1, 1, this);
      this.PrimaryButton.Place(InputRouter.ViewportWidth - -63, InputRouter.ScaledHeight - 68, null, this.PrimaryButton.Name);
      this.PrimaryButton.LoadLines();
      this.menuItems.PushItem(this.PrimaryButton);
      this.ActionButton = new Unit(Strings.ActionCaption, 0, 0, this);
      // This button is positioned with Spawn, while the other two units in this branch use Place.
      this.ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -32, null, this.ActionButton.Name);
      this.ActionButton.LoadLines();
      this.menuItems.AppendNode(this.ActionButton);
      this.DetailLabel.Name = Strings.DetailPrefix + "Received Gift" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
      this.DetailLabel.Place(InputRouter.ViewportWidth + 93, InputRouter.ScaledHeight - -94, null, this.DetailLabel.Name);
      this.DetailLabel.LoadLines();
      this.menuItems.StackItem(this.DetailLabel);
    }
    // IsRestricted guards the touch early return here, as it does in ShowQuantityPrompt.
    this.selectedIndex = 1;
    if (GameClient.IsTouchMode && !GameClient.IsRestricted())
      return;
    // If selectedIndex is not below the count this loop reads, no unit is marked hovered and every
    // unit is set to false.
    for (int index = 0; index < this.menuItems.CountEntriesOrOne(); ++index)
    {
      Unit unit = (Unit) this.menuItems.RetrieveAt(index);
      if (index == this.selectedIndex)
        unit.IsHovered = true;
      else
        unit.IsHovered = false;
    }
  }

  /// <summary>
  /// Builds the cooking prompt layout. Any non-empty StatusText selects the header branch, and
  /// index 1 gets the highlight.
  /// </summary>
  private void ShowCookingPrompt()
  {
    this.menuItems.ClearAllEntries();
    if (GameClient.ServerRegion > GameClient.ServerGroups.Length - 1)
      GameClient.ServerRegion = 0;
    if (GameClient.ServerIndex > GameClient.ServerGroups[GameClient.ServerRegion].Length - 1)
      GameClient.ServerIndex = GameClient.ServerGroups[GameClient.ServerRegion].Length - 1;
    // Because the check is Length > 0, even a one-character status shows the header here, unlike
    // the > 1 checks in the quantity, item and gift layouts.
    if (ClientSession.StatusText.Length > 0)
    {
      this.HeaderLabel.Name = Strings.HeaderPrefix + "Sẵn sàng" + ClientSession.StatusText;
      this.HeaderLabel.Place(InputRouter.ViewportWidth - 113, InputRouter.ScaledHeight - -8, null, this.HeaderLabel.Name);
      this.HeaderLabel.LoadLines();
      this.menuItems.AppendItem(this.HeaderLabel);
      this.PrimaryButton = new Unit(Strings.PrimaryCaption, 7, 0, this);
      this.PrimaryButton.Place(InputRouter.ViewportWidth + -73, InputRouter.ScaledHeight - 61, null, this.PrimaryButton.Name);
      this.PrimaryButton.LoadLines();
      this.menuItems.AttachItem(this.PrimaryButton);
      this.ActionButton = new Unit(Strings.ActionCaption, 1, 0, this);
      this.ActionButton.Place(InputRouter.ViewportWidth - 121, InputRouter.ScaledHeight - -127, null, this.ActionButton.Name);
      this.ActionButton.LoadLines();
      this.menuItems.StackItem(this.ActionButton);
      // The literal and the server name are joined as they are, so any spacing comes only from the
      // literal itself.
      this.DetailLabel.Name = Strings.DetailPrefix + " để tự động bỏ nguyên liệu vào." + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
      this.DetailLabel.Spawn(InputRouter.ViewportWidth + 125, InputRouter.ScaledHeight - 28, null, this.DetailLabel.Name);
      this.DetailLabel.LoadLines();
      this.menuItems.EnqueueItem(this.DetailLabel);
    }
    else
    {
      this.PrimaryButton = new Unit(Strings.PrimaryCaption, 8, 0, this);
      this.PrimaryButton.Place(InputRouter.ViewportWidth - 112, InputRouter.ScaledHeight - 30, null, this.PrimaryButton.Name);
      this.PrimaryButton.LoadLines();
      this.menuItems.AttachItem(this.PrimaryButton);
      this.ActionButton = new Unit(Strings.ActionCaption, 0, 0, this);
      // The x coordinate has no offset; with a 640 by 360 view this spawns at (640, 382).
      this.ActionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - -22, null, this.ActionButton.Name);
      this.ActionButton.LoadLines();
      this.menuItems.SuffixItem(this.ActionButton);
      this.DetailLabel.Name = Strings.DetailPrefix + "Mai rùa" + GameClient.ServerGroups[GameClient.ServerRegion][GameClient.ServerIndex];
      this.DetailLabel.Spawn(InputRouter.ViewportWidth + -74, InputRouter.ScaledHeight - 70, null, this.DetailLabel.Name);
      this.DetailLabel.LoadLines();
      this.menuItems.IncludeItem(this.DetailLabel);
    }
    // Both branches use index 1, even though the else branch holds one unit fewer.
    this.selectedIndex = 1;
    // On touch input the highlight pass runs only when HasFullAccess returns true.
    if (GameClient.IsTouchMode && !GameClient.HasFullAccess())
      return;
    // The bound comes from SizeOrOne and the units from FetchAt, and every unit other than the
    // selected one is explicitly cleared.
    for (int index = 0; index < this.menuItems.SizeOrOne(); ++index)
    {
      Unit unit = (Unit) this.menuItems.FetchAt(index);
      if (index == this.selectedIndex)
        unit.IsHovered = true;
      else
        unit.IsHovered = false;
    }
  }
}
