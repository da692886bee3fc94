/*
 * Base for skills: holds the sound name and a cooldown, and provides no-op callbacks that
 * subclasses override. Player must be assigned before OnCreate, because subclasses read it there.
 */
using UnityEngine;

public class SkillBase : MonoBehaviour
{
	[Header("音效资源")]
	[SerializeField] private string _soundName;
	[Header("冷却时长")]
	[SerializeField] private float _coolingTime = 1f;
	private float _coolingScale = 1f;
	private FrameTime.Timer _timerCooling = new FrameTime.Timer();
	private GamePlayer _player;
	
	/*-------------- property --------------*/
	public float CoolingTime
	{
		get { return _coolingTime; }
		set { _coolingTime = value; }
	}

	public string SoundName
	{
		get { return _soundName; }
	}

	public float CoolingScale
	{
		get { return _coolingScale; }
		set { _coolingScale = value; }
	}

	public bool isCooling
	{
		// A new timer expires at tick 0, so a skill starts off cooldown.
		get { return _timerCooling.Left > 0; }
	}

	public float CoolingRatio
	{
		get
		{
			var left = System.Math.Max(FrameTime.ToSeconds(_timerCooling.Left), 0f);
			// Divides the remaining seconds by the scaled cooldown. With 2 s at scale 0.5 and 0.5
			// s left, it gives 0.5; once expired, it gives 0.
			return left / (_coolingTime * _coolingScale);
		}
	}

	public GamePlayer Player
	{
		set { _player = value; }
		get { return _player; }
	}
	
	/*-------------- interface --------------*/
	public void StartCooling()
	{
		_timerCooling.Next(_coolingTime * _coolingScale);
	}

	/*-------------- callback --------------*/
	public virtual void OnCreate()
	{}
	
	public virtual void OnUpdate()
	{}
	
	public virtual void OnRender()
	{}
	
	public virtual void OnEvent(EEntityEvent eventType, object param)
	{}

	public virtual bool Try(object param)
    {
		return true;
	}

	public virtual void Cast(object param)
    {

	}
}
