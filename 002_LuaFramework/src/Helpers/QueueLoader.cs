using System;
using System.Collections;
using System.Collections.Generic;

namespace Helpers
{
    /// <summary>
    /// Loads a set of URLs with WWW on CoroutineManager, at most a given number at once, each tried
    /// up to MaxTryTime times. When all are done it raises LOAD_COMPLETE once with data = this,
    /// also when some failed (their loaders have isComplete false). name is the first URL (the
    /// constructor's), which is also loaded.
    /// </summary>
    public class QueueLoader
    {
        public string name;
        public int MaxTryTime = 1;
        public object LoadParamData;

        private int maxLoading;
        private int running;
        private bool started;
        private bool completed;
        private List<Loader> loaders = new List<Loader>();
        private Dictionary<string, Loader> loaderDic = new Dictionary<string, Loader>();
        private Queue<Loader> waiting = new Queue<Loader>();
        private List<Loader> finishList = new List<Loader>();
        private Dictionary<string, List<Action<UEvent>>> listeners = new Dictionary<string, List<Action<UEvent>>>();

        public QueueLoader(string path, int n)
        {
            name = path;
            maxLoading = n < 1 ? 1 : n;
            Add(path);
        }

        /// <summary>
        /// Adds a URL; one that is already in the queue is not added again.
        /// </summary>
        public Loader Add(string url)
        {
            Loader loader;
            if (loaderDic.TryGetValue(url, out loader))
            {
                return loader;
            }
            loader = new Loader(url);
            loaderDic[url] = loader;
            loaders.Add(loader);
            waiting.Enqueue(loader);
            if (started && !completed && running < maxLoading)
            {
                running++;
                CoroutineManager.ins.StartLoader(Work());
            }
            return loader;
        }

        public void AddEventListener(string type, Action<UEvent> listener)
        {
            List<Action<UEvent>> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<Action<UEvent>>();
                listeners[type] = list;
            }
            list.Add(listener);
        }

        /// <summary>
        /// Starts loading (once). Without a CoroutineManager nothing can load: every loader fails
        /// and LOAD_COMPLETE is raised at once.
        /// </summary>
        public void Start()
        {
            if (started)
            {
                return;
            }
            started = true;
            if (CoroutineManager.ins == null)
            {
                MyDebug.LogError("QueueLoader: no CoroutineManager to load " + name);
                while (waiting.Count > 0)
                {
                    finishList.Add(waiting.Dequeue());
                }
                Complete();
                return;
            }
            int count = Math.Min(maxLoading, waiting.Count);
            running = count;
            for (int i = 0; i < count; i++)
            {
                CoroutineManager.ins.StartLoader(Work());
            }
        }

        public Loader GetLoader(string url)
        {
            Loader loader;
            loaderDic.TryGetValue(url, out loader);
            return loader;
        }

        /// <summary>
        /// The loaders that are done, in the order they finished, failed ones included.
        /// </summary>
        public List<Loader> GetFinishList()
        {
            return finishList;
        }

        private IEnumerator Work()
        {
            while (waiting.Count > 0)
            {
                Loader loader = waiting.Dequeue();
                yield return loader.Load(MaxTryTime);
                finishList.Add(loader);
            }
            running--;
            if (running == 0)
            {
                Complete();
            }
        }

        private void Complete()
        {
            if (completed)
            {
                return;
            }
            completed = true;
            List<Action<UEvent>> list;
            if (listeners.TryGetValue(UEvent.LOAD_COMPLETE, out list))
            {
                UEvent uevent = new UEvent(UEvent.LOAD_COMPLETE, this);
                foreach (Action<UEvent> listener in list.ToArray())
                {
                    listener(uevent);
                }
            }
        }
    }
}
