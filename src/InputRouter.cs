/// <summary>
/// Passes key, cursor, wheel, frame, lifecycle and GUI-scale notifications on to a downstream
/// GameClient held in Next, through virtual methods that subclasses can override. A forwarded call
/// does not always reach a method of the same name on Next, so read each body before relying on the
/// route. Also turns the ScreenScaler reference dimensions into a GUI scale: ComputeZoomFromScreen
/// picks CustomGuiRenderer.Scale from 1 to 4 and fills the static scaled, viewport and thumbnail
/// sizes, while the CellCount methods divide the reference dimensions by that shared Scale. Next
/// must be set through one of the attach methods before any Forward call.
/// </summary>
public class InputRouter
{
	public static InputRouter Instance;

	/// <summary>
	/// Every Forward method dereferences this without a null check, so a call made before
	/// AttachNext, LinkNext, ChainNext or BindNext throws NullReferenceException.
	/// </summary>
	public GameClient Next;

	public AudioHub Output;

	public int ZoomLevel = 1;

	private int reserveCount = 20;

	private int[] pixelBuffer;

	private int bufferWidth;

	private int bufferHeight;

	private int[] scratchBuffer;

	/// <summary>
	/// Static sizes shared by all instances and written only by ComputeZoomFromScreen in this
	/// class; they stay 0 until it first runs and keep their old values until it runs again.
	/// </summary>
	public static int ScaledWidth;

	public static int ScaledHeight;

	public static int ViewportWidth;

	public static int ViewportHeight;

	public static int ThumbnailWidth;

	public static int ThumbnailHeight;

	public virtual void ForwardKeyDown(int value)
	{
		Next.ForwardKeyPress(value);
	}

	/// <summary>
	/// Divides the reference dimension by the shared Scale and adds the remainder: with 1000 and
	/// Scale 3 this gives 333 + 1 = 334. Scale must be nonzero or the integer division throws
	/// DivideByZeroException; ComputeZoomFromScreen only assigns values from 1 to 4.
	/// </summary>
	public int CellCountWidthCurrent()
	{
		int num = GetWidthCurrent();
		int result = num / CustomGuiRenderer.Scale + num % CustomGuiRenderer.Scale;
		return result;
	}

	public virtual void ForwardScaleChange(CustomGuiRenderer renderer)
	{
		Next.ForwardScaleUpdate(renderer);
	}

	public int CellCountHeightCurrent()
	{
		int num = GetHeightCurrent();
		int result = num / CustomGuiRenderer.Scale + num % CustomGuiRenderer.Scale;
		return result;
	}

	public void ScaleCursorPosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	/// <summary>
	/// Replaces any target attached earlier; LinkNext, ChainNext and BindNext make the same
	/// assignment, so whichever of them runs last decides where calls go.
	/// </summary>
	public void AttachNext(GameClient Next)
	{
		this.Next = Next;
	}

	public void ScaleMousePosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public virtual void ForwardScaleReset(CustomGuiRenderer renderer)
	{
		Next.ForwardScaleFinish(renderer);
	}

	/// <summary>
	/// IsReady, IsEnabled and IsVisible return true, and IsDisabled and IsHidden return false,
	/// regardless of any field.
	/// </summary>
	public bool IsDisabled()
	{
		return false;
	}

	public bool IsEnabled()
	{
		return true;
	}

	public void ScaleTouchPosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public virtual void ForwardScaleUpdate(CustomGuiRenderer renderer)
	{
		Next.ForwardScaleChange(renderer);
	}

	public InputRouter(PlaceholderPanel panel)
	{
	}

	public virtual void ForwardFrameTick(int value)
	{
		Next.ForwardFrameTick(value);
	}

	public void ScaleClickPosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public void LinkNext(GameClient Next)
	{
		this.Next = Next;
	}

	public virtual void ForwardScaleSync(CustomGuiRenderer renderer)
	{
		Next.ForwardScaleCommit(renderer);
	}

	public void ChainNext(GameClient Next)
	{
		this.Next = Next;
	}

	/// <summary>
	/// Every GetWidth variant reads ScreenScaler.ReferenceHeight and every GetHeight variant reads
	/// ReferenceWidth, with the cast to int dropping any fractional part.
	/// </summary>
	public int GetWidthSnapshot()
	{
		return (int)ScreenScaler.ReferenceHeight;
	}

