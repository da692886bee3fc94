/*
 * Item is a pickup entity whose use action is picked by its id. Hammer and Mine spawn a bullet of
 * the same id for the user, and Shield and Stealth give the user a buff of that id. Create checks
 * the id, copies its itemTabel row into an ItemAttibute, loads the Item_<id> prefab and
 * initialises its physics. UseFor later runs the stored action.
 */
using UnityEngine;
using System;

public class Item : Entity
{
	public class ItemAttibute
	{
		public string id;
		public string name;
		public string iconName;
		public string soundName;
		public bool isAutoWhenFull;
		public int limit;
		public float durStopAfterUsing;
	}

	/*-------------- instance field --------------*/
	private ItemAttibute _attribute;
	private int _takenExp;
	private Action<Item, Entity> _callback;

	/*-------------- public property --------------*/
	public ItemAttibute Attribute
	{
		get { return _attribute; }
		set  { _attribute = value; }
	}

	public int TakenExpire
	{
		get { return _takenExp; }
		set { _takenExp = value; }
	}

	public bool isTaken
	{
		get;
		set;
	}

	/*-------------- static interface --------------*/
	public static Item Create(string id)
	{
		// Unknown ids return null here, before the table is read or a prefab is loaded.
		var callback = selectItemCallback(id);
		if (callback == null)
		{
			Debug.LogErrorFormat("invalid item id: {0}", id);
			return null;
		}
		
		ItemAttibute attr = new ItemAttibute();
		attr.id = id;
		attr.name = itemTabel._tabel[id].name;
		attr.soundName = itemTabel._tabel[id].sound;
		// auto_use is stored as an integer flag; only the value 1 counts as true.
		attr.isAutoWhenFull = itemTabel._tabel[id].auto_use == 1;
		attr.iconName = itemTabel._tabel[id].res_name;
		attr.limit = itemTabel._tabel[id].limit;
		attr.durStopAfterUsing = itemTabel._tabel[id].dur_stop_after_using;

		// The prefab path is PathManager.ItemPath plus "Item_" plus the id, for example
		// Item_Hammer.
		Item item = LoaderBase.CreateObj<Item>(PathManager.ItemPath + "Item_" + id);
		item.Attribute = attr;
		item._callback = callback;
		item.Component<CPhysics>().Init();
		return item;
	}

	public static bool Validate(string id)
	{
		return selectItemCallback(id) != null;
	}

	/*-------------- static implement --------------*/
	private static Action<Item, Entity> selectItemCallback(string id)
	{
		switch(id)
		{
		case "Hammer":
			return _UseFor_TypeBullet;
	 	case "Mine":
	 		return _UseFor_TypeBullet;
	 	case "Shield":
	 		return _UseFor_TypeBuff; 
	 	case "Stealth":
	 		return _UseFor_TypeBuff; 
		default:
			Debug.LogError("Invalid item id: " + id);
			break;
		}

		return null;
	}

	private static void _UseFor_TypeBullet(Item item, Entity master)
	{
		SingletonUnity<GameCore>.Instance.AddBullet(item.Attribute.id, master);
	}

	private static void _UseFor_TypeBuff(Item item, Entity master)
	{
		(master as GamePlayer).AddBuff(item.Attribute.id);
	}

	/*-------------- instance implement --------------*/
	public string GetItemId()
	{
		return Attribute.id;
	}

	public void UseFor(Entity inst)
	{
		// Runs the action chosen in Create, passing the user as master.
		_callback(this, inst);
	}

	public bool CanBeTaken()
	{
		// Needs the item not yet taken and the current tick strictly past TakenExpire; an equal
		// tick still refuses.
		return isTaken == false && FrameTime.Tick > _takenExp;
	}

	public override string ToString()
	{
		return string.Format("Item({0})-{1}\r\n", Attribute.id, ID) 
			+ base.ToString();
	}
}
