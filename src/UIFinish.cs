/*
 * Builds the end-of-match result screen when it starts. It closes the in-game panel, reads every
 * GamePlayer entity and sets the win or lose visuals and each team's roster with its reward. It
 * then shows the top occupier, the top killer, the player with the fewest deaths and the two
 * camps' score percentages. While it picks the three award winners it also adds up the local
 * player's money reward. SendMsgForMyMoney sends that reward, so it has to run after the three
 * Show*Winner methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIFinish : UIBase {
	[Header("双方玩家")]
	public List<Text> teamA_playerName;
	public List<Text> teamB_playerName;
	public List<Image> teamA_playerIcon;
	public List<Image> teamB_playerIcon;
	public List<Text> teamA_playerMoney;
	public List<Text> teamB_playerMoney;

	[Header("胜利失败背景图")]
	public GameObject win_bg;
	public GameObject lose_bg;

	[Header("胜利失败title")]
	public GameObject win_title;
	public GameObject lose_title;

	[Header("双方比分text")]
	public Text camp_A_coins;
	public Text camp_B_coins;
	[Header("候选人名字")]
	public Text occupyWinner_name;
	public Text killWinner_name;
	public Text deathWinner_name;
	[Header("候选人获赞次数")]
	public Text occupyWinner_goodNum;
	public Text killWinner_goodNum;
	public Text deathWinner_goodNum;
	[Header("候选人阵营bg")]
	public GameObject occupyWinner_camp_A_bg;
	public GameObject occupyWinner_camp_B_bg;
	public GameObject killWinner_camp_A_bg;
	public GameObject killWinner_camp_B_bg;
	public GameObject deathWinner_camp_A_bg;
	public GameObject deathWinner_camp_B_bg;

	[Header("占领最多者比例条")]
	public Text occupyWinnerNumber;
	public Text occupyWinnerInfo;
	public Text occupyAwardMoney;
	public Image occupyHeadicon;

	[Header("杀敌最多者次数")]
	public Text killWinnerNumber;
	public Text killWinnerInfo;
	public Text killAwardMoney;
	public Image killHeadicon;

	[Header("死亡最少者次数")]
	public Text deathWinnerNumber;
	public Text deathWinnerInfo;
	public Text deathAwardMoney;
	public Image deathHeadicon;

	private List<GamePlayer> players = null;
	/// <summary>
	/// Per-camp totals built inside the Show*Winner loops and used as the denominator of the
	/// winner's share. They are only ever added to, so running one of those methods twice would
	/// double its totals.
	/// </summary>
	int camp_A_occupy = 0;
	int camp_B_occupy = 0;

	int camp_A_kill=0;
	int camp_B_kill=0;

	int camp_A_death=0;
	int camp_B_death=0;

	/// <summary>
	/// Holds the base win or lose amount set by UIUpdateByResult, plus MvpMoney for each award the
	/// local player takes.
	/// </summary>
	private int myMoneyAward = 0;

	public override void Start() {
		base.Start();
		players = Singleton<EntityManager>.Instance.Find<GamePlayer>();

		myMoneyAward = 0;
		SingletonUnity<UIManager>.Instance.Close(EUIType.UIGame);
		// Must run before the award methods, because it sets the base amount that they add to.
		UIUpdateByResult();
		ShowPlayersInfo();
		ShowOccupyWinner();
		ShowKillWinner();
		ShowDeathWinner();
		ShowCoinsPercent();
		SendMsgForMyMoney();
	}

	/// <summary>
	/// 计算比分
	/// </summary>
	void ShowCoinsPercent()
	{
		// Converts the score to a whole percentage of CheckScore using integer division, which
		// truncates. For example, 37 against 120 gives 3700 / 120 = 30. A CheckScore of 0 would
		// throw DivideByZeroException.
		int camp_A_percent = (SingletonUnity<GameRuleCore>.Instance.GameCampInfoDic[(int)EGameCamp.A].Score*100) / SingletonUnity<GameRuleCore>.Instance.CheckScore;
		// Clamps both percentages to the range 0 to 100.
		camp_A_percent = camp_A_percent > 100 ? 100 : camp_A_percent;
		camp_A_percent = camp_A_percent < 0 ? 0 : camp_A_percent;

		int camp_B_percent = (SingletonUnity<GameRuleCore>.Instance.GameCampInfoDic[(int)EGameCamp.B].Score*100) / SingletonUnity<GameRuleCore>.Instance.CheckScore;
		camp_B_percent = camp_B_percent > 100 ? 100 : camp_B_percent;
		camp_B_percent = camp_B_percent < 0 ? 0 : camp_B_percent;

		camp_A_coins.text = camp_A_percent + "%";


		// If the two clamped values add up to more than 100, B is shown as the remainder so the
		// pair totals 100. For example, A at 70 and B at 45 shows B as 30. Pairs that total 100 or
		// less are shown as they are.
		if(camp_A_percent + camp_B_percent > 100)
		{
			camp_B_coins.text = 100 - camp_A_percent+"%";
		}
		else
		{
			camp_B_coins.text = camp_B_percent + "%";
		}
	}

	/// <summary>
	/// 计算双方所有玩家信息
	/// </summary>
	private void ShowPlayersInfo()
	{
		// These running counts pick the next slot in each camp's Text and Image lists. Each list
		// needs at least as many entries as that camp has players, or the indexing throws.
		int teamA_playerNum = 0;
		int teamB_playerNum = 0;
		for (int i = 0; i < players.Count; i++) {
			if(players[i].Camp == EGameCamp.A)
			{
				teamA_playerName[teamA_playerNum].text = players[i].PlayerInfo.nickname;
				teamA_playerIcon[teamA_playerNum].sprite = SpriteLoader.LoadUISprite ("Match", heroTabel._tabel [players[i].PlayerInfo.tid].icon + "_A");
				// Every player on the winning camp shows WinnerMoney and every other player shows
				// LoserExp, both with a plus sign.
				if(SingletonUnity<GameRuleCore>.Instance.Winner == EGameCamp.A)
				{
					//胜利
					teamA_playerMoney[teamA_playerNum].text = "+" + Singleton<GameAward>.Instance.WinnerMoney.ToString() ;
				}
				else
				{
					//失败
					teamA_playerMoney[teamA_playerNum].text = "+" + Singleton<GameAward>.Instance.LoserExp.ToString() ;
				}
				teamA_playerNum++;
			}
			else
			{
				// Any player whose camp is not A goes into the team B lists.
				teamB_playerName[teamB_playerNum].text = players[i].PlayerInfo.nickname;
				teamB_playerIcon[teamB_playerNum].sprite = SpriteLoader.LoadUISprite ("Match", heroTabel._tabel [players[i].PlayerInfo.tid].icon + "_B");
				if(SingletonUnity<GameRuleCore>.Instance.Winner == EGameCamp.B)
				{
					//胜利
					teamB_playerMoney[teamB_playerNum].text = "+" + Singleton<GameAward>.Instance.WinnerMoney.ToString() ;
				}
				else
				{
					//失败
					teamB_playerMoney[teamB_playerNum].text = "+" + Singleton<GameAward>.Instance.LoserExp.ToString() ;
				}
				teamB_playerNum++;
			}
		}
	}

	/// <summary>
	/// 通过胜利者刷新整个页面
	/// </summary>
	void UIUpdateByResult()
	{
		// Compares the local player's camp with the winning camp. The result picks the base reward
		// and which background and title are shown.
		bool iswin = SingletonUnity<GameCore>.Instance.Master.Camp == SingletonUnity<GameRuleCore>.Instance.Winner;
		myMoneyAward += iswin ? Singleton<GameAward>.Instance.WinnerMoney : Singleton<GameAward>.Instance.LoserExp ;

		win_bg.SetActive(iswin);
		lose_bg.SetActive(!iswin);
		win_title.SetActive(iswin);
		lose_title.SetActive(!iswin);
	}

	/// <summary>
	/// 刷新占领最多者信息
	/// </summary>
	void ShowOccupyWinner()
	{

		// Any count of 0 or more beats the starting -1, so the first such player becomes the
		// leader. The strict comparison keeps the earliest player on a tie. If there are no
		// players, index stays -1 and the occupy section is left unchanged.
		int maxValue = -1;
		int index = -1;

		for (int i = 0; i < players.Count; i++) {
			int count = players[i].PlayerInfo.OccupySucceedCount;
			// A player whose camp is neither A nor B adds to neither total but can still become
			// the leader.
			if(players[i].Camp == EGameCamp.A)
			{
				camp_A_occupy += count;
			}
			else if(players[i].Camp == EGameCamp.B)
			{
				camp_B_occupy += count;
			}

		
			if(maxValue < count)
			{
				maxValue = count;
				index = i;
			}
		}
		if(index == -1)
		{
			return;
		}
		//本地的MVP
		if (SingletonUnity<GameCore>.Instance.Master == players[index]) {
			// Each of the three awards the local player wins adds MvpMoney once, so it can be
			// added up to three times.
			myMoneyAward+=Singleton<GameAward>.Instance.MvpMoney;
		}

		occupyWinner_name.text = players[index].PlayerInfo.nickname;
		// Camp A and camp B leaders get different name colours, and the other two awards use the
		// same pair.
		occupyWinner_name.color = players[index].Camp == EGameCamp.A ? HUDInfo.SetColor(255, 72, 113) : HUDInfo.SetColor(72, 160, 255);
		occupyWinnerNumber.text = maxValue.ToString();
		occupyHeadicon.sprite = SpriteLoader.LoadUISprite ("Match",heroTabel._tabel [players[index].PlayerInfo.tid].icon + "_" + (players[index].Camp == EGameCamp.A ? "A" : "B"));
		// The share is taken against the leader's own camp total. For example, 6 occupations out
		// of a team total of 15 gives 0.4, shown as 40%.
		int allValue = players[index].Camp == EGameCamp.A ? camp_A_occupy : camp_B_occupy; 

		float percent = 0;
		// When the camp total is 0, for instance when every count is 0, the share stays 0 and
		// shows 0%.
		if (allValue != 0) {
			percent = (float)maxValue / (float)allValue;
		}
		string infoText = "队伍占领总数的" + Mathf.Round(percent*100)  + "%";
		occupyWinnerInfo.text = infoText;

		bool isCampA = players[index].Camp == EGameCamp.A;
		occupyWinner_camp_A_bg.SetActive (isCampA);
		occupyWinner_camp_B_bg.SetActive (!isCampA);
	}

	/// <summary>
	/// 刷新杀人最多者信息
	/// </summary>
	void ShowKillWinner()
	{

		int maxValue = -1;
		int index = -1;

		for (int i = 0; i < players.Count; i++) {
			int count = players[i].PlayerInfo.KillingCount;
			if(players[i].Camp == EGameCamp.A)
			{
				camp_A_kill += count;
			}
			else if(players[i].Camp == EGameCamp.B)
			{
				camp_B_kill += count;
			}
			// Same selection as for occupations: the first player with the highest kill count
			// wins, and earlier players win ties.
			if(maxValue < count)
			{
				maxValue = count;
				index = i;
			}
		}
		if(index == -1)
		{
			return;
		}
	
		killWinner_name.text = players[index].PlayerInfo.nickname;
		killWinner_name.color = players[index].Camp == EGameCamp.A ? HUDInfo.SetColor(255, 72, 113) : HUDInfo.SetColor(72, 160, 255);
		killWinnerNumber.text = maxValue.ToString();
		killHeadicon.sprite = SpriteLoader.LoadUISprite ("Match",heroTabel._tabel [players[index].PlayerInfo.tid].icon + "_" + (players[index].Camp == EGameCamp.A ? "A" : "B"));
		//本地的MVP
		if (SingletonUnity<GameCore>.Instance.Master == players[index]) {
			myMoneyAward+=Singleton<GameAward>.Instance.MvpMoney;
		}

		// For example, 4 kills out of a team total of 10 shows 40%.
		int allValue = players[index].Camp == EGameCamp.A ? camp_A_kill : camp_B_kill; 

		float percent = 0;
		if (allValue != 0) {
			percent = (float)maxValue / (float)allValue;
		}
		string infoText = "队伍杀人总数的" + Mathf.Round(percent*100)  + "%";
		killWinnerInfo.text = infoText;

		bool isCampA = players[index].Camp == EGameCamp.A;
		killWinner_camp_A_bg.SetActive (isCampA);
		killWinner_camp_B_bg.SetActive (!isCampA);
	}

	/// <summary>
	/// 刷新死亡最少者信息
	/// </summary>
	void ShowDeathWinner()
	{

		// Starting at 1000 means only a player with fewer than 1000 deaths can be picked, and the
		// earliest one wins a tie. If there are no players, or every player has 1000 deaths or
		// more, index stays -1 and nothing is shown.
		int maxValue = 1000;
		int index = -1;

		for (int i = 0; i < players.Count; i++) {
			int count = players[i].PlayerInfo.DeathCount;
			if(players[i].Camp == EGameCamp.A)
			{
				camp_A_death += count;
			}
			else if(players[i].Camp == EGameCamp.B)
			{
				camp_B_death += count;
			}
			if(maxValue > count)
			{
				maxValue = count;
				index = i;
			}
		}
		if (index == -1) {
			return;
		}
		//本地的MVP
		if (SingletonUnity<GameCore>.Instance.Master == players[index]) {
			myMoneyAward+=Singleton<GameAward>.Instance.MvpMoney;
		}

		deathWinner_name.text = players[index].PlayerInfo.nickname;
		deathWinner_name.color = players[index].Camp == EGameCamp.A ? HUDInfo.SetColor(255, 72, 113) : HUDInfo.SetColor(72, 160, 255);
		deathWinnerNumber.text = maxValue.ToString();
		deathHeadicon.sprite = SpriteLoader.LoadUISprite ("Match",heroTabel._tabel [players[index].PlayerInfo.tid].icon + "_" + (players[index].Camp == EGameCamp.A ? "A" : "B"));

		// The share is the chosen player's deaths over their camp's total deaths. For example, 1
		// death out of 5 shows 20%.
		int allValue = players[index].Camp == EGameCamp.A ? camp_A_death : camp_B_death; 

		float percent = 0;
		if (allValue != 0) {
			percent = (float)maxValue / (float)allValue;
		}
		string infoText = "队伍死亡总数的" + Mathf.Round(percent*100)  + "%";
		deathWinnerInfo.text = infoText;

		bool isCampA = players[index].Camp == EGameCamp.A;
		deathWinner_camp_A_bg.SetActive (isCampA);
		deathWinner_camp_B_bg.SetActive (!isCampA);
	}

	/// <summary>
	/// 再来一局按钮响应
	/// </summary>
	public void DoGameAgain()
	{
		// Closes this panel through the manager first, then switches the game status to the main
		// menu.
		SingletonUnity<UIManager>.Instance.Close (EUIType.UIFinish);
		SingletonUnity<GameStatusMachine>.Instance.ChangeStatus (EGameStatusEnum.MainMenu);
	}

	//发送金币和经验值
	public void SendMsgForMyMoney()
	{
		// Reports the local player's tid, the accumulated money, zero experience, the win flag and
		// the fixed battle type "rank" over the game connection.
		netprotocol.MultiGame_FinishToS msg_game_finish = new netprotocol.MultiGame_FinishToS ();
		msg_game_finish.tid = SingletonUnity<GameCore>.Instance.Master.PlayerInfo.tid;
		msg_game_finish.money_inc = myMoneyAward;
		msg_game_finish.exp_inc =0;
		msg_game_finish.is_win = (SingletonUnity<GameCore>.Instance.Master.Camp == SingletonUnity<GameRuleCore>.Instance.Winner);
		msg_game_finish.battle_type = "rank";
		NetCore.GameConnect.SendMsg (msg_game_finish);
	}

}
