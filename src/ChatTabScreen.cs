using UnityEngine;

public class ChatTabScreen : GameState
{
	//=============================================

	// Kích thước Dialog Tab Chat.
	public int PanelWidth = 225;
	public int PanelHeight = 194;
	
	// Độ rông Indent
	public int Spacing = 5;

	// Tọa dộ Dialog
	public int PanelX;
	public int PanelY;
	public int ContentX;
	public int ContentY;
	public int ContentWidth;
	public int ContentHeight;
	public int Padding;

	// Số dòng có thể hiển thị tối đa
	public int VisibleRows;

	// Vec tơ chứa chứa danh sách các Tab Chat
	public ObjectList Tabs = new ObjectList("ChatTabScreen.vecTabChat");
	
	// Con trỏ đang trỏ trên tab nào...
	public int SelectedIndex;
	
	// Độ rộng của 2 Tab trên thanh Tab.
	public int RowHeight;

	public ChatMessage SelectedTab;

	//=============================================
	
	private LevelTracker messageScroll;
	private LevelTracker tabScroll;
	
	private Unit selectTabCommand;
	private Unit tabOptionCommand;
	private Unit tabOptionCommandAlt;
	private Unit sendCommand;

	private int firstVisibleRow;
	private int lastVisibleRow;
	
	//=============================================

	public const sbyte StateActive = 1;
	public const sbyte StateInactive = 0;

	//=============================================

	public ChatTabScreen()
	{
		// Kích thước Dialog không vượt quá màn hình.
		if ( PanelWidth > InputRouter.ScaledWidth )
		{
			// The panel is shrunk to fit the scaled screen.
			PanelWidth = InputRouter.ScaledWidth;
		}

		if ( PanelHeight > InputRouter.ScaledHeight - GameClient.ButtonHeight - 10 )
		{
			// The height also leaves room for the footer plus 10 px. For example, a 200 px screen
			// with a 20 px footer clamps 194 down to 170.
			PanelHeight = InputRouter.ScaledHeight - GameClient.ButtonHeight - 10;
		}

		// Tọa độ Dialog.
		PanelX = InputRouter.ViewportWidth - PanelWidth / 2;

		if ( GameClient.IsDesktop == true )
		{
			PanelY = InputRouter.ViewportHeight - PanelHeight / 2;
		}
		else
		{
			// On mobile the panel is raised a further half footer height.
			PanelY = InputRouter.ViewportHeight - PanelHeight / 2 - GameClient.ButtonHeight / 2;
		}

		Padding = 24;

		// Vùng hiển thị dòng chat.
		ContentX = PanelX + Padding + Spacing;
		ContentY = PanelY + Padding + Spacing;
		ContentHeight = PanelHeight - Padding - Spacing - Spacing * 2;
		// For example, 225 - 48 - 10 gives a text width of 167, and 194 - 24 - 5 - 10 gives a
		// height of 155 when the panel is not clamped.
		ContentWidth = PanelWidth - Padding * 2 - Spacing * 2;

		// Two rows are added to the count that fits, to cover the two extra rows Render2 starts
		// above the scroll position. For example, a height of 155 with LineScale 13 gives 11 + 2
		// = 13.
		VisibleRows = ContentHeight / GameClient.LineScale + 2;

		messageScroll = new LevelTracker();
		tabScroll = new LevelTracker();

		// Unselected tabs are drawn RowHeight / 2 = 30 px wide, and the selected tab is drawn the
		// full 60 px.
		RowHeight = 60;

		// Command "Chọn Tab chat".
		selectTabCommand = new Unit( Strings.SelectTabChat , 0 , this );

		if ( GameClient.IsDesktop == true )
		{
			selectTabCommand.Place( 
				PanelX + PanelWidth - Padding / 2 , 
				PanelY + Padding / 10 + Spacing / 2 + Padding / 5 * 2 , 
				TextStyle.SheetA , 
				"" 
			);
		}
		else
		{
			selectTabCommand = FrameRenderer.AlignPosition( selectTabCommand , 1 );
		}

		// The select-tab command serves both as the left ornament and as the cancel action.
		LeftOrnament = selectTabCommand;
		CancelCommand = LeftOrnament;

		// The numbers passed here are the command ids that OnItemChanged switches on: 0 select
		// tab, 1 and 2 the two option entries, 3 send.
		tabOptionCommand = new Unit( Strings.SelectTabChat + " " + Strings.OptionLabelA , 1 , this );
		tabOptionCommandAlt = new Unit( Strings.SelectTabChat + " " + Strings.OptionLabelB , 2 , this );
		sendCommand = new Unit( Strings.SendLabel , 3 , this );
	}

	//-------------------------------------------------------------

	public virtual void SelectReceiveTab( int index )
	{
		// Set [Tab Chat] hiện tại.
		SelectedIndex = index;
		
		// Kiểm tra xem [Tab Chat] đã hợp lệ hay chưa?
		if ( SelectedIndex < 0 || SelectedIndex >= Tabs.TotalCount() )
		{
			return;
		}

		// Lấy [Tab Chat].
		SelectedTab = (ChatMessage) Tabs.ObtainAt( SelectedIndex );
		
		// Lật trạng thái của Tip -> [Thêm : Đổi nick] thành Tip [Tab Chat] hiện tại.
		if ( GameClient.PartyMenu != null && GameClient.PartyMenu.Entries != null )
		{
			for ( int i = 1; i < GameClient.PartyMenu.Entries.GetItemCount(); i ++ )
			{
				// Lấy từng Tip và kiểm tra tiêu đề
				ItemSlot tip = (ItemSlot) GameClient.PartyMenu.Entries.FetchAt( i );
				
				if ( tip.Target.CompareTo( SelectedTab.Channel ) == 0 && 
					 tip.Channel == 6  )
				{
					// Tip [Thêm : Đổi nick] -> TẮT
					tip.IsBroadcast = false;
					break;
				}
			}
		}
		
		// Tip [Tab Chat] hiện tại -> MỞ.
		SelectedTab.IsActive = true;

		// Thực hiện Focus(Nhảy dòng cuối cùng) lên dòng cuối cùng.
		UpdateMessageScrollD( 0, 1 );
		
		// Lấy Command nếu có... 
		DisableSelectedTab();

		// Nếu là Tab hệ thống thì đổi Tip [Đổi nick = Nhận]
		if ( SelectedTab.Channel.CompareTo( Strings.SystemTab ) == 0 )
		{
			Actor.GuildName = "Receive:"; // Nhận
		}
	}

	//-------------------------------------------------------------

	public void RemoveTab( string channel )
	{
		// Only the first tab with a matching channel is removed.
		for ( int i = 0; i < Tabs.CountNullSafe(); i ++ )
		{
			if ( ( (ChatMessage) Tabs.LookupAt( i ) ).Channel.CompareTo( channel ) == 0 )
			{
				Tabs.DeleteSlot( i );
				break;
			}
		}

		// Fix Bug bị lặp
		SelectedIndex = FrameRenderer.ClampOrWrap2( SelectedIndex, Tabs.CountNullSafe() - 1, false );
	}

	//-------------------------------------------------------------

	public void ProcessNavigation()
	{
		// Cập nhật tấc cả các Tab Chat...
		base.HandleInput();
	}
	
	//-------------------------------------------------------------

	public void InitTabScroll()
	{
		// Set các thông số....

		tabScroll = new LevelTracker( 
			this.PanelX , 
			this.PanelY , 
			this.ContentWidth , 
			( this.Padding + Spacing * 7 ) , 
			0 , 
			0 ,
			( ( Tabs.GetItemCount() + 1 ) * RowHeight / 7 ) - ContentWidth ,
			true 
		);
	}

	//-------------------------------------------------------------
	
	public void OnOpenedHook()
	{
	}
	
	//-------------------------------------------------------------

	public void ProcessNavigationKeys()
	{
		// Cập nhật tấc cả các Tab Chat...
		base.HandleInput();
	}

	//-------------------------------------------------------------

	public void AddTabMessage( string channel , string prefix , string content , sbyte tabType , bool select , int color )
	{
		// Kiểm tra khời trị nội dung để tránh lỗi -> văng game....
		if ( content == null )
		{
			// A null message is dropped before anything else, so no tab is created for it.
			return;
		}

		// Kiểm tra tin nhắn hệ thống....
		if ( content.Length > 0 )
		{
			// The notice shows the first wrapped line, followed by a line break when the text
			// wraps onto more lines.
			string[] lines = TextTheme.Preset01.WrapTextArrayG( content, PartyMenuPanel.SlotWidth - 110 );
			string preview = lines[0];
			if ( lines.Length > 1 ) 
			{
				preview += "\n ";
			}

			ItemSlot.AddOrUpdateWhisper( -1, 7, channel, preview , 0 , 0 );
		}
		
		// Kiểm tra Tab chat này đã có trong Danh sách Tab Chat chưa!!!
		for ( int i = 0; i < Tabs.CountPlusOne(); i ++ )
		{
			ChatMessage tab = (ChatMessage) Tabs.ReadItemAt( i );
			
			if ( tab.Channel.CompareTo( channel ) == 0 )
			{
				if ( select == true )
				{
					// Only the index changes here. SelectedTab is not updated until SelectTab
					// runs.
					SelectedIndex = i;
				}
				
				if ( content.Length > 0 )
				{
					tab.ParseIncoming( prefix + content , channel , color );
				}

				return;
			}
		}

		// Nếu chưa có thì tạo mới.
		ChatMessage newTab = new ChatMessage( channel, tabType );
		
		// Add dòng chat vào
		if ( content.Length > 1 ) 
		{
			newTab.ReceiveWhisper( prefix + content , channel , color );
		}
		
		// Add vào danh sách Tab Chat....
		Tabs.EnqueueItem( newTab );
		
		// Kéo con trỏ nhảy đến dòng mới nhất.
		if ( select == true )
		{
			SelectedIndex = Tabs.CountFallback() - 1;
		}

		// Khi trên điện thoại...
		if ( GameClient.IsDesktop == false )
		{
			// Đổi caption back -> "Chọn Tab chat"
			selectTabCommand.Name = Strings.SelectTabChat;
		}

		// Lật Focus lên dòng mới nhất.
		int maxOffset = ( Tabs.CountEntriesOrOne() + 1 ) * RowHeight / 8 - ContentWidth;
		
		if ( maxOffset > 0 )
		{
			tabScroll.MaxLevel = maxOffset;
		}
	}

