/*
 * Coroutine helpers that run an action after a scaled-time delay or at the end of a frame; the
 * caller must start them.
 */
using UnityEngine;
using System.Collections;
using System;

public class DelayToInvoke : MonoBehaviour
{
    public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }

    public static IEnumerator DelayFrameDo(Action action)
    {
            yield return  new WaitForEndOfFrame();
            action();
    }

}
