/*
 * Holds an atlas texture with its name and pixel width and height.
 */
using UnityEngine;

public class AtlasInfo {
    public int atlasWidth;
    public int atlasHeight;
    public Texture2D atlas;
    public string atlasName = string.Empty;

    public AtlasInfo() {
    }
}