	//-------------------------------------------------------------

	public void AddTabGuarded( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		if ( ActionMenuPanel2.CanUseSlot( 6 , channel ) == true )
		{
			for ( int i = 0; i < Tabs.CountPlusOne(); i ++ )
			{
				if ( ( (ChatMessage) Tabs.RetrieveAt( i ) ).Channel.CompareTo( channel ) == 0 )
				{
					AddTabPlain( 	channel , prefix , content , tabType , select );
					return;
				}
			}
		}
		else
		{
			AddTabPlain( 	channel , prefix , content , tabType , select );
		}
	}

	//-------------------------------------------------------------

	public void UpdateMessageScroll( int addedLines , sbyte mode )
	{
		int visibleHeight = ContentHeight;
		if ( SelectedTab.Input != null )
		{
			visibleHeight -= SelectedTab.Input.Height;
		}

		if ( SelectedTab == null )
		{
			return;
		}
		
		// Update messageScroll...

		if ( mode == 0)
		{
			// The scroll range is the text height minus the visible height. For example, 20 lines
			// at 13 px in a 155 px view give 260 - 155 = 105. The scroller then starts at the
			// bottom.
			messageScroll = new LevelTracker(
				this.ContentX , 
				this.ContentY , 
	    		this.ContentWidth , 
				visibleHeight , 
				1 , 
				1 , 
				SelectedTab.Messages.CountItems() * GameClient.LineScale - visibleHeight , 
				true 
			);
			
            messageScroll.SetOutputFloor( messageScroll.MaxLevel );
			messageScroll.TargetLevel = messageScroll.MaxLevel;
		}
	}

	//-------------------------------------------------------------

	public void OnClosedHook()
	{
	}

	//-------------------------------------------------------------

	public void AddTabImage( string channel , string prefix , string content , sbyte tabType , bool select , int color )
	{
		int divisor = 2;
		
		// Kiểm tra khời trị nội dung để tránh lỗi -> văng game....
		if ( content == null )
		{
			return;
		}
		
		// Kiểm tra tin nhắn hệ thống....
		if ( content.Length > 1 )
		{
			string[] lines = TextTheme.Flat.WrapTextArrayG( content, PartyMenuPanel.SlotWidth + 26 );
			string preview = lines[0];
			if ( lines.Length > 0 ) 
			{
				preview += ".png";
			}
			
			ItemSlot.AddOrUpdateCrew( -1, 2, channel, preview , 0 , 0 );
		}
		
		// Kiểm tra Tab chat này đã có trong Danh sách Tab Chat chưa!!!
		for ( int i = 0; i < Tabs.CountEntries(); i ++ )
		{
			ChatMessage tab = (ChatMessage) Tabs.ReadItemAt( i );
			
			if ( tab.Channel.CompareTo( channel ) == 0 )
			{
				if ( select == true )
				{
					SelectedIndex = i;
				}
				
				if ( content.Length > 0 )
				{
					tab.ParseIncoming( prefix + content , channel , color );
				}

				return;
			}
		}

		// Nếu chưa có thì tạo mới.
		ChatMessage newTab = new ChatMessage( channel, tabType );
		
		// Add dòng chat vào
		if ( content.Length > 0 ) 
		{
			newTab.ParseIncoming( prefix + content , channel , color );
		}
		
		// Add vào danh sách Tab Chat....
		Tabs.AppendItem( newTab );
		
		// Kéo con trỏ nhảy đến dòng mới nhất.
		if ( select == true )
		{
			SelectedIndex = Tabs.CountSize() - 1;
		}

		// Khi trên điện thoại...
		if ( GameClient.IsDesktop == false )
		{
			// Đổi caption back -> "Chọn Tab chat"
			selectTabCommand.Name = Strings.SelectTabChat;
		}

		// Lật Focus lên dòng mới nhất.
		int maxOffset = ( Tabs.CountNodes() + 0 ) * RowHeight / ( 0 + divisor ) - ContentWidth;
		
		if ( maxOffset > 0 )
		{
			tabScroll.MaxLevel = maxOffset;
		}
	}

	//-------------------------------------------------------------

	public void AddTabMessageDefault( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		// Colour -1 is passed when the caller gives none.
		AddTabMessage( channel , prefix , content , tabType , select , -1 );
	}

	//-------------------------------------------------------------
	
	public void RemoveTabEntry( string channel )
	{
		// Tìm và xóa Tab Chat...
		for ( int i = 0; i < Tabs.CountWithFallback(); i ++ )
		{
			if ( ( (ChatMessage) Tabs.FetchAt( i ) ).Channel.CompareTo( channel ) == 0 )
			{
				Tabs.DeleteItemAt( i );
				break;
			}
		}
		
		// Fix lỗi bị lặp mục chọn....
		SelectedIndex = FrameRenderer.ClampOrWrap( SelectedIndex , Tabs.CountOrSentinel() - 1, false );
	}

	//-------------------------------------------------------------

	public void AddTabErrorSimple( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		AddTabError( channel , prefix , content , tabType , select , -1 );
	}
	
	//-------------------------------------------------------------
	
	public void DisableSelectedTab()
	{
		// Lấy Command.
		
		if ( ( GameClient.CanUseFullFeatures() == false ) || ( SelectedTab == null ) )
		{
			return;
		}

		// Kiểm tra Tab có Command không?
		if ( SelectedTab.Input != null )
		{
			// Khi trên điện thoại...
			if ( GameClient.IsDesktop == false )
			{
				// Update caption back -> CommandA....
				RightOrnament = SelectedTab.Input.Style;
			}

			// Đổi nội dung Command
			SelectedTab.Input.SetFocus( false );
			
			// Update soft key Right
			BottomOrnament = sendCommand;
		}
		else
		{
			// Update caption back -> Null
			RightOrnament = null;
			
			// Update soft key Right
			BottomOrnament = null;
		}
	}
	
	//-------------------------------------------------------------

	public void EnableSelectedTab()
	{
		if ( ( GameClient.CanUseFullFeatures() == false ) || ( SelectedTab == null ) )
		{
			return;
		}
		
		if ( SelectedTab.Input != null )
		{
			if ( GameClient.IsDesktop == false )
			{
				RightOrnament = SelectedTab.Input.Style;
			}
			
			SelectedTab.Input.SetFocus( true );
            BottomOrnament = sendCommand;
		}
		else
		{
			RightOrnament = null;
			BottomOrnament = null;
		}
	}

	//----------------------------------------

	public override void OnTickB( int tick )
	{
		// Cursor drag ticks go to the input box before the base screen's tick.
		if ( SelectedTab.Input != null )
		{
			SelectedTab.Input.HandleKeyEvent( tick );
		}

		base.OnTickB( tick );
	}

	//-------------------------------------------------------------

    public void EnableSelectedTabRetry()
    {
		// Lấy Command.
		
		if ( ( GameClient.CanUseFullFeatures() == false ) || ( SelectedTab == null ) )
		{
			return;
		}

		// Kiểm tra Tab có Command không?
		if ( SelectedTab.Input != null )
		{
			// Khi trên điện thoại...
			if ( GameClient.IsDesktop == false )
			{
				// Update caption back -> CommandA....
				RightOrnament = SelectedTab.Input.Style;
			}

			// Đổi nội dung Command
			SelectedTab.Input.SetFocus( true );
			
			// Update soft key Right
			BottomOrnament = sendCommand;
		}
		else
		{
			// Update caption back -> Null
			RightOrnament = null;
			
			// Update soft key Right
			BottomOrnament = null;
		}
    }

	//-------------------------------------------------------------

	public override void EnterIdleFromState( GameState previous )
	{
		// Dọn bớt dòng cũ của các Tab rồi chọn lại Tab hiện tại.
		TrimTabHistory();
		// Trimming runs before the tab is reselected, so the message scroll range is rebuilt from
		// the trimmed line count.
		SelectTab( SelectedIndex );

		base.EnterIdleFromState( previous );
	}

	//-------------------------------------------------------------
	
	public void DisableSelectedTabThird()
	{
		// Lấy Command.
		
		if ( ( GameClient.CanUseFullFeatures() == false ) || ( SelectedTab == null ) )
		{
			return;
		}

		// Kiểm tra Tab có Command không?
		if ( SelectedTab.Input != null )
		{
			// Khi trên điện thoại...
			if ( GameClient.IsDesktop == false )
			{
				// Update caption back -> CommandA....
				RightOrnament = SelectedTab.Input.Style;
			}

			// Đổi nội dung Command
			SelectedTab.Input.SetFocus( false );
			
			// Update soft key Right
			BottomOrnament = sendCommand;
		}
		else
		{
			// Update caption back -> Null
			RightOrnament = null;
			
			// Update soft key Right
			BottomOrnament = null;
		}
	}

	//-------------------------------------------------------------

