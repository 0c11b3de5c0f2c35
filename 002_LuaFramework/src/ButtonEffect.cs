/*
 * Ensures its object has a Button with animation transitions, adding a Button and an Animator when
 * absent, and assigns an animator controller loaded from Resources.
 */
using UnityEngine.UI;
using UnityEngine;

public class ButtonEffect : MonoBehaviour{
    private void Awake()
    {
        Button btn = GetComponent<Button>();
        if (btn == null)
        {
            btn = gameObject.AddComponent<Button>();
        }
        setBtnAnimation(btn);
    }

    public void setBtnAnimation(Button btn)
    { 
        btn.transition = Selectable.Transition.Animation;
        Animator anim = btn.GetComponent<Animator>();
        if (anim == null)
        {
            anim = btn.gameObject.AddComponent<Animator>();
        }
        // A missing resource, or one that is not a controller, makes the as-cast give null.
        RuntimeAnimatorController rac = Resources.Load("prefabs/animation/ClickButton") as RuntimeAnimatorController;
        anim.runtimeAnimatorController = rac;
    }

}
