using UnityEngine;
using System.Collections.Generic;
using AI;

/// <summary>
/// 具有'智能'的实体
/// </summary>
public class IntelligentEntity : Entity
{
	/// <summary>
	/// AI
	/// </summary>
	Brain _brain;

	/// <summary>
	/// 更新AI频率控制器
	/// </summary>
	Regulator _regulator;

	/// <summary>
	/// 评估器(压栈-足以恢复上一个状态)
	/// </summary>
	Stack<GoalEvaluator[]> _evaluatorsStack;

    /// <summary>
    /// 为此实体添加大脑
    /// </summary>
    /// <param name="brainUpdateFreq">Brain update freq.</param>
    /// <param name="defaultEvaluators">Default evaluators.</param>
	public void AddBrain(float brainUpdateFreq, params GoalEvaluator[] defaultEvaluators)
	{
		_brain = new Brain(this);
		_regulator = new Regulator(brainUpdateFreq);
		_evaluatorsStack = new Stack<GoalEvaluator[]>();
		PushEvaluators(defaultEvaluators);
	}

    /// <summary>
    /// 思考
    /// </summary>
	public void Thinking()
	{
		// Active goals are processed every call, but re-arbitration only happens at the
		// regulator's rate while the brain is awake.
		_brain.Process();
		if (!_brain.isSleeping() && _regulator.isReady())
		{
			_brain.Arbitrate();
		}
	}

    /// <summary>
    /// 停止思考
    /// </summary>
	public void StopThinking()
	{
		_brain.RemoveAllSubGoals();
	}

    /// <summary>
    /// 当大脑事件
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="param">Parameter.</param>
	public void OnBrainEvent(EEntityEvent eventType, object param)
	{
		_brain.OnEvent(eventType, param);
	}

	/// <summary>
    /// 推入评估器
    /// </summary>
	public void PushEvaluators(params GoalEvaluator[] evaluators)
	{
		// The evaluators are pushed before being applied, so PopEvaluators can restore the
		// previous set.
		_evaluatorsStack.Push(evaluators);
		_brain.SetEvaluators(evaluators);
	}

    /// <summary>
    /// 弹出评估器
    /// </summary>
	public void PopEvaluators()
	{
		// The bottom set from AddBrain is never popped, so the brain always has evaluators.
		if (_evaluatorsStack.Count > 1)
		{
			_evaluatorsStack.Pop();
			_brain.SetEvaluators(_evaluatorsStack.Peek());
		}
	}

    /// <summary>
    /// BehaviourType不在当前行为中
    /// </summary>
    public bool BehaviourNotPresent<BehaviourType>()
        where BehaviourType : Goal
    {
        return _brain.NotPresent<BehaviourType>();
    }

    /// <summary>
    /// 设置当前行为
    /// </summary>
    public void SetBehaviour(Goal behaviour)
	{
		// Any current goals are cleared first so that only the given behaviour remains.
		_brain.RemoveAllSubGoals();
		_brain.AddSubGoal(behaviour);
	}

	/// <summary>
    /// 休眠
    /// </summary>
	public void Sleep(float duration)
	{
		_brain.Sleep(duration);
	}

	/// <summary>
    /// 从休眠状态唤醒
    /// </summary>
	public void Wakeup()
	{
		_brain.Wakeup();
	}
}