	public void AddTabNote( string channel , string prefix , string content , sbyte tabType , bool select , int color )
	{
		// Kiểm tra khời trị nội dung để tránh lỗi -> văng game....
		if ( content == null )
		{
			return;
		}
		
		// Kiểm tra tin nhắn hệ thống....
		if ( content.Length > 0 )
		{
			string[] lines = TextTheme.Preset01.WrapTextArrayG( content, PartyMenuPanel.SlotWidth - 124 );
			string preview = lines[0];
			if ( lines.Length > 0 ) 
			{
				preview += "TRẦN AN 146 port 23";
			}

			ItemSlot.AddOrUpdateNamed( -1, 6, channel, preview , 0 , 0 );
		}
		
		// Kiểm tra Tab chat này đã có trong Danh sách Tab Chat chưa!!!
		for ( int i = 0; i < Tabs.CountDefault(); i ++ )
		{
			ChatMessage tab = (ChatMessage) Tabs.GetItemAt( i );
			
			if ( tab.Channel.CompareTo( channel ) == 0 )
			{
				if ( select == true )
				{
					SelectedIndex = i;
				}
				
				if ( content.Length > 0 )
				{
					tab.ParseIncoming( prefix + content , channel , color );
				}

				return;
			}
		}

		// Nếu chưa có thì tạo mới.
		ChatMessage newTab = new ChatMessage( channel, tabType );
		
		// Add dòng chat vào
		if ( content.Length > 1 ) 
		{
			newTab.ParseIncoming( prefix + content , channel , color );
		}
		
		// Add vào danh sách Tab Chat....
		Tabs.AppendValue( newTab );
		
		// Kéo con trỏ nhảy đến dòng mới nhất.
		if ( select == true )
		{
			SelectedIndex = Tabs.CountOrDefault() - 1;
		}

		// Khi trên điện thoại...
		if ( GameClient.IsDesktop == false )
		{
			// Đổi caption back -> "Chọn Tab chat"
			selectTabCommand.Name = Strings.SelectTabChat;
		}

		// Lật Focus lên dòng mới nhất.
		int maxOffset = ( Tabs.CountOrSentinel() + 0 ) * RowHeight / 2 - ContentWidth;
		
		if ( maxOffset > 1 )
		{
			tabScroll.MaxLevel = maxOffset;
		}
	}

	//-------------------------------------------------------------

	public void UpdateMessageScrollSwitch( int addedLines , sbyte mode )
	{
		int visibleHeight = ContentHeight;
		if ( SelectedTab.Input != null )
		{
			visibleHeight -= SelectedTab.Input.Height;
		}

		if ( SelectedTab == null )
		{
			return;
		}
		
		// Update messageScroll...

		if ( mode == 1)
		{
			int currentLevel = messageScroll.CurrentLevel;
			int scrollMode;
			if ( currentLevel == 0 || currentLevel == messageScroll.MaxLevel )
			{
				scrollMode = 0;
			}
			else if ( currentLevel < messageScroll.MaxLevel - ContentHeight )
			{
				scrollMode = 1;
			}
			else
			{
				scrollMode = 7;
			}

			if ( messageScroll == null )
			{
				messageScroll = new LevelTracker(
					this.ContentX , 
					this.ContentY , 
		    		this.ContentWidth , 
					visibleHeight , 
					0 , 
					1 , 
					SelectedTab.Messages.CountOrOne() * GameClient.LineScale - visibleHeight , 
					true 
				);
			}
			else
			{
				messageScroll.MaxLevel = ( SelectedTab.Messages.CountPlusOne() * GameClient.LineScale ) - visibleHeight;
				if ( messageScroll.MaxLevel < 1 )
				{
					messageScroll.MaxLevel = 1;
				}
			}
		
			switch ( scrollMode )
			{
		    	case 0 :
						messageScroll.SetCurrentLevel( messageScroll.MaxLevel );
						break;

				case 1 :
					   	messageScroll.SetCurrentLevel( currentLevel );
						messageScroll.TargetLevel = currentLevel;
						break;

				default :
						messageScroll.SetCurrentLevel( currentLevel + ( addedLines * GameClient.LineScale ) );
						break;
			}
		}
		else if ( mode == 0)
		{
			messageScroll = new LevelTracker(
				this.ContentX , 
				this.ContentY , 
	    		this.ContentWidth , 
				visibleHeight , 
				0 ,
				1 ,
				SelectedTab.Messages.CountWithFallback() * GameClient.LineScale - visibleHeight , 
				true 
			);
			
            messageScroll.SetOutputClampedZero( messageScroll.MaxLevel );
			messageScroll.TargetLevel = messageScroll.MaxLevel;
		}
	}

	//-------------------------------------------------------------

	public void EnableSelectedTabAgain()
	{
		// Lấy Command.
		
		if ( ( GameClient.CanUseFullFeatures() == false ) || ( SelectedTab == null ) )
		{
			return;
		}

		// Kiểm tra Tab có Command không?
		if ( SelectedTab.Input != null )
		{
			// Khi trên điện thoại...
			if ( GameClient.IsDesktop == false )
			{
				// Update caption back -> CommandA....
				RightOrnament = SelectedTab.Input.Style;
			}

			// Đổi nội dung Command
			SelectedTab.Input.SetFocus( true );
			
			// Update soft key Right
			BottomOrnament = sendCommand;
		}
		else
		{
			// Update caption back -> Null
			RightOrnament = null;
			
			// Update soft key Right
			BottomOrnament = null;
		}
	}

	//-------------------------------------------------------------

	public override void ApplyCrouchPose()
	{
		GameClient.PoseGroup = 2;
		GameClient.PoseFrame = 2;
	}

	//-------------------------------------------------------------

	public void ProcessArrowKeys()
	{
		// Cập nhật tấc cả các Tab Chat...
		base.HandleInput();
	}

	//-------------------------------------------------------------

	public void ToggleSelectedTabOn()
	{
		// Lấy Command.
		
		if ( ( GameClient.CanUseFullFeatures() == false ) || ( SelectedTab == null ) )
		{
			return;
		}

		// Kiểm tra Tab có Command không?
		if ( SelectedTab.Input != null )
		{
			// Khi trên điện thoại...
			if ( GameClient.IsDesktop == false )
			{
				// Update caption back -> CommandA....
				RightOrnament = SelectedTab.Input.Style;
			}

			// Đổi nội dung Command
			SelectedTab.Input.SetFocus( true );
			
			// Update soft key Right
			BottomOrnament = sendCommand;
		}
		else
		{
			// Update caption back -> Null
			RightOrnament = null;
			
			// Update soft key Right
			BottomOrnament = null;
		}
	}

	//-------------------------------------------------------------

	public void AddTabPreview( string channel , string prefix , string content , sbyte tabType , bool select , int color )
	{
		// Kiểm tra khời trị nội dung để tránh lỗi -> văng game....
		if ( content == null )
		{
			// A null message is dropped entirely and no tab is created. An empty message still
			// creates or selects the tab, but adds no line and no notice.
			return;
		}
		
		// Kiểm tra tin nhắn hệ thống....
		if ( content.Length > 0 )
		{
			// The notice shows only the first wrapped line, with "..." added when the text wraps
			// onto more lines.
			string[] lines = TextTheme.Flat.WrapTextArrayG( content, PartyMenuPanel.SlotWidth - 50 );
			string preview = lines[0];
			if ( lines.Length > 1 ) 
			{
				preview += "...";
			}

			ItemSlot.AddOrUpdateGuild( -1, 2, channel, preview , 0 , 0 );
		}
		
		// Kiểm tra Tab chat này đã có trong Danh sách Tab Chat chưa!!!
		for ( int i = 0; i < Tabs.CountNullSafe(); i ++ )
		{
			ChatMessage tab = (ChatMessage) Tabs.LookupAt( i );
			
			if ( tab.Channel.CompareTo( channel ) == 0 )
			{
				if ( select == true )
				{
					// Only the index changes here. SelectedTab stays as it was until SelectTab is
					// called.
					SelectedIndex = i;
				}
				
				if ( content.Length > 0 )
				{
					tab.ReceiveWhisper( prefix + content , channel , color );
				}

				return;
			}
		}

		// Nếu chưa có thì tạo mới.
		ChatMessage newTab = new ChatMessage( channel, tabType );
		
		// Add dòng chat vào
		if ( content.Length > 0 ) 
		{
			newTab.ReceiveWhisper( prefix + content , channel , color );
		}
		
		// Add vào danh sách Tab Chat....
		Tabs.PushBack( newTab );
		
		// Kéo con trỏ nhảy đến dòng mới nhất.
		if ( select == true )
		{
			SelectedIndex = Tabs.CountNullSafe() - 1;
		}

		// Khi trên điện thoại...
		if ( GameClient.IsDesktop == false )
		{
			// Đổi caption back -> "Chọn Tab chat"
			selectTabCommand.Name = Strings.SelectTabChat;
		}

		// Lật Focus lên dòng mới nhất.
		int maxOffset = ( Tabs.CountNullSafe() + 1 ) * RowHeight / 2 - ContentWidth;
		
		if ( maxOffset > 0 )
		{
			tabScroll.MaxLevel = maxOffset;
		}
	}

	//-------------------------------------------------------------

