/*
 * Holds the inspector settings for one spawner; Pool ids and Weight fractions pair up by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSpawnerConfig : MonoBehaviour
{
	public bool DropWhenStarting;
	public float SpawningDuration;
	public List<string> Pool;
	public List<float> Weight;
}
