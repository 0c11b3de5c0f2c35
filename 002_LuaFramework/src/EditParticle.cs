/*
 * Spawns a particle prefab chosen by name and keeps it in step with that name every frame. Update
 * compares particleEffectName with preEffect, the last name tried, and calls LoadParticle when
 * they differ. LoadParticle swaps the old instance for a new one. Clearing the name destroys the
 * instance. go2 holds the single live instance that both methods share.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class EditParticle : MonoBehaviour
{

    public InputField id;
    public Button ok;

    private UnityArmatureComponent uac;

    public string armatureName = string.Empty;
    public string particleEffectName = string.Empty;
    public bool autoDestroy = true;
    public int scale = 1;

    private GameObject go2 = null;
    private ParticleSystem ps = null;
    private string preEffect = string.Empty;

    // Use this for initialization
    void Start()
    {
        AppFacade.Instance.StartUp();
    }


    void InitDB()
    {
    }

    void LoadDB()
    {
        if (!string.IsNullOrEmpty(armatureName))
        {
            uac = UnityFactory.factory.BuildArmatureComponent(armatureName);
            uac.animation.Play("idle");
        }
    }

    void LoadParticle()
    {
        if (go2 != null)
        {
            // Only one effect instance exists at a time, so the old one is removed before the new
            // prefab loads, even if that load then fails.
            DestroyImmediate(go2);
        }
        var aa = Resources.Load("particleeffect/prefabs/" + particleEffectName) as GameObject;
        // A name with no prefab is remembered too, so it is not tried again every frame.
        if (aa == null)
        {
            preEffect = particleEffectName;
            return;
        }
        go2 = Instantiate(aa);

        ps = go2.GetComponent<ParticleSystem>();
        if (autoDestroy)
        {
            go2.AddComponent<ParticleAutoDestruction>();
        }

        // A zero or negative scale leaves the prefab's own size untouched.
        if (scale > 0)
        {
            ParticleAutoDestruction.ScaleParticleSystem(go2, scale);
        }

        preEffect = particleEffectName;
    }



    // Update is called once per frame
    void Update()
    {
        if (!string.IsNullOrEmpty(particleEffectName) && particleEffectName != preEffect)
        {
            LoadParticle();
        }


        if (string.IsNullOrEmpty(particleEffectName))
        {
            // Resetting preEffect means that setting the same name again reloads the effect.
            preEffect = particleEffectName;
            if (go2 != null)
            {
                DestroyImmediate(go2);
            }
        }
    }
}
