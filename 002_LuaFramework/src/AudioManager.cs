/*
 * Plays background music, login music, voices and pooled sound effects through one lazily created
 * instance. Background tracks come from asset bundles loaded by a coroutine. They then play on the
 * AudioSource of the main camera or of the loadScene object. Effects go through the six-argument
 * Play, which caps each clip at MAX_SAME_AUDIO concurrent non-looping copies and gets a source
 * from CreateAudio. It also schedules RecycleAudio after the clip length, which deactivates the
 * object and returns it to the pool. The sound-effect and background-mute switches persist as the
 * presence of PlayerPrefs keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AudioManager
{
	#region 单例
	static AudioManager instance = null;

	public static AudioManager ins
	{
		get
		{
			if (instance == null)
				instance = new AudioManager();

			return instance;
		}

	}
	#endregion
	/// <summary>
	/// Inactive sources waiting for reuse, keyed by game object name, which is "Audio:" plus the
	/// clip path for objects made by CreateAudio.
	/// </summary>
	static Dictionary<string, Queue<AudioSource>> audioPool = new Dictionary<string, Queue<AudioSource>>();//所有的音频池
	/// <summary>
	/// Example: with three non-looping copies of one clip still counted in audioCount, a fourth
	/// Play of it returns null until a recycle removes one.
	/// </summary>
	static int MAX_SAME_AUDIO = 3;//相同音效最大播放数

	private const string SoundEffect = "SoundEffect";
	private const string SoundBGMute = "SoundBGMute";

	private List<AudioSource> audioList = new List<AudioSource>();
	/// <summary>
	/// Non-looping sources still playing, per key; Play adds them and RecycleAudio or
	/// ClearAudioPool removes them.
	/// </summary>
	private Dictionary<string, List<AudioSource>> audioCount = new Dictionary<string, List<AudioSource>>();
	public Dictionary<string, AudioClip> attackAudioList = new Dictionary<string, AudioClip>();
	public float volume = 1.0f;
	public float bgVolume = 0.3f;
	/// <summary>
	/// Starts true whatever PlayerPrefs holds; only SetSoundEffectVal changes it.
	/// </summary>
	private bool playSoundEffect = true;

	/// <summary>
	/// 音效文件夹路径
	/// </summary>
	public static string ATTACK_SOUND_FOLDER = "attack/";

	void OnDestroy()
	{
		ClearAudioPool();
	}

	/// <summary>
	/// 播放背景音乐
	/// </summary>
	public void PlayBG(string fileName)
	{
		CoroutineManager.ins.StartLoader(LoadAssets(fileName, PlayBg));
	}

	private void PlayBg(AudioClip clip)
	{
		// Expects an AudioSource already on the main camera; loop is left as the component has it.
		AudioSource source = Camera.main.gameObject.GetComponent<AudioSource>();
		source.clip = clip;
		source.volume = bgVolume;
		source.Play();
		MyDebug.Log("AudioManager::Play()");
	}

	private List<string> loadingList = new List<string>();
	/// <summary>
	/// Tries the local assets path first and falls back to the CDN only if that request reports an
	/// error. The bytes it got are then written to disk. A second load of the same file waits until
	/// the first is done; when both requests fail, cb is not called.
	/// </summary>
	IEnumerator LoadAssets(string fileName, Action<AudioClip> cb)
	{
		while (loadingList.Contains(fileName))
		{
			yield return null;
		}
		loadingList.Add(fileName);
		string bundlePath = Common.GetAssetsPath("audio/" + fileName + ".assetbundle");
		WWW www = new WWW(bundlePath);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			www.Dispose();
			www = new WWW(Common.GetCDNPath("audio/" + fileName + ".assetbundle"));
			yield return www;
		}
		// Nothing below waits, so a second load of this file starts only after this one is done.
		loadingList.Remove(fileName);
		if (!string.IsNullOrEmpty(www.error))
		{
			www.Dispose();
			yield break;
		}
		GameUtil.WriteDownLoadedFile(www.url, www.bytes);
		AssetBundle asset = www.assetBundle;
		AudioClip clip = asset.LoadAsset(fileName) as AudioClip;
		cb(clip);
		asset.Unload(false);
		www.Dispose();
	}

	public void StopBG()
	{
		AudioSource source = Camera.main.gameObject.GetComponent<AudioSource>();
		source.Stop();
		MyDebug.Log("Stop bm_PlayClipkground music");
	}


	/// <summary>
	/// 播放战斗的时候的音效
	/// </summary>
	public void PlayAttack(string id, Transform emitter)
	{
		if (!playSoundEffect)
		{
			return;
		}
		Play(id, emitter, 1, 1, false, true);
	}

	public void SetSoundBGMute(bool val)
	{
		// A true val turns background music on; the mute key's presence, not its value, marks
		// muted, and PlayLoginBg reads that.
		AudioSource audio = Camera.main.gameObject.GetComponent<AudioSource>();
		if (val)
		{
			if (PlayerPrefs.HasKey(SoundBGMute))
			{
				PlayerPrefs.DeleteKey(SoundBGMute);
			}
			audio.enabled = true;
		}
		else
		{
			if (!PlayerPrefs.HasKey(SoundBGMute))
			{
				PlayerPrefs.SetString(SoundBGMute, "true");
			}
			audio.enabled = false;
		}

	}

	public void SetSoundEffectVal(bool val)
	{
		playSoundEffect = val;

		// Here the key's presence means effects are on, which is what PlayLogin checks instead of
		// this field.
		if (playSoundEffect)
		{
			if (!PlayerPrefs.HasKey(SoundEffect))
			{
				PlayerPrefs.SetString(SoundEffect, "true");
			}
		}
		else
		{
			if (PlayerPrefs.HasKey(SoundEffect))
			{
				PlayerPrefs.DeleteKey(SoundEffect);
			}
		}
	}

	/// <summary>
	/// 播放一个音频
	/// </summary>
	/// <param name="path">音频文件的路径</param>
	public AudioSource Play(string path)
	{
		if (!playSoundEffect)
		{
			return null;
		}
		// While any copy of one of these three system sounds is still counted, every sound
		// requested through this overload is skipped.
		if (audioCount.ContainsKey("Audio:sys/jipinzhuangbei")
			&& audioCount["Audio:sys/jipinzhuangbei"].Count > 0)
		{
			return null;
		}
		if (audioCount.ContainsKey("Audio:sys/facai")
			&& audioCount["Audio:sys/facai"].Count > 0)
		{
			return null;
		}
		if (audioCount.ContainsKey("Audio:sys/zhanlizengjia")
			&& audioCount["Audio:sys/zhanlizengjia"].Count > 0)
		{
			return null;
		}
		return Play(path, Camera.main.gameObject.transform, 1, 1, false, true);
	}

	/// <param name="path">路径</param>
	/// <param name="loop">是否循环</param>
	public AudioSource Play(string path, Transform emitter, bool loop)
	{
		if (!playSoundEffect)
		{
			return null;
		}

		return Play(path, emitter, 1, 1, loop, true);
	}

	public AudioSource Play(string path, Transform trans, float volume, bool loop)
	{
		if (!playSoundEffect)
		{
			return null;
		}
		return Play(path, trans, volume, 1, loop, true);
	} 

	/// <summary>
	/// 播放一个音频
	/// </summary>
	/// <param name="clip">音频文件的路径</param>
	public AudioSource Play(string clip, Transform emitter, float volume, float pitch, bool loop, bool isAutoPlay = true)
	{
		if (!playSoundEffect)
		{
			return null;
		}

		// Same "Audio:" prefix that CreateAudio puts in object names, so this lookup and the count
		// added below share one key.
		string key = "Audio:" + clip;
		if (audioCount.ContainsKey(key))
		{
			List<AudioSource> list = audioCount[key];
			if (list.Count >= MAX_SAME_AUDIO)
			{
				return null;
			}
		}
		AudioSource audio = CreateAudio(clip, emitter);
		audio.volume = this.volume;
		audio.pitch = pitch;
		audio.loop = loop;
		if (isAutoPlay)
		{
			audio.Play();

			// Play runs before this check, so a source that got no clip is destroyed here rather
			// than counted or pooled.
			if (audio.clip == null)
			{
				// 播放一个没有在本地存在并且服务器也没有下列表的音频 可能会是null
				GameObject.Destroy(audio.gameObject);
				return null;
			}

			if (!loop)
			{
				// RecycleAudio receives the source after audio.clip.length seconds; pitch does not
				// enter this delay.
				TimerManager.ins.AddTimer(this, string.Empty, audio.clip.length, RecycleAudio, audio); // audio;
				key = audio.gameObject.name;
				if (!audioCount.ContainsKey(key))
				{
					audioCount[key] = new List<AudioSource>();
				}
				audioCount[key].Add(audio);
			}
		}
		// Looping sources are never counted or recycled; they stay in audioList until Clear
		// destroys them. A non-looping source with isAutoPlay false is tracked nowhere.
		if (loop)
		{
			audioList.Add(audio);
		}
		return audio;
	}

	/// <summary>
	/// 清理所有无用的音频对象（场景切换的时候调用）
	/// </summary>
	public void Clear()
	{
		// Walks backwards and skips entries already destroyed elsewhere, which Unity's overloaded
		// null check reports as null.
		if (audioList != null)
		{
			for (int i = audioList.Count - 1; i >= 0; i--)
			{
				if (audioList[i] != null)
				{
					GameObject.Destroy(audioList[i].gameObject);
				}
			}
			audioList.Clear();

		}
		// allAttackAudio is not reset here, so clips from SetAttackAudio stay in use after this
		// call.
		attackAudioList.Clear();
		ClearAudioPool();
	}

	/// <summary>
	/// 播放登陆的声音
	/// </summary>
	public AudioSource PlayLogin(string path)
	{
		// Reads the stored key rather than playSoundEffect, so login sounds stay silent until
		// SetSoundEffectVal(true) has stored it.
		if (!PlayerPrefs.HasKey(SoundEffect))
		{
			return null;
		}
		GameObject go = GameObject.Find("loadScene");
		if (go == null)
		{
			return null;
		}

		return Play(path, go.transform, false);
	}

	public void PlayLoginBG(string fileName)
	{
		CoroutineManager.ins.StartLoader(LoadAssets(fileName, PlayLoginBg));
	}

	private void PlayLoginBg(AudioClip cb)
	{
		if (PlayerPrefs.HasKey(SoundBGMute))
		{
			return;
		}
		GameObject go = GameObject.Find("loadScene");
		if (go == null)
		{
			return;
		}

		// Adds an AudioSource to loadScene on first use; the track then loops at bgVolume.
		AudioSource bg = go.GetComponent<AudioSource>();
		if (bg == null)
		{
			bg = go.AddComponent<AudioSource>();
		}

		if (bg == null)
		{
			return;
		}

		bg.clip = cb;
		bg.volume = bgVolume;
		bg.loop = true;
		bg.Play();
	}

	/// <summary>
	/// 停止登陆界面背景音乐
	/// </summary>
	public void StopLoginBG()
	{
		GameObject go = GameObject.Find("loadScene");
		if (go == null)
		{
			return;
		}

		AudioSource bg = go.GetComponent<AudioSource>();
		if (bg == null)
		{
			return;
		}

		bg.Stop();
	}

	/// <summary>
	/// 人物语音播放 播放后删除(登陆界面)
	/// </summary>
	/// <param name="path">语音文件路径</param>
	public void PlayVoice(string path)
	{
		if (!playSoundEffect)
		{
			return;
		}
		AudioSource audio = Play(path, Camera.main.gameObject.transform, 1, 1, false, true);
		if (audio != null)
		{
			// If ClearVoice destroys this object before its recycle timer fires, RecycleAudio gets
			// a destroyed source and prunes it from audioCount instead of pooling it.
			voiceList.Add(audio.gameObject);
		}
	}

	/// <summary>
	/// 播放一段语音
	/// </summary>
	/// <param name="cb">语音片段</param>
	public void PlayPlayerVoice(AudioClip cb, Action callBack)
	{
		if (!playSoundEffect || cb == null)
		{
			return;
		}
		// Uses its own unpooled object, destroyed after the clip length, and fires callBack after
		// the same delay through a timer named playerVoice.
		GameObject go = new GameObject("voice");
		go.transform.position = Vector3.zero;
		go.transform.SetParent(Camera.main.gameObject.transform);
		AudioSource audio = go.AddComponent<AudioSource>();
		audio.clip = cb;
		audio.volume = volume;
		audio.Play();
		GameObject.Destroy(audio.gameObject, audio.clip.length);
		TimerManager.ins.AddTimer(this, "playerVoice", audio.clip.length, callBack);
	}

	public void StopLoginPlayerVoice()
	{

	}

	private List<GameObject> voiceList = new List<GameObject>();
	public void ClearVoice()
	{
		int num = voiceList.Count;
		for (int i = 0; i < num; i++)
		{
			if (voiceList[i] != null)
			{
				GameObject.Destroy(voiceList[i]);
			}
		}
		voiceList.Clear();

	}

	/// <summary>
	/// Null until SetAttackAudio first runs; being static, it is left alone by Clear.
	/// </summary>
	private static Dictionary<string, AudioClip> allAttackAudio = null;
	/// <summary>
	/// 设置战斗用的音效
	/// </summary>
	public void SetAttackAudio(AssetBundle asset)
	{
		UnityEngine.Object[] all = asset.LoadAllAssets();
		// Replaces any earlier set; clips are keyed by asset name, which CreateAudio matches
		// against its clip argument without any prefix.
		allAttackAudio = new Dictionary<string, AudioClip>();
		for (int i = 0; i < all.Length; i++)
		{
			if (all[i] is AudioClip)
			{
				allAttackAudio[all[i].name] = all[i] as AudioClip;
			}
		}
		// Unload(false) releases the bundle while the clips already loaded into the dictionary
		// stay usable.
		asset.Unload(false);
	}

	/// <summary>
	/// 创建一个音频片段
	/// </summary>
	/// <param name="clip">音频文件路径</param>
	public AudioSource CreateAudio(string clip, Transform emitter)
	{
		AudioSource res = null;
		AudioClip buff;
		string key = "Audio:" + clip;
		// A pooled source is reactivated but keeps its earlier parent and position; emitter only
		// places newly created objects. A destroyed entry dequeues as null and a new object is
		// made.
		if (audioPool.ContainsKey(key))
		{
			Queue<AudioSource> queue = audioPool[key];
			if (queue.Count > 0)
			{
				res = queue.Dequeue();
				if (res != null)
				{
					res.gameObject.SetActive(true);
				}
			}
		}
		if (res == null)
		{
			string aid = "Audio:" + clip;
			GameObject go = new GameObject(aid);
			go.transform.position = emitter.position;
			go.transform.SetParent(emitter);
			res = go.AddComponent<AudioSource>();
		}

		// Clips from the attack bundle take priority; otherwise the clip is loaded from Resources
		// under audio/, which can yield null.
		if (allAttackAudio != null && allAttackAudio.ContainsKey(clip))
		{
			buff = allAttackAudio[clip];
		}
		else
		{
			buff = Resources.Load<AudioClip>("audio/" + clip);
		}
		res.clip = buff;
		
		return res;
	}

	/// <summary>
	/// 回收音频片段
	/// </summary>
	public void RecycleAudio(object obj)
	{
		AudioSource audio = obj as AudioSource;
		// Unity's null check treats destroyed objects as null, so a source whose parent was
		// destroyed falls to the else branch.
		if (null != audio && null != audio.gameObject)
		{
			//看是否要隐掉好呢,用的时候先取激活再用
			audio.gameObject.SetActive(false);
			if (!audioPool.ContainsKey(audio.gameObject.name))
			{
				audioPool[audio.gameObject.name] = new Queue<AudioSource>();
			}
			audioPool[audio.gameObject.name].Enqueue(audio);
			if (audioCount.ContainsKey(audio.gameObject.name))
			{
				audioCount[audio.gameObject.name].Remove(audio);
			}
		}
		else // 如果外部直接在某些情况直接把父节点销毁的话 调用该方法的时候 比如audio 资源已经被销毁 只剩下个空壳 经将这些空壳都干掉
		{
			// Nothing is pooled in this branch; it drops every counted entry that Unity reports as
			// destroyed, across all keys.
			foreach (var item in audioCount.Values)
			{
				for (int i = item.Count - 1; i >= 0; i--)
				{
					if (item[i] == null || item[i].gameObject == null)
					{
						item.RemoveAt(i);
					}
				}
			}
		}
	}
	public void ClearAudioPool()
	{
		foreach (var item in audioPool.Values)
		{
			foreach (var item1 in item)
			{
				if (item1 != null && item1.gameObject != null)
				{
					// Pooled objects are destroyed at once; the pools and per-clip counts are then
					// emptied, so the MAX_SAME_AUDIO limit starts fresh.
					GameObject.DestroyImmediate(item1.gameObject, true);
				}
				GameObject.DestroyObject(item1);
			}
			item.Clear();
		}
		audioPool.Clear();
		foreach (var item in audioCount.Values)
		{
			item.Clear();
		}
		audioCount.Clear();
	}
}
