using UnityEngine;

public class ParticleRotate : MonoBehaviour {
	private Transform Trans;
	// Use this for initialization
	void Start () {
		Trans = transform;
	}

	// Update is called once per frame
	void Update () {
		// Turns by a fixed 10 degrees per frame, so the speed depends on frame rate.
		Trans.RotateAround (Trans.position,Vector3.forward, 10.0f);
	}
}
