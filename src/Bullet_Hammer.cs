/*
 * Hammer projectile that spawns 0.6 units above its home point and shows the trail for its camp;
 * for the hammer named "leishen" it also swaps in a camp-specific sprite. On a hit it acts only on
 * hostile players and plays a hit effect when the touch has an effect.
 */
using UnityEngine;

public class Bullet_Hammer : Bullet
{
    public GameObject Trail_A;
    public GameObject Trail_B;

    public string hammerName;
    public SpriteRenderer hammer;

    public override void OnCreated(Vector2 home = default(Vector2))
    {
        var pos = Vector2.zero;
        pos.y = 0.6f;
        SetPosition(home + pos);

        // Reapplies the current camp so the trail and sprite match it from creation.
        SetCamp(Camp);
    }

    public void SetCamp( EGameCamp camp )
    {
        Camp = camp;
        // Any camp other than A, including None, uses trail B and the B sprite.
        if(Camp == EGameCamp.A)
        {
            Trail_A.SetActive(true);
            Trail_B.SetActive( false );
            if (hammerName == "leishen")
            {
                hammer.sprite = SpriteLoader.LoadUISprite("Battle", "cut_ui_prop_chuizi_leishenA");
            }
        }
        else
        {
            Trail_B.SetActive(true);
            Trail_A.SetActive(false);

            if (hammerName == "leishen")
            {
                hammer.sprite = SpriteLoader.LoadUISprite("Battle", "cut_ui_prop_chuizi_leishenB");
            }
        }
    }

    public override ETouchResult OnHit(Entity guy)
    {
        ETouchResult result = ETouchResult.Nothing;
        if (guy is GamePlayer  && isHostile(guy) )
        {
            result = ( guy as GamePlayer).OnTouchedByHostile(this);
            // The hit effect plays only when the player reports that the touch did something.
            if (result != ETouchResult.Nothing)
            {
                var vec =  this.Position - guy.Position;
                Singleton<ParticleManager>.Instance.PlayParticleFx("fx_hit", 1.5f, Position + vec * 0.5f );
            }
        }

        return result;
    }

}
