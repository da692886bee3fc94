/*
 * Base class for game objects that carry position, camp, speed and status data and pass engine
 * calls on to their ComponentBase parts. Components are found or attached through Component and
 * LoadComponent, which keep them in a dictionary keyed by type name and in a list. OnUpdate,
 * OnRender and OnEvent walk that list in the order components were added. Position is a plain
 * field kept apart from the transform, and only SetPosition writes both. Destroy tears down the
 * components first, then the debug object, then the node.
 */
using System.Collections.Generic;
using UnityEngine;

public class Entity : MonoBehaviour
{
	/// <summary>
	/// Read only in Awake; when true, each entity woken afterwards spawns a debug object that
	/// follows Position, is shown or hidden by SetVisible and is removed by Destroy.
	/// </summary>
	static bool EnableDebugDraw;
	
	/// <summary>
	/// Shared ID counter; after ZeroInstanceID, new IDs start again at 1 and can repeat those of
	/// entities created before the reset.
	/// </summary>
	static int InstanceID = 0;
	static public void ZeroInstanceID()
	{
		InstanceID = 0;
	}
	/// <summary>
	/// Pre-increments, so the first ID after a reset is 1 and 0 is not handed out unless the int
	/// wraps around.
	/// </summary>
	static public int NextInstanceID
	{
		get
		{
			return ++InstanceID;
		}
	}
	/// <summary>
	/// Looks the transform up on the first read only; later reads return the cached reference.
	/// </summary>
	public Transform Trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}
		
	public GameObject Node
	{
		get
		{
			return gameObject;
		}
	}
		
	public int ID { get { return _id; } }
	public int RelationId { get { return _relationId; } set { _relationId = value; } }
	public EGameCamp Camp { get { return _camp; } set { _camp = value; } }
	/// <summary>
	/// Any camp other than A, including None, yields A, so an unassigned entity names A as its
	/// hostile camp here even though isHostile applies a different rule.
	/// </summary>
	public EGameCamp HostileCamp { get { return _camp == EGameCamp.A ? EGameCamp.B : EGameCamp.A; } }
	public Vector2 Position { get { return _position; } set { _position = value; } }
	public Vector2 Facing { get { return _facing; } set { _facing = value; } }

	public float BoundRadius { get { return _boundRadius; } set { _boundRadius = value; } }

	public float ImpactRatio { get { return _impactRatio; } set { _impactRatio = value; } }
	public float LeadStunTime { get { return _leadStunTime; } set { _leadStunTime = value; } }
	public bool LeadStunToDeath { get { return _leadStunToDeath; } set { _leadStunToDeath = value; } }
	public float ViewDistance { get { return _viewDistance; } set { _viewDistance = value; } }
	public float Speed { get { return _speed; } set { _speed = value; } }
	/// <summary>
	/// This and SpeedRadio clamp negative input to 0 but set no upper limit.
	/// </summary>
	public float SpeedScale { get { return _speedScale; } set { _speedScale = Mathf.Max(0, value); } }
	public float SpeedRadio { get { return _speedRadio; } set { _speedRadio = Mathf.Max(0, value); } }
	public Vector2 Velocity { get { return _velocity; } set { _velocity = value; } }

	/// <summary>
	/// Assigns the ID when Unity wakes the object, so awakened entities get distinct IDs between
	/// resets.
	/// </summary>
	protected void Awake()
	{
		_id = NextInstanceID;
		if (EnableDebugDraw)
		{
			_debugDraw = GameObject.Instantiate(Resources.Load<GameObject>(PathManager.AvatarPath + "role_test"));
		}
	}

	virtual public void OnCreated(Vector2 home = default(Vector2)) { }
		
	virtual public void MarkDestroy()
	{
	}

	/// <summary>
	/// Components are destroyed before the lists are cleared and before the node itself goes; null
	/// entries cached in the dictionary are never in the list, so they are not called.
	/// </summary>
	virtual public void Destroy()
	{
		for (int i = 0; i < _comList.Count; i++)
		{
			_comList[i].Destroy();
		}
		_comDic.Clear();
		_comList.Clear();
		if (_debugDraw != null)
		{
			LoaderBase.DestoryObj(_debugDraw);
		}
		LoaderBase.DestoryObj(Node);
	}

	/// <summary>
	/// Cached by type name; a missing component caches null and stays out of the update list.
	/// </summary>
	public T Component<T>() where T : ComponentBase
	{
		// Keyed by the full type name, the same key LoadComponent<T>() uses, so a component added
		// that way is returned here without a GetComponent call.
		var className = typeof(T).ToString();
		ComponentBase result = null;
		if (!_comDic.TryGetValue(className, out result))
		{
			// Because a miss is cached as null, a component attached later by other means is not
			// found here; only LoadComponent overwrites that entry.
			result = GetComponent<T>();
			_comDic[className] = result;
			if (result != null)
			{
				_comList.Add(result);
			}
		}
		return (T)result;
	}
	public T LoadComponent<T>() where T : ComponentBase
	{
		return LoadComponent<T>(typeof(T).ToString());
	}
	/// <summary>
	/// Registers in the dictionary and the update list, as Component&lt;T&gt; does.
	/// </summary>
	public T LoadComponent<T>(string typename) where T : ComponentBase
	{
		// Each call attaches a new component; calling twice with one key leaves both in the update
		// list, so both get OnUpdate, while the dictionary keeps only the second.
		var component = gameObject.AddComponent<T>();
		_comDic[typename] = component;
		_comList.Add(component);
		return component;
	}
	public void AddStatus(EEntityStatus st)
	{
		// Statuses are bit flags: this ORs bits in, RemoveStatus clears them, and CheckStatus is
		// true when any bit of its argument is set, so testing a combined mask passes if only one
		// of its flags is on.
		_status |= st;
	}
	public void RemoveStatus(EEntityStatus st)
	{
		_status &= ~st;
	}
	public bool CheckStatus(EEntityStatus st)
	{
		return (_status & st) != 0;
	}
	public void RemoveAllStatus()
	{
		_status = EEntityStatus.None;
	}
		
	public void RemoveAllAndSetStauts(EEntityStatus st)
	{
		RemoveAllStatus();
		AddStatus(st);
	}

	//省掉提升到Inst牵涉的map上检测障碍
	public void SetPosition(Vector2 pos)
	{
		// The Vector2 becomes a Vector3 with z at 0; the Position setter changes only the field,
		// so this is the call that also moves the node.
		Trans.position = _position = pos;
	}

	public bool isAtPosition(Vector2 pos, float tolerance)
	{
		var toTarget = Position - pos;
		// Squared values avoid a square root; the test is strict, so with tolerance 0.5 a point
		// exactly 0.5 away does not count as reached.
		return toTarget.sqrMagnitude < (tolerance * tolerance);
	}

	public bool isMoving()
	{
		// Exact comparison with zero: any non-zero velocity, however small, counts as moving.
		return _velocity.sqrMagnitude != 0;
	}

	public bool isInView(Entity guy)
	{
		return isInView(guy, _viewDistance);
	}

	public bool isInView(Entity guy, float viewDistance)
	{
		// Strictly inside the circle: with the default view distance of 8, a target 7.9 away is
		// seen and one exactly 8 away is not.
		return (guy.Position - Position).sqrMagnitude < (viewDistance * viewDistance);
	}

	virtual public void SetVisible(bool b)
	{
		if (_debugDraw != null)
		{
			_debugDraw.SetActive(b);
		}
		Node.SetActive(b);
	}

	public bool isHostile(Entity other)
	{
		// True when the camps differ and the other has a camp, so a None entity sees both A and B
		// as hostile, while an A or B entity never sees None as hostile.
		return _camp != other._camp && other._camp != EGameCamp.None;
	}

	public bool isCollision(Entity other)
	{
		return isCollision(other.Position, other.BoundRadius);
	}
		
	public bool isCollision(Vector2 position, float boundRadius)
	{
		var toTarget = Position - position;
		// Circles overlap when the centre distance is below the sum of radii; two default radii of
		// 0.5 collide when their squared distance is below 1.
		return toTarget.sqrMagnitude < Mathf.Pow(BoundRadius + boundRadius, 2f);
	}
		
	//引擎推动时，调用此函数 调用频率可以和主Update一样，也可以比主Update的帧频率要高，比如Guy里面在做平滑插值时。
	virtual public void OnUpdate()
	{
		for (int i = 0; i < _comList.Count; i++)
		{
			_comList[i].OnUpdate();
		}
		// The debug object is moved to Position, not to the node's transform.
		if (_debugDraw != null)
		{
			_debugDraw.transform.position = Position;
		}
	}

	virtual public void OnRender()
	{
		for (int i = 0; i < _comList.Count; i++)
		{
			_comList[i].OnRender();
		}
	}

	virtual public void OnEvent(EEntityEvent eventType, object param) //事件通知
	{
		for (int i = 0; i < _comList.Count; i++)
		{
			_comList[i].OnEvent(eventType, param);
		}
	}

	public override string ToString()
	{
		// Each section is a tab-indented line ended by CRLF; component text is appended exactly as
		// each component's ToString returns it.
		string pos = string.Format("\tPosition: x {0}, y {1}\r\n", Position.x, Position.y);
		string orientation = string.Format("\tFacing:   x {0}, y {1}\r\n", Facing.x, Facing.y);
		string sts = string.Format("\tStatus:   {0}\r\n", _status);
		string features = "\tComponents:\r\n";
		foreach(var v in _comDic.Values)
		{
			features += v.ToString();
		}
		return pos + orientation + sts + features;
	}

	private Transform _trans;
	private GameObject _debugDraw;

	int _id;
	int _relationId;
	EGameCamp _camp = EGameCamp.None;
	[SerializeField]
	Vector2 _position = new Vector2();
	Vector2 _facing = new Vector2();
	[SerializeField]
	float _boundRadius = 0.5f;
	[SerializeField]
	float _impactRatio = 0;
	[SerializeField]
	float _leadStunTime = 0;
	[SerializeField]
	bool _leadStunToDeath;
	float _viewDistance = 8;
	[SerializeField]
	float _speed = 0;
	float _speedScale = 1;
	float _speedRadio = 1;
	Vector2 _velocity = new Vector2();
	EEntityStatus _status = EEntityStatus.None;
		
	/// <summary>
	/// The list holds only non-null components for dispatch, while the dictionary can also hold
	/// null entries cached by Component&lt;T&gt; for types the object lacks.
	/// </summary>
	private List<ComponentBase> _comList = new List<ComponentBase>();
	private Dictionary<string, ComponentBase> _comDic = new Dictionary<string, ComponentBase>();
}
