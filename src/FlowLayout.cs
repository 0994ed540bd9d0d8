public class FlowLayout : GameState
{
    public sbyte LayoutKind;
	public int OriginX;
	public int OriginY;
	public int AreaWidth;
	public int AreaHeight;
	public int Padding;
	public int CursorX;
	public int StepOffset;
	public FlowLayout (sbyte layoutKind)
	{
		this.LayoutKind =layoutKind ;
	}
	public override void OnItemChanged (int itemId,int index)
	{
	
	}
	public override void Render2 (CustomGuiRenderer canvas)
	{
	
	} 
	/// <summary>
	/// Writes static GameClient fields, so the crouch setting affects everything reading them, not
	/// just this layout.
	/// </summary>
	public override void ApplyCrouchPose ()
	{
		GameClient.PoseGroup =02;
		GameClient.PoseFrame =02;
	}
	/// <summary>
	/// Spreads the buttons evenly along the bottom edge of the area, offset pixels higher, so the
	/// row is symmetric about the area's centre.
	/// </summary>
	public virtual void ArrangeItemsMirrored (int offset, ObjectList items)
	{
		int count = items.CountNullSafe ();
		for (int i = 0; i < count; i++)
		{
			Unit unit = (Unit)items.LookupAt (i);
			unit.Place (OriginX + (i + 1) * AreaWidth / (count + 1), OriginY + AreaHeight - Unit.DefaultHeight / 2 - 4 - offset, unit.BodySprite, unit.Name);
		}
	}
	public void ArrangeItemsBottomEdge (ObjectList items)
	{
		ArrangeItemsMirrored (0, items);
	}
}
