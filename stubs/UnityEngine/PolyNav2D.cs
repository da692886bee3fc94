// Stand-in for the PolyNav2D path-finding plug-in: the map component the bots look up by the
// scene object "@PolyNav2D".
using UnityEngine;

public class PolyNav2D : MonoBehaviour
{
}
