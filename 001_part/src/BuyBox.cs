/*
 * Starts an external helper executable and sends it events by writing strings into a named
 * shared-memory block; Instance creates the component on a new GameObject that survives scene
 * loads. Init starts the process, then a coroutine polls each frame until a process named "BuyBox"
 * exists, waits five more seconds and only then opens the mapping through Win32Mess, so anything
 * sent through Send or OpenUrl before that is cleared without being written. Events are appended
 * to DataBuff as "Event=name|Params=value;" segments, which lets several go out in one write.
 * Clear, which OnDestroy also runs, closes the mapping and kills the process if it has not exited.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class BuyBox : MonoBehaviour 
{	
	private Process BuyBoxExe = null;
	private Win32Mess Mess = null;

	private string FileMapName = "BuyBox Share";	// 共享内存句柄	

	private uint BUF_SIZE = 2048;
	private string DataBuff;

	private static BuyBox _Instance = null;
	public static BuyBox Instance
	{
		get 
		{
			if(null == _Instance) 
			{
				GameObject go = new GameObject();
				_Instance = go.AddComponent<BuyBox>();
				DontDestroyOnLoad(go);
			}
			return _Instance;
		}
	}

	public static bool IsValidInstance()
	{
		return null != _Instance;
	}

	public void Init(string buyBoxFilePath, bool showAtStart = true)
	{
		StartCoroutine(DoInit(buyBoxFilePath,showAtStart));
	}

	public void Clear()
	{
		if(null != Mess) 
		{            
			Mess.Close();
			Mess = null;
		}
		CloseProcess();
	}
	
	public void Show()
	{
		Send("ShowBuyBox");
	}

	public void Hide()
	{
		Send("HideBuyBox");
	}
	/// <summary>
	/// Queues the show event ahead of the URL so both arrive in one write, e.g.
	/// "Event=ShowBuyBox|Params=;Event=OpenUrl|Params=&lt;url&gt;;".
	/// </summary>
	public void OpenUrl(string url, bool autoShow = true)
	{
		if(autoShow)
			AddToBuff("ShowBuyBox");
        AddToBuff("OpenUrl", url);
		DoSend ();
		ClearBuff ();
	}

	public void Send(string eventName, string parameters = null)
	{
		AddToBuff(eventName, parameters);
		DoSend();
		ClearBuff();
	}

	public void DoSend()
	{
		if(null == Mess)
			return;
		Debug.Log ("Send: " + DataBuff);
		Mess.Write(DataBuff.ToCharArray(), 0, DataBuff.Length);
	}

	public void AddToBuff(string eventName, string parameters = null)
	{
		DataBuff += string.Format("Event={0}|Params={1};", eventName, parameters);
	}

	public void ClearBuff()
	{
		DataBuff = string.Empty;
	}

	private IEnumerator DoInit(string buyBoxFilePath, bool showAtStart) 
	{
		OpenProcess(buyBoxFilePath, showAtStart);

		while(true)
		{
			Debug.Log("Check BuyBox if Launch finish!");
			Process [] pro = Process.GetProcessesByName("BuyBox");
			bool launchFinish = pro.Length != 0;

			if(launchFinish)
			{
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(5);

		Debug.Log("BuyBox launched success!");
		Mess = new Win32Mess();
		Mess.Init(FileMapName, BUF_SIZE);
	}

	private void OpenProcess(string buyBoxFilePath, bool showAtStart)
	{
		if(buyBoxFilePath != string.Empty)
		{
			BuyBoxExe = Process.Start(buyBoxFilePath, string.Format("ShowAtStart={0}", showAtStart));
		}
	}

	private void CloseProcess()
	{
		if(null != BuyBoxExe)
		{
			if(!BuyBoxExe.HasExited)
				BuyBoxExe.Kill();
			BuyBoxExe = null;
		}
	}

	void OnDestroy()
	{
		Clear();
	}
}
