/*
 * Shows the actor's quest list as a scrollable, row-based screen. The constructor sizes the rows
 * and the two marquees. ResetSelection builds the scroll tracker and picks the first row.
 * HandleInput and UpdateSlots move SelectedIndex by keys or clicks, and Render2 draws only the
 * rows in view, shifted by the scroll level. Each of these routes the chosen index through
 * SelectItem, which sets selectedNode and restarts both marquees with that node's text. Initialize
 * advances the scroll glide, the indicator and both marquees.
 */
using System;
public class ItemListScreen2:TextStyle
{
	MarqueeScroller titleScroller=new MarqueeScroller(0);
	MarqueeScroller noteScroller=new MarqueeScroller(0);
	AnimatedSprite scrollIndicator=new AnimatedSprite();
	
	int visibleRows;
	
	
	LevelTracker scrollbar;
	
	QuestNode selectedNode;
	/// <summary>
	/// Static, and replaced by every constructor call, so it belongs to the most recently built
	/// screen.
	/// </summary>
	public static Unit cursor;
	public static bool isHelpVisible;
	public ItemListScreen2(string title)
	{
		Title=title;
		scrollbar=new LevelTracker();
		Columns=4;
		RowHeight=32;
		if(IsLargeLayout)
		{
			RowHeight=36;
		}
		CreateCursor();
		// The view widths subtract the row indent (Padding+16) plus the 14 px title or 20 px note
		// offset used in Render2.
		titleScroller=new MarqueeScroller(ContentWidth-(Padding+16+14));
		noteScroller=new MarqueeScroller(ContentWidth-(Padding+16+20));
		// The +1 covers a partly visible row when the scroll sits between row boundaries;
		// ContentHeight 200 and RowHeight 32 give 6+1 = 7.
		visibleRows=ContentHeight/RowHeight+1;
	}
	private void CreateCursor(){
		cursor=new Unit(Strings.ScreenWidth,0,this);
	}
	/// <summary>
	/// Only button 0 acts, and only once SelectItem has found a node.
	/// </summary>
	public override void OnItemChanged(int button,int index)
	{
		if(button==0){
			if(selectedNode!=null){
				OpenSelectedDetail();
			}
		}
	}
	
	public void OpenSelectedDetail()
	{
		MessageWindow detail=new MessageWindow();
		detail.OpenPlayerDetail(selectedNode,false);
		GameClient.SetOverlayDialog(detail);
	}
	
	public void ApplyListClip(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		// This rectangle matches the one PlaceholderPaint fills in Render2. The two offsets then
		// move the origin to the content corner and up by the scroll level, so rows drawn at list
		// coordinates appear scrolled.
		canvas.SetClipRect(ContentLeft-1,ContentTop+1,ContentWidth+2,ContentHeight-1-Padding-1);
		canvas.AddOffsetToggle(ContentLeft,ContentTop);	
		canvas.AddOffsetToggle(0,-scrollbar.TargetLevel);
	}
	
	public override void ResetSelection()
	{
		// With 10 quests, RowHeight 32, ContentHeight 200 and Padding 4 this is 320-200+12 = 132. It
		// goes negative when the list fits.
		int maxScroll=Actor.QuestList.Count()*RowHeight-ContentHeight+Padding*3;
		// The tracker is rebuilt here, so its range follows the current quest count.
		scrollbar=new LevelTracker(ContentLeft,ContentTop,ContentWidth,ContentHeight,0,0,maxScroll,true);
		scrollIndicator.SetPlacement(ContentLeft+ContentWidth+Padding,ContentTop+Padding/2,ContentHeight-Padding*2,8809550);
		// Without full features no row is highlighted, because SelectedIndex ends at -1 and
		// SelectItem is not called.
		if(GameClient.CanUseFullFeatures()){
			SelectedIndex=0;
			if(Actor.QuestList.Count()>0){
				SelectItem(SelectedIndex);
				if(selectedNode!=null){
					BottomOrnament=selectedNode.BuildCloseOption();
				}
			}else{
				BottomOrnament=null;
			}
			AttackButton=BottomOrnament;
			return;
		}
		SelectedIndex=-1;
	}
	
	public override void Initialize()
	{
		scrollbar.GlideTowardTargetFast();
		scrollIndicator.ApplyScaledOffsetJ(scrollbar.TargetLevel,scrollbar.MaxLevel);
		titleScroller.StepBounce07();
		noteScroller.StepScroll16();
	}
	
