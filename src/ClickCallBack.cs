/*
 * Each time the left mouse button is released, creates a copy of the effect prefab at the world
 * point under the cursor and destroys that copy one second later.
 */
using UnityEngine;

public class ClickCallBack : MonoBehaviour {

    public GameObject effect;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetMouseButtonUp(0))
        {
            OnPointerClick(Camera.main.ScreenToWorldPoint(Input.mousePosition).ToVector2());
        }
	}

    public void OnPointerClick(Vector3 position)
    {
        GameObject mEffect = Instantiate<GameObject>(effect, position, Quaternion.identity);
        mEffect.GetComponent<Renderer>().sharedMaterial.renderQueue = 3000;
        Destroy(mEffect, 1.0f);
    }
}
