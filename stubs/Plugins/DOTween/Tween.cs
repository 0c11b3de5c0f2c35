// Stand-in of DOTween (DG.Tweening) for this build: DOMove and DOPath on a Transform. A hidden
// component moves the transform linearly over the duration each frame (Time.deltaTime), then calls
// onComplete. A tween whose target was destroyed stops without calling onComplete.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear is defined here, while DOTween's PathType also has curved kinds such as
    /// CatmullRom.
    /// </summary>
    public enum PathType
    {
        Linear
    }

    public enum PathMode
    {
        Full3D
    }

    public abstract class Tween
    {
        /// <summary>Called once when the tween reaches its end.</summary>
        public TweenCallback onComplete;

        internal UnityEngine.Transform target;
        internal float duration;
        internal float elapsed;
        internal bool started;
        internal Action begin;
        internal Action<float> apply;

        /// <summary>Advances by dt; true when finished (or the target is gone).</summary>
        internal bool Step(float dt)
        {
            if (target == null)
            {
                return true;
            }
            if (!started)
            {
                started = true;
                begin?.Invoke();
            }
            elapsed += dt;
            float t = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
            apply(t);
            if (t < 1f)
            {
                return false;
            }
            TweenCallback callback = onComplete;
            if (callback != null)
            {
                try
                {
                    callback();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
            return true;
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public static class ShortcutExtensions
    {
        /// <summary>Moves target's world position to endValue in duration seconds.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this UnityEngine.Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> tween = new TweenerCore<Vector3, Vector3, VectorOptions>();
            Vector3 start = default(Vector3);
            tween.target = target;
            tween.duration = duration;
            tween.begin = () => start = target.position;
            tween.apply = t =>
            {
                // Linear in t, while DOTween tweens default to an OutQuad ease, so positions
                // partway through differ from the real library.
                Vector3 p = start + (endValue - start) * t;
                target.position = snapping ? Snap(p) : p;
            };
            TweenRunner.Add(tween);
            return tween;
        }

        /// <summary>Moves target from its position through the waypoints at constant speed in duration seconds (straight segments).</summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this UnityEngine.Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathType, pathMode, resolution and gizmoColor are ignored here. The path is always
            // straight segments, unlike DOTween, which honours them.
            TweenerCore<Vector3, Path, PathOptions> tween = new TweenerCore<Vector3, Path, PathOptions>();
            List<Vector3> points = new List<Vector3>();
            tween.target = target;
            tween.duration = duration;
            tween.begin = () =>
            {
                points.Add(target.position);
                points.AddRange(path ?? new Vector3[0]);
            };
            tween.apply = t => target.position = PointAt(points, t);
            TweenRunner.Add(tween);
            return tween;
        }

        static Vector3 Snap(Vector3 v)
        {
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }

        static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = b - a;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        static Vector3 PointAt(List<Vector3> points, float t)
        {
            float total = 0f;
            for (int i = 1; i < points.Count; i++)
            {
                total += Distance(points[i - 1], points[i]);
            }
            if (points.Count == 1 || total <= 0f)
            {
                return points[points.Count - 1];
            }
            float left = total * t;
            for (int i = 1; i < points.Count; i++)
            {
                float segment = Distance(points[i - 1], points[i]);
                if (left <= segment && segment > 0f)
                {
                    return points[i - 1] + (points[i] - points[i - 1]) * (left / segment);
                }
                left -= segment;
            }
            return points[points.Count - 1];
        }
    }

    /// <summary>The hidden component that advances every running tween once per frame.</summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tween);
        }

        void Update()
        {
            Tween[] running = tweens.ToArray();
            foreach (Tween tween in running)
            {
                if (tween.Step(Time.deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// TweenerCore, Path and the option structs have no members in this stub, unlike DOTween's. Of
    /// what these calls return, only onComplete can be set.
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }

    public struct PathOptions
    {
    }
}