	public virtual void ForwardCursorMove(int value)
	{
		Next.ForwardCursorDrag(value);
	}

	/// <summary>
	/// Same computation as CellCountHeightCurrent, so both return equal values for the same Scale
	/// and ReferenceWidth.
	/// </summary>
	public int CellCountHeightAlt()
	{
		int num = GetHeightCurrent();
		int result = num / CustomGuiRenderer.Scale + num % CustomGuiRenderer.Scale;
		return result;
	}

	public virtual void ForwardCursorHold(int value)
	{
		Next.ForwardCursorHold(value);
	}

	public int GetWidthCurrent()
	{
		return (int)ScreenScaler.ReferenceHeight;
	}

	public int CellCountWidthSnapshot()
	{
		int num = GetWidthSnapshot();
		int result = num / CustomGuiRenderer.Scale + num % CustomGuiRenderer.Scale;
		return result;
	}

	public InputRouter()
	{
	}

	public virtual void ForwardResume()
	{
		Next.ForwardPause();
	}

	public void ScaleDragOffset(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public int GetWidthPrevious()
	{
		return (int)ScreenScaler.ReferenceHeight;
	}

	public int CellCountWidthCached()
	{
		int num = GetWidthCached();
		int result = num / CustomGuiRenderer.Scale + num % CustomGuiRenderer.Scale;
		return result;
	}

	public void ScaleScrollOffset(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public virtual void ForwardClearState()
	{
		Next.ForwardCancel();
	}

	public virtual void ForwardFrameSkip(int value)
	{
		Next.ForwardFrameTick(value);
	}

	public int GetWidthBuffered()
	{
		return (int)ScreenScaler.ReferenceHeight;
	}

	public void ScaleHoverPosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public virtual void ForwardReset()
	{
		Next.ForwardReset();
	}

	public int GetHeightCurrent()
	{
		return (int)ScreenScaler.ReferenceWidth;
	}

	public virtual void ForwardKeyUp(int value)
	{
		Next.ForwardKeyPress(value);
	}

	public void ScaleAnchorPosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public int GetHeightSnapshot()
	{
		return (int)ScreenScaler.ReferenceWidth;
	}

	public virtual void ForwardScaleApply(CustomGuiRenderer renderer)
	{
		Next.ForwardScaleUpdate(renderer);
	}

	public void ScaleOriginPosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public void ScaleTargetPosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public virtual void ForwardKeyRepeat(int value)
	{
		Next.ForwardKeyDown(value);
	}

	public void ScaleViewPosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public void ScaleOffsetPosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public virtual void ForwardKeyPress(int value)
	{
		Next.ForwardKeyPress(value);
	}

	public virtual void ForwardShutdown()
	{
		Next.ForwardShutdown();
	}

	public virtual void ForwardPause()
	{
		Next.ForwardResume();
	}

	public int CellCountWidthPrevious()
	{
		int num = GetWidthPrevious();
		int result = num / CustomGuiRenderer.Scale + num % CustomGuiRenderer.Scale;
		return result;
	}

	public int GetWidthCached()
	{
		return (int)ScreenScaler.ReferenceHeight;
	}

	public int CellCountWidthBuffered()
	{
		int num = GetWidthBuffered();
		int result = num / CustomGuiRenderer.Scale + num % CustomGuiRenderer.Scale;
		return result;
	}

	public virtual void ForwardMouseWheel(int value)
	{
		Next.ForwardMouseWheel(value);
	}

	public int CellCountHeightSnapshot()
	{
		int num = GetHeightSnapshot();
		int result = num / CustomGuiRenderer.Scale + num % CustomGuiRenderer.Scale;
		return result;
	}

	public virtual void ForwardScaleCommit(CustomGuiRenderer renderer)
	{
		Next.ForwardScaleApply(renderer);
	}

	public bool IsReady()
	{
		return true;
	}

	public virtual void ForwardScaleFinish(CustomGuiRenderer renderer)
	{
		Next.ForwardScaleChange(renderer);
	}

	public int GetWidthDefault()
	{
		return (int)ScreenScaler.ReferenceHeight;
	}

	public void ScaleFramePosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public void BindNext(GameClient Next)
	{
		this.Next = Next;
	}

	public bool IsVisible()
	{
		return true;
	}

	public virtual void ForwardScaleNotify(CustomGuiRenderer renderer)
	{
		Next.ForwardScaleNotify(renderer);
	}

	public virtual void ForwardKeyHeld(int value)
	{
		Next.ForwardKeyRepeat(value);
	}

	public bool IsHidden()
	{
		return false;
	}

	public int GetHeightCached()
	{
		return (int)ScreenScaler.ReferenceWidth;
	}

	public int CellCountWidthPreviousAlt()
	{
		int num = GetWidthPrevious();
		int result = num / CustomGuiRenderer.Scale + num % CustomGuiRenderer.Scale;
		return result;
	}

	public virtual void ForwardCancel()
	{
		Next.ForwardPause();
	}

	/// <summary>
	/// The outcome depends on DefaultChannel and ScreenScaler's reference values at the moment of
	/// the call, and it overwrites Scale for every user of CustomGuiRenderer.
	/// </summary>
	public void ComputeZoomFromScreen()
	{
		int num = GetHeightCurrent();
		int num2 = GetWidthPrevious();
		// Logs the Scale in effect before this call, because the new value is assigned only after
		// this line.
		RuntimeUtils.LogEntry("zoomLevel: " + CustomGuiRenderer.Scale.ToString() + "    " + num.ToString() + "    " + num2.ToString() + " " + GameLauncher.DefaultChannel.ToString());
		// A DefaultChannel of 0 forces Scale 1 whatever the screen size.
		if (GameLauncher.DefaultChannel == 0)
		{
			CustomGuiRenderer.Scale = 1;
		}
		else if (num >= 1280 && num2 >= 960)
		{
			// Each tier is tested in both orientations, so 960 by 1280 scores the same as 1280 by
			// 960. Tiers run from largest to smallest, and the first match wins.
			CustomGuiRenderer.Scale = 4;
		}
		else if (num2 >= 1280 && num >= 960)
		{
			CustomGuiRenderer.Scale = 4;
		}
		else if (num >= 720 && num2 >= 960)
		{
			CustomGuiRenderer.Scale = 3;
		}
		else if (num >= 960 && num2 >= 720)
		{
			// Example: num 1280 and num2 720 fail both 4x tests and the first 3x test (num2 is
			// below 960), then match here for Scale 3.
			CustomGuiRenderer.Scale = 3;
		}
		else if (num > 400 && num2 > 600)
		{
			// The 2x tests use strict comparisons, unlike the tiers above, so exactly 600 by 400
			// misses both and falls through to Scale 1.
			CustomGuiRenderer.Scale = 2;
		}
		else if (num > 600 && num2 > 400)
		{
			CustomGuiRenderer.Scale = 2;
		}
		else
		{
			CustomGuiRenderer.Scale = 1;
		}
		// Ceiling division, so a partial cell still counts: with 1280 and Scale 3, (1280 + 2) / 3
		// = 427; with 720, (720 + 2) / 3 = 240.
		ScaledWidth = (num + CustomGuiRenderer.Scale - 1) / CustomGuiRenderer.Scale;
		ScaledHeight = (num2 + CustomGuiRenderer.Scale - 1) / CustomGuiRenderer.Scale;
		// Halves and quarters use plain integer division of the scaled sizes and round down: 427
		// gives 213 and 106, and 240 gives 120 and 60.
		ViewportWidth = ScaledWidth / 2;
		ViewportHeight = ScaledHeight / 2;
		ThumbnailWidth = ScaledWidth / 4;
		ThumbnailHeight = ScaledHeight / 4;
	}

	/// <summary>
	/// Being virtual, like every Forward method, a subclass override decides whether the value
	/// still reaches Next at all.
	/// </summary>
	public virtual void ForwardCursorDrag(int value)
	{
		Next.ForwardCursorDrag(value);
	}

	public void ScaleSelectionPosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}

	public void ScaleResizePosition(int PositionX, int PositionY)
	{
		PositionX /= CustomGuiRenderer.Scale;
		PositionY /= CustomGuiRenderer.Scale;
	}
}
