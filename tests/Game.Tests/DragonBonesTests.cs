/*
 * Drives the DragonBones helpers of DraBonManager and the EditParticle preview inside a simulated
 * Unity scene. Each test first runs StartPreview, which boots the Lua framework in one frame, then
 * registers and loads an asset bundle holding the Ske skeleton, so every later Hero call can build
 * the "hero" armature. The tests call the replace, throw, tween and move helpers and advance
 * PlayerLoop frames. They check where displays end up, when effects leave their slots and when
 * callbacks fire. Animation lengths come from Ske, where frameRate 24 makes a 12-frame animation
 * last half a second.
 */
using System.IO;
using System.Reflection;
using DragonBones;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using Xunit;

public class DragonBonesTests : TestScene
{
    /// <summary>
    /// Four armatures share frameRate 24. In hero, the slots body and weapon have skin displays
    /// while fx has none, so fx can only take a child armature. weapon offers sword and axe, wing
    /// has the single slot tip, and spark has no slots. hero's idle is 24 frames (1 s) and loops
    /// forever with playTimes 0; each 12-frame animation lasts 0.5 s.
    /// </summary>
    private const string Ske = @"{""name"":""hero"",""frameRate"":24,""armature"":[
{""name"":""hero"",""slot"":[{""name"":""body""},{""name"":""weapon""},{""name"":""fx""}],
 ""skin"":[{""slot"":[{""name"":""body"",""display"":[{""name"":""body_a""},{""name"":""body_b""}]},{""name"":""weapon"",""display"":[{""name"":""sword""}]}]}],
 ""animation"":[{""name"":""idle"",""duration"":24,""playTimes"":0}]},
{""name"":""weapon"",""slot"":[{""name"":""weapon""}],""skin"":[{""slot"":[{""name"":""weapon"",""display"":[{""name"":""sword""},{""name"":""axe""}]}]}],
 ""animation"":[{""name"":""throw"",""duration"":12}]},
{""name"":""wing"",""slot"":[{""name"":""tip""}],""animation"":[{""name"":""idle"",""duration"":12}]},
{""name"":""spark"",""animation"":[{""name"":""idle"",""duration"":12}]}]}";

    /// <summary>
    /// Lua state of the framework that StartPreview starts; tests read Lua globals through it and
    /// take Lua functions from it as callbacks.
    /// </summary>
    private LuaState lua;
    /// <summary>
    /// EditParticle component whose public fields the preview test changes between frames.
    /// </summary>
    private EditParticle preview;

    /// <summary>The preview scene: a GameManager and the EditParticle object; Start starts the framework.</summary>
    private void StartPreview(string luaCode = "")
    {
        // Main.lua must define Main, so any test code is placed ahead of an empty Main; the
        // default empty string leaves only that function.
        WriteLua("Main.lua", luaCode + "\nfunction Main() end");
        new GameObject("GameManager");
        preview = new GameObject("Editor").AddComponent<EditParticle>();
        // This frame runs the EditParticle start-up that brings up the framework, so the Lua
        // manager can only be read after it.
        PlayerLoop.RunFrame();
        lua = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua).lua;
        string path = Path.Combine(streaming, "dbres/hero.assetbundle");
        // The bundle holds the skeleton JSON as hero_ske and a data asset that names it, so
        // loading "hero" reaches the JSON through that asset.
        WriteBundle(path, "hero_ske.json", Ske, "heroData.asset", "DragonBones.UnityDragonBonesData\ndataName: hero\ndragonBonesJSON: hero_ske");
        // The bundle is registered under the relative name it was written to, and it has to be
        // added before LoadMons("hero") looks it up.
        ABMgr.ins.AddAB("dbres/hero.assetbundle", AssetBundle.LoadFromFile(path));
        DraBonManager.Ins.LoadMons("hero");
    }

    /// <summary>
    /// Builds the hero armature onto a new root object named name and puts it at (x, 0, 0), so
    /// throws and placed effects start from a known point.
    /// </summary>
    private UnityArmatureComponent Hero(string name, float x)
    {
        UnityArmatureComponent uac = DraBonManager.Ins.BuildUnityArmature(new GameObject(name), "hero");
        uac.transform.localPosition = new Vector3(x, 0, 0);
        return uac;
    }

    private static GameObject Display(Armature arm)
    {
        return arm.display as GameObject;
    }

    [Fact]
    public void LoadMonsLetsArmaturesBeBuiltAndSlotsReplaced()
    {
        StartPreview();
        UnityArmatureComponent uac = Hero("h", 0);
        // The component is added to the given object itself, not to a new child.
        Assert.Same(uac, uac.gameObject.GetComponent<UnityArmatureComponent>());
        Assert.Equal("hero", uac.armature.name);

        // body_b is the second display of body in the skin, hence index 1 and no child armature.
        Assert.True(DraBonManager.Ins.ReplaceSlot(uac, "body", "body_b"));
        Assert.Equal(1, uac.armature.GetSlot("body").displayIndex);
        Assert.Null(uac.armature.GetSlot("body").childArmature);
        // fx has no skin display named wing, so the name is built as the wing armature and nested;
        // its display becomes a child of the fx slot's display.
        Assert.True(DraBonManager.Ins.ReplaceSlot(uac, "fx", "wing"));
        Armature wing = uac.armature.GetSlot("fx").childArmature;
        Assert.Equal("wing", wing.name);
        Assert.Same((uac.armature.GetSlot("fx").display as GameObject).transform, Display(wing).transform.parent);

        // An unknown slot, an unknown name, an empty slot name and a null component each return
        // false and leave the wing child in place.
        Assert.False(DraBonManager.Ins.ReplaceSlot(uac, "nope", "wing"));
        Assert.False(DraBonManager.Ins.ReplaceSlot(uac, "fx", "nope"));
        Assert.False(DraBonManager.Ins.ReplaceSlot(uac, "", "wing"));
        Assert.False(DraBonManager.Ins.ReplaceSlot(null, "fx", "wing"));
        Assert.Same(wing, uac.armature.GetSlot("fx").childArmature);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ReplaceSlotEffectPlaysIdleOnceThenLeavesTheSlot(bool independent)
    {
        StartPreview();
        // The hero is at x = 2, and the tip display is then set to (0, 1, 5) inside it.
        UnityArmatureComponent uac = Hero("h", 2);
        DraBonManager.Ins.ReplaceSlot(uac, "fx", "wing");
        Slot tip = uac.armature.GetSlot("fx").childArmature.GetSlot("tip");
        (tip.display as GameObject).transform.localPosition = new Vector3(0, 1, 5);

        // independent decides between two cases: spark joins the factory clock as its own root
        // object, or it stays a child of the tip's display.
        Armature spark = DraBonManager.Ins.ReplaceSlotEffect(uac, "fx", "tip", "spark", independent);
        Assert.Same(spark, tip.childArmature);
        Assert.Equal(independent, spark.isIndependent);
        Transform t = Display(spark).transform;
        if (independent)
        {
            Assert.True(UnityFactory.factory.clock.Contains(spark));
            Assert.Null(t.parent);
            // The hero at (2, 0, 0) plus the tip at (0, 1, 5) puts the effect at (2, 1, 0): x and
            // y of armature plus slot, with z set to 0.
            Assert.Equal(new Vector3(2, 1, 0), t.localPosition);
        }
        else
        {
            Assert.Same((tip.display as GameObject).transform, t.parent);
        }

        // spark's idle is 12 frames at 24 per second, or 0.5 s, so 40 frames cover one play.
        // Afterwards the tip has no child and an independent spark has left the clock, yet its
        // display still exists.
        PlayerLoop.RunFrames(40);
        Assert.Null(tip.childArmature);
        Assert.False(independent && UnityFactory.factory.clock.Contains(spark));
        Assert.NotNull(Display(spark));

        // A failed lookup of the child slot, the parent slot or the armature name returns null,
        // and so does an empty child slot name.
        Assert.Null(DraBonManager.Ins.ReplaceSlotEffect(uac, "fx", "nope", "spark", independent));
        Assert.Null(DraBonManager.Ins.ReplaceSlotEffect(uac, "nope", "tip", "spark", independent));
        Assert.Null(DraBonManager.Ins.ReplaceSlotEffect(uac, "fx", "tip", "nope", independent));
        Assert.Null(DraBonManager.Ins.ReplaceSlotEffect(uac, "fx", "", "spark", independent));
    }

    [Fact]
    public void TweenAndThrowsReachTheTargetThenDisposeTheEffect()
    {
        StartPreview();
        // The thrower is at x = -3 and the target at x = 4, with the target's body display raised
        // to y = 1, so the target point is (4, 1, 0).
        UnityArmatureComponent uac = Hero("h", -3);
        UnityArmatureComponent enemy = Hero("e", 4);
        (enemy.armature.GetSlot("body").display as GameObject).transform.localPosition = new Vector3(0, 1, 0);
        // Each throw creates a root object named after the thrown armature, which the leading
        // slash finds as a top-level object; the spark starts at the thrower's position.
        DraBonManager.Ins.ThrowWeaponTo(uac, "axe", enemy, "body");
        GameObject weapon = GameObject.Find("/weapon");
        DraBonManager.Ins.ThrowArmatureTo(uac, "body", enemy, "body", "spark");
        GameObject spark = GameObject.Find("/spark");
        Assert.Equal(new Vector3(-3, 0, 0), spark.transform.position);
        // After 29 frames both are still flying; the 30th frame ends them and destroys both
        // objects, whose last positions are the target point.
        PlayerLoop.RunFrames(29);
        Assert.True(spark != null && weapon != null);
        PlayerLoop.RunFrame();
        Assert.True(spark == null && weapon == null);
        Assert.Equal(new Vector3(4, 1, 0), spark.transform.position);
        Assert.Equal(new Vector3(4, 1, 0), weapon.transform.position);
        // A null target, an unknown target slot, a null thrower, an empty weapon name and an empty
        // child slot each create nothing.
        DraBonManager.Ins.ThrowArmatureTo(uac, "body", null, "body", "spark");
        DraBonManager.Ins.ThrowArmatureTo(uac, "body", enemy, "nope", "spark");
        DraBonManager.Ins.ThrowWeaponTo(null, "axe", enemy, "body");
        DraBonManager.Ins.ThrowWeaponTo(uac, "", enemy, "body");
        DraBonManager.Ins.BuildTweenArmature(uac, "fx", "", "spark", Vector3.zero);
        Assert.True(GameObject.Find("/spark") == null && GameObject.Find("/weapon") == null);

        // The unknown weapon display bow still builds a root weapon object, which the 61 frames
        // below leave at the origin.
        DraBonManager.Ins.ThrowWeaponTo(uac, "bow", enemy, "body");
        DraBonManager.Ins.ReplaceSlot(uac, "fx", "wing");
        Slot tip = uac.armature.GetSlot("fx").childArmature.GetSlot("tip");
        // The tween armature is built in the tip slot, but its display has no parent and the clock
        // drives it toward (5, 5, 0). After 59 frames it is alive; after 61 it is destroyed and
        // the tip's child is cleared.
        DraBonManager.Ins.BuildTweenArmature(uac, "fx", "tip", "spark", new Vector3(5, 5, 0));
        Armature tween = tip.childArmature;
        GameObject flying = Display(tween);
        Assert.Null(flying.transform.parent);
        Assert.True(UnityFactory.factory.clock.Contains(tween));
        PlayerLoop.RunFrames(59);
        Assert.True(flying != null);
        PlayerLoop.RunFrames(2);
        Assert.True(flying == null);
        Assert.Equal(new Vector3(5, 5, 0), flying.transform.position);
        Assert.Null(tip.childArmature);
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("/weapon").transform.position);
    }

    [Fact]
    public void MovesCallTheLuaCallbackAtTheEnd()
    {
        // Done appends its argument, or 'go' when it gets none; Path returns two points as Lua
        // tables with x, y and z.
        StartPreview("done = {}\nfunction Done(arm) done[#done + 1] = arm or 'go' end\nfunction Path() return { {x = 1, y = 0, z = 0}, {x = 1, y = 2, z = 0} } end");
        LuaFunction done = lua.GetFunction("Done");
        UnityArmatureComponent uac = Hero("h", 0);
        Armature right = UnityFactory.factory.BuildArmature("spark");
        Armature left = UnityFactory.factory.BuildArmature("spark");
        Armature path = UnityFactory.factory.BuildArmature("spark");

        // All four moves last 0.5 s. DOMove passes no argument to the callback, so the callback
        // records 'go'.
        DraBonManager.Ins.DOMove(uac.gameObject, new Vector3(0, 3, 0), 0.5f, done);
        // The last argument sets flipX, and the right armature also becomes independent; left gets
        // no callback.
        DraBonManager.Ins.DOMoveArm(right, new Vector3(2, 0, 0), 0.5f, done, true);
        DraBonManager.Ins.DOMoveArm(left, new Vector3(-2, 0, 0), 0.5f, null, false);
        // The path move ends at its last point, (1, 2, 0).
        DraBonManager.Ins.DOMovePath(path, (LuaTable)lua.DoString("return Path()")[0], 0.5f, done, false);
        Assert.True(right.flipX);
        Assert.False(left.flipX);
        Assert.True(right.isIndependent);
        // After 20 frames no move has finished and no callback has run; 15 more frames finish all
        // of them.
        PlayerLoop.RunFrames(20);
        Assert.Equal(0.0, lua.DoString("return #done")[0]);
        PlayerLoop.RunFrames(15);

        // Lua numbers arrive as double. The three entries follow the order in which the moves were
        // started, and left's null callback adds nothing.
        object[] r = lua.DoString("return #done, done[1], done[2], done[3]");
        Assert.Equal(3.0, r[0]);
        Assert.Equal(new object[] { "go", right, path }, new[] { r[1], r[2], r[3] });
        Assert.Equal(new Vector3(1, 2, 0), Display(path).transform.position);
        Assert.Equal(new Vector3(-2, 0, 0), Display(left).transform.position);
    }

    [Fact]
    public void PlaceEffectInSlotPutsTheParticleAtArmaturePlusSlot()
    {
        StartPreview();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // With the hero at x = 2 and the weapon display at (0.5, 1, 0), the effect lands at (2.5,
        // 1, 0).
        UnityArmatureComponent uac = Hero("h", 2);
        (uac.armature.GetSlot("weapon").display as GameObject).transform.localPosition = new Vector3(0.5f, 1, 0);

        // The effect name argument plays no part here: the clone that appears is s6, put on layer
        // 3.
        DraBonManager.Ins.PlaceEffectInSlot(uac, "weapon", "ignored");
        GameObject effect = GameObject.Find("s6(Clone)");
        Assert.Equal(new Vector3(2.5f, 1, 0), effect.transform.position);
        Assert.Equal(3, effect.layer);
        Object.DestroyImmediate(effect);
        // Unknown or empty slot names and a null component place nothing.
        DraBonManager.Ins.PlaceEffectInSlot(uac, "nope", "ignored");
        DraBonManager.Ins.PlaceEffectInSlot(uac, "", "ignored");
        DraBonManager.Ins.PlaceEffectInSlot(null, "weapon", "ignored");
        Assert.Null(GameObject.Find("s6(Clone)"));
    }

    [Fact]
    public void PreviewLoadsTheArmatureAndEachParticleEffectOnce()
    {
        StartPreview();
        Directory.CreateDirectory(Path.Combine(dataDir, "Resources/particleeffect/prefabs"));
        // The prefab text gives a root with a ParticleSystem and a child named glow that also
        // holds one.
        File.WriteAllText(Path.Combine(dataDir, "Resources/particleeffect/prefabs/fire.prefab"), ". ParticleSystem\nglow ParticleSystem");
        preview.armatureName = "hero";
        // LoadDB is non-public, so reflection calls it once armatureName is set.
        typeof(EditParticle).GetMethod("LoadDB", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(preview, null);
        string played = null;
        GameObject.Find("/hero").GetComponent<UnityArmatureComponent>().armature.eventDispatcher.AddDBEventListener("loopComplete", (type, e) => played = e.animationState.name);
        // hero's idle loops every 24 frames at 24 per second, so one loop completes within 61
        // frames.
        PlayerLoop.RunFrames(61);
        Assert.Equal("idle", played);

        // With a name and scale 2 set, the next frame instantiates the prefab and scales the child
        // glow to (2, 2, 2). Because autoDestroy is on by default, it also adds
        // ParticleAutoDestruction.
        preview.scale = 2;
        preview.particleEffectName = "fire";
        PlayerLoop.RunFrame();
        GameObject fire = GameObject.Find("fire(Clone)");
        Assert.NotNull(fire.GetComponent<ParticleAutoDestruction>());
        Assert.Equal(new Vector3(2, 2, 2), fire.transform.Find("glow").localScale);
        Object.DestroyImmediate(fire);
        // After the clone is destroyed, the same name is not loaded again, so each name is
        // instantiated once until it changes.
        PlayerLoop.RunFrames(2);
        Assert.Null(GameObject.Find("fire(Clone)"));

        // Clearing the name and setting it again loads fire anew. With autoDestroy off no auto
        // destruction is added, and scale 0 leaves the scale at 1.
        preview.particleEffectName = "";
        PlayerLoop.RunFrame();
        preview.autoDestroy = false;
        preview.scale = 0;
        preview.particleEffectName = "fire";
        PlayerLoop.RunFrame();
        fire = GameObject.Find("fire(Clone)");
        Assert.Null(fire.GetComponent<ParticleAutoDestruction>());
        Assert.Equal(new Vector3(1, 1, 1), fire.transform.localScale);
        // Clearing the name destroys the clone on show.
        preview.particleEffectName = "";
        PlayerLoop.RunFrame();
        Assert.True(fire == null);
    }

    [Fact]
    public void ParticleAutoDestructionEndsItsObjectWhenTheParticlesAreDone()
    {
        var fx = new GameObject("fx");
        fx.AddComponent<ParticleSystem>();
        // With a ParticleSystem and duration 1, the object is still alive after 51 frames and gone
        // after 66.
        fx.AddComponent<ParticleAutoDestruction>().duration = 1f;
        var empty = new GameObject("empty");
        // Without a ParticleSystem, the object is destroyed on the first frame.
        empty.AddComponent<ParticleAutoDestruction>();
        PlayerLoop.RunFrame();
        Assert.True(empty == null);
        PlayerLoop.RunFrames(50);
        Assert.False(fx == null);
        PlayerLoop.RunFrames(15);
        Assert.True(fx == null);
    }
}
