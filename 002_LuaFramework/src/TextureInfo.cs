/*
 * Describes one sprite region inside an atlas, filled from the attributes of a SecurityElement
 * node. AnalyzeSubXml takes the name as given, while AnalyzePackageSubXml also splits a package
 * number off the front of the name. Both read position, size and frame attributes through
 * Utility.ParseInt, and neither sets atlasName. Dispose resets the fields so the object can be
 * reused.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Security;

public class TextureInfo : IDispose {
    public int x; //sprite纹理图片中的位置
    public int y;
    public int width;
    public int height;
    public bool isRotate; //是否旋转90度
    public string name = string.Empty;
    //这个指向的是吧texture去掉.xml的名字
    public string atlasName = string.Empty;
    //此处的xy为逻辑上显示主体的位置
    public int frameX;
    public int frameY;
    public int frameWidth;
    public int frameHeigh;
    public int package;

    public TextureInfo() {

    }

    public void AnalyzeSubXml(SecurityElement subXml) {
        name = subXml.Attribute("name");
        x = Utility.ParseInt(subXml.Attribute("x"));
        y = Utility.ParseInt(subXml.Attribute("y"));
        width = Utility.ParseInt(subXml.Attribute("width"));
        height = Utility.ParseInt(subXml.Attribute("height"));
        frameX = Utility.ParseInt(subXml.Attribute("frameX"));
        frameY = Utility.ParseInt(subXml.Attribute("frameY"));
        frameWidth = Utility.ParseInt(subXml.Attribute("frameWidth"));
        frameHeigh = Utility.ParseInt(subXml.Attribute("frameHeigh"));
        // Only the exact lowercase string "true" marks the region as rotated; any other value or a
        // missing attribute leaves it false.
        isRotate = subXml.Attribute("rotated") == "true";
    }

    public void AnalyzePackageSubXml(SecurityElement subXml) {
        string s = subXml.Attribute("name");
        // A name like "3__icon" yields package 3 and name "icon", and "3__a__b" yields name "a".
        // Without "__" the index 1 lookup throws, and a non-numeric prefix makes int.Parse throw.
        var strs = Regex.Split(s, "__");

        name = strs[1];
        package = int.Parse(strs[0]);

        x = Utility.ParseInt(subXml.Attribute("x"));
        y = Utility.ParseInt(subXml.Attribute("y"));
        width = Utility.ParseInt(subXml.Attribute("width"));
        height = Utility.ParseInt(subXml.Attribute("height"));
        frameX = Utility.ParseInt(subXml.Attribute("frameX"));
        frameY = Utility.ParseInt(subXml.Attribute("frameY"));
        frameWidth = Utility.ParseInt(subXml.Attribute("frameWidth"));
        frameHeigh = Utility.ParseInt(subXml.Attribute("frameHeigh"));
        isRotate = subXml.Attribute("rotated") == "true";
    }

    public void Dispose() {
        name = string.Empty;
        x = 0;
        y = 0;
        width = 0;
        height = 0;
        isRotate = false;
        atlasName = string.Empty;
        frameX = 0;
        frameY = 0;
        frameWidth = 0;
        frameHeigh = 0;
    }
}
