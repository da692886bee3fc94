/*
 * Drives a step-by-step tutorial, only for accounts with no finished matches. Init hides the
 * combat buttons when the game UI opens. Start, called by GameCore when the fight begins, picks
 * the opponent, subscribes to "gameGuide" and shows the first step. Each "gameGuide" message
 * stores the sent step and shows the step after it. EndGuide unsubscribes and deactivates the
 * object, after which every query reports inactive.
 */
using UnityEngine;

public class GameGuideCore : SingletonUnity<GameGuideCore>
{

	public enum eGameGuideProcess
	{
		Default		=-1,
		MoveGuide	=0,//移动
		OccupyGuide =1,//占点
		AttckGuide	=2,//攻击
		killGuide	=3,//击杀
		WinGuide	=4,//Win
	}

	[SerializeField]
	private GameObject _moveGuideUI;//移动提示
	[SerializeField]
	private GameObject _attackGuideUI;//攻击提示

	private GamePlayer _me;
	private GamePlayer _enermy;//临时对手
	private OccupyPoint[] _points;
	private eGameGuideProcess _curGuideProcess;
	private UIGame uigame;
	private bool _isActive;

	void Awake()
	{
		_moveGuideUI.gameObject.SetActive(false);
		_attackGuideUI.gameObject.SetActive(false);
	}
	public void Init()
	{
		// With any match played the guide ends here, and _isActive stays false, so Start and
		// processGuide do nothing.
		if(Account.Instance.TotalMatchCount !=0)
		{
			EndGuide();
			return ;
		}
		_isActive = true;
		uigame = (UIGame)SingletonUnity<UIManager>.Instance.GetUI(EUIType.UIGame);
		//隐藏按钮
		uigame.AttackButton.gameObject.SetActive(false);
		uigame.ItemButton_01.gameObject.SetActive(false);
		uigame.ItemButton_02.gameObject.SetActive(false);
		uigame.ItemButton_03.gameObject.SetActive(false);
		uigame.SuperSkillRoot.gameObject.SetActive(false);
		
		uigame.AutoShowJoyStick =true;
	}

	//开始新手指引
	public void Start()
	{
		if(!_isActive)return;
		_curGuideProcess = eGameGuideProcess.Default;

		_me = SingletonUnity<GameCore>.Instance.Master;
		// The opponent is the first registered GamePlayer that is not the master, or null if there
		// is none.
		_enermy = EntityManager.Instance.Find<GamePlayer>().Find(
			(GamePlayer player)=>
			{
				return player!=_me;
			}
		);

		_points = SingletonUnity<GameRuleCore>.Instance.OccupyLst;

		Messenger<eGameGuideProcess>.AddListener("gameGuide" , processGuide);
		processGuide(_curGuideProcess);
	}
	//外部结束新手指引
	public void EndGuide()
	{
		_isActive = false;
		Messenger<eGameGuideProcess>.RemoveListener("gameGuide" , processGuide);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// True while the given step lies after the current one. With MoveGuide (0) current,
	/// OccupyGuide (1) is true and MoveGuide is false, so callers send each step once.
	/// </summary>
	public bool IsActiveGuideProcess( eGameGuideProcess process )
	{
		return _isActive && ( (int)process > (int)_curGuideProcess );
	}

	private void processGuide(eGameGuideProcess process)
	{
		if(!_isActive)return;
		_curGuideProcess = process;
		// The switch is on the step after the received one: Default (-1) shows MoveGuide, and a
		// received MoveGuide shows OccupyGuide.
		switch( process +1 )
		{
			case eGameGuideProcess.MoveGuide:
			{
				uigame.Joystic.gameObject.SetActive(true);
				_moveGuideUI.gameObject.SetActive(true);
			}
			break;

			case eGameGuideProcess.OccupyGuide:
			{
				_moveGuideUI.gameObject.SetActive(false);
				_points[0].ChartBar.SetContent("占领水晶！" );
			}
			break;

			case eGameGuideProcess.AttckGuide:
			{
				_points[0].ChartBar.Close();
				uigame.AttackButton.gameObject.SetActive(true);
				_enermy.ChartBar.SetContent("打晕敌人!");
				_attackGuideUI.gameObject.SetActive(true);
			}
			break;

			case eGameGuideProcess.killGuide:
			{
				_enermy.ChartBar.Close();
				_attackGuideUI.gameObject.SetActive(false);
				_enermy.ChartBar.SetContent("撞击昏迷的敌人！");
			}
			break;

			case eGameGuideProcess.WinGuide:
			{
				// The temporary opponent is removed from EntityManager and destroyed before
				// "playerChanged" goes out.
				EntityManager.Instance.Remove<GamePlayer>( _enermy );
				_enermy.ChartBar.Close();
				_enermy.Destroy();
				Messenger.Invoke("playerChanged" );
				_points[1].ChartBar.SetContent("占领最后的水晶！");
			}
			break;
		}
	}
}
