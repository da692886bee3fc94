/*
 * Map cell subclass whose Awake only runs the MapGrid setup.
 */
using UnityEngine;

public class SpawnPoint : MapGrid
{
    public SpawnPoint()
    {

    }

    public override void Awake()
    {
        base.Awake();
    }
}
