// The opening interim on the blocking layer "Canvas/tipDesc" (Game.InitGame): once it has run for
// interim seconds, calls onInterimEnd exactly once.
using UnityEngine;
using System;

public class InitGame : MonoBehaviour
{
    public Action onInterimEnd;
    public float interim = 0.5f;
    private bool ended = false;

    void Update()
    {
        if (ended)
        {
            return;
        }
        interim -= Time.deltaTime;
        if (interim <= 0 && onInterimEnd != null)
        {
            ended = true;
            onInterimEnd();
        }
    }
}
