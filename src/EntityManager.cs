/*
 * Keeps registered entities in one flat list and also in typed lists keyed by the name of the
 * generic type given at the call. That type is the T of the call, not the entity's runtime class:
 * an entity added as GameBot is found by Find<GameBot> but not by Find<GamePlayer>, so Remove and
 * Mark must use the same T as Add. Updates, renders and BroadcastAll walk the flat list, while
 * searches and Broadcast walk one typed list. Marked entities leave both lists only when
 * HandleMarkedInstances runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntityManager : Singleton<EntityManager>
{
	public delegate bool SEARCH_FILTER(Entity inst);
	public void Add<T>(T inst) where T : Entity
	{
		_instances.Add(inst);
		EnsureClassifiedContainor<T>().Add(inst);
	}
	public void Remove<T>(T inst) where T : Entity
	{
		EnsureClassifiedContainor<T>().Remove(inst);
		_instances.Remove(inst);
	}
		
	public void Mark<T>(T inst, bool bDestroy) where T : Entity
	{
		// The typed list is captured now, so the later removal hits the list chosen by this call's
		// T; marking one entity twice queues two entries.
		var entry = new MarkedEntry()
		{
			type = bDestroy ? MarkedEntry.Type.Destroy : MarkedEntry.Type.Remove,
			inst = inst,
			list = EnsureClassifiedContainor<T>(),
		};
		_markedInstances.Add(entry);
	}
	//生命周期允许实体提前标记移除，集中统一处理可有效
	public void HandleMarkedInstances()
	{
		// Count is re-read on every pass, so entries marked by a Destroy call inside this loop are
		// still handled before the Clear.
		for (int i = 0; i < _markedInstances.Count; i++)
		{
			var entry = _markedInstances[i];
			_instances.Remove(entry.inst);
			entry.list.Remove(entry.inst);
			if (entry.type == MarkedEntry.Type.Destroy)
			{
				entry.inst.Destroy();
			}
		}
		_markedInstances.Clear();
	}

	public T FindOne<T>(int id) where T : Entity
	{
		var container = EnsureClassifiedContainor<T>();
		// Linear scan of the typed list; gives the first entity with that ID, or null.
		for (int i = 0; i < container.Count; ++i)
		{
			var inst = container[i];
			if (inst.ID == id)
			{
				return inst;
			}
		}
		return null;
	}
	//返回所有的对象列表，调用者不可修改
	public List<T> Find<T>() where T : Entity
	{
		// The live list itself; it is created empty on first use, so an unregistered type gives an
		// empty list, never null.
		return EnsureClassifiedContainor<T>();
	}

	//core api
	public List<T> FindAllInRange<T>(Vector2 pos, float range, SEARCH_FILTER filter = null) where T : Entity
	{
		var rs = new List<T>();
		var container = EnsureClassifiedContainor<T>();
		for (int i = 0; i < container.Count; i++)
		{
			var e = container[i];
			// Distance is checked first with a strict squared comparison, and the filter runs only
			// for entities inside the range.
			if ((e.Position - pos).sqrMagnitude < (range * range))
			{
				if (filter == null || filter(e))
				{
					rs.Add(e);
				}
			}
		}
		return rs;
	}
	//core api
	public int CountInRange<T>(Vector2 pos, float range, SEARCH_FILTER filter = null) where T : Entity
	{
		int res = 0;
		var container = EnsureClassifiedContainor<T>();
		for (int i = 0; i < container.Count; i++)
		{
			var e = container[i];
			if ((e.Position - pos).sqrMagnitude < (range * range))
			{
				if (filter == null || filter(e))
					res++;
			}
		}
		return res;
	}
	//core api
	public T FindClosestInRange<T>(Vector2 pos, float range, SEARCH_FILTER filter = null) where T : Entity
	{
		T rs = null;
		// Strict comparisons mean ties keep the earlier entity and the filter runs only for
		// candidates closer than the current best; e.g. squared distances 4 then 9 with range 5
		// (25) keep the first and skip the second without filtering it.
		float dis = float.MaxValue;
		var container = EnsureClassifiedContainor<T>();
		for (int i = 0; i < container.Count; i++)
		{
			var e = container[i];
			var i_dis = (e.Position - pos).sqrMagnitude;
			if (i_dis < (range * range) && i_dis < dis)
			{
				if (filter == null || filter(e))
				{
					dis = i_dis;
					rs = e;
				}
			}
		}
		return rs;
	}
	//-- 世界广播事件
	public void Broadcast<T>(EEntityEvent eventType, object param = null) where T : Entity
	{
		var container = EnsureClassifiedContainor<T>();
		// Entities of type T must not be added or removed while this runs, since enumerating a
		// List throws when the list changes.
		foreach (var e in container)
		{
			e.OnEvent(eventType, param);
		}
	}
	public void BroadcastAll(EEntityEvent eventType, object param = null)
	{
		foreach (var e in _instances)
		{
			e.OnEvent(eventType, param);
		}
	}
	//-- 世界运作
	public void OnUpdate(GameLog log)
	{
		// Indexes into the live list, so entities added during updates are also updated in this
		// pass; a removal mid-loop would shift later entities down one slot and one would be
		// skipped.
		for (int i = 0; i < _instances.Count; i++)
		{
			_instances[i].OnUpdate();

			if (log != null)
			{
				// When a log is given, each entity's ToString dump is written right after its own
				// update.
				log.LogFormat(_instances[i].ToString());
			}
		}
	}

	public void OnRender()
	{
		for (int i = 0; i < _instances.Count; i++)
		{
			_instances[i].OnRender();
		}
	}
		
	public void Release()
	{
		// Destroys and drops everything; pending marks are discarded without being handled, and
		// typed lists are recreated empty on next use.
		foreach (var e in _instances)
		{
			e.Destroy();
		}
		_instances.Clear();
		_classifiedContainors.Clear();
		_markedInstances.Clear();
	}
	
	private List<T> EnsureClassifiedContainor<T>()
	{
		// The key is the generic type's full name, and the stored object is a List<T> for that
		// same T, so the as-cast matches.
		var name = typeof(T).ToString();
		object obj = null;
		if (!_classifiedContainors.TryGetValue(name, out obj))
		{
			obj = new List<T>();
			_classifiedContainors.Add(name, obj);
		}
		return obj as List<T>;
	}

	private List<Entity> _instances = new List<Entity>();
	private Dictionary<string, object> _classifiedContainors = new Dictionary<string, object>();

	//used to collect marked entity in HandleMarkedInstances.
	//in case of destroy in instances Update loop, causes it nullRef
	private struct MarkedEntry
	{
		public enum Type { Remove, Destroy }
		public Type type;
		public Entity inst;
		public System.Collections.IList list;
	}
	private List<MarkedEntry> _markedInstances = new List<MarkedEntry>();
}