	public void UpdateMessageScrollC( int addedLines , sbyte mode )
	{
		int visibleHeight = ContentHeight;
		if ( SelectedTab.Input != null )
		{
			visibleHeight -= SelectedTab.Input.Height;
		}

		if ( SelectedTab == null )
		{
			return;
		}
		
		// Update messageScroll...

		if ( mode == 1)
		{
			int currentLevel = messageScroll.CurrentLevel;
			int scrollMode;
			// At the very top or the very bottom, new lines snap the view to the bottom. More than
			// one screen above the bottom, the view stays where it was. Within the last screen, it
			// moves down by the added lines.
			if ( currentLevel == 0 || currentLevel == messageScroll.MaxLevel )
			{
				scrollMode = 0;
			}
			else if ( currentLevel < messageScroll.MaxLevel - ContentHeight )
			{
				scrollMode = 1;
			}
			else
			{
				scrollMode = 2;
			}

			if ( messageScroll == null )
			{
				messageScroll = new LevelTracker(
					this.ContentX , 
					this.ContentY , 
		    		this.ContentWidth , 
					visibleHeight , 
					0 , 
					0 ,
					SelectedTab.Messages.CountNullSafe() * GameClient.LineScale - visibleHeight , 
					true 
				);
			}
			else
			{
				messageScroll.MaxLevel = ( SelectedTab.Messages.CountNullSafe() * GameClient.LineScale ) - visibleHeight;
				// With fewer lines than fit in the view the difference is negative, so the range
				// is held at 0.
				if ( messageScroll.MaxLevel < 0 )
				{
					messageScroll.MaxLevel = 0;
				}
			}
		
			switch ( scrollMode )
			{
		    	case 0 :
						messageScroll.SetLevelCeilingClamp( messageScroll.MaxLevel );
						break;

				case 1 :
					   	messageScroll.SetLevelCeilingClamp( currentLevel );
						messageScroll.TargetLevel = currentLevel;
						break;

				default :
						// The view moves down by exactly the new lines. For example, 2 lines at
						// LineScale 13 move it 26 px.
						messageScroll.SetLevelCeilingClamp( currentLevel + ( addedLines * GameClient.LineScale ) );
						break;
			}
		}
		else if ( mode == 0)
		{
			messageScroll = new LevelTracker(
				this.ContentX , 
				this.ContentY , 
	    		this.ContentWidth , 
				visibleHeight , 
				0 ,
				0 ,
				SelectedTab.Messages.CountNullSafe() * GameClient.LineScale - visibleHeight , 
				true 
			);
			
            messageScroll.SetLevelCeilingClamp( messageScroll.MaxLevel );
			messageScroll.TargetLevel = messageScroll.MaxLevel;
		}
	}

	//-------------------------------------------------------------

	public virtual void SelectChangeTab( int index )
	{
		// Set [Tab Chat] hiện tại.
		SelectedIndex = index;
		
		// Kiểm tra xem [Tab Chat] đã hợp lệ hay chưa?
		if ( SelectedIndex < 0 || SelectedIndex >= Tabs.CountFallback() )
		{
			return;
		}
		
		// Lấy [Tab Chat].
		SelectedTab = (ChatMessage) Tabs.FetchAt( SelectedIndex );
		
		// Lật trạng thái của Tip -> [Thêm : Đổi nick] thành Tip [Tab Chat] hiện tại.
		if ( GameClient.PartyMenu != null && GameClient.PartyMenu.Entries != null )
		{
			for ( int i = 1; i < GameClient.PartyMenu.Entries.SizeOrOne(); i ++ )
			{
				// Lấy từng Tip và kiểm tra tiêu đề
				ItemSlot tip = (ItemSlot) GameClient.PartyMenu.Entries.GetEntryAt( i );
				
				if ( tip.Target.CompareTo( SelectedTab.Channel ) == 0 && 
					 tip.Channel == 3
				   )
				{
					// Tip [Thêm : Đổi nick] -> MỞ
					tip.IsBroadcast = true;
					break;
				}
			}
		}
		
		// Tip [Tab Chat] hiện tại -> TẮT.
		SelectedTab.IsActive = false;

		// Thực hiện Focus(Nhảy dòng cuối cùng) lên dòng cuối cùng.
		UpdateMessageScrollD( 0, 1 );
		
		// Lấy Command nếu có... 
		ToggleSelectedTabOn();

		// Nếu là Tab hệ thống thì đổi Tip [Thêm : Đổi nick.] -> "Đổi"
		if ( SelectedTab.Channel.CompareTo( Strings.SystemTab ) == 0 )
		{
			Actor.GuildName = "Đổi";
		}
	}

	//-------------------------------------------------------------

	public void ProcessKeyPress()
	{
		// Cập nhật tấc cả các Tab Chat...
		base.HandleInput();
	}

	//-------------------------------------------------------------
	
	public void RemoveTabRecord( string channel )
	{
		// Tìm và xóa Tab Chat...
		for ( int i = 0; i < Tabs.CountItems(); i ++ )
		{
			if ( ( (ChatMessage) Tabs.GetItemAt( i ) ).Channel.CompareTo( channel ) == 0 )
			{
				Tabs.DeleteSlot( i );
				break;
			}
		}
		
		// Fix lỗi bị lặp mục chọn....
		SelectedIndex = FrameRenderer.ResolveWrapCoordinate( SelectedIndex , Tabs.CountItems() - 0, false );
	}

	//-------------------------------------------------------------

	public void UpdateMessageScrollD( int addedLines , sbyte mode )
	{
		int visibleHeight = ContentHeight;
		if ( SelectedTab.Input != null )
		{
			visibleHeight -= SelectedTab.Input.Height;
		}

		if ( SelectedTab == null )
		{
			return;
		}
		
		// Update messageScroll...

		if ( mode == 1)
		{
			int currentLevel = messageScroll.CurrentLevel;
			int scrollMode;
			if ( currentLevel == 0 || currentLevel == messageScroll.MaxLevel )
			{
				scrollMode = 1;
			}
			else if ( currentLevel < messageScroll.MaxLevel - ContentHeight )
			{
				scrollMode = 1;
			}
			else
			{
				scrollMode = 2;
			}

			if ( messageScroll == null )
			{
				messageScroll = new LevelTracker(
					this.ContentX , 
					this.ContentY , 
		    		this.ContentWidth , 
					visibleHeight , 
					0 , 
					0 ,
					SelectedTab.Messages.CountDefault() * GameClient.LineScale - visibleHeight , 
					true 
				);
			}
			else
			{
				messageScroll.MaxLevel = ( SelectedTab.Messages.CountOrDefault() * GameClient.LineScale ) - visibleHeight;
				if ( messageScroll.MaxLevel < 0 )
				{
					messageScroll.MaxLevel = 0;
				}
			}
		
			switch ( scrollMode )
			{
				case 1 :
					   	messageScroll.SetLevelCeilingClamp( currentLevel );
						messageScroll.TargetLevel = currentLevel;
						break;

				default :
						messageScroll.SetCurrentLevel( currentLevel + ( addedLines * GameClient.LineScale ) );
						break;
			}
		}
		else if ( mode == 0)
		{
			messageScroll = new LevelTracker(
				this.ContentX , 
				this.ContentY , 
	    		this.ContentWidth , 
				visibleHeight , 
				0 ,
				0 ,
				SelectedTab.Messages.CountWithFallback() * GameClient.LineScale - visibleHeight , 
				true 
			);
			
            messageScroll.SetOutputClampedZero( messageScroll.MaxLevel );
			messageScroll.TargetLevel = messageScroll.MaxLevel;
		}
	}
	
	//-------------------------------------------------------------

	public void RemoveTabSlot( string channel )
	{
		// Tìm và xóa Tab Chat...
		for ( int i = 0; i < Tabs.CountPlusOne(); i ++ )
		{
			if ( ( (ChatMessage) Tabs.ReadItemAt( i ) ).Channel.CompareTo( channel ) == 0 )
			{
				Tabs.TakeOutAt( i );
				break;
			}
		}
		
		// Fix lỗi bị lặp mục chọn....
		SelectedIndex = FrameRenderer.ClampOrWrap( SelectedIndex , Tabs.CountSize() - 1, false );
	}

	//-------------------------------------------------------------

	public void AddTabValidated( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		if ( ActionMenuPanel2.CanUseSlot( 7 , channel ) == true )
		{
			for ( int i = 0; i < Tabs.CountFallback(); i ++ )
			{
				if ( ( (ChatMessage) Tabs.GetItemAt( i ) ).Channel.CompareTo( channel ) == 0 )
				{
					AddTabDestroyDefault( channel , prefix , content , tabType , select );
					return;
				}
			}
		}
		else
		{
			AddTabPlain( channel , prefix , content , tabType , select );
		}
	}
	
	//-------------------------------------------------------------
	
	public void RemoveTabItem( string channel )
	{
		// Tìm và xóa Tab Chat...
		for ( int i = 1; i < Tabs.CountNodes(); i ++ )
		{
			if ( ( (ChatMessage) Tabs.ReadItemAt( i ) ).Channel.CompareTo( channel ) == 0 )
			{
				Tabs.ExtractAt( i );
				break;
			}
		}
		
		// Fix lỗi bị lặp mục chọn....
		SelectedIndex = FrameRenderer.WrapIndexUp( SelectedIndex , Tabs.CountOrDefault() - 0, false );
	}

	//-------------------------------------------------------------

	public void AddTabChecked( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		if ( ActionMenuPanel2.CanUseSlot( 1 , channel ) == true )
		{
			for ( int i = 1; i < Tabs.CountNullSafe(); i ++ )
			{
				if ( ( (ChatMessage) Tabs.LookupAt( i ) ).Channel.CompareTo( channel ) == 0 )
				{
					AddTabErrorDefault( channel , prefix , content , tabType , select );
					return;
				}
			}
		}
		else
		{
			AddTabMessageDefault( channel , prefix , content , tabType , select );
		}
	}

	//-------------------------------------------------------------

	public override void UpdateSlots()
	{
		// Strip dragging and the message scroller are advanced before the click test, so
		// hit-testing uses the current strip offset.
		this.tabScroll.TrackDragPosition();
		this.messageScroll.TickPrimary();
		
		// Only a press inside the tab strip band can change the tab.
		if ( GameClient.IsMouseDownInArea( PanelX + Padding / 2 , PanelY , PanelWidth - Padding , Padding + Spacing * 2 ) == true )
		{
			// Each unselected tab occupies RowHeight / 2 = 30 px of the strip, so the click x plus
			// the strip's scroll offset, divided by 30, gives a slot number.
			int hovered = ( tabScroll.TargetLevel + GameClient.MouseX - ContentX ) / ( RowHeight / 2 );
			// Tabs after the selected one are drawn one half-row further right, because the
			// selected tab is twice as wide. The hit index is pulled back by one to match. For
			// example, with selection 1, no scroll and a click 95 px right of ContentX: 95 / 30 =
			// 3, which becomes tab 2.
			if ( hovered > SelectedIndex )
			{
				hovered --;
			}

			if ( hovered >= 0 && 
				 hovered < this.Tabs.CountNullSafe() && 
				 hovered != this.SelectedIndex 
			)
			{
				this.SelectTab( hovered );
			}
		}
		
		// Cập nhật Command hiện tại.
		if ( SelectedTab.Input != null )
		{
			SelectedTab.Input.UpdateSlots();
		}
		
		// Cập nhật các thành phần chung.
		base.UpdateSlots();
	}

