/*
 * Fetches a text file over HTTP with Unity's WWW, using a base URL plus a file name. The result
 * goes to a LoadHttpsOverCallback with the content, a success flag and the base URL.
 * loadFromServer starts a watchdog timer through TimerManager and a download coroutine through
 * CoroutineManager, and whichever side ends first removes the timer. On failure, the side that
 * still holds the request disposes it and reports empty content with false. GetLocalUtil reads a
 * local path synchronously with WWW, retrying while the result is empty.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Net;

/// <summary>
/// http下载
/// </summary>
/// <param name="fillContent_"></param>
/// <param name="isOkLoad_"></param>
/// <param name="serverUrl_"></param>
public delegate void LoadHttpsOverCallback(string fillContent_, bool isOkLoad_, string serverUrl_);

public class DownLoadFileHttps
{

	private string _url;
	private HttpWebRequest _req;
	private float _timeOut;
	private LoadHttpsOverCallback _loadCallBack;

	private string[] _address;


	private string _fileName;


	private int _loadAddressIndex;
	private bool _isLoadNextAuto;

	private string _fullUrl;

	private WWW _wwwObject;

	private string _resultContent = string.Empty;


	public DownLoadFileHttps(string _url, string _fileName, LoadHttpsOverCallback callBack_, float timeOut_ = 0f, bool isLoadNextAuto_ = true)
	{

		this._url = _url;


		_timeOut = timeOut_;
		this._fileName = _fileName;

		_loadCallBack = callBack_;

		_isLoadNextAuto = isLoadNextAuto_;
	}

	public void loadFromServer()
	{


		this.loadFromWWW();
	}

	private void loadFromWWW()
	{
		// When an address list is set, each attempt takes the next address in turn and wraps to
		// the first after the last. With three addresses the index runs 0, 1, 2, 0.
		if (_address != null && _address.Length > 0)
		{
			_url = _address[_loadAddressIndex];
			_loadAddressIndex++;
			if (_loadAddressIndex >= _address.Length)
				_loadAddressIndex = 0;
		}

		var timerManager = TimerManager.ins;
		// Timeout watchdog (the given timeout, else 180 s); beginLoad removes it once the request finishes.
		timerManager.AddTimer(this, "HttPTimer", _timeOut > 0 ? _timeOut : 180, onTimeOutLoadHandler);
		_fullUrl = _url + _fileName;
		CoroutineManager.ins.StartLoader(beginLoad(_fullUrl));

	}

	private void removeFrame()
	{
		var timerManager = TimerManager.ins;
		timerManager.RemoveTimer("HttPTimer");
	}

	private void onTimeOutLoadHandler()
	{
		removeFrame();
		// A non-empty _resultContent means the download already succeeded, so a late timeout does
		// nothing.
		if (_resultContent == string.Empty)
		{
			if (_wwwObject != null)
			{
				_wwwObject.Dispose();
				_wwwObject = null;
				errorHandler(_url);
			}
			var coroutineManager = CoroutineManager.ins;
			coroutineManager.StopCoroutineEx("beginLoad");
		}

	}


	IEnumerator beginLoad(string url_)
	{
		_wwwObject = new WWW(url_);
		_wwwObject.threadPriority = ThreadPriority.Normal;
		yield return _wwwObject;
		removeFrame();

		// The text is stored in _resultContent before the success callback, which is what lets the
		// timeout handler see that the load finished.
		if (_wwwObject != null && _wwwObject.error == null && _wwwObject.isDone && _wwwObject.text != null)
		{
			var _content = _wwwObject.text;
			_resultContent = _content;
			_wwwObject.Dispose();
			_wwwObject = null;

			onDelayCallSuccess();

		}
		else
		{
			// A null request was disposed by the watchdog, which has already reported.
			if (_wwwObject != null)
			{
				_wwwObject.Dispose();
				_wwwObject = null;
				errorHandler(_url);
			}
		}

		CoroutineManager.ins.StopCoroutineEx("beginLoad");
	}

	private void onDelayCallSuccess()
	{
		successHandler(_resultContent, _url);
	}



	private void successHandler(string content_, string serverUrl_)
	{

		clean();

		if (_loadCallBack != null)
			_loadCallBack(content_, true, serverUrl_);

	}



	private void errorHandler(string serverUrl_)
	{

		clean();

		if (_loadCallBack != null)
			_loadCallBack(string.Empty, false, serverUrl_);

	}


	public void clean()
	{

		if (_req != null)
		{
			_req.Abort();
			_req = null;
		}

	}
}

public class GetLocalUtil
{

	public static string inlaySign = string.Empty;
	public static string getStreamXml(string path_)
	{
		string content = string.Empty;
		try
		{
			var www = new WWW(path_);
			// Spins on the calling thread until the request completes. Any exception leaves the
			// result empty.
			while (!www.isDone) { }
			if (www.error == null)
				content = www.text;
			if (www != null)
			{
				www.Dispose();
				www = null;
			}

		}
		catch (Exception)
		{

		}

		return content;
	}

	public static string getInlayData(string path_)
	{
		string content = string.Empty;
		// Makes up to five reads and stops at the first non-empty one. Otherwise it returns the
		// last, empty result.
		for (int i = 0; i < 5; i++)
		{
			content = getStreamXml(path_);
			if (content != string.Empty && content != null)
			{
				break;
			}
		}
		return content;
	}

	public static void readLocalVersionFile(string path_)
	{
		string p_inlay_data = null;
		p_inlay_data = GetLocalUtil.getInlayData(path_);
		MyDebug.Log("p_inlay_data===>" + p_inlay_data);

	}
}
