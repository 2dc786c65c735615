/*
 * Base for per-gun sound components: callers use this type and overrides choose the clip, while
 * the base versions only log or do nothing.
 */
using UnityEngine;

public class GunSoundController : MonoBehaviour {

	public GunSoundController () {
	}

    public virtual void ShootSound()
    {
        Debug.Log("ShootSound");
    }
 
    public virtual void BoltpullSound()
    {

    }

    public virtual void ClipSound()
    {

    }
    public virtual void JujiBoltpullSound()
    {

    }
}