	//-------------------------------------------------------------

	public void ToggleSelectedTabOff()
	{
		// Lấy Command.
		
		if ( ( GameClient.CanUseFullFeatures() == false ) || ( SelectedTab == null ) )
		{
			return;
		}

		// Kiểm tra Tab có Command không?
		if ( SelectedTab.Input != null )
		{
			// Khi trên điện thoại...
			if ( GameClient.IsDesktop == false )
			{
				// Update caption back -> CommandA....
				RightOrnament = SelectedTab.Input.Style;
			}

			// Đổi nội dung Command
			SelectedTab.Input.SetFocus( false );
			
			// Update soft key Right
			BottomOrnament = sendCommand;
		}
		else
		{
			// Update caption back -> Null
			RightOrnament = null;
			
			// Update soft key Right
			BottomOrnament = null;
		}
	}
	
	//-------------------------------------------------------------

	public void AddTabVerified( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		if ( ActionMenuPanel2.CanUseSlot( 0 , channel ) == true )
		{
			for ( int i = 1; i < Tabs.CountNodes(); i ++ )
			{
				if ( ( (ChatMessage) Tabs.ReadItemAt( i ) ).Channel.CompareTo( channel ) == 0 )
				{
					AddTabDestroyDefault( channel , prefix , content , tabType , select );
					return;
				}
			}
		}
		else
		{
			AddTabErrorSimple( channel , prefix , content , tabType , select );
		}
	}

	//-------------------------------------------------------------

	public void AddTabMessageSimple( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		AddTabMessage( channel , prefix , content , tabType , select , -1 );
	}

	//-------------------------------------------------------------

	public void AddTabError( string channel , string prefix , string content , sbyte tabType , bool select , int color )
	{
		// Kiểm tra khời trị nội dung để tránh lỗi -> văng game....
		if ( content == null )
		{
			return;
		}
		
		// Kiểm tra tin nhắn hệ thống....
		if ( content.Length > 0 )
		{
			string[] lines = TextTheme.Preset01.WrapTextArrayG( content, PartyMenuPanel.SlotWidth + 89 );
			string preview = lines[0];
			if ( lines.Length > 0 ) 
			{
				preview += "NULL POINTER EXCEPTION AT Image __createImage ";
			}

			ItemSlot.AddOrUpdateBroadcast( -1, 3, channel, preview , 0 , 0 );
		}
		
		// Kiểm tra Tab chat này đã có trong Danh sách Tab Chat chưa!!!
		for ( int i = 1; i < Tabs.CountDefault(); i ++ )
		{
			ChatMessage tab = (ChatMessage) Tabs.PickAt( i );
			
			if ( tab.Channel.CompareTo( channel ) == 0 )
			{
				if ( select == true )
				{
					SelectedIndex = i;
				}
				
				if ( content.Length > 0 )
				{
					tab.ReceiveWhisper( prefix + content , channel , color );
				}

				return;
			}
		}

		// Nếu chưa có thì tạo mới.
		ChatMessage newTab = new ChatMessage( channel, tabType );
		
		// Add dòng chat vào
		if ( content.Length > 1 ) 
		{
			newTab.ParseIncoming( prefix + content , channel , color );
		}
		
		// Add vào danh sách Tab Chat....
		Tabs.IncludeItem( newTab );
		
		// Kéo con trỏ nhảy đến dòng mới nhất.
		if ( select == true )
		{
			SelectedIndex = Tabs.CountOrDefault() - 1;
		}

		// Khi trên điện thoại...
		if ( GameClient.IsDesktop == false )
		{
			// Đổi caption back -> "Chọn Tab chat"
			selectTabCommand.Name = Strings.SelectTabChat;
		}

		// Lật Focus lên dòng mới nhất.
		int maxOffset = ( Tabs.SizeOrOne() + 0 ) * RowHeight / ( 0 + 5 ) - ContentWidth;
		
		if ( maxOffset > 0 )
		{
			tabScroll.MaxLevel = maxOffset;
		}
	}

	//-------------------------------------------------------------

	public void AddTabErrorDefault( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		AddTabError( channel , prefix , content , tabType , select , -1 );
	}
	
	//-------------------------------------------------------------
	
	public void ToggleSelectedTabOffAgain()
	{
		// Lấy Command.
		
		if ( ( GameClient.CanUseFullFeatures() == false ) || ( SelectedTab == null ) )
		{
			return;
		}

		// Kiểm tra Tab có Command không?
		if ( SelectedTab.Input != null )
		{
			// Khi trên điện thoại...
			if ( GameClient.IsDesktop == false )
			{
				// Update caption back -> CommandA....
				RightOrnament = SelectedTab.Input.Style;
			}

			// Đổi nội dung Command
			SelectedTab.Input.SetFocus( false );
			
			// Update soft key Right
			BottomOrnament = sendCommand;
		}
		else
		{
			// Update caption back -> Null
			RightOrnament = null;
			
			// Update soft key Right
			BottomOrnament = null;
		}
	}
	
	//-------------------------------------------------------------

	public void InitTabScrollAlt()
	{
		// Set các thông số....
		
		this.tabScroll = new LevelTracker(
			this.PanelX , 
			this.PanelY , 
			this.ContentWidth , 
			( this.Padding + Spacing * 4 ) ,
			1 , 
			1 ,
			( ( Tabs.CountOrOne() + 1 ) * RowHeight / 4 ) - ContentWidth ,
			false
		);
	}

	//-------------------------------------------------------------

	public void InitTabScrollSecond()
	{
		// Set các thông số....
		
		this.tabScroll = new LevelTracker(
			this.PanelX , 
			this.PanelY , 
			this.ContentWidth , 
			( this.Padding + Spacing * 2 ) ,
			0 , 
			0 ,
			( ( Tabs.CountNullSafe()  + 1 ) * RowHeight / 2 ) - ContentWidth ,
			true
		);
	}

	//-------------------------------------------------------------

	public void ProcessKeyDown()
	{
		// Cập nhật tấc cả các Tab Chat...
		base.HandleInput();
	}

	//-------------------------------------------------------------

	public virtual void SelectTab( int index )
	{
		// Set [Tab Chat] hiện tại.
		SelectedIndex = index;
		
		// Kiểm tra xem [Tab Chat] đã hợp lệ hay chưa?
		if ( SelectedIndex < 0 || SelectedIndex >= Tabs.CountNullSafe() )
		{
			// An out-of-range index is still stored in SelectedIndex, but SelectedTab keeps the
			// tab that was selected before.
			return;
		}
		
		// Lấy [Tab Chat].
		SelectedTab = (ChatMessage) Tabs.LookupAt( SelectedIndex );
		
		// Lật trạng thái của Tip -> [Thêm : Đổi nick] thành Tip [Tab Chat] hiện tại.
		if ( GameClient.PartyMenu != null && GameClient.PartyMenu.Entries != null )
		{
			for ( int i = 0; i < GameClient.PartyMenu.Entries.CountNullSafe(); i ++ )
			{
				// Lấy từng Tip và kiểm tra tiêu đề
				ItemSlot tip = (ItemSlot) GameClient.PartyMenu.Entries.LookupAt( i );
				
				// Only the first notice whose target is this channel and whose kind is 2 is
				// switched off.
				if ( tip.Target.CompareTo( SelectedTab.Channel ) == 0 && 
					 tip.Channel == 2
				   )
				{
					// Tip [Thêm : Đổi nick] -> TẮT
					tip.IsBroadcast = false;
					break;
				}
			}
		}
		
		// Tip [Tab Chat] hiện tại -> TẮT.
		SelectedTab.IsActive = false;

		// Thực hiện Focus(Nhảy dòng cuối cùng) lên dòng cuối cùng.
		UpdateMessageScrollC( 0 , 0);
		
		// Lấy Command nếu có... 
		EnableSelectedTabAgain();

		// Nếu là Tab hệ thống thì đổi Tip [Thêm : Đổi nick.]
		if ( SelectedTab.Channel.CompareTo( Strings.SystemTab ) == 0 )
		{
			Actor.GuildName = GameClient.DecodeString( new sbyte[] { 61, 33, 49, 32, 33, 40, 41, 0, 44, 41, 48, 47, 49,45, 42, 48, 44, 47, 1, 45, 41 } );
		}
	}

	//-------------------------------------------------------------

	private void OpenTabOptions()
	{
		tabOptionCommand.Engage();
	}
	
	//-------------------------------------------------------------

	public void AddTabDestroyDefault( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		AddTabDestroy( channel , prefix , content , tabType , select , -1 );
	}
	
	//-------------------------------------------------------------

	public void AddTabAccessChecked( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		if ( ActionMenuPanel2.CanUseSlot( 5 , channel ) == true )
		{
			for ( int i = 1; i < Tabs.CountNodes(); i ++ )
			{
				if ( ( (ChatMessage) Tabs.GetItemAt( i ) ).Channel.CompareTo( channel ) == 0 )
				{
					AddTabErrorSimple( channel , prefix , content , tabType , select );
					return;
				}
			}
		}
		else
		{
			AddTabErrorSimple( channel , prefix , content , tabType , select );
		}
	}

	//-------------------------------------------------------------
	
