/*
 * Map cell subclass that adds no behavior beyond MapGrid.
 */
using UnityEngine;

public class Obstacle : MapGrid
{
    public Obstacle()
    {
    }
}
