using UnityEngine;

public class ParticleRender : MonoBehaviour {
	Renderer[] renders;
	// Use this for initialization
	void Start () {
		renders = GetComponentsInChildren<Renderer> ();
		foreach(Renderer render in renders)
		{
			// 5000 is the top of Unity's render queue range; shared materials change for every
			// object using them.
			render.sharedMaterial.renderQueue = 5000;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
