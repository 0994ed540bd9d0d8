/*
 * Holds the client's display text as public static string and string-array fields. They start out
 * null and get their values only when LoadDefaultTexts runs. That method is a flat run of
 * assignments from literals, and none of them reads another field, so their order carries no
 * meaning. Calling it again swaps in new strings and newly allocated arrays. Other code reads the
 * fields directly (ShopTab takes its button captions from here), so the table must be loaded
 * before such a page is built; ServerTexts is not set by that method.
 */
using System;

// The client's text table: every label, button, message and dialog text.
// LoadDefaultTexts() fills it at start-up (GameClient); ServerTexts comes from the server.
public static class Strings
{
	/// <summary>
	/// The fields are plain mutable statics, not readonly or const. Any code can overwrite a single
	/// entry at run time, and whatever it writes stays until LoadDefaultTexts runs again. A read
	/// made before that method has run sees null.
	/// </summary>
	public static string EnterAmountPrompt;
	public static string ItemsCaption;
	public static string AddPointsButtonLabel;
	public static string SettingChangedNotice;
	public static string YourBetLabel;
	public static string StatsSectionHeader;
	public static string TurnedOffMessage;
	/// <summary>
	/// After loading, this array has nine entries. Indices 0 to 2 are empty strings and index n
	/// from 3 to 8 reads "Option (n-2)", so index 3 gives "Option 1" and index 8 gives "Option 6".
	/// Any index above 8 throws IndexOutOfRangeException.
	/// </summary>
	public static string[] NumberedOptionLabels;
	public static string ReadyToLevelUpText;
	public static string TypeMessageHereHint;
	public static string DialogCloseLabel;
	/// <summary>
	/// The loaded value ends in a colon and a space, so a number can be appended directly. For
	/// example, "Health: " + 120 builds "Health: 120" with no extra separator.
	/// </summary>
	public static string HealthPrefix;
	public static string SkillUpgradeTitle;
	public static string ChooseActionTitle;
	public static string NextPageButtonLabel;
	public static string Accept;
	public static string AcceptCaption;
	public static string AcceptQuest;
	public static string AcceptText;
	public static string AccountHint;
	public static string AccountLabel;
	public static string ActionButtonLabel;
	public static string ActionButtonText;
	public static string ActionCaption;
	public static string ActionLabel;
	public static string ActionPromptOne;
	public static string ActionPromptTwo;
	public static string ActionRowLabel;
	public static string ActionText;
	public static string ActorSearchLabel;
	public static string AddPointText;
	public static string AgilityCaption;
	public static string AgilityText;
	public static string AlertLabel;
	public static string AlertPrompt;
	public static string AlertSender;
	public static string AlertText;
	public static string AllTargets;
	public static string AlreadyMaxed;
	public static string AlternateNotice;
	public static string AnnouncementPrefix;
	public static string AreaLabel;
	public static string ArmyTitle;
	public static string ArrivedAt;
	public static string ArrowLabel;
	public static string AttackLabel;
	/// <summary>
	/// This array is indexed from 1: entry 0 is empty and entry k (1 to 5) reads "Attack power k!".
	/// The loaded array has six entries, so any index above 5 throws.
	/// </summary>
	public static string[] AttackPowerNames;
	/// <summary>
	/// The eight loaded names are lower-case words in a fixed order. Their order differs from
	/// PointStatNames, which puts vitality third where this array puts intelligence third, so an
	/// index into one does not pick the same stat in the other.
	/// </summary>
	public static string[] AttributeNames;
	public static string AutoAttackUnavailable;
	public static string AutoBuyLabel;
	public static string AutoPathLabel;
	public static string AutoPlayLabel;
	public static string AutoPotionModeLabel;
	/// <summary>
	/// The loaded array has four entries. The first two end in a trailing space and read as
	/// lead-ins for a threshold appended after them, so "Use an HP potion below " + "30%" gives
	/// "Use an HP potion below 30%". The last two are complete sentences describing the two
	/// potion-picking modes.
	/// </summary>
	public static string[] AutoPotionTexts;
	public static string AutoPotionTitle;
	public static string AutoSkillLabel;
	public static string AutoTradeLabel;
	public static string AutoUpgradeStopped;
	public static string AutoUpgradeStoppedSuffix;
	public static string Available;
	public static string AvailableLabel;
	public static string AvatarLabel;
	public static string AutoSearchOffMessage;
	/// <summary>
	/// Entry 0 of the loaded array is empty and entry k (1 to 5) names tier k. It holds the same
	/// text as TierNames but is a separate array, so changing an element of one leaves the other
	/// untouched.
	/// </summary>
	public static string[] TierOnlyTexts;
	/// <summary>
	/// Seven hints are loaded. The last one, index 6, is the only one that says the final area has
	/// been reached, so a caller indexing by area progress must keep its index within 0 to 6.
	/// </summary>
	public static string[] NextAreaHints;
	public static string LogOutQuestion;
	public static string ChooseOptionTitle;
	public static string UseButtonLabel;
	public static string FirstSlotEmptyMessage;
	public static string BonusPrefix;
	public static string ExitGameQuestion;
	public static string AddPointPrefix;
	public static string DeclineLabel;
	public static string OptionsButtonLabel;
	public static string Back;
	public static string BackCaption;
	public static string BackLabel;
	public static string BackText;
	public static string BackgroundCaption;
	public static string BackgroundDestroy;
	public static string BackgroundError;
	public static string BackgroundLabel;
	public static string BackgroundNote;
	public static string BackgroundPath;
	public static string BackgroundPercent;
	public static string BackgroundPlain;
	public static string BackgroundPreview;
	public static string BackgroundSky;
	public static string BackgroundText;
	public static string BagFull;
	public static string BannerCaption;
	public static string BannerText;
	public static string BarLabel;
	/// <summary>
	/// The nine loaded reasons each start with a space and end with " at ", so they are middle
	/// pieces. Something goes in front of the text (it starts mid-sentence) and something is
	/// appended after the final " at ".
	/// </summary>
	public static string[] BlockReasons;
	public static string Body;
	public static string BonusLabel;
	public static string BothActiveText;
	public static string BottomCaption;
	public static string BottomLabel;
	public static string BottomText;
	public static string BoundCaption;
	public static string BubblesLabel;
	public static string BuildLabel;
	public static string ButtonCaption;
	/// <summary>
	/// Entry 0 of the loaded array is empty and entries 1 to 3 read "Choice 1" to "Choice 3".
	/// Indexing therefore starts at 1 and the highest valid index is 3.
	/// </summary>
	public static string[] ButtonNames;
	/// <summary>
	/// ShopTab reads this field when it builds the button captions of a new shop page. Text loaded
	/// or changed here after a page is built is picked up only by the next page.
	/// </summary>
	public static string BuyLabel;
	public static string PlayersLabel;
	public static string EnterMoneyPrompt;
	public static string InventoryLabel;
	public static string EnterDungeonLabel;
	public static string ProgressPrefix;
	public static string DialogConfirmLabel;
	public static string AutoPlayStoppedMessage;
	public static string AuctionEndedLabel;
	/// <summary>
	/// Six stone names are loaded, for indices 0 to 5, and they follow the pattern "Stone n" with n
	/// = index + 1.
	/// </summary>
	public static string[] StoneNames;
	public static string EnterQuantityPrompt;
	public static string ItemsFoundPrefix;
	public static string EnterBetPrompt;
	public static string RankingTitle;
	public static string YouLabel;
	public static string RefreshButtonLabel;
	public static string PrivateChannelName;
	public static string UseCaption;
	/// <summary>
	/// Cancel and the seven Cancel... fields that follow hold equal text once loaded, but each is
	/// its own field. Overwriting one at run time does not change what the others return, so a
	/// caller keeps the wording it reads from its own field.
	/// </summary>
	public static string Cancel;
	public static string CancelButtonLabel;
	public static string CancelCaption;
	public static string CancelLabel;
	public static string CancelOptionCaption;
	public static string CancelOptionLabel;
	public static string CancelOptionText;
	public static string CancelText;
	public static string CapacityLabel;
	public static string CaptionLabel;
	public static string ChanceLabel;
	public static string ChangeRank;
	public static string ChangeRole;
	public static string ChangeText;
	public static string ChannelOther;
	public static string ChannelParty;
	public static string ChannelPrivate;
	public static string ChannelTabTitle;
	public static string ChannelWorld;
	public static string Chat;
	public static string ChatKey;
	public static string ChatLabel;
	public static string ChatPrompt;
	public static string ChatTabText;
	public static string ChatTabTitle;
	public static string QuickChatLabel;
	public static string ChooseLabel;
	public static string ChooseQuantityLabel;
	public static string ClaimLabel;
	public static string ClaimedLabel;
	public static string Clan;
	public static string ClanInventoryTitle;
	public static string ClanLabel;
	public static string ClanSender;
	/// <summary>
	/// Six prefixes are loaded, each ending in ": ", so a value appended after any of them reads as
	/// "Label: value".
	/// </summary>
	public static string[] ClanStatLabels;
	public static string ClanStorage;
	/// <summary>
	/// Index 0 of the loaded array is the catch-all "All classes", and indices 1 to 5 read "Class
	/// 1" to "Class 5". A class number therefore indexes the array directly, with 0 standing for no
	/// restriction.
	/// </summary>
	public static string[] ClassNames;
	public static string ClearInvite;
	public static string ClearInviteLabel;
	public static string ClientDialogTitle;
	public static string Close;
	public static string CloseButtonLabel;
	public static string CloseCaption;
	public static string CloseLabel;
	public static string CloseOptionText;
	public static string CloseText;
	public static string CombatTabTitle;
	public static string CombineTitle;
	public static string ComboLabel;
	public static string CommonLabel;
	public static string Confirm;
	public static string ConfirmButtonLabel;
	public static string ConfirmCaption;
	public static string ConfirmLabel;
	public static string ConfirmLearn;
	public static string ConfirmPrefix;
	public static string ConfirmPrompt;
	public static string ConfirmQuestion;
	public static string ConfirmSelection;
	public static string ConfirmSuffix;
	public static string ConfirmText;
	/// <summary>
	/// The loaded text contains the composite-format placeholders {0} and {1}. With
	/// string.Format(ConfirmUseTemplate, "Potion", "Ally") the result is "Use Potion on Ally?".
	/// Passing fewer than two arguments makes string.Format throw a FormatException.
	/// </summary>
	public static string ConfirmUseTemplate;
	public static string ConnectFailed;
	public static string Connecting;
	public static string ConnectingText;
	public static string ConnectionFailed;
	public static string ConnectionLost;
	public static string ContinueLabel;
	public static string CooldownMessage;
	public static string CostLabel;
	public static string CountLabel;
	public static string CountPrefix;
	public static string CountSeparator;
	public static string CountdownText;
	public static string CraftTitle;
	public static string CreditsLabel;
	public static string Crest;
	public static string CrestLabel;
	/// <summary>
	/// Both templates take two placeholders. Loaded, CrewItemTemplate formats "Gunner" and 3 as
	/// "Gunner: 3", while CrewItemTemplateAlt formats the same arguments as "Gunner (3)".
	/// </summary>
	public static string CrewItemTemplate;
	public static string CrewItemTemplateAlt;
	public static string Currency;
	public static string CurrencyName;
	public static string CursorLabel;
	public static string CutsceneLabel;
	/// <summary>
	/// This array is the heading plus the per-level lines for the enhancement bonus. Its length is
	/// set only by the loader's literal, and 11 entries are loaded.
	/// </summary>
	public static string[] EnhancementBonusLines;
	public static string PageLabelPrefix;
	public static string NoticeChannelName;
	public static string SpeedLabel;
	public static string AcceptButtonLabel;
	public static string NotFoundSuffix;
	public static string ServerMenuTitle;
	public static string FirstPageNotice;
	public static string InfoSectionTitle;
	public static string ChatMenuTitle;
	public static string QuestsTabTitle;
	public static string RequestSendingMessage;
	public static string AttackModeLabel;
	public static string AutoSearchStoppedMessage;
	public static string DamageSuffix;
	public static string DamageTitle;
	public static string Day;
	public static string DaysAgo;
	public static string DaysLabel;
	public static string DebugLabel;
	public static string DebugPrefix;
	public static string DefaultActionText;
	public static string DefaultMessageTitle;
	public static string DefaultModeCaption;
	public static string DefaultNotice;
	public static string DefaultStatus;
	public static string DefaultTitle;
	public static string Delete;
	public static string DeleteCharacter;
	public static string DeleteModePrompt;
	public static string DescriptionHeader;
	public static string Detail;
	public static string DetailCaption;
	public static string DetailPrefix;
	public static string DetailsTitle;
	public static string DialogActorName;
	public static string DialogLabel;
	public static string DisablePrefix;
	/// <summary>
	/// Discard, DiscardLabel and DiscardButtonLabel load the same word into three separate fields,
	/// so each can be changed without touching the others.
	/// </summary>
	public static string Discard;
	/// <summary>
	/// The format takes two arguments. For example, string.Format(DiscardConfirmFormat, "Potion",
	/// 5) yields "Discard Potion x 5?".
	/// </summary>
	public static string DiscardConfirmFormat;
	public static string DiscardLabel;
	public static string DisconnectedNotice;
	public static string DoneSuffix;
	public static string DoneText;
	public static string PowerPrefix;
	public static string PreviousPageButtonLabel;
	public static string ColonSeparator;
	public static string EnhancementDivider;
	public static string LeaveButtonLabel;
	public static string TakeOutLabel;
	public static string QuantityButtonLabel;
	public static string ItemsPaneTitle;
	public static string TakeBackLabel;
	public static string LeaveYesLabel;
	public static string NoneOptionLabel;
	public static string RouteOkLabel;
	public static string ClassicLayoutLabel;
	public static string NextButtonLabel;
	public static string MenuButtonLabel;
	public static string DetailsLabel;
	public static string CharactersLabel;
	public static string TradeTitle;
	public static string EditHint;
	public static string EditLabel;
	public static string EditPrompt;
	public static string EffectLabel;
	/// <summary>
	/// The loaded array has eight effect names in the same order as StatusTexts. Index 2, for
	/// example, is "Burn" here and "Burning" there, so one index selects both the noun and the
	/// state text.
	/// </summary>
	public static string[] EffectNames;
	public static string EffectsLabel;
	public static string EmblemLabel;
	public static string EmptyList;
	public static string EmptySlot;
	public static string EmptySlotLabel;
	public static string EnablePrefix;
	public static string EnhanceLabel;
	public static string EnhanceTitle;
	public static string EnhancementHeader;
	public static string EnhancementLevelLabel;
	/// <summary>
	/// Once loaded, entry 0 is a heading and entry n reads "Enhancement bonus level n". This lets a
	/// level be used directly as the index.
	/// </summary>
	public static string[] EnhancementLines;
	public static string EnterAmount;
	public static string EnterQuantity;
	public static string EnterSpinCount;
	public static string EntryCaption;
	public static string Equip;
	public static string EquipLabel;
	public static string EventPrompt;
	public static string EventSender;
	public static string Exit;
	public static string ExitCaption;
	public static string ExitLabel;
	public static string Expired;
	public static string ExtraCaption;
	public static string ExtraLabel;
	public static string ExtraOptionLabel;
	public static string ExtraOptionsHeader;
	public static string ExtraText;
	/// <summary>
	/// Four lines are loaded. Index 0 is the heading and indices 1 to 3 name the bonuses.
	/// </summary>
	public static string[] MaxEnhancementLines;
	public static string CompactLayoutLabel;
	public static string NoPointsLeftMessage;
	public static string TradeQuantityPrompt;
	public static string OptionFiveLabel;
	public static string OffLabelPrefix;
	public static string CheckMarkedItemsLabel;
	public static string DetailsSentMessage;
	public static string StartAutoPlayQuestion;
	public static string AmountLabel;
	/// <summary>
	/// Three mode names are loaded. They line up with the first three entries of
	/// AttackModeTooltips, so index m selects both the name and the tooltip of mode m.
	/// </summary>
	public static string[] AttackModeNames;
	public static string ConfirmButtonCaption;
	public static string ContinueQuestion;
	public static string PriceColumnHeader;
	public static string FeePrefix;
	public static string FeeSuffix;
	public static string FifthGroupTitle;
	public static string FifthTabTitle;
	public static string FilledSlotLabel;
	public static string Finish;
	public static string FirstAction;
	public static string FirstActiveText;
	public static string FirstButtonLabel;
	public static string FirstChosen;
	public static string FirstGroupTitle;
	public static string FirstMaterialName;
	public static string FirstOption;
	public static string FirstSlotNotice;
	public static string FirstTabTitle;
	public static string FirstTimeNotice;
	public static string FirstVerb;
	public static string FocusText;
	public static string FooterPrefix;
	public static string FooterSuffix;
	public static string ForegroundLabel;
	public static string FourthButtonLabel;
	public static string FourthGroupTitle;
	public static string FourthTabTitle;
	public static string FrameLabel;
	public static string FrameUnit;
	public static string ChooseDelayTitle;
	public static string CloseButtonCaption;
	public static string NoQuestForTarget;
	public static string EnterAccountAndPassword;
	public static string NoItemsFoundMessage;
	public static string AutoTradeStoppedMessage;
	public static string TimeColumnHeader;
	public static string SelectButtonLabel;
	public static string OptionOneLabel;
	public static string SkillsPrefix;
	public static string PlayerLabel;
	public static string YesButtonLabel;
	public static string ServerTwoLabel;
	public static string RouteFinishedMessage;
	public static string ScrollUpLabel;
	public static string GalleryLabel;
	public static string GateChangedMessage;
	public static string GateHeldMessage;
	public static string Gem;
	public static string GemUnit;
	public static string Gold;
	public static string GoldUnit;
	public static string GradeSeparator;
	public static string GraphicsLabel;
	public static string GraphicsLabelActive;
	public static string GuildPrompt;
	public static string GuildTitle;
	public static string GameLogOutQuestion;
	public static string MoreButtonLabel;
	public static string NoneValueText;
	public static string CharactersFilterLabel;
	public static string ChooseOptionCaption;
	public static string AcceptNoLabel;
	public static string SkillsTabTitle;
	public static string ClassicLayoutSelected;
	public static string OkButtonCaption;
	public static string ServerSixLabel;
	public static string EnhancementPlusPrefix;
	public static string PointsSectionTitle;
	public static string MoreButtonCaption;
	public static string AcceptQuestion;
	public static string ChoosePhraseTitle;
	public static string HeaderCaption;
	public static string HeaderPrefix;
	public static string HeaderText;
	/// <summary>
	/// ShopTab also uses this caption, together with Info, UpgradeLabel, ExitLabel and BackLabel,
	/// when it creates its page buttons. These fields must therefore be loaded before a ShopTab is
	/// constructed.
	/// </summary>
	public static string HelpLabel;
	public static string HiddenEntryName;
	public static string HighQuality;
	public static string HighQualityLabel;
	public static string HintText;
	public static string Hour;
	public static string Hours;
	public static string HoursLabel;
	public static string HpFullMessage;
	public static string CancelButtonCaption;
	public static string BuyoutColumnHeader;
	public static string LockButtonLabel;
	public static string RebirthsPrefix;
	public static string NoCostumesMessage;
	public static string DiscardButtonLabel;
	public static string BothSlotsEmptyMessage;
	public static string OptionThreeLabel;
	/// <summary>
	/// Eight labels are loaded. The first seven end in ": " and take a value after them; the last,
	/// "Description", has no colon and reads as a heading.
	/// </summary>
	public static string[] StatusInfoLabels;
	/// <summary>
	/// The loaded array has four tooltips in the same order as DisplayOptionNames. Index i of one
	/// explains index i of the other, so the two arrays must keep equal length and order.
	/// </summary>
	public static string[] DisplayOptionTooltips;
	public static string BidLabel;
	public static string RareItemLabel;
	public static string OptionTwoLabel;
	public static string SmallBetLabel;
	public static string LowGraphicsLabel;
	public static string CheckMatchingItemsLabel;
	public static string IconCaption;
	public static string IconText;
	public static string IdActionLabel;
	public static string ImageRoot;
	public static string InUse;
	public static string Info;
	public static string InfoHeader;
	/// <summary>
	/// Four prefixes are loaded, each ending in ": " so a value can follow directly, for example
	/// "Level: " + 12 gives "Level: 12".
	/// </summary>
	public static string[] InfoLines;
	public static string InfoPanelLabel;
	public static string InfoTab;
	public static string InfoTitle;
	public static string InputHint;
	public static string InputPrompt;
	public static string InputTitle;
	public static string Inspect;
	public static string InvalidNumber;
	public static string InvalidSpinCount;
	public static string InventoryFull;
	public static string InventoryTitle;
	public static string InvisibleLabel;
	public static string Invite;
	public static string InviteMessage;
	public static string InviteNotice;
	public static string InviteText;
	public static string ItemBadge;
	public static string ItemCaption;
	public static string ItemDescription;
	public static string ItemDescriptionPrefix;
	public static string ItemInfo;
	/// <summary>
	/// The template takes two arguments. For example, string.Format(ItemInfoTemplate, 4, "200
	/// gold") gives "Upgrade to 4 stars: 200 gold?".
	/// </summary>
	public static string ItemInfoTemplate;
	public static string ItemMenuTitle;
	public static string ItemsFoundText;
	public static string ItemsLabel;
	public static string ItemsSuffix;
	public static string ClaimButtonLabel;
	public static string ResultLabel;
	public static string AutoConfirmLabel;
	public static string BigBetLabel;
	public static string ChatButtonLabel;
	public static string RequestSentNotice;
	/// <summary>
	/// Five capitalised stat names are loaded here. Their order differs from AttributeNames, so the
	/// two arrays are not index-compatible.
	/// </summary>
	public static string[] PointStatNames;
	/// <summary>
	/// The eight loaded phrases match SlotNames entry for entry, apart from punctuation. Index 4 is
	/// "Help!" here and "Help" there.
	/// </summary>
	public static string[] ChatPhrases;
	public static string EntryListDivider;
	public static string TypeHereHint;
	public static string ConfirmButtonText;
	public static string JoinLabel;
	public static string YourBetTitle;
	public static string EffectPrefix;
	public static string AmountAboveZeroMessage;
	public static string NotLoggedInText;
	public static string ItemsPrefix;
	public static string RequestStillRunningMessage;
	public static string UseActionLabel;
	/// <summary>
	/// Five labels "1" to "5" are loaded, so a zero-based target index t shows as the text of t +
	/// 1.
	/// </summary>
	public static string[] TargetNumberLabels;
	public static string PressEnterHint;
	public static string ChooseButtonLabel;
	public static string DoneMarkSuffix;
	public static string MoneyLabel;
	public static string ItemHeaderDivider;
	public static string CloseButtonText;
	public static string SuccessRatePrefix;
	public static string QuestProgressPrefix;
	public static string Kick;
	public static string KickMessage;
	public static string KickTitle;
	public static string KindLabel;
	/// <summary>
	/// Six kind names are loaded, and index 5 is the catch-all "Other".
	/// </summary>
	public static string[] KindNames;
	public static string TargetLabelPrefix;
	public static string KeepLabel;
	public static string CancelButtonText;
	public static string LevelUpBanner;
	public static string BuyoutTouchLabel;
	/// <summary>
	/// Four display options are loaded. Each name pairs with the tooltip at the same index of
	/// DisplayOptionTooltips.
	/// </summary>
	public static string[] DisplayOptionNames;
	public static string TurnedOnMessage;
	public static string NotSetLabel;
	public static string AutoPlayStoppedNotice;
	public static string DelaySetPrefix;
	public static string ChanceCaption;
	public static string StartAutoTradeQuestion;
	public static string ServerOneLabel;
	public static string OptionSixLabel;
	public static string TimeLeftColumnHeader;
	public static string WantsToTalkSuffix;
	public static string EnterNewNamePrompt;
	public static string ChooseOneTitle;
	public static string LampLabel;
	public static string LearnedNotice;
	public static string Leave;
	public static string LeavingText;
	public static string LeftButtonText;
	public static string LeftLabel;
	public static string LeftTabLabel;
	public static string LegendLabel;
	public static string LevelCaption;
	public static string LevelDescription;
	public static string LevelFreeDescription;
	public static string LevelLabel;
	/// <summary>
	/// Five level names are loaded, from "Basic" at index 0 to "Master" at index 4.
	/// SkillLevelPhrases also has five entries in the same rising order.
	/// </summary>
	public static string[] LevelNames;
	public static string LevelPrefix;
	public static string LevelText;
	public static string LimitedOffer;
	public static string LinkedLabel;
	public static string ListSeparator;
	public static string ListTitle;
	public static string LivesLabel;
	public static string Loading;
	public static string LoadingPrefix;
	public static string Locked;
	public static string LockedLabel;
	public static string LockedText;
	public static string Log;
	public static string LoggingInMessage;
	public static string LoggingInText;
	public static string Login;
	public static string LogoLabel;
	public static string LongAgo;
	public static string LowQuality;
	public static string SecondSlotMissingMessage;
	public static string CancelDialogLabel;
	public static string BackgroundOptionLabel;
	public static string NoMaterialsFoundMessage;
	public static string EnhancementCaption;
	public static string OnLabelPrefix;
	public static string RedrawScreenLabel;
	public static string ReplaceLabel;
	/// <summary>
	/// Five tooltips are loaded. Indices 0 to 2 describe the modes in AttackModeNames. Indices 3
	/// and 4 end in ": " and serve as prefixes for a skill off or on line, so "Skill on: " + a
	/// skill name builds the on line.
	/// </summary>
	public static string[] AttackModeTooltips;
	public static string CollectLabel;
	public static string BetOnLabel;
	public static string LastPageNotice;
	public static string FirstSlotMissingMessage;
	public static string OkButtonText;
	public static string MagicName;
	public static string MainItemName;
	public static string MarkedLabel;
	public static string MarketTab1;
	public static string MarketTab2;
	public static string MarketTab3;
	public static string MarketTab4;
	public static string MarketTab5;
	public static string MarketTab6;
	public static string MarketTitle;
	public static string MatchHint;
	public static string MatchStartText;
	public static string MatchTitle;
	public static string MaterialLabel;
	public static string MaterialName;
	public static string MaxLevelLabel;
	public static string MaxLevelNotice;
	public static string MaxLevelReached;
	public static string MaxSuffix;
	/// <summary>
	/// Two lines are loaded: the notice that the maximum was reached, and a line saying every bonus
	/// is active.
	/// </summary>
	public static string[] MaxUpgradeLines;
	public static string MedalLabel;
	public static string MeleeName;
	public static string MemberListTitle;
	public static string MemberTitle;
	public static string MembersTitle;
	public static string Menu;
	public static string MenuClose;
	public static string MenuDetails;
	public static string MenuLabel;
	public static string MenuLockedMessage;
	/// <summary>
	/// Eight entries "1" to "8" are loaded, so entry i is the text of i + 1.
	/// </summary>
	public static string[] MenuNames;
	public static string MenuPrefix;
	public static string MenuSell;
	public static string MenuSuffix;
	public static string MenuSwap;
	public static string MenuText;
	public static string MenuTitle;
	public static string MenuUpgrade;
	public static string MerchantLabel;
	public static string MessageText;
	public static string MessagesTitle;
	public static string MinimapLabel;
	public static string Minute;
	public static string MinutesAgo;
	public static string MissingFirstItem;
	public static string MissingRequirementSuffix;
	public static string MissingSecondItem;
	public static string Mode10ActionText;
	public static string Mode10Title;
	public static string Mode11ActionText;
	public static string Mode11Title;
	public static string Mode12ActionText;
	public static string Mode12Title;
	public static string Mode13Title;
	public static string Mode14ActionText;
	public static string Mode14Title;
	public static string Mode1ActionText;
	public static string Mode1Title;
	public static string Mode2ActionText;
	public static string Mode2Title;
	public static string Mode3ActionText;
	public static string Mode3Title;
	public static string Mode4ActionText;
	public static string Mode4NextText;
	public static string Mode4Title;
	public static string Mode7ActionText;
	public static string Mode7Title;
	public static string Mode8ActionText;
	public static string Mode8Title;
	public static string ModeCaption;
	public static string ModeDisabledNotice;
	public static string ModeEnabledNotice;
	public static string ModeLabel;
	public static string ModeOffLabel;
	public static string ModeOnLabel;
	public static string MoreLabel;
	public static string MpFullMessage;
	public static string MusicLabel;
	public static string SellButtonLabel;
	public static string CannotContinueMessage;
	public static string EmptySlotText;
	public static string ListEmptyText;
	public static string SendButtonLabel;
	public static string NoServerReply;
	public static string YourItemsHeading;
	public static string InputOkLabel;
	public static string EnterNowLabel;
	public static string AcceptYesLabel;
	public static string SessionEndedMessage;
	public static string ServerChannelLabel;
	public static string CannotDoThatNow;
	public static string NotificationsLabel;
	public static string ServerFourLabel;
	public static string ThirdFilterLabel;
	public static string ServerFiveLabel;
	public static string NameSeparator;
	public static string NewCharacter;
	public static string News;
	public static string Next;
	public static string NextPage;
	public static string No;
	public static string NoClientFound;
	public static string NoEntriesText;
	public static string NoItemChosen;
	public static string NoItemsFound;
	public static string NoItemsMessage;
	public static string NoLabel;
	public static string NoMatchingItems;
	public static string NoMatchingItemsMessage;
	public static string NoPointsLeft;
	public static string NoPotions;
	public static string NoTargetMessage;
	public static string NoUpgradeItems;
	public static string NoValueLabel;
	public static string NotConnectedMessage;
	public static string NotEnoughEnergy;
	public static string NotEnoughGold;
	public static string NotEnoughPoints;
	public static string NotEnoughPotions;
	public static string NotEnoughSuffix;
	public static string NotForSale;
	public static string NotInUse;
	public static string NotUpgradable;
	public static string NotUsableHere;
	public static string Notice;
	public static string NoticeLabel;
	public static string NoticeSender;
	public static string NoticeSuffix;
	public static string NoticeTab;
	public static string NoticeTitle;
	public static string NotifyBothOption;
	public static string NotifyMarkedOption;
	public static string NotifyMatchingOption;
	public static string NotifyOffOption;
	public static string NotifyPrompt;
	public static string NumberLabel;
	public static string BuyNowLabel;
	public static string ServerThreeLabel;
	public static string EnterMessagePrompt;
	public static string LeaveQuestion;
	public static string ItemPrefix;
	public static string DetailsButtonLabel;
	public static string ItemColumnHeader;
	public static string CompactLayoutSelected;
	public static string ItemColumnHeaderAlt;
	public static string DoneLabel;
	/// <summary>
	/// Sixteen entries are loaded, for indices 0 to 15, from "Chat" to "Extras". A caller that adds
	/// a menu entry must also extend this literal, or its index will throw.
	/// </summary>
	public static string[] MainMenuEntryNames;
	public static string AutoTradeStoppedNotice;
	public static string PointsLeftLabel;
	public static string OffPrefix;
	public static string OffText;
	public static string OfferTitle;
	public static string Ok;
	public static string OkLabel;
	public static string OkText;
	public static string OnPrefix;
	public static string OnText;
	public static string OpenLink;
	public static string OptionA;
	public static string OptionB;
	public static string OptionC;
	public static string OptionD;
	public static string OptionE;
	public static string OptionLabel1;
	public static string OptionLabel2;
	public static string OptionLabel3;
	public static string OptionLabel4;
	public static string OptionLabel5;
	public static string OptionLabelA;
	public static string OptionLabelB;
	/// <summary>
	/// Three option labels are loaded. Row i of OptionTooltips holds the choices for
	/// OptionLabels[i].
	/// </summary>
	public static string[] OptionLabels;
	public static string[] OptionLines;
	public static string[] OptionNames;
	public static string OptionPrefix;
	/// <summary>
	/// This is a jagged array whose rows are not all the same length. Loaded, rows 0 and 1 have
	/// four entries and row 2 has two, so a loop over the choices must use the row's own Length,
	/// not a fixed 4.
	/// </summary>
	public static string[][] OptionTooltips;
	public static string Options;
	public static string OptionsHeader;
	public static string OptionsLabel;
	public static string OptionsTitle;
	public static string OutOfStockSuffix;
	public static string OverlayLabel;
	public static string OverviewTitle;
	public static string InvalidBetMessage;
	public static string BackButtonCaption;
	public static string ExitButtonLabel;
	public static string SystemChannelName;
	public static string LevelButtonLabel;
	public static string MainMenuTitle;
	public static string QuickBetOnLabel;
	public static string ExitGameLabel;
	public static string DurabilityPrefix;
	public static string ListEmptyMessage;
	/// <summary>
	/// Five phrases are loaded, rising from beginner to master in the same order as LevelNames.
	/// </summary>
	public static string[] SkillLevelPhrases;
	public static string MillisecondsSuffix;
	public static string HitShout;
	public static string SecondSlotEmptyMessage;
	public static string RequiredLevelPrefix;
	public static string PagePrefix;
	public static string PageTitle;
	public static string PanelLabel;
	public static string PartyPrompt;
	public static string PartyTitle;
	public static string PassiveName;
	public static string PasswordHint;
	public static string PasswordLabel;
	public static string PauseLabel;
	public static string PauseTitle;
	public static string PayPrompt;
	public static string PendingCountPrefix;
	public static string PendingDeletion;
	public static string PendingPurchaseText;
	public static string PickUpPrompt;
	public static string PickerLabel;
	public static string PickupsLabel;
	public static string PkLabel;
	/// <summary>
	/// Four PK mode names are loaded, so a mode number outside 0 to 3 throws when used as an index.
	/// </summary>
	public static string[] PkModeNames;
	public static string PlayText;
	public static string PlayerInfoPrompt;
	public static string PlayerListTitle;
	public static string PleaseWait;
	public static string PointsLabel;
	public static string PopupLabel;
	public static string PotentialTab;
	public static string PreviousPage;
	public static string Price;
	public static string PriceLabel;
	public static string PricePrefix;
	public static string PrimaryButtonText;
	public static string PrimaryCaption;
	public static string PrimaryLabel;
	public static string ProductTitle;
	/// <summary>
	/// These suffixes are appended to a base name. For example, "player" + ProfileFileSuffix gives
	/// "player_profile" and "player" + ProfileKeySuffix gives "player_profile_key". A change to
	/// either one changes the name that is built.
	/// </summary>
	public static string ProfileFileSuffix;
	public static string ProfileKeySuffix;
	public static string PromptText;
	public static string ProtectItemName;
	public static string PublicPrompt;
	public static string PurchaseNotice;
	public static string QualityLabel;
	public static string Quantity;
	public static string QuantityPrompt;
	public static string QuaternaryLabel;
	public static string Quest;
	public static string QuestCompleted;
	public static string QuestDaily;
	public static string QuestInfo;
	public static string QuestMain;
	/// <summary>
	/// The template takes one argument. For example, string.Format(QuestNoteTemplate, "Find the
	/// map") gives "Note: Find the map".
	/// </summary>
	public static string QuestNoteTemplate;
	public static string QuestOffer;
	public static string QuestRequirements;
	public static string QuestSide;
	public static string QuestTitle;
	/// <summary>
	/// Entry 0 of the loaded array is empty and entries 1 to 6 are the phrases. A phrase number
	/// therefore indexes directly, with 0 giving no text.
	/// </summary>
	public static string[] QuickChatPhrases;
	public static string RangedName;
	public static string RankFirst;
	public static string RankPrefix;
	public static string RankSecond;
	public static string RankThird;
	public static string MessageAllLabel;
	public static string RareLabel;
	public static string RarityNotice;
	public static string ReadyLabel;
	public static string ReadySuffix;
	public static string ReconnectedNotice;
	public static string Refresh;
	public static string RegionUnavailable;
	public static string Register;
	public static string RegisterSuccessText;
	public static string Remove;
	public static string RemoveLabel;
	public static string RemoveText;
	public static string RemoveUniformLabel;
	public static string ReplyLabel;
	public static string ReportFileSuffix;
	public static string LogOutLabel;
	public static string RequestLabel;
	public static string RequestMessage;
	public static string RequestNotice;
	/// <summary>
	/// RequireLevel, RequiredLevel and RequiredLevelLabel are separate fields. Only RequireLevel's
	/// loaded text carries a leading speaker character; the other two start straight with the
	/// words.
	/// </summary>
	public static string RequireLevel;
	public static string RequiredLevel;
	public static string RequiredLevelLabel;
	public static string RequirementText;
	public static string RestrictedFor;
	public static string ResultListTitle;
	public static string Resume;
	public static string ReturnText;
	public static string ReturnTo;
	/// <summary>
	/// Seven reward names are loaded, from "Gold" at index 0 to "Costume" at index 6.
	/// </summary>
	public static string[] RewardNames;
	public static string RewardPrefix;
	public static string RightButtonText;
	public static string RightLabel;
	public static string RightTabLabel;
	public static string RoleLabel;
	public static string RoleLevel1;
	public static string RoleLevel10;
	public static string RoleLevel2;
	public static string RoleOption1;
	public static string RoleOption2;
	public static string RoleOption3;
	public static string RoutineRestored;
	public static string SaveFileSuffix;
	public static string SaveOrder;
	public static string ScanStepLabel;
	public static string ScoreLabel;
	public static string ScreenWidth;
	public static string SealLabel;
	public static string SecondAction;
	public static string SecondActiveText;
	public static string SecondButtonLabel;
	public static string SecondChosen;
	public static string SecondGroupTitle;
	public static string SecondMaterialName;
	public static string SecondOption;
	public static string SecondSlotNotice;
	public static string SecondTabTitle;
	public static string SecondVerb;
	public static string Select;
	public static string SelectCaption;
	public static string SelectItem;
	public static string SelectItemPrompt;
	public static string SelectLabel;
	public static string SelectMessage;
	public static string SelectPrompt;
	public static string SelectSecond;
	public static string SelectSkinFirst;
	public static string SelectTabChat;
	public static string SelectTarget;
	public static string SelectText;
	public static string SelectTitle;
	public static string SelectedLabel;
	public static string SelfActionLabel;
	/// <summary>
	/// The format takes four arguments. For example, string.Format(SellConfirmFormat, "Potion", 3,
	/// 150, "gold") gives "Sell Potion x 3 for 150 gold?". With three or fewer arguments,
	/// string.Format throws a FormatException.
	/// </summary>
	public static string SellConfirmFormat;
	public static string SellLabel;
	public static string SellPrompt;
	public static string Send;
	public static string SendLabel;
	public static string Separator;
	public static string SeparatorLine;
	public static string ServerChannelName;
	public static string ServerLabel;
	public static string ServerName;
	public static string ServerPrefix;
	public static string ServerSender;
	/// <summary>
	/// LoadDefaultTexts does not assign this array, so it stays null until other code sets it.
	/// Readers must allow for that null.
	/// </summary>
	public static string[] ServerTexts;
	public static string SettingsLabel;
	public static string SettingsTitle;
	public static string ShiftDownLabel;
	public static string ShipTitle;
	public static string SixthGroupTitle;
	public static string SixthTabTitle;
	public static string SkillNotAllowed;
	public static string SkillNotAllowedHere;
	public static string SkillPointsLabel;
	public static string Skip;
	public static string CostumesLabel;
	public static string Slot;
	public static string Slot30Label;
	public static string Slot46Label;
	public static string Slot51Label;
	public static string Slot54Label;
	public static string SlotCaption;
	public static string SlotEmptyLabel;
	public static string SlotFilledLabel;
	/// <summary>
	/// Six key captions are loaded: "1", "3", "5", "7", "9" and "*" at indices 0 to 5. Index i
	/// therefore does not read as i + 1.
	/// </summary>
	public static string[] SlotKeys;
	public static string SlotLabel;
	/// <summary>
	/// The eight loaded names are ChatPhrases without the closing punctuation, in the same order.
	/// </summary>
	public static string[] SlotNames;
	public static string SlotText;
	public static string SoldOut;
	public static string SoundTitle;
	public static string Spin;
	public static string SpinCountHint;
	public static string SpinTitle;
	/// <summary>
	/// Six stage names are loaded, from "New" at index 0 to "Legendary" at index 5.
	/// </summary>
	public static string[] StageNames;
	public static string StartHint;
	public static string StartLabel;
	/// <summary>
	/// StartOptions and StartOptionsAlt each load three entries. In the alternate array only index
	/// 0 holds text and the other two are empty, so a caller showing it gets two blank labels.
	/// </summary>
	public static string[] StartOptions;
	public static string[] StartOptionsAlt;
	public static string StartTitle;
	/// <summary>
	/// Six stat captions are loaded, from "Attack" at index 0 to "Luck" at index 5. Their order is
	/// independent of AttributeNames and PointStatNames.
	/// </summary>
	public static string[] StatCaptions;
	public static string StateDisabledMessage;
	public static string StateEnabledMessage;
	public static string StateOffLabel;
	public static string StateOnLabel;
	public static string StatsHeader;
	public static string StatsTitle;
	public static string StatusEndedText;
	public static string StatusFirst;
	public static string StatusOffCaption;
	public static string StatusOnCaption;
	public static string StatusPrefix;
	public static string StatusSecond;
	public static string StatusStartedText;
	/// <summary>
	/// The eight loaded state words line up with EffectNames. Index 7, for example, is "Sleep"
	/// there and "Asleep" here.
	/// </summary>
	public static string[] StatusTexts;
	public static string StatusThird;
	public static string StockLabel;
	public static string SubPanelCaption;
	public static string SubPanelText;
	public static string SuccessMarker;
	public static string SuccessRate;
	public static string SuccessRateLabel;
	public static string SupportName;
	public static string SyncCommand;
	public static string SyncLabel;
	public static string SystemName;
	public static string SystemSender;
	public static string SystemTab;
	public static string SystemTabName;
	public static string TabContentCaption;
	public static string TabSelectCaption;
	public static string TabTitle0;
	public static string TabTitle1;
	public static string TabTitle2;
	public static string TabTitle3;
	public static string TabTitle5;
	public static string TabTitle6;
	public static string TakeAllLabel;
	public static string TakeBackItem;
	public static string TargetActionLabel;
	public static string TargetNoun;
	public static string TargetPrefix;
	public static string TeamSender;
	public static string ThirdButtonLabel;
	public static string ThirdGroupTitle;
	public static string ThirdTabTitle;
	public static string ThirdVerb;
	public static string Tier1KindOneLabel;
	public static string Tier1KindThreeLabel;
	public static string Tier1OtherLabel;
	public static string Tier2KindOneLabel;
	public static string Tier2KindThreeLabel;
	public static string Tier2OtherLabel;
	/// <summary>
	/// TierMessages, TierNames and TierRequirements all load six entries with an empty entry 0, so
	/// tier k (1 to 5) indexes each of them directly. TierNames holds the same words as
	/// TierOnlyTexts but in its own array.
	/// </summary>
	public static string[] TierMessages;
	public static string[] TierNames;
	public static string TierOneNotice;
	public static string[] TierRequirements;
	public static string TierTwoNotice;
	public static string TimeLabel;
	public static string TimeLeftLabel;
	public static string TimeUpMessage;
	public static string TintLabel;
	public static string TintUnit;
	public static string TitleAlt1;
	public static string TitleAlt2;
	public static string TitleAlt3;
	public static string TitleDefault;
	public static string TitleDeputy;
	public static string TitleLeader;
	public static string TitlePrefix;
	public static string TitleSuffix;
	public static string TitleVariantA;
	public static string TitleVariantB;
	public static string TitleVariantC;
	public static string ToggleLabel;
	public static string TooltipLabel;
	public static string TopicTabTitle;
	public static string TotalPrice;
	public static string TradeCaption;
	public static string TradeFailed;
	public static string TradePrompt;
	public static string TradeRejected;
	/// <summary>
	/// Six entries are loaded as three consecutive pairs: index 2k is a short word and index 2k + 1
	/// is the same word with "...". For example, index 2 "Loading" is followed by index 3
	/// "Loading...". The length must stay even to keep the pairs whole.
	/// </summary>
	public static string[] TranslationPairs;
	public static string TutorialHint;
	/// <summary>
	/// Forty-five guide lines are loaded, for indices 0 to 44. Some neighbouring entries give the
	/// same step for touch and for keyboard, for example index 3 "Tap the ground" and index 4 "Use
	/// the arrow keys".
	/// </summary>
	public static string[] TutorialTexts;
	public static string TutorialTitle;
	public static string TypeMessageHint;
	public static string Unavailable;
	public static string Unequip;
	public static string UniformLabel;
	/// <summary>
	/// Three costume names are loaded, "Costume 1" to "Costume 3" at indices 0 to 2.
	/// </summary>
	public static string[] UniformNames;
	public static string UnknownLevel;
	public static string UnknownName;
	public static string Unselect;
	public static string Upgrade;
	public static string UpgradeHeader;
	public static string UpgradeLabel;
	public static string UpgradeLevel;
	/// <summary>
	/// Six lines are loaded, and entry i reads "Upgrade bonus (i+1)". Index 0 is therefore bonus 1,
	/// unlike EnhancementLines, whose index 0 is a heading.
	/// </summary>
	public static string[] UpgradeLines;
	public static string UpgradePrompt;
	public static string UpgradeRate;
	public static string UpgradeTitle;
	public static string Use;
	public static string UseAllLabel;
	public static string UsePrompt;
	public static string UseSomeLabel;
	public static string UsingLabel;
	public static string ValueLabel;
	public static string ViewLabel;
	public static string VitalsLabel;
	public static string Waiting;
	public static string WaitingTemplate;
	public static string WaitingText;
	public static string WhisperPrompt;
	public static string YesLabel;
	public static string You;
	public static string ZoomHint;
	public static string ZoomLarge;
	public static string ZoomSkip;
	public static string ZoomSmall;
	public static string ZoomTitle;

