// No particle art is shipped: each effect is a blank ParticleSystem object named after it.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 场景特效: plays a named effect at a position for a time, then removes it and runs the callback.
/// </summary>
public class SceneParticleController : MonoSingletonBase<SceneParticleController>
{
    /// <summary>
    /// callback may be null.
    /// </summary>
    public void PlayParticle(string particleName, Vector3 position, float duration, Action callback)
    {
        GameObject go = new GameObject(particleName);
        go.transform.SetParent(transform);
        go.transform.position = position;
        go.AddComponent<ParticleSystem>().Play();
        StartCoroutine(EndParticle(go, duration, callback));
    }

    private IEnumerator EndParticle(GameObject go, float duration, Action callback)
    {
        yield return new WaitForSeconds(duration);
        Destroy(go);
        if (callback != null)
        {
            callback();
        }
    }
}
