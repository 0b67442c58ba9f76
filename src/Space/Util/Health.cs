/*
 * Hit points for ships and aliens. Damage subtracts, and on reaching zero it blocks further
 * damage, spawns an explosion and broadcasts kill; for enemies it also publishes KillEnemy.
 * Trigger contacts apply damage from an opposite-side shot, from a Beam-tagged object touching a
 * non-enemy, or from touching an opposite-side Health, which costs each side 1.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public int health = 1;
    public bool isEnemy = true;
    private bool enableDamage = true;


    public void Damage(int damage)
    {
        if (enableDamage == false)
        {
            return;
        }

        health -= damage;

        if(health <= 0)
        {
            // Cleared before anything else, so later hits on a dying object cannot repeat the
            // explosion or publish KillEnemy again.
            enableDamage = false;
            SpecialEffectsHelper.Instance.Explosion(this.transform.position);
            BroadcastMessage("kill", SendMessageOptions.DontRequireReceiver);

            if (isEnemy)
            {
                LordeVo.EventManager.Publish(Events.KillEnemy);
            }
        }
    }


    // these are used to determine who will be collided with
    void OnTriggerEnter2D(Collider2D otherCollider)
    {

        Shot shot = otherCollider.GetComponent<Shot>();

        if (shot != null)
        {
            if (shot.isEnemy != isEnemy)
            {
                Damage(shot.damage);
                // Only shots from the other side are consumed; shots from the same side pass
                // through.
                Destroy(shot.gameObject);
            }

        }
        else if (isEnemy == false && otherCollider.gameObject.tag == "Beam")
        {
            // 1000 damage takes a non-enemy with health 3 to -997, so any health up to 1000 ends
            // at once.
            Damage(1000);
        }else
        {
            Health colliderHealth = otherCollider.GetComponent<Health>();
            
                if(colliderHealth != null && colliderHealth.isEnemy != isEnemy)
                {
                    colliderHealth.Damage(1);
                    Damage(1);
                }
        }
    }

    /// <summary>
    /// Passing false turns Damage into a no-op, which also blocks the death sequence until true is
    /// passed again.
    /// </summary>
    public void canDamage(bool canDamage)
    {
        this.enableDamage = canDamage;
    }
}