	/// <summary>
	/// Fills the table by assigning literals one by one. No assignment depends on another, so
	/// statements can be moved or added anywhere in the body. Each call allocates fresh arrays: a
	/// caller that kept a reference to an older array keeps reading the older contents.
	/// </summary>
	public static void LoadDefaultTexts()
	{
		EnterAmountPrompt = "Enter the amount";
		ItemsCaption = "Items";
		AddPointsButtonLabel = "Add points";
		SettingChangedNotice = "Setting changed.";
		YourBetLabel = "Your bet";
		StatsSectionHeader = "Stats";
		TurnedOffMessage = "Turned off.";
		// The three leading empty strings keep "Option 1" at index 3. If they are removed, every
		// option shifts down by three and callers indexing from 3 show the wrong label.
		NumberedOptionLabels = new string[] { "", "", "", "Option 1", "Option 2", "Option 3", "Option 4", "Option 5", "Option 6" };
		ReadyToLevelUpText = "Ready to level up";
		TypeMessageHereHint = "Type your message here";
		DialogCloseLabel = "Close";
		HealthPrefix = "Health: ";
		SkillUpgradeTitle = "Skill upgrade";
		ChooseActionTitle = "Choose an action";
		NextPageButtonLabel = "Next page";
		Accept = "Accept";
		AcceptCaption = "Accept";
		AcceptQuest = "Accept quest";
		AcceptText = "Accept";
		AccountHint = "Enter your account name";
		AccountLabel = "Account";
		ActionButtonLabel = "Apply";
		ActionButtonText = "Log in";
		ActionCaption = "Log in";
		ActionLabel = "Start";
		ActionPromptOne = "Do you want to board this ship?";
		ActionPromptTwo = "Do you want to leave this ship?";
		ActionRowLabel = "Actions";
		ActionText = "Actions";
		ActorSearchLabel = "Auto search";
		AddPointText = "You received a point.";
		AgilityCaption = "Agility";
		AgilityText = "Agility";
		AlertLabel = "Alerts";
		// The text starts with a space and has no subject, so it is a tail: a name is put in
		// front, for example "Sam" + AlertPrompt gives "Sam sent you a request.".
		AlertPrompt = " sent you a request.";
		AlertSender = "Alert";
		AlertText = "Notice";
		AllTargets = "All";
		AlreadyMaxed = "This skill is already at its highest level.";
		AlternateNotice = "This server is not available right now.";
		AnnouncementPrefix = "[Announcement]";
		AreaLabel = "Area";
		ArmyTitle = "Army";
		// This is a middle piece with spaces on both sides. For example, "Sam" + ArrivedAt + "the
		// harbour" gives "Sam arrived at the harbour".
		ArrivedAt = " arrived at ";
		ArrowLabel = "Arrows";
		AttackLabel = "Attack";
		// The empty first entry makes index k match "Attack power k!" for k from 1 to 5.
		AttackPowerNames = new string[] { "", "Attack power 1!", "Attack power 2!", "Attack power 3!", "Attack power 4!", "Attack power 5!" };
		AttributeNames = new string[] { "strength", "agility", "intelligence", "vitality", "spirit", "luck", "defense", "speed" };
		AutoAttackUnavailable = "Auto attack is not available here.";
		AutoBuyLabel = "Auto buy";
		AutoPathLabel = "Auto path";
		AutoPlayLabel = "Auto play";
		AutoPotionModeLabel = "Potion mode:";
		// The two HP and MP lines end with a space so the threshold can be appended. The two mode
		// lines are full sentences and are not meant to have anything appended.
		AutoPotionTexts = new string[]
		{
			"Use an HP potion below ",
			"Use an MP potion below ",
			"Mode: use the smallest potion first",
			"Mode: use the largest potion first"
		};
		AutoPotionTitle = "Auto potion";
		AutoSkillLabel = "Auto skill";
		AutoTradeLabel = "Auto trade";
		// AutoUpgradeStopped and AutoUpgradeStoppedSuffix load the same text, which begins with a
		// space. For example, "Gem" + AutoUpgradeStopped gives "Gem missing. Auto upgrade
		// stopped.".
		AutoUpgradeStopped = " missing. Auto upgrade stopped.";
		AutoUpgradeStoppedSuffix = " missing. Auto upgrade stopped.";
		Available = "Available";
		AvailableLabel = "Available";
		AvatarLabel = "Avatar";
		AutoSearchOffMessage = "Auto search turned off.";
		TierOnlyTexts = new string[] { "", "Only for tier 1", "Only for tier 2", "Only for tier 3", "Only for tier 4", "Only for tier 5" };
		// The order matters if callers pick a hint by progress: the final entry is the one that
		// announces the last area.
		NextAreaHints = new string[]
		{
			"You can now go further: try the next area.",
			"You are strong enough for the next area.",
			"A new area is open to you.",
			"You can now hunt in a harder area.",
			"Move on to the next area for better rewards.",
			"A harder area awaits you.",
			"You have reached the last area."
		};
		LogOutQuestion = "Do you want to log out?";
		ChooseOptionTitle = "Choose an option";
		UseButtonLabel = "Use";
		FirstSlotEmptyMessage = "Put an item in the first slot first.";
		BonusPrefix = "Bonus: ";
		ExitGameQuestion = "Do you want to exit the game?";
		AddPointPrefix = "Add a point to ";
		DeclineLabel = "Decline";
		OptionsButtonLabel = "Options";
		Back = "Back";
		BackCaption = "Back";
		BackLabel = "Back";
		BackText = "Back";
		BackgroundCaption = "Background";
		BackgroundDestroy = "Destroy";
		BackgroundError = "Error";
		BackgroundLabel = "Background";
		BackgroundNote = "Note";
		BackgroundPath = "Status: ";
		BackgroundPercent = "Percent";
		BackgroundPlain = "Plain";
		BackgroundPreview = "Preview";
		BackgroundSky = "Sky";
		BackgroundText = "Background";
		BagFull = "Your bag is full.";
		BannerCaption = "Banner";
		BannerText = "Please wait...";
		BarLabel = "Bar";
		// Each entry has a leading space and a trailing " at ". The sender's name goes before it
		// and further text after it, for example "Sam" + BlockReasons[2] + "noon".
		BlockReasons = new string[]
		{
			" tried to invite you to a party (blocked) at ",
			" sent you a private message (blocked) at ",
			" tried to trade with you (blocked) at ",
			" invited you to a guild (blocked) at ",
			" sent you a friend request (blocked) at ",
			" challenged you (blocked) at ",
			" sent you an item (blocked) at ",
			" invited you to an event (blocked) at ",
			" sent you a request (blocked) at "
		};
		Body = "Body";
		BonusLabel = "Bonus: ";
		BothActiveText = "Both effects are active.";
		BottomCaption = "More";
		BottomLabel = "More";
		BottomText = "More";
		BoundCaption = "Bind";
		BubblesLabel = "chat bubbles";
		BuildLabel = "Build";
		ButtonCaption = "OK";
		// Index 0 is left empty, so choice numbers 1 to 3 index directly.
		ButtonNames = new string[] { "", "Choice 1", "Choice 2", "Choice 3" };
		// Loaded once here, then read by ShopTab's constructor whenever a shop page is created.
		BuyLabel = "Buy";
		PlayersLabel = "Players";
		EnterMoneyPrompt = "Enter the amount of money";
		InventoryLabel = "Inventory";
		EnterDungeonLabel = "Enter";
		ProgressPrefix = "Progress:";
		DialogConfirmLabel = "Confirm";
		AutoPlayStoppedMessage = "Auto play stopped.";
		AuctionEndedLabel = "Ended";
		StoneNames = new string[] { "Stone 1", "Stone 2", "Stone 3", "Stone 4", "Stone 5", "Stone 6" };
		EnterQuantityPrompt = "Enter the quantity";
		ItemsFoundPrefix = "Items found: ";
		EnterBetPrompt = "Enter your bet";
		RankingTitle = "Ranking";
		YouLabel = "You";
		RefreshButtonLabel = "Refresh";
		PrivateChannelName = "Private";
		UseCaption = "Use";
		// Many fields below load identical words (Cancel, Close, Confirm, OK and others). Each
		// must be changed on its own if the wording changes, because no field refers to another.
		Cancel = "Cancel";
		CancelButtonLabel = "Cancel";
		CancelCaption = "Cancel";
		CancelLabel = "Cancel";
		CancelOptionCaption = "Cancel";
		CancelOptionLabel = "Cancel";
		CancelOptionText = "Cancel";
		CancelText = "Cancel";
		CapacityLabel = "Capacity";
		CaptionLabel = "Caption";
		ChanceLabel = "chance";
		ChangeRank = "Change rank";
		ChangeRole = "Change role";
		ChangeText = "Change";
		ChannelOther = "Other";
		ChannelParty = "Party";
		ChannelPrivate = "Private";
		ChannelTabTitle = "Channels";
		ChannelWorld = "World";
		Chat = "Chat";
		ChatKey = "Press Enter to chat";
		ChatLabel = "Chat";
		ChatPrompt = "Type a message";
		ChatTabText = "Welcome to the chat.";
		ChatTabTitle = "Chat";
		QuickChatLabel = "Quick chat";
		ChooseLabel = "Choose";
		ChooseQuantityLabel = "Choose quantity";
		ClaimLabel = "Claim";
		ClaimedLabel = "Claimed";
		Clan = "Clan";
		ClanInventoryTitle = "Clan inventory";
		ClanLabel = "Clan";
		ClanSender = "Clan";
		// Each entry ends in ": " so a value can be appended, for example ClanStatLabels[4] + 12
		// gives "Members: 12".
		ClanStatLabels = new string[] { "Clan: ", "Description: ", "Icon: ", "Rank: ", "Members: ", "Points: " };
		ClanStorage = "Clan storage";
		// "All classes" at index 0 gives class value 0 its own caption, ahead of the five numbered
		// classes.
		ClassNames = new string[] { "All classes", "Class 1", "Class 2", "Class 3", "Class 4", "Class 5" };
		ClearInvite = "Clear invite";
		ClearInviteLabel = "Clear invite";
		ClientDialogTitle = "Choose a player";
		Close = "Close";
		CloseButtonLabel = "Close";
		CloseCaption = "Close";
		CloseLabel = "Close";
		CloseOptionText = "Close";
		CloseText = "Close";
		CombatTabTitle = "Combat";
		CombineTitle = "Combine";
		ComboLabel = "combo";
		CommonLabel = "Common";
		Confirm = "Confirm";
		ConfirmButtonLabel = "Confirm";
		ConfirmCaption = "Confirm";
		ConfirmLabel = "Confirm";
		ConfirmLearn = "Do you want to learn this skill?";
		ConfirmPrefix = "Confirm action: ";
		ConfirmPrompt = "Choose an item";
		ConfirmQuestion = "Are you sure?";
		ConfirmSelection = "Confirm your choice";
		ConfirmSuffix = "(this cannot be undone)";
		ConfirmText = "Confirm";
		// The composite-format string keeps the item at {0} and the target at {1}. A translation
		// may reorder the placeholders without changing callers, since string.Format places
		// arguments by number.
		ConfirmUseTemplate = "Use {0} on {1}?";
		ConnectFailed = "Could not connect to the server.";
		Connecting = "Connecting...";
		ConnectingText = "Connecting to the server...";
		ConnectionFailed = "Not connected yet. Connecting to the server...";
		ConnectionLost = "The connection to the server was lost.";
		ContinueLabel = "Continue";
		CooldownMessage = "Please wait a moment before doing that again.";
		CostLabel = "Cost";
		CountLabel = "Total:";
		CountPrefix = "Items: ";
		// Spaces on both sides let two numbers be joined directly, for example 3 + CountSeparator
		// + 10 gives "3 / 10".
		CountSeparator = " / ";
		CountdownText = "Time is running out.";
		CraftTitle = "Craft";
		CreditsLabel = "Credits";
		Crest = "Crest";
		CrestLabel = "Crest";
		// The two templates differ only in punctuation around the second placeholder: "{0}: {1}"
		// here against "{0} ({1})" in the alternate.
		CrewItemTemplate = "{0}: {1}";
		CrewItemTemplateAlt = "{0} ({1})";
		Currency = "gold";
		CurrencyName = "gold";
		CursorLabel = "Cursor";
		CutsceneLabel = "Auto search";
		// Eleven entries are loaded. Index 0 is the heading and indices 1 to 10 are the bonus
		// lines.
		EnhancementBonusLines = new string[]
		{
			"Enhancement bonus",
			"+1: attack up",
			"+2: defense up",
			"+3: health up",
			"+4: speed up",
			"+5: critical chance up",
			"+5: extra bonus unlocked",
			"+7: attack up",
			"+8: defense up",
			"+9: health up",
			"+10: all stats up"
		};
		PageLabelPrefix = "Page ";
		NoticeChannelName = "Notice";
		SpeedLabel = "Speed";
		AcceptButtonLabel = "Accept";
		NotFoundSuffix = " was not found.";
		ServerMenuTitle = "Choose an option";
		FirstPageNotice = "This is the first page.";
		InfoSectionTitle = "Info";
		ChatMenuTitle = "Chat";
		QuestsTabTitle = "Quests";
		RequestSendingMessage = "Please wait, a request is being sent.";
		AttackModeLabel = "Mode:";
		AutoSearchStoppedMessage = "Auto search stopped.";
		DamageSuffix = " damage";
		DamageTitle = "Damage";
		Day = "days";
		DaysAgo = "days ago";
		DaysLabel = "days";
		DebugLabel = "Debug";
		DebugPrefix = "Debug";
		DefaultActionText = "Back";
		DefaultMessageTitle = "Choose an item";
		DefaultModeCaption = "PK off";
		DefaultNotice = "Welcome!";
		DefaultStatus = "Member";
		DefaultTitle = "Menu";
		Delete = "Delete";
		DeleteCharacter = "Delete character";
		DeleteModePrompt = "Choose the character to delete.";
		DescriptionHeader = "Description";
		Detail = "Details";
		DetailCaption = "Server: ";
		DetailPrefix = "Server: ";
		DetailsTitle = "Details";
		DialogActorName = "Guide";
		DialogLabel = "Invite to clan";
		DisablePrefix = "Turn off: ";
		Discard = "Discard";
		// Takes two arguments, the item first and the count second.
		DiscardConfirmFormat = "Discard {0} x {1}?";
		DiscardLabel = "Discard";
		DisconnectedNotice = "You have been disconnected.";
		DoneSuffix = " is done.";
		DoneText = "Done";
		PowerPrefix = "Power: ";
		PreviousPageButtonLabel = "Previous page";
		ColonSeparator = ": ";
		EnhancementDivider = "----------";
		LeaveButtonLabel = "Leave";
		TakeOutLabel = "Take out";
		QuantityButtonLabel = "Quantity";
		ItemsPaneTitle = "Items";
		TakeBackLabel = "Take back";
		LeaveYesLabel = "Yes";
		NoneOptionLabel = "None";
		RouteOkLabel = "OK";
		ClassicLayoutLabel = "Layout: classic";
		NextButtonLabel = "Next";
		MenuButtonLabel = "Menu";
		DetailsLabel = "Details";
		CharactersLabel = "Characters";
		TradeTitle = "Trade";
		EditHint = "Type the new text here";
		EditLabel = "Edit";
		EditPrompt = "Enter the new text";
		EffectLabel = "effect";
		// Kept in the same order as StatusTexts so that one index serves both arrays. Reordering
		// one without the other mismatches the pair.
		EffectNames = new string[] { "Stun", "Freeze", "Burn", "Poison", "Slow", "Silence", "Blind", "Sleep" };
		EffectsLabel = "Effects";
		EmblemLabel = "Emblem";
		EmptyList = "The list is empty.";
		EmptySlot = "Empty slot ";
		EmptySlotLabel = "Empty";
		EnablePrefix = "Turn on: ";
		EnhanceLabel = "Enhance";
		EnhanceTitle = "Enhance";
		EnhancementHeader = "Enhancement";
		// The label ends in "+", so a level appended gives "Enhancement level: +5".
		EnhancementLevelLabel = "Enhancement level: +";
		// Ninety-eight entries are loaded. Index 0 is the heading and index n from 1 to 97 names
		// level n, so any level above 97 throws IndexOutOfRangeException.
		EnhancementLines = new string[]
		{
			"Enhancement bonus",
			"Enhancement bonus level 1",
			"Enhancement bonus level 2",
			"Enhancement bonus level 3",
			"Enhancement bonus level 4",
			"Enhancement bonus level 5",
			"Enhancement bonus level 6",
			"Enhancement bonus level 7",
			"Enhancement bonus level 8",
			"Enhancement bonus level 9",
			"Enhancement bonus level 10",
			"Enhancement bonus level 11",
			"Enhancement bonus level 12",
			"Enhancement bonus level 13",
			"Enhancement bonus level 14",
			"Enhancement bonus level 15",
			"Enhancement bonus level 16",
			"Enhancement bonus level 17",
			"Enhancement bonus level 18",
			"Enhancement bonus level 19",
			"Enhancement bonus level 20",
			"Enhancement bonus level 21",
			"Enhancement bonus level 22",
			"Enhancement bonus level 23",
			"Enhancement bonus level 24",
			"Enhancement bonus level 25",
			"Enhancement bonus level 26",
			"Enhancement bonus level 27",
			"Enhancement bonus level 28",
			"Enhancement bonus level 29",
			"Enhancement bonus level 30",
			"Enhancement bonus level 31",
			"Enhancement bonus level 32",
			"Enhancement bonus level 33",
			"Enhancement bonus level 34",
			"Enhancement bonus level 35",
			"Enhancement bonus level 36",
			"Enhancement bonus level 37",
			"Enhancement bonus level 38",
			"Enhancement bonus level 39",
			"Enhancement bonus level 40",
			"Enhancement bonus level 41",
			"Enhancement bonus level 42",
			"Enhancement bonus level 43",
			"Enhancement bonus level 44",
			"Enhancement bonus level 45",
			"Enhancement bonus level 46",
			"Enhancement bonus level 47",
			"Enhancement bonus level 48",
			"Enhancement bonus level 49",
			"Enhancement bonus level 50",
			"Enhancement bonus level 51",
			"Enhancement bonus level 52",
			"Enhancement bonus level 53",
			"Enhancement bonus level 54",
			"Enhancement bonus level 55",
			"Enhancement bonus level 56",
			"Enhancement bonus level 57",
			"Enhancement bonus level 58",
			"Enhancement bonus level 59",
			"Enhancement bonus level 60",
			"Enhancement bonus level 61",
			"Enhancement bonus level 62",
			"Enhancement bonus level 63",
			"Enhancement bonus level 64",
			"Enhancement bonus level 65",
			"Enhancement bonus level 66",
			"Enhancement bonus level 67",
			"Enhancement bonus level 68",
			"Enhancement bonus level 69",
			"Enhancement bonus level 70",
			"Enhancement bonus level 71",
			"Enhancement bonus level 72",
			"Enhancement bonus level 73",
			"Enhancement bonus level 74",
			"Enhancement bonus level 75",
			"Enhancement bonus level 76",
			"Enhancement bonus level 77",
			"Enhancement bonus level 78",
			"Enhancement bonus level 79",
			"Enhancement bonus level 80",
			"Enhancement bonus level 81",
			"Enhancement bonus level 82",
			"Enhancement bonus level 83",
			"Enhancement bonus level 84",
			"Enhancement bonus level 85",
			"Enhancement bonus level 86",
			"Enhancement bonus level 87",
			"Enhancement bonus level 88",
			"Enhancement bonus level 89",
			"Enhancement bonus level 90",
			"Enhancement bonus level 91",
			"Enhancement bonus level 92",
			"Enhancement bonus level 93",
			"Enhancement bonus level 94",
			"Enhancement bonus level 95",
			"Enhancement bonus level 96",
			"Enhancement bonus level 97"
		};
		EnterAmount = "Enter the amount";
		EnterQuantity = "Enter the quantity";
		EnterSpinCount = "How many spins?";
		EntryCaption = "Entry";
		Equip = "Equip";
		EquipLabel = "Equip";
		EventPrompt = " invited you to an event.";
		EventSender = "Event";
		Exit = "Exit";
		ExitCaption = "Exit";
		ExitLabel = "Exit";
		Expired = "Expired";
		ExtraCaption = "More";
		ExtraLabel = "More";
		ExtraOptionLabel = "More options";
		ExtraOptionsHeader = "Extra options";
		ExtraText = "More";
		// Four entries are loaded. Index 0 is the heading and indices 1 to 3 are the bonus lines
		// shown at the maximum.
		MaxEnhancementLines = new string[] { "Maximum enhancement", "All stats up", "Attack greatly up", "Defense greatly up" };
		CompactLayoutLabel = "Layout: compact";
		NoPointsLeftMessage = "You have no points left.";
		TradeQuantityPrompt = "Enter the quantity";
		OptionFiveLabel = "Option 5";
		OffLabelPrefix = "Off: ";
		CheckMarkedItemsLabel = "Check marked items";
		DetailsSentMessage = "Your details have been sent.";
		StartAutoPlayQuestion = "Start auto play?";
		AmountLabel = "Amount";
		// Three modes, indices 0 to 2, matching the first three entries of AttackModeTooltips.
		AttackModeNames = new string[] { "Normal attack", "First skill", "Chosen skills" };
		ConfirmButtonCaption = "Confirm";
		ContinueQuestion = "Do you want to continue?";
		PriceColumnHeader = "Price";
		FeePrefix = "Fee:";
		FeeSuffix = "gold";
		FifthGroupTitle = "Group 5";
		FifthTabTitle = "Materials";
		FilledSlotLabel = "Take out";
		Finish = "Finish";
		FirstAction = "Reply";
		FirstActiveText = "The first effect is active.";
		FirstButtonLabel = "First";
		FirstChosen = "Chosen";
		FirstGroupTitle = "Group 1";
		FirstMaterialName = "First material";
		FirstOption = "1";
		FirstSlotNotice = "The first slot item";
		FirstTabTitle = "Weapons";
		FirstTimeNotice = "This is your first time here. Have fun!";
		FirstVerb = "Send";
		FocusText = "Focus on the target.";
		FooterPrefix = "Version";
		FooterSuffix = "info";
		ForegroundLabel = "Foreground";
		FourthButtonLabel = "Fourth";
		FourthGroupTitle = "Group 4";
		FourthTabTitle = "Potions";
		FrameLabel = "Frame";
		FrameUnit = "frames";
		ChooseDelayTitle = "Choose the delay";
		CloseButtonCaption = "Close";
		NoQuestForTarget = "You have no quest for this target.";
		EnterAccountAndPassword = "Enter your account and password.";
		NoItemsFoundMessage = "No items found.";
		AutoTradeStoppedMessage = "Auto trade stopped.";
		TimeColumnHeader = "Time";
		SelectButtonLabel = "Select";
		OptionOneLabel = "Option 1";
		SkillsPrefix = "Skills:";
		PlayerLabel = "Player";
		YesButtonLabel = "Yes";
		ServerTwoLabel = "Server 2";
		RouteFinishedMessage = "The route is finished.";
		ScrollUpLabel = "Up";
		GalleryLabel = "Gallery";
		GateChangedMessage = "Auto search setting changed.";
		GateHeldMessage = "Auto search is on hold.";
		Gem = "gems";
		GemUnit = " gems";
		Gold = "gold";
		// Gold and GoldUnit differ only in the leading space. GoldUnit can follow a number
		// directly: 50 + GoldUnit gives "50 gold". Gem and GemUnit follow the same pattern.
		GoldUnit = " gold";
		// Placed between a name and a grade number, for example "Sword" + GradeSeparator + 3 gives
		// "Sword +3".
		GradeSeparator = " +";
		GraphicsLabel = "Graphics: ";
		GraphicsLabelActive = "[x] Graphics: ";
		GuildPrompt = " invited you to join a guild.";
		GuildTitle = "Guild";
		GameLogOutQuestion = "Do you want to log out?";
		MoreButtonLabel = "More";
		NoneValueText = "none";
		CharactersFilterLabel = "Characters";
		ChooseOptionCaption = "Choose an option";
		AcceptNoLabel = "No";
		SkillsTabTitle = "Skills";
		ClassicLayoutSelected = "Classic layout selected.";
		OkButtonCaption = "OK";
		ServerSixLabel = "Server 6";
		EnhancementPlusPrefix = "Enhancement +";
		PointsSectionTitle = "Points";
		MoreButtonCaption = "More";
		AcceptQuestion = "Do you accept?";
		ChoosePhraseTitle = "Choose a phrase";
		HeaderCaption = "Status: ";
		HeaderPrefix = "Status: ";
		HeaderText = "Please wait...";
		HelpLabel = "Help";
		HiddenEntryName = "Hidden";
		HighQuality = "high quality";
		HighQualityLabel = "High quality";
		HintText = "Tap to continue";
		Hour = "hours";
		Hours = " hours";
		HoursLabel = "hours";
		HpFullMessage = "Your HP is already full.";
		CancelButtonCaption = "Cancel";
		BuyoutColumnHeader = "Buyout";
		LockButtonLabel = "Lock";
		RebirthsPrefix = "Rebirths: ";
		NoCostumesMessage = "You have no costumes.";
		DiscardButtonLabel = "Discard";
		BothSlotsEmptyMessage = "Put items in both slots first.";
		OptionThreeLabel = "Option 3";
		// The final entry "Description" has no trailing colon, unlike the seven before it, so it
		// reads as a heading rather than as a prefix.
		StatusInfoLabels = new string[] { "Name: ", "Title: ", "Crest: ", "Level: ", "Experience: ", "Grade: ", "Rebirth: ", "Description" };
		// The four tooltips must stay in the order of DisplayOptionNames, from chat bubbles to
		// player names.
		DisplayOptionTooltips = new string[]
		{
			"Show chat bubbles above players.",
			"Show item pickups.",
			"Show damage numbers.",
			"Show player names."
		};
		BidLabel = "Bid";
		RareItemLabel = "Rare item";
		OptionTwoLabel = "Option 2";
		SmallBetLabel = "Small";
		LowGraphicsLabel = "Low graphics";
		CheckMatchingItemsLabel = "Check matching items";
		IconCaption = "Icon";
		IconText = "Icon";
		IdActionLabel = "Copy ID";
		ImageRoot = "";
		InUse = "In use";
		Info = "Info";
		InfoHeader = "Info";
		// Four prefixes, each ending in ": ", in the order name, leader, level and members.
		InfoLines = new string[] { "Name: ", "Leader: ", "Level: ", "Members: " };
		InfoPanelLabel = "Auto play";
		InfoTab = "Info";
		InfoTitle = "Info";
		InputHint = "Type your message";
		InputPrompt = "Enter your message";
		InputTitle = "Message";
		Inspect = "Inspect";
		InvalidNumber = "Please enter a valid number.";
		InvalidSpinCount = "Please enter a valid number of spins.";
		InventoryFull = "Your inventory is full.";
		InventoryTitle = "Inventory";
		InvisibleLabel = "Invisible";
		Invite = "Invite";
		InviteMessage = "You have been invited.";
		InviteNotice = "Invitation";
		InviteText = "Invite";
		ItemBadge = "Hot";
		ItemCaption = "Choose";
		ItemDescription = "No description.";
		ItemDescriptionPrefix = "Description: ";
		ItemInfo = "Item info";
		// The first placeholder takes the star count and the second the value shown after the
		// colon.
		ItemInfoTemplate = "Upgrade to {0} stars: {1}?";
		ItemMenuTitle = "Party";
		ItemsFoundText = " items found.";
		ItemsLabel = "items";
		ItemsSuffix = " items";
		ClaimButtonLabel = "Claim";
		ResultLabel = "Result";
		AutoConfirmLabel = "Auto confirm";
		BigBetLabel = "Big";
		ChatButtonLabel = "Chat";
		RequestSentNotice = "Your request has been sent.";
		// Five names are loaded. Vitality is at index 2 here but at index 3 in AttributeNames.
		PointStatNames = new string[] { "Strength", "Agility", "Vitality", "Intelligence", "Spirit" };
		// Eight phrases with punctuation, kept in the same order as SlotNames.
		ChatPhrases = new string[]
		{
			"Hello!",
			"Thank you!",
			"Follow me!",
			"Wait for me!",
			"Help!",
			"Good luck!",
			"Well done!",
			"Goodbye!"
		};
		EntryListDivider = "----------";
		TypeHereHint = "Type here";
		ConfirmButtonText = "Confirm";
		JoinLabel = "Join";
		YourBetTitle = "Your bet";
		EffectPrefix = "Effect: ";
		AmountAboveZeroMessage = "Please enter an amount above zero.";
		NotLoggedInText = "Not logged in";
		ItemsPrefix = "Items: ";
		RequestStillRunningMessage = "Please wait, the last request is still running.";
		UseActionLabel = "Use";
		// Five digit labels, so index t shows the number t + 1.
		TargetNumberLabels = new string[] { "1", "2", "3", "4", "5" };
		PressEnterHint = "Press Enter to send";
		ChooseButtonLabel = "Choose";
		DoneMarkSuffix = " (done)";
		MoneyLabel = "Money";
		ItemHeaderDivider = "----------";
		CloseButtonText = "Close";
		SuccessRatePrefix = "Success rate: ";
		QuestProgressPrefix = "Quest progress:";
		Kick = "Kick";
		KickMessage = "You have been removed from the group.";
		KickTitle = "Kicked";
		KindLabel = "Kind";
		// Six kinds are loaded, with "Other" last at index 5.
		KindNames = new string[] { "Food", "Drink", "Potion", "Scroll", "Gear", "Other" };
		TargetLabelPrefix = "Target ";
		KeepLabel = "Keep";
		CancelButtonText = "Cancel";
		LevelUpBanner = "Level up!";
		BuyoutTouchLabel = "Buyout";
		// Four option names in the same order as DisplayOptionTooltips.
		DisplayOptionNames = new string[] { "Chat bubbles", "Item pickups", "Damage numbers", "Player names" };
		TurnedOnMessage = "Turned on.";
		NotSetLabel = "Not set";
		AutoPlayStoppedNotice = "Auto play stopped.";
		DelaySetPrefix = "Delay set to ";
		ChanceCaption = "Chance";
		StartAutoTradeQuestion = "Start auto trade?";
		ServerOneLabel = "Server 1";
		OptionSixLabel = "Option 6";
		TimeLeftColumnHeader = "Time left";
		WantsToTalkSuffix = " wants to talk with you.";
		EnterNewNamePrompt = "Enter a new name";
		ChooseOneTitle = "Choose one";
		LampLabel = "Lamp";
		LearnedNotice = "New skill learned!";
		Leave = "Leave";
		LeavingText = "Leaving...";
		LeftButtonText = "Left";
		LeftLabel = "Left";
		LeftTabLabel = "Partner";
		LegendLabel = "Legend";
		LevelCaption = "Level";
		LevelDescription = "Restores health. Level required.";
		LevelFreeDescription = "Restores health. No level required.";
		LevelLabel = "Lv";
		// Five names from "Basic" to "Master", aligned with SkillLevelPhrases.
		LevelNames = new string[] { "Basic", "Intermediate", "Advanced", "Expert", "Master" };
		// The leading space lets it follow a name, for example "Bosun" + LevelPrefix + 7 gives
		// "Bosun Lv.7".
		LevelPrefix = " Lv.";
		LevelText = "Level";
		LimitedOffer = "Limited offer";
		LinkedLabel = "Linked";
		ListSeparator = ", ";
		ListTitle = "List";
		LivesLabel = "Invite to party";
		Loading = "Loading...";
		LoadingPrefix = "Loading: ";
		Locked = "Locked";
		LockedLabel = "Locked";
		LockedText = "Locked";
		Log = "Log";
		LoggingInMessage = "Logging in...";
		LoggingInText = "Logging in, please wait...";
		Login = "Log in";
		LogoLabel = "Chat";
		LongAgo = "a long time ago";
		LowQuality = "low quality";
		SecondSlotMissingMessage = "Put an item in the second slot first.";
		CancelDialogLabel = "Cancel";
		BackgroundOptionLabel = "Background";
		NoMaterialsFoundMessage = "No materials found.";
		EnhancementCaption = "Enhancement";
		OnLabelPrefix = "On: ";
		RedrawScreenLabel = "Redraw screen";
		ReplaceLabel = "Replace";
		// The first three entries are whole tooltips. The second one and the last two end in ": "
		// so a skill name can be appended.
		AttackModeTooltips = new string[]
		{
			"Attack with normal hits.",
			"Attack with your first skill: ",
			"Attack with the chosen skills.",
			"Skill off: ",
			"Skill on: "
		};
		CollectLabel = "Collect";
		BetOnLabel = "Bet on";
		LastPageNotice = "This is the last page.";
		FirstSlotMissingMessage = "Put an item in the first slot first.";
		OkButtonText = "OK";
		MagicName = "Magic";
		MainItemName = "Main item";
		MarkedLabel = "Marked";
		MarketTab1 = "Weapons";
		MarketTab2 = "Armor";
		MarketTab3 = "Accessories";
		MarketTab4 = "Potions";
		MarketTab5 = "Materials";
		MarketTab6 = "Other";
		MarketTitle = "Market";
		MatchHint = "Waiting for players...";
		MatchStartText = "The match begins!";
		MatchTitle = "Match";
		MaterialLabel = "Material";
		MaterialName = "Material";
		MaxLevelLabel = "Max";
		MaxLevelNotice = "Maximum level reached";
		MaxLevelReached = "Maximum level reached";
		MaxSuffix = "(max)";
		// Two lines are loaded, for indices 0 and 1.
		MaxUpgradeLines = new string[] { "Maximum upgrade reached.", "All bonuses are active." };
		MedalLabel = "Medal";
		MeleeName = "Melee";
		MemberListTitle = "Members";
		MemberTitle = "Member";
		MembersTitle = "Members";
		Menu = "Menu";
		MenuClose = "Close";
		MenuDetails = "Details";
		MenuLabel = "Menu";
		MenuLockedMessage = "The menu is locked right now.";
		// Eight labels from "1" to "8".
		MenuNames = new string[] { "1", "2", "3", "4", "5", "6", "7", "8" };
		MenuPrefix = "Entry ";
		MenuSell = "Sell";
		MenuSuffix = ": choose an action";
		MenuSwap = "Swap";
		MenuText = "Menu";
		MenuTitle = "Choose";
		MenuUpgrade = "Upgrade";
		MerchantLabel = "Merchant";
		MessageText = "Message";
		MessagesTitle = "Messages";
		MinimapLabel = "Add friend";
		Minute = "minutes";
		// The leading space lets the text follow a count directly: 5 + MinutesAgo gives "5 minutes
		// ago". DaysAgo has no leading space, so a count placed before it needs its own separator.
		MinutesAgo = " minutes ago";
		// These three pieces chain into one sentence. MissingFirstItem + MissingSecondItem +
		// MissingRequirementSuffix gives "First item and second item is missing.", and
		// MissingFirstItem + MissingRequirementSuffix alone gives "First item is missing.".
		MissingFirstItem = "First item";
		MissingRequirementSuffix = " is missing.";
		MissingSecondItem = " and second item";
		Mode10ActionText = "Add socket";
		Mode10Title = "Add a socket";
		Mode11ActionText = "Insert gem";
		Mode11Title = "Insert a gem";
		Mode12ActionText = "Remove gem";
		Mode12Title = "Remove a gem";
		Mode13Title = "Transfer enhancement";
		Mode14ActionText = "Repair";
		Mode14Title = "Repair item";
		Mode1ActionText = "Upgrade";
		Mode1Title = "Upgrade item";
		Mode2ActionText = "Combine";
		Mode2Title = "Combine items";
		Mode3ActionText = "Enchant";
		Mode3Title = "Enchant item";
		Mode4ActionText = "Craft";
		Mode4NextText = "Next";
		Mode4Title = "Craft item";
		Mode7ActionText = "Refine";
		Mode7Title = "Refine item";
		Mode8ActionText = "Dismantle";
		Mode8Title = "Dismantle item";
		ModeCaption = "PK on";
		ModeDisabledNotice = "PK mode is off.";
		ModeEnabledNotice = "PK mode is on.";
		ModeLabel = "Mode";
		ModeOffLabel = "PK off";
		ModeOnLabel = "PK on";
		MoreLabel = "More";
		MpFullMessage = "Your MP is already full.";
		MusicLabel = "Music";
		SellButtonLabel = "Sell";
		CannotContinueMessage = "You cannot continue right now.";
		EmptySlotText = "Empty";
		ListEmptyText = "The list is empty.";
		SendButtonLabel = "Send";
		NoServerReply = "No reply from the server.";
		YourItemsHeading = "Your items";
		InputOkLabel = "OK";
		EnterNowLabel = "Enter now";
		AcceptYesLabel = "Yes";
		SessionEndedMessage = "Your session has ended. Please log in again.";
		ServerChannelLabel = "Server";
		CannotDoThatNow = "You cannot do that right now.";
		NotificationsLabel = "Notifications";
		ServerFourLabel = "Server 4";
		ThirdFilterLabel = "Filter 3";
		ServerFiveLabel = "Server 5";
		NameSeparator = " - ";
		NewCharacter = "New character";
		News = "News";
		Next = "Next";
		NextPage = "Next page";
		No = "No";
		NoClientFound = "No trader was found nearby.";
		NoEntriesText = "There is nothing here.";
		NoItemChosen = "Choose an item first.";
		NoItemsFound = "No items found.";
		NoItemsMessage = "You have no items.";
		NoLabel = "No";
		NoMatchingItems = "No matching items.";
		NoMatchingItemsMessage = "No matching items.";
		NoPointsLeft = "You have no points left.";
		NoPotions = "You have no potions.";
		NoTargetMessage = "No target selected.";
		NoUpgradeItems = "You have no items to upgrade.";
		NoValueLabel = "None";
		NotConnectedMessage = "Not connected to the server.";
		NotEnoughEnergy = "Not enough energy.";
		NotEnoughGold = "Not enough gold.";
		NotEnoughPoints = "Not enough points.";
		NotEnoughPotions = "Not enough potions.";
		NotEnoughSuffix = " is not enough.";
		NotForSale = "Not for sale";
		NotInUse = "Not in use";
		NotUpgradable = "This item cannot be upgraded.";
		NotUsableHere = "You cannot use this here.";
		Notice = "Notice";
		NoticeLabel = "Notice";
		NoticeSender = "Notice";
		NoticeSuffix = " was removed.";
		NoticeTab = "Notice";
		NoticeTitle = "Notice";
		NotifyBothOption = "Both";
		NotifyMarkedOption = "Marked items";
		NotifyMatchingOption = "Matching items";
		NotifyOffOption = "Off";
		NotifyPrompt = "When should you be notified?";
		NumberLabel = "No.";
		BuyNowLabel = "Buy now";
		ServerThreeLabel = "Server 3";
		EnterMessagePrompt = "Enter your message";
		LeaveQuestion = "Do you want to leave?";
		ItemPrefix = "Item: ";
		DetailsButtonLabel = "Details";
		ItemColumnHeader = "Item";
		CompactLayoutSelected = "Compact layout selected.";
		ItemColumnHeaderAlt = "Item";
		DoneLabel = "Done";
		// Sixteen entries, indices 0 to 15. An index into this menu must stay below 16.
		MainMenuEntryNames = new string[]
		{
			"Chat",
			"Notices",
			"Auto play",
			"Left",
			"Right",
			"Layout",
			"Party",
			"Quick chat",
			"Log out",
			"Tell all",
			"Popup",
			"Top up",
			"Costumes",
			"Auction",
			"Seal",
			"Extras"
		};
		AutoTradeStoppedNotice = "Auto trade stopped.";
		PointsLeftLabel = "Points left";
		OffPrefix = "Off: ";
		OffText = "Off";
		OfferTitle = "Offer";
		Ok = "OK";
		OkLabel = "OK";
		OkText = "OK";
		OnPrefix = "On: ";
		OnText = "On";
		OpenLink = "Open link";
		OptionA = "Option A";
		OptionB = "Option B";
		OptionC = "Option C";
		OptionD = "Option D";
		OptionE = "Option E";
		OptionLabel1 = "Option 1";
		OptionLabel2 = "Option 2";
		OptionLabel3 = "Option 3";
		OptionLabel4 = "Option 4";
		OptionLabel5 = "Option 5";
		OptionLabelA = "A";
		OptionLabelB = "B";
		// Three labels, and each one owns the matching row of OptionTooltips.
		OptionLabels = new string[] { "Style", "Color", "Size" };
		OptionLines = new string[] { "Upgrade", "Edit" };
		OptionNames = new string[] { "Option 1", "Option 2", "Option 3", "Option 4", "Option 5", "Option 6" };
		OptionPrefix = "Option ";
		// The rows have different lengths: four styles, four colours and two sizes. A choice index
		// must be checked against its own row.
		OptionTooltips = new string[][]
		{
			new string[] { "Style 1", "Style 2", "Style 3", "Style 4" },
			new string[] { "Color 1", "Color 2", "Color 3", "Color 4" },
			new string[] { "Small", "Large" }
		};
		Options = "Options";
		OptionsHeader = "Options";
		OptionsLabel = "Trade";
		OptionsTitle = "Options";
		OutOfStockSuffix = " is out of stock.";
		OverlayLabel = "Overlay";
		OverviewTitle = "Overview";
		InvalidBetMessage = "Please enter a valid bet.";
		BackButtonCaption = "Back";
		ExitButtonLabel = "Exit";
		SystemChannelName = "System";
		LevelButtonLabel = "Level";
		MainMenuTitle = "Menu";
		QuickBetOnLabel = "Quick bet on";
		ExitGameLabel = "Exit";
		DurabilityPrefix = "Durability: ";
		ListEmptyMessage = "The list is empty.";
		// Five phrases in rising order, matching the five LevelNames.
		SkillLevelPhrases = new string[]
		{
			"I am a beginner.",
			"I am getting better.",
			"I am quite good now.",
			"I am an expert.",
			"I am a master."
		};
		MillisecondsSuffix = " ms";
		HitShout = "Hit!";
		SecondSlotEmptyMessage = "Put an item in the second slot first.";
		RequiredLevelPrefix = "Required level: ";
		PagePrefix = "Page ";
		PageTitle = "Options";
		PanelLabel = "Panel";
		PartyPrompt = " invited you to a party.";
		PartyTitle = "Party";
		PassiveName = "Passive";
		PasswordHint = "Enter your password";
		PasswordLabel = "Password";
		PauseLabel = "Pause";
		PauseTitle = "Paused";
		PayPrompt = "Pay ";
		PendingCountPrefix = "Pending: ";
		PendingDeletion = "Deleting in";
		PendingPurchaseText = "Purchase in progress...";
		PickUpPrompt = "Pick up this item?";
		PickerLabel = "Picker";
		PickupsLabel = "Item pickups";
		PkLabel = "PK mode";
		// Four modes, indices 0 to 3, from "Peace" to "All".
		PkModeNames = new string[] { "Peace", "Party", "Guild", "All" };
		PlayText = "Play";
		PlayerInfoPrompt = "Player info";
		PlayerListTitle = "Players";
		PleaseWait = "Please wait...";
		PointsLabel = "Points";
		PopupLabel = "Popup";
		PotentialTab = "Potential";
		PreviousPage = "Previous page";
		Price = "Price:";
		PriceLabel = "Price: ";
		PricePrefix = "Price:";
		PrimaryButtonText = "Play now";
		PrimaryCaption = "Play now";
		PrimaryLabel = "Badge";
		ProductTitle = "Choose a product";
		// The underscore is part of each suffix, so the base name needs no separator of its own.
		ProfileFileSuffix = "_profile";
		ProfileKeySuffix = "_profile_key";
		PromptText = "Choose an entry";
		ProtectItemName = "Protection item";
		PublicPrompt = "wants to be your friend.";
		PurchaseNotice = "Thank you for your purchase!";
		QualityLabel = "High quality";
		Quantity = "Quantity";
		QuantityPrompt = "Enter the quantity";
		QuaternaryLabel = "Fourth";
		Quest = "Quest";
		QuestCompleted = "Quest completed!";
		QuestDaily = "(daily)";
		QuestInfo = "Quest info";
		QuestMain = "(main)";
		// Takes one argument and puts it after "Note: ".
		QuestNoteTemplate = "Note: {0}";
		QuestOffer = "New quest ";
		QuestRequirements = "Requirements:";
		QuestSide = "(side)";
		QuestTitle = "Quest";
		// The empty entry 0 keeps the six phrases at indices 1 to 6.
		QuickChatPhrases = new string[] { "", "Let's go!", "Attack!", "Retreat!", "Defend!", "Wait!", "Thanks!" };
		RangedName = "Ranged";
		RankFirst = "First";
		RankPrefix = "Rank ";
		RankSecond = "Second";
		RankThird = "Third";
		MessageAllLabel = "Message to all";
		RareLabel = "Rare";
		RarityNotice = "Special item";
		ReadyLabel = "Ready";
		ReadySuffix = " is ready.";
		ReconnectedNotice = "Reconnected.";
		Refresh = "Refresh";
		RegionUnavailable = "This is not available in your region.";
		Register = "Register";
		RegisterSuccessText = "Registration successful!";
		Remove = "Remove";
		RemoveLabel = "Remove";
		RemoveText = "Remove";
		RemoveUniformLabel = "Take off costume";
		ReplyLabel = "Reply";
		ReportFileSuffix = "_report";
		LogOutLabel = "Log out";
		RequestLabel = "Request";
		RequestMessage = "sent you a request.";
		RequestNotice = "wants to join.";
		// A quest talk line: its first character is the speaker code (1: the NPC speaks).
		RequireLevel = "1Requires level ";
		RequiredLevel = "Required level: ";
		RequiredLevelLabel = "Required level: ";
		RequirementText = " is required.";
		RestrictedFor = "Locked for";
		ResultListTitle = "Results";
		Resume = "Resume";
		ReturnText = "Return";
		ReturnTo = "Return to: ";
		// Seven reward kinds, indices 0 to 6.
		RewardNames = new string[] { "Gold", "Experience", "Item", "Gems", "Points", "Title", "Costume" };
		RewardPrefix = "Reward";
		RightButtonText = "Right";
		RightLabel = "Right";
		RightTabLabel = "Skills";
		RoleLabel = "Role";
		RoleLevel1 = "Member";
		RoleLevel10 = "Leader";
		RoleLevel2 = "Officer";
		RoleOption1 = "Member";
		RoleOption2 = "Officer";
		RoleOption3 = "Leader";
		RoutineRestored = "Your routine has been restored.";
		SaveFileSuffix = "_save";
		SaveOrder = "Save order";
		ScanStepLabel = "Scan step: ";
		ScoreLabel = "Score";
		ScreenWidth = "Cursor";
		SealLabel = "Seal";
		SecondAction = "Block";
		SecondActiveText = "The second effect is active.";
		SecondButtonLabel = "Second";
		SecondChosen = "Second choice";
		SecondGroupTitle = "Group 2";
		SecondMaterialName = "Second material";
		SecondOption = "2";
		SecondSlotNotice = "The second slot item";
		SecondTabTitle = "Armor";
		SecondVerb = "Give";
		Select = "Select";
		SelectCaption = "Select";
		SelectItem = "Choose an item";
		SelectItemPrompt = "Please choose an item first.";
		SelectLabel = "Select";
		SelectMessage = "Make your choice";
		SelectPrompt = "Choose a slot.";
		SelectSecond = "Choose second";
		SelectSkinFirst = "Choose a skin first.";
		SelectTabChat = "Chat tab";
		SelectTarget = "Choose a target";
		SelectText = "Select";
		SelectTitle = "Select";
		SelectedLabel = "Selected";
		SelfActionLabel = "Leave";
		// The placeholders run in the order item, count, price and currency word. For example,
		// "Potion", 3, 150 and CurrencyName give "Sell Potion x 3 for 150 gold?".
		SellConfirmFormat = "Sell {0} x {1} for {2} {3}?";
		SellLabel = "Sell";
		SellPrompt = "sell";
		Send = "Send";
		SendLabel = "Send";
		Separator = ", ";
		SeparatorLine = "----------";
		ServerChannelName = "Server";
		ServerLabel = "Server: ";
		ServerName = "Server";
		ServerPrefix = "Server: ";
		ServerSender = "Server";
		SettingsLabel = "Settings";
		SettingsTitle = "Settings";
		ShiftDownLabel = "Move down";
		ShipTitle = "Ship";
		SixthGroupTitle = "Group 6";
		SixthTabTitle = "Other";
		SkillNotAllowed = "You cannot use that skill now.";
		SkillNotAllowedHere = "You cannot use that skill here.";
		SkillPointsLabel = ": ";
		Skip = "Skip";
		CostumesLabel = "Costumes";
		Slot = "Slot";
		Slot30Label = "Hint";
		Slot46Label = "Chat bubbles";
		Slot51Label = "Invisible";
		Slot54Label = "Extras";
		SlotCaption = "Slot";
		SlotEmptyLabel = "Empty";
		SlotFilledLabel = "Take out";
		// Six key captions. Index 5 is "*" and index 0 is "1", so the captions cannot be built
		// from the index alone.
		SlotKeys = new string[] { "1", "3", "5", "7", "9", "*" };
		SlotLabel = "Slot";
		// Eight short names that mirror ChatPhrases without punctuation.
		SlotNames = new string[] { "Hello", "Thanks", "Follow me", "Wait", "Help", "Good luck", "Well done", "Goodbye" };
		SlotText = "Slot";
		SoldOut = "Sold out";
		SoundTitle = "Sound";
		Spin = "Spin";
		SpinCountHint = "Number of spins";
		SpinTitle = "Lucky spin";
		// Six stage names, indices 0 to 5.
		StageNames = new string[] { "New", "Common", "Good", "Rare", "Epic", "Legendary" };
		StartHint = "Fill in your details.";
		StartLabel = "Send";
		// Three field names for the details form.
		StartOptions = new string[] { "Name", "Email", "Phone" };
		// Only index 0 has text, so indices 1 and 2 show nothing.
		StartOptionsAlt = new string[] { "Player", "", "" };
		StartTitle = "Player details";
		// Six captions, indices 0 to 5.
		StatCaptions = new string[] { "Attack", "Defense", "Health", "Mana", "Speed", "Luck" };
		StateDisabledMessage = "Battle mode is off.";
		StateEnabledMessage = "Battle mode is on.";
		StateOffLabel = "Battle off";
		StateOnLabel = "Battle on";
		StatsHeader = "Stats";
		StatsTitle = "Stats";
		StatusEndedText = "The effect has ended.";
		StatusFirst = "You block messages from strangers.";
		StatusOffCaption = "Status off";
		StatusOnCaption = "Status on";
		StatusPrefix = "Status: ";
		StatusSecond = "You block party invites.";
		StatusStartedText = "The effect has started.";
		// Eight state words in the order of EffectNames.
		StatusTexts = new string[] { "Stunned", "Frozen", "Burning", "Poisoned", "Slowed", "Silenced", "Blinded", "Asleep" };
		StatusThird = "You block trade requests.";
		StockLabel = "Stock";
		SubPanelCaption = "Details";
		SubPanelText = "Details";
		SuccessMarker = "success";
		SuccessRate = "Success rate: ";
		SuccessRateLabel = "Success rate: ";
		SupportName = "Support";
		SyncCommand = "Sync data?";
		SyncLabel = "Sync";
		SystemName = "System";
		SystemSender = "System";
		SystemTab = "System";
		SystemTabName = "System";
		TabContentCaption = "Content";
		TabSelectCaption = "Select";
		TabTitle0 = "All";
		TabTitle1 = "Weapons";
		TabTitle2 = "Armor";
		TabTitle3 = "Accessories";
		TabTitle5 = "Potions";
		TabTitle6 = "Other";
		TakeAllLabel = "Take all";
		TakeBackItem = "Take back";
		TargetActionLabel = "Kick";
		TargetNoun = "item";
		TargetPrefix = "Target: ";
		TeamSender = "Team";
		ThirdButtonLabel = "Third";
		ThirdGroupTitle = "Group 3";
		ThirdTabTitle = "Accessories";
		ThirdVerb = "Show";
		Tier1KindOneLabel = "Melee skill";
		Tier1KindThreeLabel = "Magic skill";
		Tier1OtherLabel = "Skill";
		Tier2KindOneLabel = "Advanced melee skill";
		Tier2KindThreeLabel = "Advanced magic skill";
		Tier2OtherLabel = "Advanced skill";
		// Index 0 is empty and index k (1 to 5) reads "Requires tier k".
		TierMessages = new string[] { "", "Requires tier 1", "Requires tier 2", "Requires tier 3", "Requires tier 4", "Requires tier 5" };
		// Same text as TierOnlyTexts, but a separate array allocated on each load.
		TierNames = new string[] { "", "Only for tier 1", "Only for tier 2", "Only for tier 3", "Only for tier 4", "Only for tier 5" };
		TierOneNotice = "Stage 1";
		// Index 0 is empty and index k (1 to 5) reads "Tier k required".
		TierRequirements = new string[] { "", "Tier 1 required", "Tier 2 required", "Tier 3 required", "Tier 4 required", "Tier 5 required" };
		TierTwoNotice = "Stage 2";
		TimeLabel = "Time";
		TimeLeftLabel = "Time left:";
		TimeUpMessage = "Time is up.";
		TintLabel = "Tint";
		TintUnit = "%";
		TitleAlt1 = "Upgrade";
		TitleAlt2 = "Combine";
		TitleAlt3 = "Refine";
		TitleDefault = "Upgrade";
		TitleDeputy = " deputy";
		TitleLeader = " leader";
		TitlePrefix = "Guild";
		TitleSuffix = ".";
		TitleVariantA = "Combine";
		TitleVariantB = "Enchant";
		TitleVariantC = "Refine";
		ToggleLabel = "Toggle";
		TooltipLabel = "Note";
		TopicTabTitle = "Topics";
		TotalPrice = "Total:";
		TradeCaption = "Trade";
		TradeFailed = "The trade failed.";
		TradePrompt = " wants to trade with you.";
		TradeRejected = "The trade was declined.";
		// Stored as consecutive short and long pairs: indices 0 and 1, 2 and 3, 4 and 5.
		TranslationPairs = new string[] { "Connecting", "Connecting...", "Loading", "Loading...", "Waiting", "Waiting..." };
		TutorialHint = "You can open the guide again from the menu.";
		// Forty-five entries are loaded, indices 0 to 44. Inserting a line shifts every later
		// index, so callers that step through the guide by number would show the wrong text.
		TutorialTexts = new string[]
		{
			"Welcome, sailor! This short guide shows you the basics.",
			"Do you want to skip the guide?",
			"This is you. Let's learn how to move.",
			"Tap the ground to walk there.",
			"Use the arrow keys to walk.",
			"Drag on the screen to walk.",
			"Well done! Now walk over to the marked spot.",
			"Tap the person to talk.",
			"Press the action key to talk.",
			"Talk to this person to get your first quest.",
			"Press the action key near a person to talk.",
			"Good. Now let's fight.",
			"Press the attack key to attack a monster.",
			"Tap a monster to attack it.",
			"Press a skill key to use a skill.",
			"Tap a skill button to use a skill.",
			"Monsters drop items when they fall.",
			"Walk over an item to pick it up.",
			"Tap the item to pick it up.",
			"Tap the menu button to open the menu.",
			"Press the menu key to open the menu.",
			"Open your bag to see your items.",
			"Press the bag key to open your bag.",
			"These are your items.",
			"Tap this item to choose it.",
			"This is your equipment.",
			"Tap Equip to wear the item.",
			"Your gear is now stronger.",
			"This is the skill list.",
			"Choose a skill to see what it does.",
			"Tap Learn to learn the skill.",
			"Put the skill in a slot to use it.",
			"This is your quest list.",
			"Follow the marker to finish your quest.",
			"Open the map to see where you are.",
			"Tap a place on the map to travel there.",
			"You can chat with other players here.",
			"Type a message and tap Send.",
			"You can join a party with friends.",
			"Invite a player to your party.",
			"Shops sell potions and gear.",
			"Buy a potion to heal yourself.",
			"You have finished the guide.",
			"Good luck on your journey!",
			"Have fun!"
		};
		TutorialTitle = "Guide";
		TypeMessageHint = "Type a message";
		Unavailable = "Unavailable";
		Unequip = "Unequip";
		UniformLabel = "Costume";
		// Three costume names, indices 0 to 2.
		UniformNames = new string[] { "Costume 1", "Costume 2", "Costume 3" };
		UnknownLevel = "Unknown";
		UnknownName = "Unknown";
		Unselect = "Unselect";
		Upgrade = "Upgrade";
		UpgradeHeader = "Upgrade";
		UpgradeLabel = "Upgrade";
		// Ends in "+", so a level appended reads "Upgrade level: +4".
		UpgradeLevel = "Upgrade level: +";
		// Six entries, and index i names bonus i + 1.
		UpgradeLines = new string[]
		{
			"Upgrade bonus 1",
			"Upgrade bonus 2",
			"Upgrade bonus 3",
			"Upgrade bonus 4",
			"Upgrade bonus 5",
			"Upgrade bonus 6"
		};
		UpgradePrompt = "Upgrade ";
		UpgradeRate = "Upgrade rate: ";
		UpgradeTitle = "Upgrade";
		Use = "Use";
		UseAllLabel = "Use all";
		UsePrompt = "Use this item? ";
		UseSomeLabel = "Use some";
		UsingLabel = "In use";
		ValueLabel = "Value: ";
		ViewLabel = "View";
		VitalsLabel = "HP: ";
		Waiting = "Waiting";
		WaitingTemplate = "Waiting for a trader...";
		WaitingText = "Waiting for the other player...";
		WhisperPrompt = "Private message from ";
		YesLabel = "Yes";
		You = "You";
		ZoomHint = "Choose the zoom";
		ZoomLarge = "Large";
		ZoomSkip = "Skip";
		ZoomSmall = "Small";
		// The last assignment of the loader. Because none of them read one another, new entries
		// can be added here or anywhere else in the body.
		ZoomTitle = "Zoom";
	}
}