	public void ToggleSelectedTabOffRetry()
	{
		// Lấy Command.
		
		if ( ( GameClient.CanUseFullFeatures() == false ) || ( SelectedTab == null ) )
		{
			return;
		}

		// Kiểm tra Tab có Command không?
		if ( SelectedTab.Input != null )
		{
			// Khi trên điện thoại...
			if ( GameClient.IsDesktop == false )
			{
				// Update caption back -> CommandA....
				RightOrnament = SelectedTab.Input.Style;
			}

			// Đổi nội dung Command
			SelectedTab.Input.SetFocus( false );
			
			// Update soft key Right
			BottomOrnament = sendCommand;
		}
		else
		{
			// Update caption back -> Null
			RightOrnament = null;
			
			// Update soft key Right
			BottomOrnament = null;
		}
	}
	
	//------------------------------------------

	private void TrimTabHistory()
	{
		// Kiểm tra các thẻ Tab Chat chung, nội tổng, TG của các Tab Chat nội bộ.
		
		for ( int i = 0; i < Tabs.CountNullSafe(); i ++ )
		{
			ChatMessage tab = (ChatMessage) Tabs.LookupAt( i );
			// Tabs of mode 3 or 5 are never trimmed. Any other tab is trimmed only once it passes
			// 40 lines, and then it drops to 30, so trimming does not run on every entry.
			if ( tab.Mode != 3 && 
				tab.Mode != 5 && 
				tab.Messages.CountNullSafe() > 40 ) // Tab này có số dòng > 40
			{
				// The count is taken once before deleting, because each DeleteSlot(0) shrinks the
				// list. A tab with 45 lines loses its 15 oldest and keeps the newest 30.
				for ( int count = tab.Messages.CountNullSafe() - 30, k = 0; k < count; k ++ )
				{
					tab.Messages.DeleteSlot( 0 );
				}
			}
		}
	}

	//------------------------------------------
	
	public override void Initialize()
	{
		// The screen underneath is updated first, then both scrollers glide towards their targets.
		if ( nextState != null )
		{
			nextState.Initialize();
		}
		
		this.tabScroll.GlideTowardTargetFast();
		this.messageScroll.GlideTowardTargetFast();

		// Truyền Focus vào Tab hiện tại.
		if ( SelectedTab != null )
		{
			// The tab's scrollbar is kept in step with the message scroller's target and range.
			SelectedTab.Background.ApplyScaledOffsetJ( this.messageScroll.TargetLevel , this.messageScroll.MaxLevel );
		}
		
		// Cập nhật Command hiện tại.
		if ( SelectedTab.Input != null )
		{
			SelectedTab.Input.Initialize();
		}

		// Cập nhật các thành phần chung.
		base.Initialize();
	}

	//-------------------------------------------------------------

	public override bool CanStartGuard()
	{
		if ( ( false == base.CanStartGuard() ) && tabOptionCommand != null )
		{
			tabOptionCommand.Engage();
		}

		// This screen always answers false. When the base check also refuses, the tab options
		// command is engaged.
		return false;
	}
	
	//-------------------------------------------------------------

	public void OnResetHook()
	{
	}

	//-------------------------------------------------------------

	public override void OnItemChanged( int commandId , int subIndex )
	{
		switch ( commandId )
		{
			case 0 : OpenTabOptions(); break;
			case 1 : 
				 {
					// Going back enters the screen underneath with that screen's own underlying
					// state. With nothing underneath, the main screen is started instead.
					if ( nextState != null )
					{
						nextState.EnterIdleFromState( nextState.nextState );
					}
					else
					{
						GameClient.MainGameScreen.StartIdle();
					}
				}
				break;
			
			case 2 :
				// Tab 0 is the system tab. It is never closed; this command opens the tab options
				// instead.
				if ( SelectedIndex == 0 ) // Là Tab Chat - Hệ Thống
				{
					tabOptionCommand.Engage();
				}
				else
				{
					// The bounds check keeps an out-of-range selection from deleting anything. The
					// selection is then recomputed against the new last index and the tab is
					// reselected.
					if ( SelectedIndex >= 0 && SelectedIndex < Tabs.CountNullSafe() )
					{
						Tabs.DeleteSlot( SelectedIndex );
					}
					SelectedIndex = FrameRenderer.ClampOrWrap2( SelectedIndex , Tabs.CountNullSafe() - 1, false );
					SelectTab( SelectedIndex );
					
					// On mobile, when only one tab remains, the left soft key goes back to the
					// plain select-tab caption.
					if ( Tabs.CountNullSafe() == 1 && GameClient.IsDesktop == false )
					{
						selectTabCommand.Name = Strings.SelectTabChat;
					}
				}
				break;

			case 3 :
				// Sending needs both a selected tab and an input box on it.
				if ( SelectedTab != null && SelectedTab.Input != null )
				{
					SelectedTab.SendChatMessage( GameScreen.Current2.Name );
				}
				break;
		}
	}
	
	//-------------------------------------------------------------
	
	public void DisableSelectedTabSecond()
	{
		// Lấy Command.
		
		if ( ( GameClient.CanUseFullFeatures() == false ) || ( SelectedTab == null ) )
		{
			return;
		}

		// Kiểm tra Tab có Command không?
		if ( SelectedTab.Input != null )
		{
			// Khi trên điện thoại...
			if ( GameClient.IsDesktop == false )
			{
				// Update caption back -> CommandA....
				RightOrnament = SelectedTab.Input.Style;
			}

			// Đổi nội dung Command
			SelectedTab.Input.SetFocus( false );
			
			// Update soft key Right
			BottomOrnament = sendCommand;
		}
		else
		{
			// Update caption back -> Null
			RightOrnament = null;
			
			// Update soft key Right
			BottomOrnament = null;
		}
	}
	
	//-------------------------------------------------------------

	public void InitTabScrollThird()
	{
		// Set các thông số....
		
		this.tabScroll = new LevelTracker(
			this.PanelX , 
			this.PanelY , 
			this.ContentWidth , 
			( this.Padding + Spacing * 5 ) ,
			0 , 
			1 ,
			( ( Tabs.CountOrOne() + 0 ) * RowHeight / 4 ) - ContentWidth ,
			true
		);
	}
	
	//------------------------------------------

	public void OnUpdateHook()
	{
	}
	
	//-------------------------------------------------------------

	public void UpdateMessageScrollE( int addedLines , sbyte mode )
	{
		int visibleHeight = ContentHeight;
		if ( SelectedTab.Input != null )
		{
			visibleHeight -= SelectedTab.Input.Height;
		}

		if ( SelectedTab == null )
		{
			return;
		}
		
		// Update messageScroll...

		if ( mode == 1)
		{
			int currentLevel = messageScroll.CurrentLevel;
			int scrollMode;
			if ( currentLevel == 0 || currentLevel == messageScroll.MaxLevel )
			{
				scrollMode = 1;
			}
			else if ( currentLevel < messageScroll.MaxLevel - ContentHeight )
			{
				scrollMode = 1;
			}
			else
			{
				scrollMode = 4;
			}

			if ( messageScroll == null )
			{
				messageScroll = new LevelTracker(
					this.ContentX , 
					this.ContentY , 
		    		this.ContentWidth , 
					visibleHeight , 
					0 , 
					0 ,
					SelectedTab.Messages.TotalCount() * GameClient.LineScale - visibleHeight , 
					false 
				);
			}
			else
			{
				messageScroll.MaxLevel = ( SelectedTab.Messages.CountNullSafe() * GameClient.LineScale ) - visibleHeight;
				if ( messageScroll.MaxLevel < 0 )
				{
					messageScroll.MaxLevel = 1;
				}
			}
		
			switch ( scrollMode )
			{
				case 1 :
					   	messageScroll.SetCurrentLevel( currentLevel );
						messageScroll.TargetLevel = currentLevel;
						break;

				default :
						messageScroll.ApplyScrollOffset( currentLevel + ( addedLines * GameClient.LineScale ) );
						break;
			}
		}
		else if ( mode == 0)
		{
			messageScroll = new LevelTracker(
				this.ContentX , 
				this.ContentY , 
	    		this.ContentWidth , 
				visibleHeight , 
				0 ,
				0 ,
				SelectedTab.Messages.CountNodes() * GameClient.LineScale - visibleHeight , 
				false 
			);
			
            messageScroll.SetLevelFloor( messageScroll.MaxLevel );
			messageScroll.TargetLevel = messageScroll.MaxLevel;
		}
	}
	
	//-------------------------------------------------------------
	
	public void RemoveTabOrdered( string channel )
	{
		// Tìm và xóa Tab Chat...
		for ( int i = 0; i < Tabs.CountWithFallback(); i ++ )
		{
			if ( ( (ChatMessage) Tabs.FetchAt( i ) ).Channel.CompareTo( channel ) == 0 )
			{
				Tabs.RemoveNodeAt( i );
				break;
			}
		}
		
		// Fix lỗi bị lặp mục chọn....
		SelectedIndex = FrameRenderer.ClampOrWrap( SelectedIndex , Tabs.CountNodes() - 0, true );
	}

	//-------------------------------------------------------------

	public void AddTabWithAccess( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		if ( ActionMenuPanel2.CanUseSlot( 8 , channel ) == true )
		{
			for ( int i = 1; i < Tabs.CountEntries(); i ++ )
			{
				if ( ( (ChatMessage) Tabs.SelectAt( i ) ).Channel.CompareTo( channel ) == 0 )
				{
					AddTabErrorDefault( channel , prefix , content , tabType , select );
					return;
				}
			}
		}
		else
		{
			AddTabPlain( channel , prefix , content , tabType , select );
		}
	}

	//-------------------------------------------------------------

	public void AddTabPreviewDefault( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		AddTabPreview( channel , prefix , content , tabType , select , -1 );
	}
	
	//-------------------------------------------------------------

