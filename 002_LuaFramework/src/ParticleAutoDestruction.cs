using UnityEngine;

/// <summary>
/// Put on a particle effect object: destroys the object once its particle systems are done. The
/// particle systems here carry no timing, so "done" is after duration seconds; an object without
/// any particle system goes at once.
/// </summary>
public class ParticleAutoDestruction : MonoBehaviour
{
    public float duration = 5f;

    void Start()
    {
        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>(true);
        if (systems.Length == 0)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject, duration);
        }
    }

    /// <summary>
    /// Multiplies the local scale of every particle system's transform under go (go's own too) by
    /// scale.
    /// </summary>
    public static void ScaleParticleSystem(GameObject go, float scale)
    {
        if (go == null)
        {
            return;
        }
        ParticleSystem[] systems = go.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem ps in systems)
        {
            Vector3 s = ps.transform.localScale;
            ps.transform.localScale = new Vector3(s.x * scale, s.y * scale, s.z * scale);
        }
    }
}
