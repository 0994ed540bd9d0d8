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
		GameClient.PoseMode =02;
		GameClient.StanceMode =02;
	}
}
