/// <summary>
/// Draws a fixed route of twelve nodes in a bordered panel over the state held in nextState.
/// Render2 joins consecutive nodes with segments, then draws each node's marker, its optional icon
/// from IconIds and its text from Labels, then the child units. The close button is added to
/// Children with action -1, which makes OnItemChanged leave the map. Labels and IconIds need an
/// entry for every node.
/// </summary>
public class RouteMap : GameState{
	public static RouteMap Instance;
	public string[] Labels;
	public short[] IconIds;
	protected int Left;
	protected int Top;
	protected int Width;
	protected int Height;
	public string Title="";
	public override void  UpdateSlots(){
		if(this.Children!=null){
			for(int i=0;i<this.Children.CountNullSafe();i++){
				((Unit)this.Children.LookupAt(i)).UpdateSlots();
			}
		}
		base.UpdateSlots();
	}
	/// <summary>
	/// These are {x, y} offsets from Left and Top, and their order sets which nodes are joined.
	/// </summary>
	private static int[][] NodePositions={
		new int[]{50,55},
		new int[]{60,105},
		new int[]{45,155},
		new int[]{90,175},
		new int[]{110,125},
		new int[]{100,75},
		new int[]{150,45},
		new int[]{210,55},
		new int[]{165,95},
		new int[]{210,125},
		new int[]{160,155},
		new int[]{210,180}};
	private TileSheet markerSheet;
	public override void  Render2(CustomGuiRenderer canvas){
		if(this.nextState!=null){
			this.nextState.Render2(canvas);
		}
		GameClient.ResetCanvasTransform(canvas);
		FrameRenderer.DrawBorderedPanel(canvas,this.Left,this.Top,this.Width,this.Height,0);
		FrameRenderer.DrawSurround(canvas,this.Title,InputRouter.ViewportWidth,this.Top-20,2,6,5);
		// Each segment links node i to node i-1, so twelve nodes give eleven segments.
		for(int i=1;i<NodePositions.Length;i++){
			canvas.SetColorFromInt(16711680);
			canvas.DrawArea(this.Left+NodePositions[i][0],this.Top+NodePositions[i][1],this.Left+NodePositions[i-1][0],this.Top+NodePositions[i-1][1]);
		}
		for(int j=0;j<NodePositions.Length;j++){
			if(this.markerSheet==null){
				this.markerSheet=new TileSheet(LoadedImage.LoadImageFromText("/interface/kham_hanh_trinh.png"),2);
			}else if(this.IconIds[j]==-1){
				this.markerSheet.DrawTop(1,this.Left+NodePositions[j][0],this.Top+NodePositions[j][1],0,3,canvas);
			}else{
				this.markerSheet.DrawTop(0,this.Left+NodePositions[j][0],this.Top+NodePositions[j][1],0,3,canvas);
			}
			if(!(this.IconIds[j]==-1)){
				SeriesAverager icon=ImageResources.LoadImageById(this.IconIds[j],ImageResources.PotionPath,2000);
				if(!(icon==null)){
					if(!(icon.Series==null)){
						canvas.DrawSpriteScaled(icon.Series,this.Left+NodePositions[j][0],this.Top+NodePositions[j][1],3);
					}
				}
			}
			// Only the nodes at y 175 and 180 put their label 13 below the point, and the others
			// put it 23 above.
			if(NodePositions[j][1]>=175){
				TextTheme.Preset16.DrawTextBlock(canvas,this.Labels[j],this.Left+NodePositions[j][0],this.Top+NodePositions[j][1]+13,2);
			}else{
				TextTheme.Preset16.DrawTextBlock(canvas,this.Labels[j],this.Left+NodePositions[j][0],this.Top+NodePositions[j][1]-23,2);
			}
		}
		for(int k=0;k<this.Children.CountNullSafe();k++){
			Unit child=(Unit)this.Children.LookupAt(k);
			child.Render2(canvas,child.X,child.Y);
		}
	}
	public ObjectList Children=new ObjectList();
	public override void  OnItemChanged(int action,int index){
		// This returns to nextState's own previous state, or idles the main screen when there is
		// none.
		if(action==-1){
			if(this.nextState!=null){
				this.nextState.EnterIdleFromState(this.nextState.nextState);
			}else{
				GameClient.MainGameScreen.StartIdle();
			}
		}
	}
	private Unit closeButton;
	public RouteMap(){
		this.Width=260;
		this.Height=215;
		// A Width of 260 gives Left as the viewport width minus 130.
		this.Left=InputRouter.ViewportWidth-this.Width/2;
		this.Top=InputRouter.ViewportHeight-this.Height/2;
		this.closeButton=new Unit(Strings.Close,-1,this);
		this.Children.PushBack(this.closeButton);
		// Touch mode places the button 13 pixels in from the panel's top-right corner.
		if(GameClient.IsTouchMode){
			this.closeButton.Place(this.Left+this.Width-13,this.Top+13,TextStyle.SheetA,"");
		}else{
			this.RightOrnament=this.closeButton;
		}
	}
}