	public override void Render2(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		FrameRenderer.DrawPortrait(canvas,ContentLeft,ContentTop,ContentWidth,ContentHeight-Padding,0,4);
		canvas.EndFrame();
		canvas.PlaceholderPaint(ContentLeft-1,ContentTop+1,ContentWidth+2,ContentHeight-1-Padding-1);
		ApplyListClip(canvas);
		
		int rowY=Padding*2;
		int textX=Padding+16;
		// A scroll level of 70 with RowHeight 32 gives firstRow 2, so rowY starts at Padding*2+64.
		int firstRow=scrollbar.TargetLevel/RowHeight;
		int lastRow=firstRow+visibleRows;
		rowY+=RowHeight*firstRow;
		for(int row=firstRow;row<lastRow;row++){
			// lastRow can pass the list end, and firstRow can be negative if the level is, so each
			// row is range-checked.
			if(row>=0&&row<Actor.QuestList.Count()){
				QuestNode node=(QuestNode)Actor.QuestList.Get(row);
				FrameRenderer.TextureFrame04.DrawTile(node.Kind+1,textX+6,rowY+RowHeight/4,0,3,canvas);
				bool drawnScrolled=false;
				if(titleScroller.IsActive||noteScroller.IsActive){
					// Marquee offsets apply only to the selected row, and only once the glide has
					// reached its target; otherwise the static text below is drawn.
					if(SelectedIndex==row&&GameClient.CurrentScreen.CanHoldOnInput(1)&&scrollbar.TargetLevel==scrollbar.CurrentLevel){
						canvas.SetClipRect(textX+14,rowY-2,titleScroller.ViewWidth,RowHeight);
						if(node.Kind==0){
							// A Kind 0 node shows the empty-slot text, with its faction label only
							// at Rank 0.
							TextTheme.Preset13.DrawTextBlock(canvas,Strings.EmptySlot+(node.Rank==0?node.GetFactionLabel():""),textX+14-titleScroller.Offset,rowY-2,0);
						}else{
							TextTheme.Preset04.DrawTextBlock(canvas,node.Title+node.GetFactionLabel(),textX+14-titleScroller.Offset,rowY-2,0);
						}
						TextTheme.Preset15.DrawTextBlock(canvas,node.Note,textX+20-noteScroller.Offset,rowY+GameClient.LineScale-2-2,0);
						// The narrower clip set above is replaced, so later rows draw in the full
						// list area again.
						ApplyListClip(canvas);
						drawnScrolled=true;
					}
				}
				if(!drawnScrolled){
					if(node.Kind==0){
						TextTheme.Preset13.DrawTextBlock(canvas,Strings.EmptySlot+(node.Rank==0?node.GetFactionLabel():""),textX+14,rowY-2,0);
					}else{
						TextTheme.Preset04.DrawTextBlock(canvas,node.Title+node.GetFactionLabel(),textX+14,rowY-2,0);
					}
					TextTheme.Preset15.DrawTextBlock(canvas,node.Note,textX+20,rowY+GameClient.LineScale-2-2,0);
				}
				if(SelectedIndex==row&&GameClient.CurrentScreen.CanHoldOnInput(1)){
					// FrameCounter/2%3 cycles 0, 1, 2, each value held for two frames, nudging the
					// marker left by up to 2 px.
					canvas.DrawHolderScaled(FrameRenderer.CornerTopLeftSprite,0,0,12,16,4,textX-GameClient.FrameCounter/2%3,
						rowY+4,CustomGuiRenderer.AlignVCenter|CustomGuiRenderer.AlignRight);
				}
			}
			rowY+=RowHeight;
		}
		if(GameClient.CurrentScreen.CanHoldOnInput(1)){
			base.Render2(canvas);
			if(scrollbar.MaxLevel>0)scrollIndicator.DrawFrameS(canvas);
		}
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
	}
	public override void HandleInput()
	{
		bool moved=false;
		if(GameClient.CheckDirectionKey(1)){
			SelectedIndex--;
			GameClient.ClearKeyGroupAlt(1);
			moved=true;
		}else if(GameClient.CheckDirectionKey(3)){
			SelectedIndex++;
			GameClient.ClearKeyGroupAlt(3);
			moved=true;
		}
		if(GameClient.CheckDirectionKey(0)||GameClient.CheckDirectionKey(2)){
			GameClient.CurrentScreen.SetContextValue(0);
			GameClient.ClearKeyGroupAlt(0);
			GameClient.ClearKeyGroupAlt(2);
		}
		if(moved){
			// The index is limited against the last valid index before SelectItem reads the list.
			SelectedIndex=FrameRenderer.ClampOrWrap2(SelectedIndex,Actor.QuestList.Count()-1,false);
			SelectItem(SelectedIndex);
			if(selectedNode!=null){
				BottomOrnament=selectedNode.BuildCloseOption();
				AttackButton=BottomOrnament;
			}
			if(GameClient.CanUseFullFeatures()){
				// Aims to put the selected row near mid-panel. Index 5, RowHeight 32 and
				// ContentHeight 200 give 192-100 = 92.
				scrollbar.SetLevelCeilingClamp((SelectedIndex+1)*RowHeight-ContentHeight/2);
			}
		}
		base.HandleInput();
	}
	public override void UpdateSlots()
	{
		scrollbar.TickPrimary();
		if(GameClient.IsPointerClicked&&Actor.QuestList.Count()>0&&GameClient.IsMouseInArea(ContentLeft,ContentTop,ContentWidth,ContentHeight)){
			// Rows are counted from the top of the content, so the scroll offset is added back.
			// With RowHeight 32, a scroll of 64 and a click 40 px below ContentTop, the row is
			// (40+64)/32 = 3.
			int clickedRow=(GameClient.MouseY-ContentTop+scrollbar.TargetLevel)/RowHeight;
			
			// A click below the last row selects nothing, but the click is still consumed below.
			if(clickedRow>=0&&clickedRow<Actor.QuestList.Count()){
				// A click on the row already selected opens its detail; a click on any other row
				// only selects it.
				if(clickedRow==SelectedIndex){
					OpenSelectedDetail();
				}else{
					SelectedIndex=clickedRow;
				}
				SelectItem(SelectedIndex);
				BottomOrnament=selectedNode.BuildCloseOption();
			}
			
			GameClient.IsPointerClicked=false;
		}
		base.UpdateSlots();
	}
	public void SelectItem(int index)
	{
		// If Get returns null, selectedNode becomes null and the marquees keep the previous node's
		// text.
		selectedNode=(QuestNode)Actor.QuestList.Get(index);
		if(selectedNode!=null){
			string title=selectedNode.Title+selectedNode.GetFactionLabel();
			
			if(selectedNode.Kind==0){
				title=Strings.EmptySlot;
			}
			titleScroller.StartScroll12(title,TextTheme.Preset06);
			noteScroller.StartScroll12(selectedNode.Note,TextTheme.Preset16);
		}
	}
}
