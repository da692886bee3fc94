/*
 * Rotates this object around fatherT's position each frame, 3 degrees per frame about the negative
 * Z axis.
 */
using UnityEngine;


/// <summary>
/// <para>设置攻击按钮的特效，在按钮的周围做圆周运动</para>
/// </summary>
public class AttackButtonParticle : MonoBehaviour
{
    private Transform thisT;
    public Transform fatherT;
    private void Start()
    {
        thisT = this.transform;
    }

    private void Update()
    {
        thisT.RotateAround(fatherT.position, new Vector3(0, 0, -1), 3);
    }
}
