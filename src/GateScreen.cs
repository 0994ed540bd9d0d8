/// <summary>
/// Renders a map object: each OnAttach builds a base sprite from LookupIndex. For indices 259 and
/// 263, a shared static label image replaces that sprite unless GameScreen.SkipGateImage is set.
/// When State is non-negative, an effect tile is drawn underneath the sprite. The static setters
/// swap which image that shared label holds. The positioning methods share one body and set X, Y
/// and LastPositionY.
/// </summary>
public class GateScreen : BoundsProbe
{
	/// <summary>
	/// Shared by all instances. The static setters overwrite it, and OnAttach loads the gate image
	/// into it only while it is null.
	/// </summary>
	public static LoadedImage CurrentLabel;
	private TileSheet effectSheet;
	public sbyte SubState;
	public const sbyte SubStateIdle = 0;
	public const sbyte SubStateActive = 1;
	/// <summary>
	/// The default -1 skips both the effect and the overlay in OnAttach. 0 draws the effect
	/// steadily, and 1 makes it blink.
	/// </summary>
	public sbyte State = -1;

	public GateScreen(short typeId, short lookupIndex, int offsetX, int offsetY, int[][] cells, sbyte layer)
	: base(typeId, lookupIndex, offsetX, offsetY, cells, layer)
	{
		ChannelKind = 0;
	}

	public static void SetWinLoseLabel()
	{
		CurrentLabel = LoadedImage.LoadPartyImage("Thắng/thua: ");
	}

	public override void OnAttach(CustomGuiRenderer renderer)
	{
		SeriesAverager baseSprite = CreateBaseSprite();
		// The effect is drawn before the sprite, so the sprite is painted over it.
		if (State >= 0)
		{
			DrawGateEffect(renderer);
		}
		// baseSprite is still created here even when the shared label is drawn in its place.
		if (!GameScreen.SkipGateImage && (LookupIndex == 259 || LookupIndex == 263))
		{
			if (CurrentLabel == null)
			{
				LoadGateImage();
			}
			renderer.DrawSpriteScaled(CurrentLabel, PositionX + ShakeOffsetX, PositionY + ShakeOffsetY, 0);
		}
		else if (baseSprite.Series != null)
		{
			renderer.DrawSpriteScaled(baseSprite.Series, PositionX + ShakeOffsetX, PositionY + ShakeOffsetY, 0);
		}
		if (State >= 0)
		{
			DrawOverlay(renderer);
		}
	}

	public static void SetTouchLabel()
	{
		CurrentLabel = LoadedImage.LoadTeamMemberImage("Cảm ứng");
	}

	private void DrawOverlay(CustomGuiRenderer renderer)
	{
	}

	private void DrawGateEffect(CustomGuiRenderer renderer)
	{
		switch (State)
		{
		case 0:
			// When the sheet is still null, this call only creates it and returns, so the effect
			// first shows on the next call.
			if (effectSheet == null)
			{
				effectSheet = new TileSheet(391, 28, 13);
				return;
			}
			effectSheet.DrawTop(0, PositionX + ShakeOffsetX + 11, PositionY + ShakeOffsetY + 14, 0, 3, renderer);
			break;
		case 1:
			if (effectSheet == null)
			{
				effectSheet = new TileSheet(391, 28, 13);
				return;
			}
			// The cycle runs on FrameCounter % 200. While idle, the effect draws on each call, and
			// the state switches at 140. While active, it draws only at 190 and 195, then returns
			// to idle at 199. If frame 140 is never seen, it stays idle.
			if (SubState == SubStateIdle)
			{
				effectSheet.DrawTop(0, PositionX + ShakeOffsetX + 11, PositionY + ShakeOffsetY + 14, 0, 3, renderer);
				if (GameClient.FrameCounter % 200 == 140)
				{
					SubState = SubStateActive;
				}
			}
			else
			{
				if (GameClient.FrameCounter % 200 == 190 || GameClient.FrameCounter % 200 == 195)
				{
					effectSheet.DrawTop(0, PositionX + ShakeOffsetX + 11, PositionY + ShakeOffsetY + 14, 0, 3, renderer);
				}
				if (GameClient.FrameCounter % 200 == 199)
				{
					SubState = SubStateIdle;
				}
			}
			break;
		}
	}

	public static void LoadGateImage()
	{
		CurrentLabel = LoadedImage.LoadImageFromText("/bg/gate.png");
	}

	public SeriesAverager CreateBaseSprite()
	{
		return ImageResources.LoadImageById(LookupIndex, ImageResources.ItemMapPath, 0);
	}

	public SeriesAverager CreateHighlightSprite()
	{
		return ImageResources.LoadCombinedImageByKey(LookupIndex, ImageResources.ItemMapPath, 1);
	}

	public SeriesAverager CreateIconSprite()
	{
		return ImageResources.LoadChefImage(LookupIndex, ImageResources.ItemMapPath, 0);
	}

	public SeriesAverager CreateBorderSprite()
	{
		return ImageResources.LoadRewardImage(LookupIndex, ImageResources.ItemMapPath, 0);
	}

	public SeriesAverager CreateCursorSprite()
	{
		return ImageResources.LoadImageById(LookupIndex, ImageResources.ItemMapPath, 0);
	}

	public void SetPosition(int x, int y)
	{
		PositionX = x;
		PositionY = y;
		// LastPositionY is kept equal to the new Y, as in the other positioning methods.
		LastPositionY = y;
	}

	public static void ClearLabel()
	{
		CurrentLabel = LoadedImage.LoadBadgeImage("");
	}

	public void MoveTo(int x, int y)
	{
		PositionX = x;
		PositionY = y;
		LastPositionY = y;
	}

	public static void SetAutoFightOffLabel()
	{
		CurrentLabel = LoadedImage.LoadTeamMemberImage("Turn off automatically fight");
	}

	public void ShiftBy(int x, int y)
	{
		PositionX = x;
		PositionY = y;
		LastPositionY = y;
	}

	public void SetAnchor(int x, int y)
	{
		PositionX = x;
		PositionY = y;
		LastPositionY = y;
	}

	public static void SetContinueLabel()
	{
		CurrentLabel = LoadedImage.LoadPartyImage("Continue");
	}

	public void SetScreenPosition(int x, int y)
	{
		PositionX = x;
		PositionY = y;
		LastPositionY = y;
	}
}