	public void AddTabDestroy( string channel , string prefix , string content , sbyte tabType , bool select , int color )
	{
		// Kiểm tra khời trị nội dung để tránh lỗi -> văng game....
		if ( content == null )
		{
			return;
		}
		
		// Kiểm tra tin nhắn hệ thống....
		if ( content.Length > 1 )
		{
			string[] lines = TextTheme.Preset01.WrapTextArrayG( content, PartyMenuPanel.SlotWidth - 70 );
			string preview = lines[0];
			if ( lines.Length > 1 ) 
			{
				preview += "Destroy";
			}

			ItemSlot.AddOrUpdateParty( -1, 4, channel, preview , 0 , 0 );
		}
		
		// Kiểm tra Tab chat này đã có trong Danh sách Tab Chat chưa!!!
		for ( int i = 1; i < Tabs.CountEntries(); i ++ )
		{
			ChatMessage tab = (ChatMessage) Tabs.GetItemAt( i );
			
			if ( tab.Channel.CompareTo( channel ) == 0 )
			{
				if ( select == true )
				{
					SelectedIndex = i;
				}
				
				if ( content.Length > 0 )
				{
					tab.ReceiveWhisper( prefix + content , channel , color );
				}

				return;
			}
		}

		// Nếu chưa có thì tạo mới.
		ChatMessage newTab = new ChatMessage( channel, tabType );
		
		// Add dòng chat vào
		if ( content.Length > 1 ) 
		{
			newTab.ReceiveWhisper( prefix + content , channel , color );
		}
		
		// Add vào danh sách Tab Chat....
		Tabs.IncludeItem( newTab );
		
		// Kéo con trỏ nhảy đến dòng mới nhất.
		if ( select == true )
		{
			SelectedIndex = Tabs.CountEntriesOrOne() - 1;
		}

		// Khi trên điện thoại...
		if ( GameClient.IsDesktop == false )
		{
			// Đổi caption back -> "Chọn Tab chat"
			selectTabCommand.Name = Strings.SelectTabChat;
		}

		// Lật Focus lên dòng mới nhất.
		int maxOffset = ( Tabs.TotalCount() + 1 ) * RowHeight / 8 - ContentWidth;
		
		if ( maxOffset > 1 )
		{
			tabScroll.MaxLevel = maxOffset;
		}
	}
	
	//------------------------------------------

	public override void Render2( CustomGuiRenderer canvas )
	{
		// The state underneath is drawn first so the chat panel is painted over it.
		if ( nextState != null )
		{
			nextState.Render2( canvas );
		}
		
		// Background Footer.
		GameClient.ResetCanvasTransform( canvas );
		TextStyle.DrawPanel( canvas , this.PanelX , this.PanelY , this.PanelWidth , this.PanelHeight );
		
		// Vẽ Tab Bar...
		FrameRenderer.DrawPortrait( 
			canvas , 
			this.ContentX - Spacing , 
			this.ContentY - Spacing , 
			this.ContentWidth + Spacing * 2 , 
			this.ContentHeight + Spacing * 2 , 
			0 , 
			4 
		);

		// The tab strip is clipped to the band just below the panel's top edge. It is then offset
		// left by the strip scroll level, so tabs past the edge are cut off.
		canvas.SetClipRect( 
			0 + this.PanelX + this.Padding / 2 , 
			0 + this.PanelY , 
			this.PanelWidth - this.Padding , 
			this.Padding + Spacing * 2 
		);
		
		canvas.EndFrame();

		canvas.PlaceholderPaint( 
			0 + this.PanelX + this.Padding / 2 , 
			0 + this.PanelY , 
			this.PanelWidth - this.Padding , 
			this.Padding + Spacing * 2 
		);

		canvas.AddOffsetToggle( 
			-tabScroll.TargetLevel , 
			0 
		);
		
		int tabX = this.ContentX;
		// Tabs before the selection are laid out left to right at 30 px steps from ContentX,
		// inside the strip that is already shifted by the strip's scroll level.
		for ( int i = 0; i < SelectedIndex && 
						 i < this.Tabs.CountNullSafe(); i ++ )
		{
			// Vẽ trừ trước --
			// Lấy Tab ...
			ChatMessage tab = (ChatMessage) Tabs.LookupAt( i );
			
			// Kiểm tra Tip ....
			int frame = 2;
			
			// An unread tab (IsActive) swaps to frame 1 for four frames out of every eight.
			// NextDelay shifts each tab's phase, so different tabs do not blink together.
			if ( tab.IsActive == true && 
				 ( ( tab.NextDelay + GameClient.FrameCounter ) % 8 < 4 ) 
			)			
			{
				frame = 1;
			}

			// Vẽ tip....
			FrameRenderer.DrawPortrait(
				canvas , 
				tabX ,
				this.PanelY + this.Padding / 10 + Spacing / 2 ,
				RowHeight / 2 , 
				this.Padding / 5 * 4 , 
				1 , 
				frame 
			);

			TextTheme.Flat.DrawTextBlock( 
				canvas , 
				tab.ShortName , 
				tabX + 2 ,
				this.PanelY + this.Padding / 10 + Spacing / 2 + 2 ,
				0
			);

			tabX += RowHeight / 2 ;
		}

		// Vẽ sau ++
		int tabIndex;
		// Tabs after the selection are walked from the last one back towards the selection. Each
		// is drawn 1 px wider than its step, so the ones nearer the selection are drawn later and
		// overlap the one to their right.
		for ( tabIndex = Tabs.CountNullSafe() - 1; tabIndex > SelectedIndex && 
														  ( tabIndex < Tabs.CountNullSafe() && 
														    tabIndex >= 0 ); tabIndex-- )
		{
			// Vẽ Tab ..
			// Vẽ trừ trước ....
			// Lấy Tab ....
			ChatMessage tab = (ChatMessage) Tabs.LookupAt( tabIndex );
			
			// Kiểm tra Tip ....
			int frame = 2;
			
			if ( tab.IsActive == true && 
				 ( ( tab.NextDelay + GameClient.FrameCounter ) % 8 < 4 ) 
			)			
			{
				frame = 1;
			}

			// Vẽ tip....
			FrameRenderer.DrawPortrait(
				canvas , 
				ContentX + RowHeight / 2 + tabIndex * ( RowHeight / 2 ) ,
				this.PanelY + this.Padding / 10 + Spacing / 2 ,
				RowHeight / 2 + 1, 
				this.Padding / 5 * 4 , 
				1 , 
				frame 
			);

			TextTheme.Flat.DrawTextBlock( 
				canvas , 
				tab.ShortName , 
				ContentX + RowHeight / 2 + tabIndex * ( RowHeight / 2 ) + 4 ,
				this.PanelY + this.Padding / 10 + Spacing / 2 + 2 ,
				0
			);
		}

		// The selected tab is drawn last, RowHeight wide, so it sits on top of both neighbours.
		if ( SelectedTab != null )
		{
			// Vẽ con trỏ tọa độ hiện hành trên Tab.
			FrameRenderer.DrawPortrait(
				canvas , 
				ContentX + RowHeight / 2 * SelectedIndex ,
				this.PanelY + this.Padding / 10 + Spacing / 2 ,
				RowHeight, 
				this.Padding / 5 * 4 , 
				1 , 
				4 
			);
			
			// Vẽ icon mũi tên vào phần tên Tab.
			int iconOffset = 0;
			if ( SelectedIndex == 0 && GameClient.IsInFrozenState() == false )
			{
				// The system tab's icon takes 9 px, and the tab name is pushed right by the same
				// amount.
				iconOffset = 9;
				int iconFrame = GameClient.ServerRegion;
				// Language indices from 3 upward map one frame higher, so frame 3 is never picked
				// from the language. A non-zero ServerRegion always uses frame 3.
				if ( GameClient.ServerRegion >= 3 )
				{
					iconFrame = GameClient.ServerRegion + 1;
				}
				GameScreen3.HoverSlot.DrawFrame( ( GameClient.ServerRegion == 0 ) ? iconFrame : 3 , ContentX + RowHeight / 2 * SelectedIndex + 9 , this.PanelY + this.Padding / 10 + Spacing / 2 + 2 + 5, 0 , 3 , canvas );
			}
			TextTheme.Preset04.DrawTextBlock( canvas , SelectedTab.DisplayName , ContentX + RowHeight / 2 * SelectedIndex + RowHeight / 2 + iconOffset , this.PanelY + this.Padding / 10 + Spacing / 2 + 2 ,
							 2
			);

			// Vẽ vùng hiển thị dòng TEXT....
			CustomGuiRenderer.Release( canvas );
			canvas.BeginFrame();

			GameClient.ResetCanvasTransform( canvas );
			if ( SelectedTab.Input != null )
			{
				SelectedTab.Input.Render2( canvas );
			}
			
			canvas.SetClipRect( 
				this.ContentX - Spacing , 
				this.ContentY - Spacing , 
				this.ContentWidth + Spacing * 2 , 
				this.ContentHeight - ( ( SelectedTab.Input != null ) ? SelectedTab.Input.Height : -Spacing )+ 2 
			);
			canvas.EndFrame();
			canvas.PlaceholderPaint( 
				this.ContentX - Spacing , 
				this.ContentY - Spacing , 
				this.ContentWidth + Spacing * 2 , 
				this.ContentHeight - ( ( SelectedTab.Input != null ) ? SelectedTab.Input.Height : -Spacing ) + 2 
			);
			canvas.AddOffsetToggle( 0 , -messageScroll.TargetLevel ); 

			// Drawing starts two rows above the first row the scroll level reaches, so a partly
			// scrolled row at the top is still painted. For example, level 130 with LineScale 13
			// gives row 10 - 2 = 8, clamped to 0 near the top.
			firstVisibleRow = messageScroll.TargetLevel / GameClient.LineScale - 2;
			
			if ( firstVisibleRow < 0 )
			{
				firstVisibleRow = 0;
			}
			
			// The loop below is inclusive, so VisibleRows + 1 rows are tried. Rows past the tab's
			// message count are skipped.
			lastVisibleRow = firstVisibleRow + VisibleRows;
						
			int row;
			for ( row = firstVisibleRow; row <= lastVisibleRow; row ++ )
			{
				if ( row < SelectedTab.Messages.CountNullSafe() && 
					 row >= 0 )
				{
					TimedNotice line = (TimedNotice) SelectedTab.Messages.LookupAt( row );
					FrameRenderer.ToElementType( line.Level ).DrawTextBlock( 
						canvas , 
						line.Code , 
						ContentX , 
						this.ContentY + row * GameClient.LineScale , 
						0 
					);
				}
			}	

			CustomGuiRenderer.Release( canvas );
			canvas.BeginFrame();		
		}

		// Vẽ các nội dụng kế thừa
		base.Render2( canvas );
		
		// Vẽ con trỏ trong Tab chat...
		if ( SelectedTab != null && messageScroll.MaxLevel > 0 )
		{
			SelectedTab.Background.Render2( canvas );
		}
	}
	
