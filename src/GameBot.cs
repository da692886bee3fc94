/*
 * A player whose actions come from AI rather than from input. OnCreated builds its senses, path
 * finder and goal evaluators from PlayerInfo.character. While the bot is controllable, each
 * OnUpdate thinks and refreshes sensory memory at the regulator's rate; otherwise it stops
 * thinking. Events go to the base first, then to the brain, then to the bot's own handling of
 * death and sheep form.
 */
using UnityEngine;

public class GameBot : GamePlayer
{
	public GameBot () : base() { }
	public static GameBot Create()
	{
		return LoaderBase.CreateObj<GameBot>(PathManager.AvatarPath + "role_bot");
	}

	void InitWithCharacter(AI.Character character)
	{
		// View distance is drawn for each bot and must be set before SensoryMemory is built,
		// because that constructor takes it.
		ViewDistance = RandomEx.Range(7, 10);
		_sensoryRegulator = new AI.Regulator(character.SensoryUpdateFreq);
		_sensoryMemory = new AI.SensoryMemory(this, 3f, ViewDistance);
		// Needs a scene object named exactly @PolyNav2D; GameObject.Find returns null otherwise
		// and GetComponent would then throw.
		_pathfinder = GameObject.Find("@PolyNav2D").GetComponent<PolyNav2D>();

		// TakeStunPlayer is registered twice: once flagged true with the friend bias and once
		// flagged false with the opponent bias.
		AddBrain(character.BrainUpdateFreq, new AI.GoalEvaluator[]
		{
			new AI.Wander.Evaluator(character.WanderBias),
			new AI.TakeItem.Evaluator(character.TakeItemBias),
			new AI.TakeOccupyPoint.Evaluator(character.TakeOccupyPointBias),
			new AI.UseItem.Evalutator(character.UseItemBias),
			new AI.TakeStunPlayer.Evaluator(character.TakeStunFriendBias, true),
			new AI.TakeStunPlayer.Evaluator(character.TakeStunOpponentBias, false),
			new AI.UseSkill.Evaluator(character.UseSkillBias),
		});
	}

	public AI.SensoryMemory SensoryMemory { get { return _sensoryMemory; } }
	public PolyNav2D PathFinder { get { return _pathfinder; } }

	public override void OnCreated(Vector2 home = default(Vector2))
	{
		base.OnCreated(home);
			
		InitWithCharacter(PlayerInfo.character);

		//无意识
		if (PlayerInfo.character.isNoThinking)
		{
			//删除所有技能
			Skill.Remove(ESkillType.Fixed);
			Skill.Remove(ESkillType.Passive);
			Skill.Remove(ESkillType.Super);

			//最后删除所有策略
			PushEvaluators(new AI.GoalEvaluator[0]);
		}
	}
		
	public override void OnUpdate()
	{
		base.OnUpdate();
			
		// Thinking runs on every update while controllable, but sensory memory refreshes only when
		// the regulator fires, so thinking between refreshes uses memory from the last refresh.
		if (isControllable() == true)
		{
			Thinking();

			if (_sensoryRegulator.isReady())
			{
				_sensoryMemory.Update();
			}
		}
		else
		{
			StopThinking();
		}
	}

	public override void OnEvent(EEntityEvent eventType, object param)
	{
		base.OnEvent(eventType, param);
		OnBrainEvent(eventType, param);

		switch (eventType)
		{
			case EEntityEvent.Death:
				// param is cast with as, so a payload that is not an Entity reaches RemovePlayer
				// as null.
				_sensoryMemory.RemovePlayer(param as Entity);
				break;
			case EEntityEvent.ChangeToSheepBegin:
				// Sheep form swaps in a set holding only Wander with bias 1; ChangeToSheepEnd pops
				// evaluators, so the two events are expected in pairs.
				PushEvaluators(new AI.GoalEvaluator[] 
				{ 
					new AI.Wander.Evaluator(1) 
				});
				break;
			case EEntityEvent.ChangeToSheepEnd:
				PopEvaluators();
				break;
			default:
				break;
		}
	}

	AI.Regulator _sensoryRegulator;
	AI.SensoryMemory _sensoryMemory;
	PolyNav2D _pathfinder;
}
