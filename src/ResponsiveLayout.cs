/*
 * Picks one of three layout sizes from InputRouter.ScaledWidth at construction and derives fixed
 * dimensions from InputRouter's viewport and scaled sizes. The pointer, key, scroll and visibility
 * methods are empty, and CanInteract, IsReady and HasFocus each report the same isActive flag.
 */
using UnityEngine;

public class ResponsiveLayout
{
	public int ScrollOffset;

	public int HalfWidth;

	public int ContentHeight;

	public int SidebarWidth;

	private bool isActive;

	public bool IsSmallLayout;

	public bool IsMediumLayout;

	public bool IsLargeLayout;

	public void OnPointerDown(CustomGuiRenderer canvas)
	{
	}

	public void ClearSelection()
	{
	}

	public bool CanInteract()
	{
		return isActive;
	}

	public void OnPointerUp(CustomGuiRenderer canvas)
	{
	}

	public bool IsReady()
	{
		return isActive;
	}

	public void Show()
	{
	}

	public bool HasFocus()
	{
		return isActive;
	}

	public void Hide()
	{
	}

	public void Flush()
	{
	}

	public void OnPointerMove(CustomGuiRenderer canvas)
	{
	}

	public void Activate()
	{
	}

	public void OnKeyDown(CustomGuiRenderer canvas)
	{
	}

	public void Deactivate()
	{
	}

	public void OnScroll(CustomGuiRenderer canvas)
	{
	}

	public ResponsiveLayout()
	{
		// Exactly one size flag ends up true: below 300 is small, 300 through 380 inclusive is
		// medium, and above 380 is large.
		if (InputRouter.ScaledWidth < 300)
		{
			IsSmallLayout = true;
			IsMediumLayout = false;
			IsLargeLayout = false;
		}
		if (InputRouter.ScaledWidth >= 300 && InputRouter.ScaledWidth <= 380)
		{
			IsSmallLayout = false;
			IsMediumLayout = true;
			IsLargeLayout = false;
		}
		if (InputRouter.ScaledWidth > 380)
		{
			IsSmallLayout = false;
			IsMediumLayout = false;
			IsLargeLayout = true;
		}
		// Large layouts use three quarters of the viewport width minus 20 with integer division
		// (810 gives 202*3-20 = 586) and the full scaled height.
		if (!IsLargeLayout)
		{
			ScrollOffset = 0;
			ContentHeight = InputRouter.ViewportWidth;
			HalfWidth = InputRouter.ViewportHeight >> 1;
			SidebarWidth = InputRouter.ScaledHeight - 80;
		}
		else
		{
			ScrollOffset = 0;
			ContentHeight = InputRouter.ViewportWidth / 4 * 3 - 20;
			HalfWidth = InputRouter.ViewportHeight >> 1;
			SidebarWidth = InputRouter.ScaledHeight;
		}
	}

	public bool IsLocked()
	{
		return false;
	}
}
