// Stand-in of the DragonBones runtime (DragonBones namespace) for this build: the factory, the data it
// reads from a DragonBones JSON ({frameRate, name, armature:[{name, frameRate, slot:[{name}],
// skin:[{slot:[{name, display:[{name}]}]}], animation:[{name, duration, playTimes}]}]}) and the Unity
// side (UnityDragonBonesData, UnityArmatureComponent). The factory's clock is advanced every frame by a
// hidden component on a hidden GameObject, made again when it was destroyed.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace DragonBones
{
    public class DragonBonesData : BaseObject
    {
        public string name;
        public float frameRate;

        internal readonly List<ArmatureData> armatures = new List<ArmatureData>();
    }

    internal sealed class ArmatureData
    {
        public string name;
        public float frameRate;
        public readonly List<string> slots = new List<string>();
        public readonly Dictionary<string, List<string>> slotDisplays = new Dictionary<string, List<string>>();
        public readonly List<AnimationData> animations = new List<AnimationData>();
    }

    internal sealed class AnimationData
    {
        public string name;
        public float duration;
        public int playTimes;
    }

    public abstract class BaseFactory
    {
        protected readonly Dictionary<string, DragonBonesData> dragonBonesDataMap = new Dictionary<string, DragonBonesData>();
        readonly WorldClock worldClock = new WorldClock();

        /// <summary>The clock advanced every frame (by Time.deltaTime).</summary>
        public WorldClock clock
        {
            get
            {
                WorldClockDriver.Ensure();
                return worldClock;
            }
        }

        public void RemoveDragonBonesData(string name, bool disposeData = true)
        {
            if (name != null)
            {
                // disposeData is ignored here, so the entry is only dropped from the map. When
                // disposeData is true, the real factory also returns the dropped data to its
                // object pool.
                dragonBonesDataMap.Remove(name);
            }
        }

        /// <summary>A new armature on the factory's clock; null when no loaded data has that armature.</summary>
        public virtual Armature BuildArmature(string armatureName, string dragonBonesName = "", string skinName = null, string textureAtlasName = null)
        {
            ArmatureData data = FindArmature(armatureName, dragonBonesName);
            if (data == null)
            {
                return null;
            }
            // The built armature is only an empty GameObject holding the parsed data and the
            // clock, and skinName and textureAtlasName are ignored. The real factory also builds
            // the armature's slots, bones, meshes and textures.
            return NewArmature(data, new GameObject(data.name));
        }

        internal Armature NewArmature(ArmatureData data, GameObject display)
        {
            Armature armature = new Armature(data, display);
            armature.clock = clock;
            return armature;
        }

        internal ArmatureData FindArmature(string armatureName, string dragonBonesName)
        {
            if (string.IsNullOrEmpty(armatureName))
            {
                return null;
            }
            foreach (KeyValuePair<string, DragonBonesData> pair in dragonBonesDataMap)
            {
                if (!string.IsNullOrEmpty(dragonBonesName) && pair.Key != dragonBonesName)
                {
                    continue;
                }
                ArmatureData found = pair.Value.armatures.Find(a => a.name == armatureName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class UnityFactory : BaseFactory
    {
        static readonly UnityFactory instance = new UnityFactory();

        public static UnityFactory factory
        {
            get { return instance; }
        }

        /// <summary>Reads the data's DragonBones JSON and keeps it under data.dataName (or the JSON's name); null without JSON.</summary>
        public DragonBonesData LoadData(UnityDragonBonesData data, bool isUGUI = false, float armatureScale = 0.01f, float texScale = 1.0f)
        {
            if (data == null || data.dragonBonesJSON == null)
            {
                return null;
            }
            // Only the JSON is read here; data.textureAtlas, isUGUI and both scale arguments are
            // ignored. The real LoadData also loads the texture atlases and applies the scales.
            DragonBonesData parsed = Parse(data.dragonBonesJSON.text);
            if (!string.IsNullOrEmpty(data.dataName))
            {
                parsed.name = data.dataName;
            }
            if (string.IsNullOrEmpty(parsed.name))
            {
                parsed.name = data.name;
            }
            DragonBonesData loaded;
            if (dragonBonesDataMap.TryGetValue(parsed.name, out loaded))
            {
                return loaded;
            }
            dragonBonesDataMap[parsed.name] = parsed;
            return parsed;
        }

        /// <summary>
        /// The armature's display is gameObject (or a new GameObject named after it) with an UnityArmatureComponent;
        /// null when no loaded data has that armature.
        /// </summary>
        public UnityArmatureComponent BuildArmatureComponent(string armatureName, string dragonBonesName = "", string skinName = "", string textureAtlasName = "", GameObject gameObject = null, bool isUGUI = false)
        {
            ArmatureData data = FindArmature(armatureName, dragonBonesName);
            if (data == null)
            {
                return null;
            }
            GameObject display = gameObject != null ? gameObject : new GameObject(data.name);
            // Only the GameObject and its component are set up here, with no slot or bone
            // children, unlike the real factory, which builds the armature's display tree under
            // it.
            Armature armature = NewArmature(data, display);
            UnityArmatureComponent component = display.GetComponent<UnityArmatureComponent>();
            if (component == null)
            {
                component = display.AddComponent<UnityArmatureComponent>();
            }
            component.armatureValue = armature;
            return component;
        }

        static DragonBonesData Parse(string json)
        {
            DragonBonesData result = new DragonBonesData();
            using (JsonDocument document = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                JsonElement root = document.RootElement;
                result.name = Text(root, "name");
                result.frameRate = Number(root, "frameRate", 24f);
                foreach (JsonElement a in Items(root, "armature"))
                {
                    ArmatureData armature = new ArmatureData();
                    armature.name = Text(a, "name");
                    armature.frameRate = Number(a, "frameRate", result.frameRate);
                    if (armature.frameRate <= 0f)
                    {
                        armature.frameRate = 24f;
                    }
                    foreach (JsonElement s in Items(a, "slot"))
                    {
                        armature.slots.Add(Text(s, "name"));
                    }
                    foreach (JsonElement skin in Items(a, "skin"))
                    {
                        foreach (JsonElement s in Items(skin, "slot"))
                        {
                            string slotName = Text(s, "name");
                            List<string> displays;
                            if (slotName == null)
                            {
                                continue;
                            }
                            if (!armature.slotDisplays.TryGetValue(slotName, out displays))
                            {
                                displays = new List<string>();
                                armature.slotDisplays[slotName] = displays;
                            }
                            foreach (JsonElement d in Items(s, "display"))
                            {
                                displays.Add(Text(d, "name"));
                            }
                        }
                    }
                    foreach (JsonElement an in Items(a, "animation"))
                    {
                        AnimationData animation = new AnimationData();
                        animation.name = Text(an, "name");
                        animation.duration = Number(an, "duration", 1f) / armature.frameRate;
                        animation.playTimes = (int)Number(an, "playTimes", 1f);
                        armature.animations.Add(animation);
                    }
                    result.armatures.Add(armature);
                }
            }
            return result;
        }

        static IEnumerable<JsonElement> Items(JsonElement e, string key)
        {
            JsonElement value;
            if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out value))
            {
                if (value.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in value.EnumerateArray())
                    {
                        yield return item;
                    }
                }
                else if (value.ValueKind == JsonValueKind.Object)
                {
                    yield return value;
                }
            }
        }

        static string Text(JsonElement e, string key)
        {
            JsonElement value;
            if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out value))
            {
                return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
            }
            return null;
        }

        static float Number(JsonElement e, string key, float fallback)
        {
            JsonElement value;
            double d;
            if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Number && value.TryGetDouble(out d))
            {
                return (float)d;
            }
            return fallback;
        }
    }

    /// <summary>The hidden component that advances the factory's clock once per frame.</summary>
    internal sealed class WorldClockDriver : MonoBehaviour
    {
        static WorldClockDriver instance;

        internal static void Ensure()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DragonBones WorldClock]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<WorldClockDriver>();
            }
        }

        void Update()
        {
            UnityFactory.factory.clock.AdvanceTime(Time.deltaTime);
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        internal Armature armatureValue;

        /// <summary>
        /// These are plain fields in this stub, so changing them reaches no renderer. In the real
        /// component these are properties that pass the sorting on to the armature's renderers.
        /// </summary>
        public string sortingLayerName = "Default";
        public int sortingOrder;

        public Armature armature
        {
            get { return armatureValue; }
        }

        public Animation animation
        {
            get { return armatureValue?.animation; }
        }
    }

    public class UnityDragonBonesData : ScriptableObject
    {
        [Serializable]
        public class TextureAtlas
        {
        }

        public string dataName;
        public TextAsset dragonBonesJSON;
        public TextureAtlas[] textureAtlas;

        /// <summary>Drops the data loaded under dataName from the factory.</summary>
        public void RemoveFromFactory(bool disposeData = true)
        {
            UnityFactory.factory.RemoveDragonBonesData(dataName, disposeData);
        }
    }
}
