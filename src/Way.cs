/*
 * Map cell type that only declares a three-value ownership status enum.
 */
using UnityEngine;

public class Way : MapGrid
{
    public enum Status
    {
        BelongsToA,
        BelongsToB,
        Neutrality,
    }
    public Way() {}
}
