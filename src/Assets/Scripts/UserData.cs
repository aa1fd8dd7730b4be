/// <summary>
/// Static settings and table state that the game's scripts share without any instance. It holds
/// fixed table rules such as a 52-card deck and 9 rounds, the current round's banker, odds, wager,
/// combo and bull checks, and which frame, help page or purchase is in use. Static fields belong to
/// no object, so these values survive scene loads and nothing here is written to storage.
/// </summary>
public static class UserData
{
	public static GameStyleDataAsset.Style		GameStyle = GameStyleDataAsset.Style.Title;
	public static bool							ForceUpdateBonusTime = false;

	// table rules
	public static int							CardAmount = 52;
	public static int							RoundAmount = 9;
	public static int							OperateTimeLimit = 5;
	public static float							PokerPosZ = -10f;
	public static int							CheatingID = -1;

	// table state
	public static int							CurBanker = 0;
	public static int							PlayerAmount = 0;
	public static int							CurPlayerMax = 0;
	public static int							CurOdds = 0;
	public static int							CurTreasureBox = 0;
	public static int							MaxTreasureBox = 0;
	public static int							CurRound = 0;
	public static int							ComboCount = 0;
	public static bool							UseHint = false;
	public static bool							BankerHasDecided = false;
	public static BCplayer.PlayerCtrl			PlayerBullCtrl = BCplayer.PlayerCtrl.None;
	public static int							BankerWantedAmount = 0;
	public static int							CurBankerGetMoney = 0;
	public static BCplayer.BullResult			PreCheckBull = BCplayer.BullResult.Bull0;
	public static int							CurWager = 10;

	// frames and panels
	public static Bt_FrameSelect.EType			CurSelectFunc = Bt_FrameSelect.EType.Back;
	public static int							CurHelpPageIndex = 1;
	public static int							HelpMaxPage = 3;
	public static int							WantBuyBeautyID = 0;
	public static int							ChargeBuyer = 0;
	public static int							ChargeSeller = 0;
}