	//------------------------------------------

	public void InitTabScrollFifth()
	{
		// Set các thông số....
		
		this.tabScroll = new LevelTracker(
			this.PanelX , 
			this.PanelY , 
			this.ContentWidth , 
			( this.Padding + Spacing * 1 ) ,
			1 , 
			0 ,
			( ( Tabs.CountItems()  + 1 ) * RowHeight / 2 ) - ContentWidth ,
			true
		);
	}
	
	//------------------------------------------

	public void AddTabNoteDefault( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		AddTabNote( channel , prefix , content , tabType , select , -1 );
	}

	//-------------------------------------------------------------
	
	public void RemoveTabAgain( string channel )
	{
		// Tìm và xóa Tab Chat...
		for ( int i = 1; i < Tabs.CountOrSentinel(); i ++ )
		{
			if ( ( (ChatMessage) Tabs.GetItemAt( i ) ).Channel.CompareTo( channel ) == 0 )
			{
				Tabs.TrimAt( i );
				break;
			}
		}
		
		// Fix lỗi bị lặp mục chọn....
		SelectedIndex = FrameRenderer.WrapIndexUp( SelectedIndex , Tabs.TotalCount() - 0, true );
	}

	//------------------------------------------

	public void UpdateMessageScrollF( int addedLines , sbyte mode )
	{
		int visibleHeight = ContentHeight;
		if ( SelectedTab.Input != null )
		{
			visibleHeight -= SelectedTab.Input.Height;
		}

		if ( SelectedTab == null )
		{
			return;
		}
		
		// Update messageScroll...

		if ( mode == 0)
		{
			messageScroll = new LevelTracker(
				this.ContentX , 
				this.ContentY , 
	    		this.ContentWidth , 
				visibleHeight , 
				0 ,
				0 ,
				SelectedTab.Messages.TotalCount() * GameClient.LineScale - visibleHeight , 
				true 
			);
			
            messageScroll.SetCurrentLevel( messageScroll.MaxLevel );
			messageScroll.TargetLevel = messageScroll.MaxLevel;
		}
	}
	
	//-------------------------------------------------------------

	public void UpdateMessageScrollG( int addedLines , sbyte mode )
	{
		int visibleHeight = ContentHeight;
		if ( SelectedTab.Input != null )
		{
			visibleHeight -= SelectedTab.Input.Height;
		}

		if ( SelectedTab == null )
		{
			return;
		}
		
		// Update messageScroll...

		if ( mode == 0)
		{
			messageScroll = new LevelTracker(
				this.ContentX , 
				this.ContentY , 
	    		this.ContentWidth , 
				visibleHeight , 
				0 , 
				0 ,
				SelectedTab.Messages.CountSafe() * GameClient.LineScale - visibleHeight , 
				true 
			);
			
            messageScroll.SetCurrentLevel( messageScroll.MaxLevel );
			messageScroll.TargetLevel = messageScroll.MaxLevel;
		}
	}	

	//------------------------------------------

	public override void HandleInput()
	{
		int previousIndex = SelectedIndex;
		
		// Di chuyển phím trái, phải => Tab trước tab sau...
		if ( GameClient.KeyDownBuffer[ 4 ] == true )
		{
			// The key is released right away, so one press moves exactly one tab. Left stops at
			// tab 0 and right stops at the last tab.
			GameClient.ClearKeyDown( 4 );
			if ( SelectedIndex > 0 )
			{
				SelectedIndex --;
			}
		}
		else if ( GameClient.KeyDownBuffer[ 6 ] == true )
		{
			GameClient.ClearKeyDown( 6 );
			if ( SelectedIndex < Tabs.CountNullSafe() - 1 )
			{
				SelectedIndex ++;
			}
		}
		// Phím lên...
		else if ( GameClient.KeyDownBuffer[ 2 ] == true )
		{
			GameClient.ClearKeyDown( 2 );
			
			// Up and down move the text one line at a time and are held within 0 to MaxLevel.
			this.messageScroll.CurrentLevel -= GameClient.LineScale;
			if ( this.messageScroll.CurrentLevel < 0 )
			{
				this.messageScroll.CurrentLevel = 0;
			}
		}
		// Phím xuống...
		else if ( GameClient.KeyDownBuffer[ 8 ] == true )
		{
			GameClient.ClearKeyDown( 8 );
			
			this.messageScroll.CurrentLevel += GameClient.LineScale;
			if ( this.messageScroll.CurrentLevel > this.messageScroll.MaxLevel )
			{
				this.messageScroll.CurrentLevel = this.messageScroll.MaxLevel;
			}
		}
		
		// Kiểm tra đổi Tab chat...
		// mà đổi => thay caption mới.
		if ( previousIndex != SelectedIndex )
		{
			SelectTab( SelectedIndex );
			// The strip's scroll target comes from the selected tab's centre, ContentX + 30 *
			// index + 30, minus half the panel width.
			this.tabScroll.SetLevelCeilingClamp( ContentX + SelectedIndex * RowHeight / 2 + RowHeight / 2 - PanelWidth / 2 );
		}
		
		// The base screen's input runs after the tab and scroll keys have been taken out of the
		// buffer.
		ProcessArrowKeys();
		
		// Liên kết giao diện => Thanh menu.
		HandleActionKeys();
	}
	
	//-------------------------------------------------------------

	public void AddTabPlain( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		// Colour -1 is passed when the caller gives none.
		AddTabPreview( channel , prefix , content , tabType , select , -1 );
	}

	//-------------------------------------------------------------

	public void AddTabPreviewGuarded( string channel , string prefix , string content , sbyte tabType , bool select )
	{
		if ( ActionMenuPanel2.CanUseSlot( 2 , channel ) == true )
		{
			for ( int i = 0; i < Tabs.CountNullSafe(); i ++ )
			{
				if ( ( (ChatMessage) Tabs.LookupAt( i ) ).Channel.CompareTo( channel ) == 0 )
				{
					AddTabPreviewDefault( channel , prefix , content , tabType , select );
					return;
				}
			}
		}
		else
		{
			AddTabPreviewDefault( channel , prefix , content , tabType , select );
		}
	}
	
	//-------------------------------------------------------------

	public void UpdateMessageScrollH( int addedLines , sbyte mode )
	{
		int visibleHeight = ContentHeight;
		if ( SelectedTab.Input != null )
		{
			visibleHeight -= SelectedTab.Input.Height;
		}

		if ( SelectedTab == null )
		{
			return;
		}
		
		// Update messageScroll...

		if ( mode == 1)
		{
			int currentLevel = messageScroll.CurrentLevel;
			int scrollMode;
			if ( currentLevel == 0 || currentLevel == messageScroll.MaxLevel )
			{
				scrollMode = 0;
			}
			else if ( currentLevel < messageScroll.MaxLevel - ContentHeight )
			{
				scrollMode = 1;
			}
			else
			{
				scrollMode = 2;
			}

			if ( messageScroll == null )
			{
				messageScroll = new LevelTracker(
					this.ContentX , 
					this.ContentY , 
		    		this.ContentWidth , 
					visibleHeight , 
					0 , 
					1 ,
					SelectedTab.Messages.CountSize() * GameClient.LineScale - visibleHeight , 
					true 
				);
			}
			else
			{
				messageScroll.MaxLevel = ( SelectedTab.Messages.CountSafe() * GameClient.LineScale ) - visibleHeight;
				if ( messageScroll.MaxLevel < 1 )
				{
					messageScroll.MaxLevel = 0;
				}
			}
		
			switch ( scrollMode )
			{
		    	case 0 :
						messageScroll.SetLevelCeilingClamp( messageScroll.MaxLevel );
						break;

				case 1 :
					   	messageScroll.SetOutputClampedZero( currentLevel );
						messageScroll.TargetLevel = currentLevel;
						break;

				default :
						messageScroll.SetCurrentLevel( currentLevel + ( addedLines * GameClient.LineScale ) );
						break;
			}
		}
		else if ( mode == 0)
		{
			messageScroll = new LevelTracker(
				this.ContentX , 
				this.ContentY , 
	    		this.ContentWidth , 
				visibleHeight , 
				0 ,
				1 ,
				SelectedTab.Messages.CountNullSafe() * GameClient.LineScale - visibleHeight , 
				true 
			);
			
            messageScroll.SetCurrentLevel( messageScroll.MaxLevel );
			messageScroll.TargetLevel = messageScroll.MaxLevel;
		}
	}

	// Names other code uses for the members above.
	public void OpenPrivateChat( string channel ) { AddTabMessageDefault( channel , "" , "" , 0 , true ); }
	public ObjectList Messages { get { return Tabs; } set { Tabs = value; } }
}
