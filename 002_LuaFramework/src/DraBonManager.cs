/*
 * Wraps DragonBones and DOTween operations for callers such as Lua: loading armature data from
 * bundles held by ABMgr, swapping slot displays, and spawning short-lived effect armatures.
 * Effects are built from the shared UnityFactory, often detached from their parent and marked
 * independent so the factory clock advances them, and then moved with DOTween. Completion handlers
 * remove each effect from its parent and from the clock, and the tweened effects are also
 * disposed.
 */
using DG.Tweening;
using DragonBones;
using LuaInterface;
using UnityEngine;

public class DraBonManager : Singleton<DraBonManager> { 
	/// <summary>
	/// Duration in seconds of the move in BuildTweenArmature.
	/// </summary>
	private static int TWEEN_TIME = 1;
	public DraBonManager() {
	}
	public void LoadData(string dataName, bool isUgui = false) {
	}
	public void LoadEffectData(string dataName, bool isUgui = false) {
	}
	public void LoadBoneEffectData(bool isUgui = false) {
	}
	/// <summary>
	/// The bundle dbres/&lt;res&gt;.assetbundle must already be registered with ABMgr. Every
	/// UnityDragonBonesData asset in it is loaded into the shared factory.
	/// </summary>
	public void LoadMons(string res) {
		AssetBundleWrapper aB = ABMgr.ins.GetAB("dbres/" + res + ".assetbundle");
		if (aB.asset != null) {
			UnityDragonBonesData[] array = aB.asset.LoadAllAssets<UnityDragonBonesData>();
			for (int i = 0; i < array.Length; i++) {
				UnityFactory.factory.LoadData(array[i], false, 1f, 1f);
			}
		}
	}
	/// <summary>
	/// Prefers switching to an existing display with the given name: a list of [a, b] with
	/// replaceName b sets displayIndex to 1. Only when no display matches is a new armature built
	/// and set as the slot's child armature. Returns false when any input, the slot or the armature
	/// is missing.
	/// </summary>
	public bool ReplaceSlot(UnityArmatureComponent uac, string slotName, string replaceName) {
		if (uac == null) {
			return false;
		}
		if (string.IsNullOrEmpty(slotName) || string.IsNullOrEmpty(replaceName)) {
			return false;
		}
		UnitySlot slot = uac.armature.GetSlot(slotName) as UnitySlot;
		if (slot == null) {
			UnityEngine.Debug.Log("can not find slot name:" + slotName + " in armature : " + uac.name);
			return false;
		}
		if (slot.displayListName != null && slot.displayListName.Count > 0) {
			for (int i = 0; i < slot.displayListName.Count; i++) {
				if (slot.displayListName[i] == replaceName) {
					slot.displayIndex = i;
					return true;
				}
			}
		}
		Armature armature = UnityFactory.factory.BuildArmature(replaceName, string.Empty, null, null);
		if (armature == null) {
			UnityEngine.Debug.Log("can not find armature name:" + replaceName);
			return false;
		}
		slot.childArmature = armature;
		return true;
	}
	/// <summary>
	/// Looks up slotName inside the child armature of armatureSlot, so that slot must hold a child
	/// armature. The new effect plays idle once and removes itself on loopComplete through
	/// HandleEffectFinish.
	/// </summary>
	public Armature ReplaceSlotEffect(UnityArmatureComponent uac, string armatureSlot, string slotName, string replaceName, bool isIndependent) {
		if (uac == null) {
			return null;
		}
		if (string.IsNullOrEmpty(slotName) || string.IsNullOrEmpty(replaceName)) {
			return null;
		}
		Slot slot = uac.armature.GetSlot(armatureSlot);
		if (slot == null) {
			UnityEngine.Debug.Log("can not find armature name:" + armatureSlot + " in armature : " + uac.name);
			return null;
		}
		UnitySlot unitySlot = slot.childArmature.GetSlot(slotName) as UnitySlot;
		if (unitySlot == null) {
			UnityEngine.Debug.Log("can not find uslot name:" + slotName + " in armature : " + uac.name);
			return null;
		}
		Armature armature = UnityFactory.factory.BuildArmature(replaceName, string.Empty, null, null);
		if (armature == null) {
			UnityEngine.Debug.Log("can not find armature name:" + replaceName);
			return null;
		}
		armature.eventDispatcher.AddDBEventListener("loopComplete", HandleEffectFinish);
		armature.animation.Play("idle", 1);
		unitySlot.InvalidUpdate();
		unitySlot.childArmature = armature;
		// An independent effect is taken out of its parent transform, has its z reset to 0, and is
		// driven by the factory clock instead of its parent's; HandleEffectFinish undoes the clock
		// registration.
		if (isIndependent) {
			armature.clock = null;
			armature.isIndependent = true;
			UnityEngine.Transform transform = (armature.display as GameObject).transform;
			transform.SetParent(null);
			Vector3 localPosition = transform.localPosition;
			localPosition.z = 0f;
			transform.localPosition = localPosition;
			UnityFactory.factory.clock.Add(armature);
		}
		return armature;
	}
	/// <summary>
	/// Spawns the particle prefab at Resources path p/Prefabs/s6 on layer 3, placed at the sum of
	/// the armature's and the slot's local positions. The screen-to-world point and the armature
	/// position are written to the log.
	/// </summary>
	public void PlaceEffectInSlot(UnityArmatureComponent uac, string armatureSlot, string particlePath) {
		if (uac == null) {
			return;
		}
		if (string.IsNullOrEmpty(armatureSlot)) {
			return;
		}
		Slot slot = uac.armature.GetSlot(armatureSlot);
		if (slot == null) {
			UnityEngine.Debug.Log("can not find armature name:" + armatureSlot + " in armature : " + uac.name);
			return;
		}
		UnityEngine.Transform transform = (slot.display as GameObject).transform;
		Vector3 vector = Camera.main.ScreenToWorldPoint(transform.position);
		UnityEngine.Debug.Log(vector);
		UnityEngine.Debug.Log(uac.gameObject.transform.localPosition);
		ParticleSystem particleSystem = Resources.Load<ParticleSystem>("p/Prefabs/s6");
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(particleSystem.gameObject);
		gameObject.layer = 3;
		gameObject.transform.position = uac.gameObject.transform.localPosition + transform.localPosition;
	}
	/// <summary>
	/// Unregisters itself first so a later loop of the same armature does not fire it again. The
	/// armature is removed but not disposed.
	/// </summary>
	private void HandleEffectFinish(string type, EventObject eventObject) {
		eventObject.armature.eventDispatcher.RemoveDBEventListener("loopComplete", HandleEffectFinish);
		eventObject.armature.RemoveFromParent();
		if (eventObject.armature.isIndependent) {
			UnityFactory.factory.clock.Remove(eventObject.armature);
		}
	}
	/// <summary>
	/// Unlike ReplaceSlotEffect, this effect loops idle without end and is always independent. Its
	/// lifetime ends when the TWEEN_TIME-second move to tarPos completes and HandleEffectFinish2
	/// disposes it.
	/// </summary>
	public void BuildTweenArmature(UnityArmatureComponent uac, string armatureSlot, string slotName, string replaceName, Vector3 tarPos) {
		if (uac == null) {
			return;
		}
		if (string.IsNullOrEmpty(slotName) || string.IsNullOrEmpty(replaceName)) {
			return;
		}
		Slot slot = uac.armature.GetSlot(armatureSlot);
		if (slot == null) {
			UnityEngine.Debug.Log("can not find armature name:" + slotName + " in armature : " + uac.name);
			return;
		}
		UnitySlot unitySlot = slot.childArmature.GetSlot(slotName) as UnitySlot;
		if (unitySlot == null) {
			UnityEngine.Debug.Log("can not find uslot name:" + slotName + " in armature : " + uac.name);
			return;
		}
		Armature arm = UnityFactory.factory.BuildArmature(replaceName, string.Empty, null, null);
		if (arm == null) {
			UnityEngine.Debug.Log("can not find armature name:" + replaceName);
			return;
		}
		unitySlot.InvalidUpdate();
		unitySlot.childArmature = arm;
		arm.animation.Play("idle", -1);
		arm.clock = null;
		arm.isIndependent = true;
		UnityEngine.Transform transform = (arm.display as GameObject).transform;
		transform.SetParent(null);
		Vector3 localPosition = transform.localPosition;
		localPosition.z = 0f;
		transform.localPosition = localPosition;
		UnityFactory.factory.clock.Add(arm);
		Tweener tweener = transform.DOMove(tarPos, (float)TWEEN_TIME, false);
		tweener.onComplete = delegate {
			HandleEffectFinish2(arm);
		};
	}
	/// <summary>
	/// Disposes only armatures marked independent, after also taking them off the factory clock.
	/// </summary>
	private void HandleEffectFinish2(Armature arm) {
		arm.RemoveFromParent();
		if (arm.isIndependent) {
			UnityFactory.factory.clock.Remove(arm);
			arm.Dispose();
		}
	}
	/// <summary>
	/// Flies an effect from a slot on uac to a slot on to. Each end point is the owner's local
	/// position plus the slot display's local position. The move lasts the idle animation's
	/// totalTime, so one loop spans the flight, and nothing happens if the effect armature cannot
	/// be built.
	/// </summary>
	public void ThrowArmatureTo(UnityArmatureComponent uac, string slotName, UnityArmatureComponent to, string enemySlotName, string effectName, float time = 1f) {
		if (uac == null || to == null) {
			UnityEngine.Debug.Log(string.Concat(new object[] { "uac = ", uac, "to = ", to }));
			return;
		}
		if (string.IsNullOrEmpty(slotName) || string.IsNullOrEmpty(effectName)) {
			return;
		}
		Slot slot = uac.armature.GetSlot(slotName);
		if (slot == null) {
			UnityEngine.Debug.Log("can not find armature name:" + slotName + " in armature : " + uac.name);
			return;
		}
		Slot slot2 = to.armature.GetSlot(enemySlotName);
		if (slot2 == null) {
			UnityEngine.Debug.Log("2can not find armature name:" + enemySlotName + " in armature : " + to.name);
			return;
		}
		Armature armature = UnityFactory.factory.BuildArmature(effectName, string.Empty, null, null);
		if (armature != null) {
			DragonBones.AnimationState animationState = armature.animation.Play("idle", -1);
			Vector3[] array = new Vector3[2];
			array[0] = uac.transform.localPosition + (slot.display as GameObject).transform.localPosition;
			array[1] = to.transform.localPosition + (slot2.display as GameObject).transform.localPosition;
			GameObject gameObject = armature.display as GameObject;
			gameObject.transform.localPosition = array[0];
			Tweener tweener = gameObject.transform.DOMove(array[1], animationState.totalTime, false);
			UnityFactory.factory.clock.Add(armature);
			armature.isIndependent = true;
			tweener.onComplete = delegate {
				HandleEffectFinish2(armature);
			};
		}
	}
	/// <summary>
	/// Builds the armature named weapon and shows the display named slotName in its weapon slot.
	/// The loop does not stop at a match, so the last matching index wins, and nothing is thrown
	/// without a match. The start point comes from uac's own weapon slot render display, and the
	/// flight lasts the throw animation's totalTime.
	/// </summary>
	public void ThrowWeaponTo(UnityArmatureComponent uac, string slotName, UnityArmatureComponent to, string enemySlotName, float time = 1f) {
		if (uac == null || to == null) {
			UnityEngine.Debug.Log(string.Concat(new object[] { "uac = ", uac, "to = ", to }));
			return;
		}
		if (string.IsNullOrEmpty(slotName)) {
			return;
		}
		UnitySlot unitySlot = uac.armature.GetSlot("weapon") as UnitySlot;
		if (unitySlot == null) {
			UnityEngine.Debug.Log("can not find armature name:" + slotName + " in armature : " + uac.name);
			return;
		}
		Slot slot = to.armature.GetSlot(enemySlotName);
		if (slot == null) {
			UnityEngine.Debug.Log("2can not find armature name:" + enemySlotName + " in armature : " + to.name);
			return;
		}
		Armature armature = UnityFactory.factory.BuildArmature("weapon", string.Empty, null, null);
		bool flag = false;
		UnitySlot unitySlot2 = armature != null ? armature.GetSlot("weapon") as UnitySlot : null;
		if (unitySlot2 != null && unitySlot2.displayListName != null && unitySlot2.displayListName.Count > 0) {
			for (int i = 0; i < unitySlot2.displayListName.Count; i++) {
				if (unitySlot2.displayListName[i] == slotName) {
					unitySlot2.displayIndex = i;
					flag = true;
				}
			}
		}
		if (armature != null && flag) {
			DragonBones.AnimationState animationState = armature.animation.Play("throw", -1);
			Vector3[] array = new Vector3[2];
			array[0] = uac.transform.localPosition + unitySlot.renderDisplay.transform.localPosition;
			array[1] = to.transform.localPosition + (slot.display as GameObject).transform.localPosition;
			GameObject gameObject = armature.display as GameObject;
			gameObject.transform.localPosition = array[0];
			Tweener tweener = gameObject.transform.DOMove(array[1], animationState.totalTime, false);
			UnityFactory.factory.clock.Add(armature);
			armature.isIndependent = true;
			tweener.onComplete = delegate {
				HandleEffectFinish2(armature);
			};
		}
	}
	/// <summary>
	/// Reassigning each sorting property its current value passes it through the component's setter
	/// once after building.
	/// </summary>
	public UnityArmatureComponent BuildUnityArmature(GameObject go, string armatureName, bool isUgui = false) {
		UnityArmatureComponent unityArmatureComponent = UnityFactory.factory.BuildArmatureComponent(armatureName, null, null, null, go, isUgui);
		unityArmatureComponent.sortingLayerName = unityArmatureComponent.sortingLayerName;
		unityArmatureComponent.sortingOrder = unityArmatureComponent.sortingOrder;
		return unityArmatureComponent;
	}
	/// <summary>
	/// The Lua callback, if given, is called with no arguments when the move completes.
	/// </summary>
	public void DOMove(GameObject go, Vector3 v3, float time, LuaFunction complete) {
		Tweener tweener = go.transform.DOMove(v3, time, false);
		if (complete != null) {
			tweener.onComplete = delegate {
				complete.Call();
			};
		}
	}
	public void DOMoveArm(Armature arm, Vector3 v3, float time, LuaFunction complete, bool isIndependent) {
		GameObject gameObject = arm.display as GameObject;
		// Faces the armature toward the target: with a local x of 2 and a target x of 5, flipX is
		// set to true. An equal or smaller target x sets it to false.
		if (v3.x > gameObject.transform.localPosition.x) {
			arm.flipX = true;
		} else {
			arm.flipX = false;
		}
		Tweener tweener = gameObject.transform.DOMove(v3, time, false);
		if (complete != null) {
			tweener.onComplete = delegate {
				complete.Call(arm);
			};
		}
		// Independent armatures are advanced by the factory clock during the move.
		if (isIndependent) {
			arm.isIndependent = true;
			UnityFactory.factory.clock.Add(arm);
		}
	}
	/// <summary>
	/// Lua tables are 1-based, so ltab[1] becomes array[0], and each entry must be a Vector3. The
	/// path is linear in full 3D with resolution 10, and the callback receives the armature.
	/// </summary>
	public void DOMovePath(Armature arm, LuaTable ltab, float time, LuaFunction complete, bool isIndependent) {
		Vector3[] array = new Vector3[ltab.Length];
		for (int i = 1; i <= ltab.Length; i++) {
			array[i - 1] = (Vector3)ltab[i];
		}
		GameObject gameObject = arm.display as GameObject;
		Tweener tweener = gameObject.transform.DOPath(array, time, PathType.Linear, PathMode.Full3D, 10, null);
		if (complete != null) {
			tweener.onComplete = delegate {
				complete.Call(arm);
			};
		}
		if (isIndependent) {
			arm.isIndependent = true;
			UnityFactory.factory.clock.Add(arm);
		}
	}
}
