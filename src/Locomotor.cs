/*
 * Drives the owner's logic position from a force and a velocity on each logic update, and eases
 * the visible transform toward that position on each render.
 */
using UnityEngine;
public class Locomotor : ComponentBase
{
	public bool ObstacleCollision
	{
		get { return _obstacleCollision; }
		set
		{
			_obstacleCollision = value;
		}
	}
		
	public void MoveTowards(Vector2 direction)
	{
		// The force stays until Stop or the next call replaces it, and OnUpdate adds it to the
		// velocity on every logic frame.
		_force = direction * Inst.Speed * Inst.SpeedScale;
	}
	
	public void Impact(Vector2 direction, bool shouldOrtho = true)
	{
		Stop();
		if (shouldOrtho)
		{//纠正为正的
			var absX = Mathf.Abs(direction.x);
			var absY = Mathf.Abs(direction.y);
			// On a tie the x part is dropped, so (1,1) becomes (0,1).
			if ( absX > absY)
			{
				direction.y = 0;
			}
			else
			{
				direction.x = 0;
			}
		}

		direction.x *= 0.5f;
		direction.y *= 0.5f;

		// For example, (3,1) becomes (1.5,0) times Speed*SpeedScale, and because Stop cleared the
		// force, OnUpdate then cuts this velocity to 40% each frame.
		Inst.Velocity = direction * Inst.Speed * Inst.SpeedScale;
	}
	
	public void Stop()
	{
		Inst.Velocity = _force = Vector2.zero;
	}
	
	public override void OnUpdate()
	{
		bool empty = _force.sqrMagnitude == 0;
		if (empty) {
			Inst.Velocity *= 0.4f;
			if (Inst.Velocity.sqrMagnitude < 0.001f) {
				Inst.Velocity = Vector2.zero;
			}
		}
		_acceleration = _force;
		Inst.Velocity += _acceleration;
		if (_acceleration.sqrMagnitude > 0) {
			// Only a pushed body is capped at its top speed, so a velocity set by Impact is not
			// clamped here.
			Inst.Velocity = Vector2.ClampMagnitude(Inst.Velocity, Inst.Speed * Inst.SpeedScale);
		}
		if (!_obstacleCollision)
		{
			Inst.Position += Inst.Velocity / FrameTime.LFPS;
		}
	}
	
	public override void OnRender()
	{
		float ratio = Inst.SpeedScale * FrameTime.LR_FPS_Ratio * 0.6f;
		Inst.Trans.position = Vector3.Lerp(Inst.Trans.position, Inst.Position, ratio);
	}

	public override string ToString()
	{
		string force = string.Format("\t\t\tForce: x {0}, y {1}\r\n", _force.x, _force.y);
		string vel = string.Format("\t\t\tVelocity: x {0}, y{1}\r\n", Inst.Velocity.x, Inst.Velocity.y);
		string speedScale = string.Format("\t\t\tSpeedScale: {0}\r\n", Inst.SpeedScale);
		return "\t\tLocomotor\r\n" + force + vel + speedScale;
	}
		
	Vector2 _force = new Vector2();
	Vector2 _acceleration = new Vector2();
	[SerializeField]
	bool _obstacleCollision = true;
}
