/*
 * Keeps one scene-wide instance in the static Instance, set in Awake. Other scripts use it to
 * spawn particle effects that destroy themselves and to play the explosion sound on this object's
 * AudioSource. A second instance logs an error and then replaces the first as Instance.
 */
using UnityEngine;

public class SpecialEffectsHelper : MonoBehaviour {
	
    public static SpecialEffectsHelper Instance;

    public ParticleSystem Fire;
    public ParticleSystem Smoke;
    public ParticleSystem Flare;

    public AudioClip ExplosionEffect;

    void Awake()
    {
		if (Instance != null)
			Debug.LogError("Multiple Instances of SpecialEffectsHelper");

    	Instance = this;
    }

    public void Explosion(Vector3 position)
    {
        instantiate(Smoke, position);
        instantiate(Fire, position);

        AudioSource source =  GetComponent<AudioSource>();

        source.PlayOneShot(ExplosionEffect);
    }

	public void Stop() {
		AudioSource source =  GetComponent<AudioSource>();
		source.Stop();
	}

    public ParticleSystem MakeFlare(Vector3 position)
    {
        return instantiate(Flare, position);
    }

    public void MakeSmoke(Vector3 position)
    {
        instantiate(Smoke, position);
    }

   /// <summary>
   /// Clones the prefab at the position with no rotation and schedules the clone's GameObject for
   /// destruction after the particle system's duration.
   /// </summary>
   ParticleSystem instantiate(ParticleSystem prefab, Vector3 position)
    {
        ParticleSystem newParticleSystem = Instantiate(
          prefab,
          position,
          Quaternion.identity
        ) as ParticleSystem;

		// Make sure it will be destroyed

		Destroy(newParticleSystem.gameObject,
                newParticleSystem.duration);
		return newParticleSystem;
    }
}
