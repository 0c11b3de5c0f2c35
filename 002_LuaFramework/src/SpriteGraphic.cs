/*
 * A UI graphic that draws with its SpriteAsset's texture, or with Unity's white texture when the
 * asset or its texSource is missing.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;


    public class SpriteGraphic : MaskableGraphic
    {
        public SpriteAsset m_spriteAsset;

        public override Texture mainTexture
        {
            get
            {
                if (m_spriteAsset == null || m_spriteAsset.texSource == null)
                {
                    return s_WhiteTexture;
                }

                return m_spriteAsset.texSource;
            }
        }

        /// <summary>
        /// The base class's enable steps are skipped because base.OnEnable is not called.
        /// </summary>
        protected override void OnEnable()
        {
        }

        protected override void OnRectTransformDimensionsChange()
        {
        }


        public new void UpdateMaterial()
        {
            base.UpdateMaterial();
        }
    }
