/*
 * Loads asset bundles through queued loaders and builds UI panels from them under a tagged layer.
 * StartLoader builds a QueueLoader for a path's bundle, and AddLoader adds each manifest
 * dependency that is not already pooled or held by ABMgr. Completion callbacks then hand each
 * finished bundle to ABMgr. CreatePanel either reuses an open panel, builds one at once when its
 * bundle is held, or parks the request in _loadingQueue until LoadPanelCompete builds every
 * waiting panel. Dependencies are only followed after LoadManifest has set the manifest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Networking;
using System.Collections.Generic;
using Helpers;
using System;
using LuaInterface;
namespace LuaFramework
{
	public class PanelManager : Singleton<PanelManager> {
		/// <summary>
		/// Holds the bundle names already queued for the current root bundle. A top-level AddLoader
		/// call clears it, so a dependency shared by several bundles in one tree is queued once.
		/// </summary>
		List<string> dependenciesPool = new List<string> ();


		/// <summary>
		/// 父容器
		/// </summary>
		Transform _parent;
		/// <summary>
		/// Caches the transform of the object tagged centerLayer once it is found. While no such
		/// object exists, it returns null and searches again on the next access.
		/// </summary>
		Transform Parent
		{
			get
			{
				if(_parent == null)
				{
					var parent = GameObject.FindWithTag("centerLayer");
					if (parent != null)
					{
						_parent = parent.transform;
					}
					return _parent;
				}
				return _parent;
			}
		}

		/// <summary>
		/// Builds a bundle URL from the first path segment, so "mainui/MainUICtrl" gives
		/// AB_ROOT_URL + "mainui" + EXT_NAME. The manifest directory name is returned unchanged.
		/// </summary>
		public string GetABName(string nameStr)
		{
			if (nameStr.Equals (PathConst.ASSEST_DIR)) {
				return nameStr;
			}
			string[] arr = nameStr.Split ('/');
			if (arr.Length > 0) {
				var abName = PathConst.AB_ROOT_URL + arr [0] + PathConst.EXT_NAME;
				return abName;
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns the second path segment, so "mainui/MainUICtrl" gives "MainUICtrl". A path with
		/// no slash gives an empty string, and any later segments are ignored.
		/// </summary>
		public string GetAssetName(string nameStr)
		{
			string[] arr = nameStr.Split ('/');
			if (arr.Length > 1) {
				return arr [1];
			} else {
				return string.Empty;
			}
		}

		/// <summary>
		/// 加载 manifest
		/// </summary>
		public void LoadManifest(Action CompeteFun = null)
		{
			// Registers the manifest bundle under the ASSEST_DIR name and reads its
			// AssetBundleManifest, which later AddLoader calls use to follow dependencies.
			// CompeteFun runs even when the load did not complete.
			Action<UEvent> LoadCompleteFun = delegate(UEvent uevent) {
				QueueLoader queueLoader = uevent.data as QueueLoader;
				string loaderName = queueLoader.name;
				Loader loader = queueLoader.GetLoader( loaderName);
				string pathName = queueLoader.LoadParamData as string;

				if (loader != null && loader.isComplete) {

					//只加载  资源配置表 Assets
					ABMgr.ins.AddAB ( pathName, loader.content.assetBundle);  
					// Once ABMgr holds the bundle, the loader's content is released.
					loader.content.Dispose ();
					ABMgr.ins.m_AssetBundleManifest = ABMgr.ins.LoadPrefab ( pathName  ,"AssetBundleManifest") as AssetBundleManifest; //从Assets 文件中 加载 共享包配置文件
				}
				if (CompeteFun != null) {
					CompeteFun ();
				}
			};
			var nameStr = PathConst.ASSEST_DIR;
			StartLoader (nameStr, LoadCompleteFun);
		}

		/// <summary>
		/// AB包加载到内存
		/// </summary>
		/// <param name="abPath">Ab path.</param>
		public void LoadAbToCache(string abPath)
		{
			// Registers every completed bundle in the queue, dependencies included, under its
			// short path. No panel is created.
			Action<UEvent> LoadCompleteFun = delegate(UEvent uevent) {
				QueueLoader queueLoader = uevent.data as QueueLoader;
				List<Loader> finishList = queueLoader.GetFinishList ();
				foreach (Loader loader in finishList) {
					if (loader != null && loader.isComplete) {
						ABMgr.ins.AddAB ( loader.shortPath, loader.content.assetBundle);
						loader.content.Dispose ();
					}
				}
			};
			StartLoader(abPath,LoadCompleteFun);
		}

		//创建按钮等游戏物体。
		public GameObject LoadPrefab(string pathName, Transform parent = null)
		{
			  // Expects ABMgr to hold the bundle already. The clone is reset to local origin, unit
			  // scale and zero rotation only when a parent is given; otherwise it stays where
			  // Instantiate put it.
			  var abName = GetABName ( pathName);
			  var assetName = this.GetAssetName ( pathName);
					
			GameObject prefab = ABMgr.ins.GetGameObject ( abName, assetName );
			GameObject go = GameObject.Instantiate( prefab ) as GameObject;
			if(parent != null)
			{
				go.transform.SetParent( parent );
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one ;
				go.transform.eulerAngles = Vector3.zero ;
			}
			go.name = assetName;
			go.SetActive(true);

			return go;
		}

		//加载图片 sprite
		public bool SetModuleIcon(Image image, string prefix, string name)
		{
			// A null name hides the image. A sprite missing from the bundle leaves the current
			// sprite in place and returns false.
			if(name == null)
			{
				image.gameObject.SetActive(false);
				return false;
			}
			var abName = GetABName ( prefix ); 
			Sprite temp = ABMgr.ins.GetSprite(abName, name);
			if(temp == null)
				return false;
			image.sprite = temp;
			return true;
		}

		//加在字体 font
		public bool SetFont(Text text, string fontName)
		{
			var abName =  GetABName ("Fonts");
			// The font and its material are set together. When the lookup fails, the text is left
			// untouched.
			Font temp = ABMgr.ins.GetFont( fontName);
			if(temp != null)
			{
				text.font = temp ;
				text.material = temp.material ;
			}else{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 创建面板，请求资源管理器
		/// </summary>
		public void CreatePanel(string pathName,LuaFunction func = null,Transform parent = null,bool isOnly =true )
		{
			// A null parent falls back to the centerLayer container.
			parent = parent == null ? Parent : parent; 
			// The main UI always goes to baseLayer, whatever parent was passed, and is looked for
			// there too.
			if (pathName == "mainui/MainUICtrl") {
				parent = GameObject.FindWithTag ("baseLayer").transform;
			}

			var assetName = GetAssetName ( pathName);
			// An existing child named after the asset counts as the open panel.
			Transform panelTran = parent.Find( assetName);
			// With isOnly, an existing panel is moved to the front and shown instead of being
			// built again, and func receives the object and true.
			if (isOnly && panelTran) {
				panelTran.SetAsLastSibling ();
				panelTran.GetComponent<LuaBehaviour>().Show();
				if(func !=null)
					func.Call(panelTran.gameObject,true);
				return;
			} else {
				var  abName = GetABName ( pathName);
				// When the bundle is held and no load is pending, the panel is built at once and
				// marked rootAb false.
				if(  ABMgr.ins.IsInAbList (abName,true) && !_loadingQueue.ContainsKey( pathName) )  // 已经加载过 直接打开。
				{
					LoadCreateUI ( pathName,  func, null,  parent, false);
				}
				else if( _loadingQueue.ContainsKey( pathName) ) // 正在加载中...
				{
					UILoadingQueue queueLadingData =_loadingQueue[ pathName] ;
					// A request for a path that is already loading joins that path's entry instead
					// of starting a second load.
					if (isOnly) {
						queueLadingData.OnlyData (pathName,func,null,parent);
					} else {
						queueLadingData.AddData (pathName, func, null, parent);
					}
				}
				else
				{                 // 全新
					UILoadingQueue queueLadingData = new UILoadingQueue ();                // 资源加载信息，就是panel数据
					queueLadingData.AddData ( pathName, func ,null , parent);
					// The entry is stored before the loader starts, so any CreatePanel call for
					// the same path in the meantime joins it.
					_loadingQueue.Add ( pathName, queueLadingData);
					StartLoader ( pathName ,LoadPanelCompete);
				}
			}

		}
		/// <summary>
		/// 开始加载资源
		/// </summary>

		private  void StartLoader(string pathName,Action<UEvent> competeFun = null )
		{  
			// LoadParamData carries the original path, so the callbacks can recover the path and
			// its asset name.
			var abName = GetABName ( pathName);

			string path = Common.GetAssetsPath  ( abName) ;
			QueueLoader queue = new QueueLoader( path,1);
			queue.MaxTryTime = 5;
			queue.LoadParamData = pathName;
			AddLoader ( queue ,abName); 

			if (competeFun != null) {
				queue.AddEventListener ( UEvent.LOAD_COMPLETE, competeFun);
			}

			queue.Start();
		}

		/// <summary>
		/// Queues abName, then recursively queues each dependency that is neither pooled nor held
		/// by ABMgr. Recursive calls keep the pool, so if A depends on B and C, and B also on C,
		/// then C is queued once.
		/// </summary>
		private void AddLoader(QueueLoader queue,string abName,bool cleanPool=true)
		{
			if (cleanPool) {
				dependenciesPool.Clear ();
			}
			dependenciesPool.Add (abName);

			string path = Common.GetAssetsPath  ( abName) ;
			queue.Add( path ); 
			if (ABMgr.ins.m_AssetBundleManifest != null) {
				string[] dependencies = ABMgr.ins.m_AssetBundleManifest.GetAllDependencies ( abName );
				if (dependencies.Length > 0) 
				{
					for (int i = 0; i < dependencies.Length; i++) 
					{
						string element = dependencies [i];
						if (dependenciesPool.Contains (element)) {
							continue;
						} else if( ABMgr.ins.IsInAbList (element,true)  ){
							continue;
						}
						string pathStr = Common.GetAssetsPath  ( element);
						AddLoader (queue, element,false) ; 
					}
				}
			}
		}

		/// <summary>
		/// ui加载完成回调公用方法  ，并创建Panel
		/// </summary>
		void LoadPanelCompete( UEvent uevent)
		{
			// Relies on the _loadingQueue entry stored by CreatePanel. A missing key throws here.
			QueueLoader queueLoader = uevent.data as QueueLoader;
			string loaderName = queueLoader.name;
			string pathName = queueLoader.LoadParamData as string;
			string abName = GetABName(pathName);
			UILoadingQueue uiLoadQueue =_loadingQueue[ pathName];

			List<Loader> finishList = queueLoader.GetFinishList ();
			// Every finished bundle, dependencies included, reaches ABMgr before any panel is
			// built from them.
			foreach (Loader loader in finishList) {
				if (loader != null && loader.isComplete) {
					ABMgr.ins.AddAB ( loader.shortPath, loader.content.assetBundle);
					loader.content.Dispose ();
				}
			}

			// Iterates a copy, so changes to uidatas during creation cannot break the loop. The
			// entry goes first, so a creation that throws leaves later requests free to load again.
			List<UILoadingQueue>  uiqueues =new List<UILoadingQueue>( uiLoadQueue.uidatas);
			_loadingQueue.Remove ( pathName);
			foreach (UILoadingQueue  uiData in uiqueues) {
				// Each waiting request builds its own instance, marked rootAb true.
				LoadCreateUI (uiData.pathName, uiData.luaFunc, uiData.sharpFunc, uiData.parent,true); 
			}
		}

		/// <summary>
		/// 加载资源 并创建界面
		/// </summary>
		private void LoadCreateUI(string pathName, LuaFunction luaFunc = null ,Action<object[]> sharpFunc =null, Transform parent=null ,bool rootAb =true)
		{
			try {
				var abName = GetABName ( pathName);
				var assetName = GetAssetName ( pathName);
				// When ABMgr does not hold the bundle, nothing is created and luaFunc is not
				// called.
				if ( ABMgr.ins.IsInAbList( abName ,true ) )  {
					UnityEngine.Object prefab = ABMgr.ins.LoadPrefab ( abName , assetName);
					GameObject go = GameObject.Instantiate (prefab) as GameObject;

					go.name = assetName;
					go.layer = LayerMask.NameToLayer("Default");
					if (parent != null) {
						go.transform.SetParent (parent);
					}else{
						go.transform.SetParent (Parent);
					}

					RectTransform rect=go.transform.GetComponent<RectTransform>();
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					// A stretch-anchored panel gets zero offsets, so it fills its parent exactly.
					if (rect.anchorMax==Vector2.one&&rect.anchorMin==Vector2.zero) {
						rect.offsetMin = Vector2.zero;
						rect.offsetMax = Vector2.zero;
					}
					// The Lua CtrlManager is notified before LuaBehaviour is added, so
					// OpenPanelFinish sees the object without that component.
					Util.CallMethod ("CtrlManager", "OpenPanelFinish", go);

					go.AddComponent<LuaBehaviour>().pathName = pathName;
					go.GetComponent<LuaBehaviour>().rootAb = rootAb ;
					if (luaFunc != null)
						luaFunc.Call(go);

				}
			} catch (Exception e) {
				// Logs the path and asset name, then rethrows to the caller.
				Debug.Log ("请检查: " + pathName + "__" + GetAssetName(pathName));
				throw e;
			}
		}

		/// <summary>
		/// 关闭界面
		/// </summary>
		public void ClosePanel( string name)
		{
			// Searches only under centerLayer, so a main UI placed in baseLayer is not found here.
			// A missing child is ignored.
			var child = name + "Ctrl";
			var panelTran = Parent.Find( child ); 
			if(panelTran == null)
				return; 
			GameObject.Destroy( panelTran.gameObject ); 
		}

		//释放界面资源
		public void CutLuaRef(string pathName)
		{
			// Hands ABMgr the bundle name derived from the path.
			var abName = GetABName (pathName); 
			ABMgr.ins.CutLuaRef (abName );  
		}

		//此处用于标记  panelmanger中资源，是否加载完成， 
		private static Dictionary<string,UILoadingQueue> _loadingQueue =new Dictionary<string, UILoadingQueue>();

	}
}
