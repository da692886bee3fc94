/*
 * ItemSpawner is an entity that keeps at most one spawned item out at a time. It is built from an
 * ItemSpawnerConfig and placed at the config's position. Each update, once the scheduled tick has
 * passed and no item is held, it drops a weighted random item from the pool. SetNextSpawning
 * clears the held item and schedules the next drop SpawningDuration seconds ahead.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawner : Entity
{
	/*-------------- instance field --------------*/
	private ItemSpawnerConfig _config;
	private int _nextSpawningTime;
	private Item _item;

	/*-------------- static interface --------------*/
	private static string Random(List<string> itemList, List<float> weightList)
	{
		uint randomDrop = (uint) RandomEx.Range(0, 100);
		uint min = 1;
		uint max = 0;
		// Weights form cumulative percentage bands. With weights 0.3 and 0.7, a draw of 20 falls
		// in 1..30 and picks the first id. A draw of 45 falls in 30..100 and picks the second id.
		for (var i = 0; i < weightList.Count; ++i)
		{
			max += (uint) (weightList[i] * 100);
			if (randomDrop >= min && randomDrop <= max)
			{
				return itemList[i];
			}
			else
			{
				min = max;
			}
		}
		// Reached when the draw fits no band; Drop then returns null.
		return string.Empty;
	}

	public static Item Drop(List<string> itemList, List<float> weightList)
	{
		var id = Random(itemList, weightList);
		return id != string.Empty ? Item.Create(id) : null;
	}

	public static ItemSpawner Create(ItemSpawnerConfig config)
	{
		ItemSpawner spawner = LoaderBase.CreateObj<ItemSpawner>(PathManager.ItemPath + "ItemSpawner");
		spawner._config = config;
		spawner.Init();
		return spawner;
	}

	/*-------------- instance implement --------------*/
	private void Init()
	{
		// Config problems are only logged; the spawner is still built and positioned.
		if (_config.SpawningDuration <= 0)
		{
			Debug.LogErrorFormat("Invalid spawning duration [{0}], at {1}", _config.SpawningDuration, _config.name);
		}
		
		if (_config.Pool.Count == 0)
		{
			Debug.LogErrorFormat("Pool has no element, at {0}", _config.name);
		}

		foreach (var itemName in _config.Pool)
		{
			if (Item.Validate(itemName) == false)
			{
				Debug.LogErrorFormat("Invalid Item [{0}], at {1}", itemName, _config.name);
			}
		}

		SetPosition(_config.transform.position);
	}

	public override void OnCreated(Vector2 home = default(Vector2))
	{
		SetNextSpawning();
		// int.MaxValue passes the tick check at once, so the first item appears without waiting.
		if (_config.DropWhenStarting)
			TrySpawning(int.MaxValue);
	}

	public void SetNextSpawning()
	{
		_item = null;
		_nextSpawningTime = FrameTime.NextTick(_config.SpawningDuration);
	}

	public override void OnUpdate()
	{
		TrySpawning(FrameTime.Tick);
	}

	private void TrySpawning(int tick)
	{
		if (_item == null && tick > _nextSpawningTime)
		{
			_item = Drop(_config.Pool, _config.Weight);
			// A null drop leaves _item empty, so the next update tries again.
			if (_item != null)
			{
				_item.RelationId = ID;
				SingletonUnity<GameCore>.Instance.AddItem(_item, Position, Vector2.zero);
			}
		}
	}

	public override string ToString()
	{
		return string.Format("ItemSpawner-{0}\r\n", ID) 
			+ string.Format("\tNextSpawning: {0}\r\n", _nextSpawningTime)
			+ string.Format("\tCurrentItem: {0}\r\n", _item != null ? _item.ToString() : "null");
	}
}
