/*
 * Singleton that loads effect prefabs by name from three PathManager roots, parents them under the
 * given transform at a local 2D position, and schedules their removal. Particle and sprite effects
 * come back as GameObjects, and Spine effects as an Animate component added to the loaded
 * skeleton. Of the three play methods, only the Spine one passes its loop argument on.
 */
using UnityEngine;

public class ParticleManager : Singleton<ParticleManager>
{
    //播放粒子特效
    public GameObject PlayParticleFx(string fxName, float destoryDelay = 0, Vector2 pos = default(Vector2), Transform parent = null, bool loop = true)
    {
        GameObject obj = LoaderBase.CreateObj(PathManager.ParticleFxPath + fxName);
        // SetParent keeps the world position by default, so localPosition is set afterward to
        // place the effect relative to the parent; a null parent leaves it at the scene root.
        obj.transform.SetParent(parent);
        obj.transform.localPosition = pos;
        ParticleSystem[] ps = obj.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < ps.Length; i++)
        {
            ps[i].Play(true);
        }
        // Unlike the sprite and Spine variants, this method schedules removal even when
        // destoryDelay is 0 or less.
        LoaderBase.DestoryObj(obj, destoryDelay);
        return obj;
    }

    //播放Sprite特效
    public GameObject PlaySpriteFx(string fxName, float destoryDelay, Vector2 pos = default(Vector2), Transform parent = null, bool loop = true)
    {
        GameObject obj = LoaderBase.CreateObj(PathManager.SpriteFxPath + fxName);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = pos;

        //有销毁时间即销毁
        if (destoryDelay > 0f)
        {
            LoaderBase.DestoryObj(obj, destoryDelay);
        }

        return obj;
    }

    //播放spine特效
    //destoryDelay  播完时间
    public Animate PlaySpineFx(string fxName, string animName, float destoryDelay, Vector2 pos = default(Vector2), Transform parent = null, bool loop = true)
    {
        Spine.Unity.SkeletonAnimation skeleton = LoaderBase.CreateObj<Spine.Unity.SkeletonAnimation>(PathManager.SpineFxPath + fxName);
        skeleton.transform.SetParent(parent);
        skeleton.transform.localPosition = pos;

        Animate anim = skeleton.gameObject.AddComponent<Animate>();
        anim.Play(animName, loop, true);

        //指定时间后停止播放Spine动画显示
        if (destoryDelay > 0f)
        {
            // With destoryDelay at 0 or less, nothing is scheduled, and the effect stays until the
            // caller destroys it through the returned Animate.
            LeanTween.delayedCall(destoryDelay, () => { anim.Destroy();});
        }

        return anim;
    }

    //载入spine特效  不显示
    public Animate LoadSpineFx(string fxName)
    {
        Spine.Unity.SkeletonAnimation skeleton = LoaderBase.CreateObj<Spine.Unity.SkeletonAnimation>(PathManager.SpineFxPath + fxName);
        // Deactivating before adding Animate means the new component's Awake and OnEnable wait
        // until a caller activates the object.
        skeleton.gameObject.SetActive(false);
        Animate anim = skeleton.gameObject.AddComponent<Animate>();
        return anim;
    }
}
