/*
 * A passive that may drop a fresh copy of an item at the player's position after the player uses
 * it.
 */
using UnityEngine;

public class Sk_Passive_Xiaobai : SkillBase
{
	[Header("掉落道具概率")]
	[Range(0f, 1f)]
	[SerializeField] private float _dropProbability;

	/*-------------- override --------------*/
	public override void OnCreate()
	{
		base.OnCreate();
	}

	public override void OnEvent(EEntityEvent eventType, object param)
	{
		base.OnEvent(eventType, param);
		if (eventType != EEntityEvent.UseItem)
			return;
		
		if (RandomEx.Rand01() > _dropProbability)
			return;

		// UseItem events carry the used item's id as a string.
		string itemId = (string) param;
		var item = Item.Create(itemId);
		SingletonUnity<GameCore>.Instance.AddItem(item, Player.Position, Player.Facing);
	}
}
