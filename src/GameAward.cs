/*
 * Stores the money and experience rewards for the MVP, winners and losers, copied from a match
 * result message by Init.
 */
using netprotocol;

//获取比赛结果
public class GameAward : Singleton<GameAward>
{
	public int MvpMoney;
	public int WinnerMoney;
	public int LoserMoney;
	public int WinnerExp;
	public int LoserExp;

	public void Init(MultiGame_GetMatchResultToC data)
	{
		MvpMoney = data.mvp_money;
		WinnerMoney = data.winner_money;
		LoserMoney = data.loser_money;
		WinnerExp = data.winner_exp;
		LoserExp = data.loser_exp;
	}
}
