/*
 * Drives the select scene and the scenes it leads to through taps, key presses and timed runs.
 * Each test reads back labels, sprites, the save through BC_Saver, and the engine log. SelectWith
 * loads the title, lets the test edit the save, and then builds select so it reads the edited
 * values. The store bridge answers unpaid, so purchase tests credit a product by calling
 * GameManager.onSuccess themselves.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectTests : GameTest
{
	const string Grid = "Select/photo/List_Card/List/Grid/";

	static int[] Purse() { return new[] { BC_Saver.getMoney(), BC_Saver.getYuanbao(), BC_Saver.getCardTip() }; }
	static void Slide(string path, float v) { Get<UISlider>(path).sliderValue = v; }
	/// <summary>
	/// activeSelf ignores hidden parents, so a lock sprite counts as shown even while its panel is
	/// hidden. Active needs every object in the chain to be on.
	/// </summary>
	static bool Shown(string path) { return Commands.Find(path).activeSelf; }
	static string Sprite(string path) { return Get<UISprite>(path).spriteName; }

	static void SelectWith(Action save)
	{
		Load("title");
		save();
		Load("select");
	}

	[Fact]
	public void Title_start_blinks_fades_and_loads_select()
	{
		Load("title");
		Tap("Title/Start");
		Assert.True(Logged("sound btstart 1"));
		Assert.True(Get<EffectBling>("Title/label").enabled);
		Assert.False(Active("Title/fade"));
		// The fade appears after 1.5 seconds of game time, and select is loaded by 2 seconds.
		Engine.Run(1.5f);
		Assert.True(Active("Title/fade"));
		Assert.Equal("title", Application.loadedLevelName);
		Engine.Run(0.5f);
		Assert.Equal("select", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Select_shows_level_purse_unlocks_album_and_greets()
	{
		SelectWith(() => { BC_Saver.setExp(1); BC_Saver.setNoGame3Limit(1); BC_Saver.UnLockedBeauty(2); });
		Assert.Equal("Lv 1", Text("Select/level/lv"));
		// With 1 exp at level 1, Star0 shows dt_star1 and Star1 shows dt_star0.
		Assert.Equal(new[] { "dt_star1", "dt_star0" }, new[] { Sprite("Select/level/Star0"), Sprite("Select/level/Star1") });
		// This is the first-run purse: 2000 gold, 5 yuanbao and 10 tips.
		Assert.Equal(new[] { "2000", "5", "10" }, new[] { "money", "yuanbao", "tip" }.Select(n => Text("Select/money/" + n)));
		Assert.Equal("dt_yazhou2", Sprite("Select/game/Game2/Background"));
		Assert.Equal("dt_shijie", Sprite("Select/game/Game3/Background"));
		Assert.True(Shown("Select/combo/btLv2/lock"));
		Assert.True(Logged("music menumusic 1") && Logged("sound VO_HuanYingGuangLin 1"));
		Tap("Select/menu/Photo");
		// Beauties 1 and 2 are unlocked and shown by name; locked beauty 3 shows ??? instead.
		Assert.Equal(new[] { "Lily", "Mei", "???" }, new[] { 1, 2, 3 }.Select(j => Text(Grid + "0/" + j + "/name")));
		Assert.Equal(new[] { "icon1", "wenhao" }, new[] { Sprite(Grid + "0/1/icon"), Sprite(Grid + "2/3/icon") });

		// 3 exp at level 1 becomes level 2 with 0 exp when select is built again, and Game2's
		// background changes from dt_yazhou2 to dt_yazhou.
		BC_Saver.setExp(3);
		Load("select");
		Assert.Equal("Lv 2", Text("Select/level/lv"));
		Assert.Equal(new[] { 2, 0 }, new[] { BC_Saver.getLevel(), BC_Saver.getExp() });
		Assert.Equal("dt_yazhou", Sprite("Select/game/Game2/Background"));
		NoErrors();
	}

	[Fact]
	public void Bonus_pays_the_level_row_and_restarts_the_gauge()
	{
		Load("select");
		Assert.True(Active("Select/Bonus/tip"));
		LevelDataAsset.BounsData[] rows = GameManager.GetIns().GetLevelData(1).m_bonus;
		UnityEngine.Random.seed = 7;
		// Reseeding with 7 replays the rolls the bonus will make. Each row pays m_bonus when its
		// m_chance is at least a roll of 1 to 100, and m_bonusdefault otherwise; chance 30 with a
		// roll of 45 pays the default. Rows 0 to 3 go to gold, yuanbao, tips and exp. The check
		// holds only if the bonus draws its rolls in this same order.
		int[] won = rows.Select(r => r.m_chance >= UnityEngine.Random.Range(1, 101) ? r.m_bonus : r.m_bonusdefault).ToArray();
		UnityEngine.Random.seed = 7;
		Tap("Select/Bonus");
		Engine.Run(5);
		Assert.Equal(new[] { 2000 + won[0], 5 + won[1], 10 + won[2] }, Purse());
		Assert.Equal(won[3], BC_Saver.getExp());
		Assert.Equal(new[] { "" + (2000 + won[0]), "" + (5 + won[1]), "" + (10 + won[2]) }, new[] { "money", "yuanbao", "tip" }.Select(n => Text("Select/money/" + n)));
		Assert.True(BC_Saver.getBonusTime() != 0);
		Assert.False(Active("Select/Bonus/tip"));
		Assert.True(Active("Select/Bonus/time"));
		Assert.StartsWith("Next bonus in 5", Text("Select/Bonus/time"));
		Assert.True(Get<UISprite>("Select/Bonus").fillAmount < 1);
		UserData.ForceUpdateBonusTime = true; // as the Menu key sets it: the gauge restarts from the saved time
		Engine.Run(1);
		// After the forced restart, the countdown reads the full 60 s and the gauge is empty.
		Assert.Equal("Next bonus in 60 s", Text("Select/Bonus/time"));
		Assert.Equal(0, Get<UISprite>("Select/Bonus").fillAmount);
		NoErrors();
	}

	[Fact]
	public void Game1_pays_the_entry_and_loads_the_table()
	{
		Load("select");
		Tap("Select/game/Game1");
		Assert.True(Logged("sound btselect 1"));
		// The entry fee is taken at the tap, before the table loads half a second later.
		Assert.Equal(2000 - GameManager.GetIns().GetGameStyleData(GameStyleDataAsset.Style.Normal1).m_imoneyInitMax, BC_Saver.getMoney());
		Engine.Run(0.5f);
		Assert.Equal("playcommon", Application.loadedLevelName);
		Assert.Equal(GameStyleDataAsset.Style.Normal1, UserData.GameStyle);
		NoErrors();
	}

	/// <summary>
	/// Level 4 with 10000 gold pays all of it for Normal3. Level 2 with 2999 pays 500 for Normal1
	/// and keeps 2499. Level 1 with 499 affords no table and stays on select.
	/// </summary>
	[Theory]
	[InlineData(4, 10000, "playcommon", GameStyleDataAsset.Style.Normal3, 0)]
	[InlineData(2, 2999, "playcommon", GameStyleDataAsset.Style.Normal1, 2499)]
	[InlineData(1, 499, "select", GameStyleDataAsset.Style.Select, 499)]
	public void RandomGame_picks_the_highest_affordable_table(int level, int gold, string scene, GameStyleDataAsset.Style style, int left)
	{
		SelectWith(() => { BC_Saver.setLevel(level); BC_Saver.setMoney(gold); });
		Tap("Select/game/RandomGame");
		// RandomGame loads within the tap's own frame, with no wait.
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(style, UserData.GameStyle);
		Assert.Equal(left, BC_Saver.getMoney());
		NoErrors();
	}

	[Fact]
	public void Combo_panel_picks_a_level_and_starts_for_yuanbao()
	{
		SelectWith(() => BC_Saver.setLevel(3));
		Tap("Select/game/Game4");
		Assert.True(Active("Select/combo"));
		Assert.Equal("500", Text("Select/combo/bonus1"));
		Tap("Select/combo/btLv2");
		// Level 2 pays 1000, 3000 and 8000 and costs 5 yuanbao, which is all of the starting 5.
		Assert.Equal(new[] { "1000", "3000", "8000", "5" }, new[] { "bonus1", "bonus2", "bonus3", "btStart/label" }.Select(n => Text("Select/combo/" + n)));
		// Only the picked level's Background is active.
		Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(i => Active("Select/combo/btLv" + i + "/Background")));
		Assert.False(Shown("Select/combo/btLv2/lock"));
		Assert.True(Shown("Select/combo/btLv3/lock"));
		Tap("Select/combo/btStart");
		Assert.Equal(0, BC_Saver.getYuanbao());
		Engine.Run(0.5f);
		Assert.Equal("playcombo", Application.loadedLevelName);
		Assert.Equal(GameStyleDataAsset.Style.Combo2, UserData.GameStyle);
		NoErrors();
	}

	// Also after a normal table, whose shop handler must be gone
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Shop_sells_gold_and_hints_for_yuanbao(bool afterTable)
	{
		Load("select");
		if (afterTable)
		{
			Tap("Select/game/Game1");
			Engine.Run(0.5f);
			Tap("Table/Setup");
			Tap("Table/menu/Quit");
			Engine.Run(0.5f);
		}
		Tap("Select/menu/Shop");
		Tap("Select/shop/GameBuy1");
		Tap("Select/frame/BT_YES");
		// GameBuy1 turns 1 yuanbao into 1000 gold, and GameBuy4 turns 1 yuanbao into 99 tips. With
		// 3 yuanbao left, GameBuy3 changes nothing.
		Assert.Equal(new[] { 3000, 4, 10 }, Purse());
		Assert.Equal("Bought! You now have 3000 gold.", Text("Select/frame/Label"));
		Assert.True(Active("Select/frame/BT_OK") && !Active("Select/frame/BT_YES"));
		Assert.Equal("3000", Text("Select/money/money"));
		Tap("Select/frame/BT_OK");
		Tap("Select/shop/GameBuy4");
		Tap("Select/frame/BT_YES");
		Assert.Equal(new[] { 3000, 3, 109 }, Purse());
		Tap("Select/frame/BT_OK");
		Tap("Select/shop/GameBuy3");
		Tap("Select/frame/BT_YES");
		Assert.Equal(new[] { 3000, 3, 109 }, Purse());
		NoErrors();
	}

	[Fact]
	public void Album_shows_unlocked_and_sells_locked_beauties()
	{
		Load("select");
		Tap("Select/menu/Photo");
		Tap(Grid + "0/1");
		Assert.Equal("pic1", Get<UITexture>("Select/beauty/img").mainTexture.name);
		Assert.Equal(new[] { "Lily", "A cheerful dealer from the harbour.", "Value: 1000 gold" }, new[] { "name", "des", "other" }.Select(n => Text("Select/beauty/" + n)));
		Tap("Select/beauty/Back");
		Tap(Grid + "0/2");
		// Beauty 2 costs 1500 of the 2000 gold, leaving 500. Beauty 3 needs 2000, so the second
		// YES goes to the store, which answers unpaid.
		Assert.Equal("Unlock her for 1500 gold? You have 2000.", Text("Select/frame/Label"));
		Tap("Select/frame/BT_YES");
		Assert.Equal(500, BC_Saver.getMoney());
		Assert.Equal(1, BC_Saver.isUnLockedBeauty(2));
		Assert.Equal("Mei", Text(Grid + "0/2/name"));
		Assert.False(Active("Select/frame"));
		Tap(Grid + "0/3");
		Tap("Select/frame/BT_YES");
		Assert.Equal("You need 2000 gold. Pay 1 yuan to unlock her?", Text("Select/frame/Label"));
		Tap("Select/frame/BT_YES");
		Assert.True(Logged("purchase 解锁美女 100"));
		Assert.Equal(0, BC_Saver.isUnLockedBeauty(3));
		Assert.Equal(500, BC_Saver.getMoney());
		NoErrors();
	}

	[Fact]
	public void Help_pages_wrap_open_sites_and_escape_closes_panels()
	{
		Load("select");
		Tap("Select/menu/Help");
		Assert.Equal(GameManager.GetIns().GetTextData(1), Text("Select/help/Label"));
		string[] pages = new[] { "Next", "Next", "Next", "Pre" }.Select(b => { Tap("Select/help/" + b); return Text("Select/help/Label"); }).ToArray();
		// The three help pages wrap: from page 1, Next gives 2, 3 and 1, and Pre then gives 3.
		Assert.Equal(new[] { 2, 3, 1, 3 }.Select(i => GameManager.GetIns().GetTextData(i)), pages);
		Assert.True(Logged("sound btplay 1"));
		Tap("Select/help/DorvaRix");
		Tap("Select/help/Forum");
		Assert.True(Logged("url http://portal.example/") && Logged("url http://forum.example/"));
		Tap("Select/help/Back");
		Assert.False(Active("Select/help"));
		foreach (string p in new[] { "Help", "Photo", "Shop" }) Tap("Select/menu/" + p);
		// A single Escape closes every open panel and does not quit on select.
		Engine.PressKey(KeyCode.Escape);
		Assert.False(Active("Select/help") || Active("Select/photo") || Active("Select/shop"));
		Assert.False(Logged("quit"));
		Tap("Select/menu/Photo");
		Assert.True(Active(Grid + "0/1"));
		NoErrors();
	}

	[Fact]
	public void Sliders_save_volumes_that_sounds_and_music_use()
	{
		Load("select");
		Tap("Select/menu/Setup");
		Slide("Select/setup/SliderMusic", 0.4f);
		Slide("Select/setup/SliderSound", 0.5f);
		Assert.Equal(new[] { 0.4f, 0.5f }, new[] { BC_Saver.getMusicVol(), BC_Saver.getSoundVol() });
		Tap("Select/setup/Back");
		// Button sounds play at the saved sound volume, which is 0.5 here and 0.7 at the table.
		Assert.True(Logged("sound btselect 0.5"));
		Tap("Select/game/Game1");
		Engine.Run(0.5f);
		Tap("Table/Setup");
		Tap("Table/menu/Setup");
		Slide("Table/frameSetup/SliderMusic", 0.2f);
		Slide("Table/frameSetup/SliderSound", 0.7f);
		Assert.Equal(new[] { 0.2f, 0.7f }, new[] { BC_Saver.getMusicVol(), BC_Saver.getSoundVol() });
		Tap("Table/frameSetup/Back");
		Assert.True(Logged("sound btplay 0.7"));
		Tap("Table/menu/Quit");
		Engine.Run(0.5f);
		Assert.Equal("select", Application.loadedLevelName);
		// Back on select, the menu music uses the music volume set at the table, and select's
		// slider shows that value.
		Assert.True(Logged("music menumusic 0.2"));
		Assert.Equal(0.2f, Get<UISlider>("Select/setup/SliderMusic").sliderValue);
		NoErrors();
	}

	[Theory]
	[InlineData("title", KeyCode.Escape)]
	[InlineData("select", KeyCode.Menu)]
	public void Keys_quit_the_game(string scene, KeyCode key)
	{
		Load(scene);
		Engine.PressKey(key);
		Assert.True(Engine.Quit && Logged("quit"));
		// Only Menu sets ForceUpdateBonusTime; both keys quit.
		Assert.Equal(key == KeyCode.Menu, UserData.ForceUpdateBonusTime);
		NoErrors();
	}

	// Rules: CanEnterGame's gates (a paid level unlock lets the player in), the first-run save, the store's answer
	[Theory]
	[InlineData("Select/game/Game2", 2000, 5, "Level 2 needed. Pay 1 yuan to unlock?", null, "purchase 解锁亚洲精英 100", false)]
	[InlineData("Select/game/Game2", 5000, 5, "Level 2 needed. Pay 1 yuan to unlock?", null, "purchase 解锁亚洲精英 100", true)]
	[InlineData("Select/game/Game1", 499, 5, "You need 500 gold to enter.", "Pay 1 yuan for an entry ticket?", "purchase 普通比赛入场卷 100", false)]
	[InlineData("Select/game/Game4 Select/combo/btStart", 2000, 1, "You need 2 yuanbao.", "Pay 1 yuan for an entry ticket?", "purchase 连胜挑战赛入场卷 100", false)]
	public void CanEnterGame_gates_send_the_player_to_the_store(string buttons, int gold, int yuanbao, string refusal, string offer, string purchase, bool paid)
	{
		SelectWith(() => { BC_Saver.setMoney(gold); BC_Saver.setYuanbao(yuanbao); });
		// buttons holds one or more space-separated paths, which are tapped in turn.
		foreach (string b in buttons.Split(' ')) Tap(b);
		Assert.Equal(refusal, Text("Select/frame/Label"));
		Tap("Select/frame/BT_YES");
		if (offer != null)
		{
			Assert.Equal(offer, Text("Select/frame/Label"));
			Tap("Select/frame/BT_YES");
		}
		Assert.True(Logged(purchase) && Logged("store: unpaid"));
		// Calling onSuccess gives the store's paid reply, after which the unlocked game is entered
		// and its entry fee charged.
		if (paid) GameManager.GetIns().onSuccess("paid");
		// UserData.GameStyle gives the entry fee of the game that was entered; unpaid gates charge
		// nothing.
		int entry = paid ? GameManager.GetIns().GetGameStyleData(UserData.GameStyle).m_imoneyInitMax : 0;
		Assert.Equal(new[] { gold - entry, yuanbao }, new[] { BC_Saver.getMoney(), BC_Saver.getYuanbao() });
		Engine.Run(1);
		Assert.Equal(paid ? "playcommon" : "select", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void First_run_creates_the_save_and_a_second_start_keeps_it()
	{
		string file = Path.GetTempFileName();
		// Deleting the new temp file leaves a path with no save, so the title makes the first-run
		// save there.
		File.Delete(file);
		try
		{
			Engine.PrefsPath = file;
			Load("title");
			Assert.Equal(new[] { 2000, 5, 10 }, Purse());
			Assert.Equal(new[] { 1, 1, 0 }, new[] { BC_Saver.getLevel(), BC_Saver.isUnLockedBeauty(1), BC_Saver.isUnLockedBeauty(2) });
			Assert.Equal(new[] { 1f, 1f }, new[] { BC_Saver.getMusicVol(), BC_Saver.getSoundVol() });
			BC_Saver.setMoney(123);
			// The engine is reset without resetting UserData, and the same file is loaded again,
			// which shows the save survives a restart.
			Engine.Reset();
			Scenes.Register();
			Engine.PrefsPath = file;
			Load("title");
			Assert.Equal(new[] { 123, 5, 10 }, Purse());
			NoErrors();
		}
		finally { File.Delete(file); }
	}

	[Theory]
	[InlineData("AppleStore2", "purchase 20个YuanBao 200", 20, 0, 0, "Bought! You now have 25 yuanbao.")]
	[InlineData("AppleStore4", "purchase Gift 500", 100, 5000, 100, "Gift bought!")]
	public void Store_credits_a_product_only_when_paid(string button, string purchase, int yuanbao, int gold, int tips, string success)
	{
		Load("select");
		Tap("Select/menu/Shop");
		Tap("Select/shop/" + button);
		Tap("Select/frame/BT_YES");
		// Until onSuccess the purse is untouched. AppleStore2 then adds 20 yuanbao, and
		// AppleStore4 adds 100 yuanbao, 5000 gold and 100 tips.
		Assert.True(Logged(purchase) && Logged("store: unpaid"));
		Assert.Equal(new[] { 2000, 5, 10 }, Purse());
		GameManager.GetIns().onSuccess("paid");
		Assert.Equal(new[] { 2000 + gold, 5 + yuanbao, 10 + tips }, Purse());
		Assert.Equal(success, Text("Select/frame/Label"));
		Assert.Equal("" + (5 + yuanbao), Text("Select/money/yuanbao"));
		NoErrors();
	}
}
