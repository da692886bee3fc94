/*
 * A MonoBehaviour that only carries a public integer id.
 */
using UnityEngine;

public class fxid : MonoBehaviour
{
    public int id;
}
