using System.Collections;
using UnityEngine;

namespace Helpers
{
    /// <summary>
    /// One URL of a QueueLoader, loaded with WWW. isComplete is true once a try succeeded; content
    /// is the WWW of the last try. shortPath is the bundle name the URL was made from (the URL of
    /// GameUtil.GetAssetsPath without its folder prefix), the name ABMgr keeps the bundle under.
    /// </summary>
    public class Loader
    {
        public string url;
        public string shortPath;
        public bool isComplete;
        public WWW content;

        public Loader(string url)
        {
            this.url = url;
            shortPath = GetShortPath(url);
        }

        /// <summary>
        /// Tries up to maxTryTime times (at least once); a try fails when WWW reports an error.
        /// </summary>
        public IEnumerator Load(int maxTryTime)
        {
            int tries = maxTryTime < 1 ? 1 : maxTryTime;
            for (int i = 0; i < tries; i++)
            {
                if (content != null)
                {
                    content.Dispose();
                }
                content = new WWW(url);
                yield return content;
                if (string.IsNullOrEmpty(content.error))
                {
                    isComplete = true;
                    yield break;
                }
                MyDebug.Log("load failed (" + (i + 1) + "/" + tries + "): " + url + " " + content.error);
            }
            isComplete = false;
        }

        /// <summary>
        /// The inverse of GameUtil.GetAssetsPath: strips "file://" + persistentDataPath + "/" or
        /// "file://" + dataPath + "/StreamingAssets/" (any text up to "/StreamingAssets/" for other
        /// forms). A URL with neither is returned as it is.
        /// </summary>
        public static string GetShortPath(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }
            string[] prefixes =
            {
                "file://" + Application.dataPath + "/StreamingAssets/",
                "file://" + Application.persistentDataPath + "/",
            };
            foreach (string prefix in prefixes)
            {
                if (url.StartsWith(prefix))
                {
                    return url.Substring(prefix.Length);
                }
            }
            const string streaming = "/StreamingAssets/";
            int index = url.IndexOf(streaming);
            if (index >= 0)
            {
                return url.Substring(index + streaming.Length);
            }
            return url;
        }
    }
}
