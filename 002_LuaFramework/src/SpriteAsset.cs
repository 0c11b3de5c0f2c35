using UnityEngine;

/// <summary>
/// Sprite sheet asset for inline sprites in rich text, stored in asset bundles (ABMgr
/// GetObjectSpriteAsset); SpriteGraphic draws from texSource.
/// </summary>
public class SpriteAsset : ScriptableObject
{
    public Texture texSource;
}
