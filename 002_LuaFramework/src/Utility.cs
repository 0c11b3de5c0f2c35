using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Xml;
using System.Xml.Linq;

/// <summary>
/// Parsing helpers for the atlas description files (TexturePacker-style XML) in UI bundles.
/// </summary>
public class Utility
{
    /// <summary>
    /// An XML attribute as an int: null, empty or unreadable text gives 0, and a decimal value is
    /// truncated ("12.5" gives 12).
    /// </summary>
    public static int ParseInt(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return 0;
        }
        int result;
        if (int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        double d;
        if (double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)
            && d >= int.MinValue && d <= int.MaxValue)
        {
            return (int)d;
        }
        return 0;
    }

    /// <summary>
    /// Reads an atlas XML: a TextureAtlas element (the root, or children of the root) with an
    /// imagePath and optional width/height attributes, holding SubTexture elements with name, x,
    /// y, width, height, frameX, frameY, frameWidth, frameHeigh and rotated. Gives one TextureInfo
    /// per SubTexture with atlasName = the image name without extension; names like "3__icon"
    /// carry a package number and go through AnalyzePackageSubXml. Each atlas is also put into
    /// atlases under its name. Empty or unreadable XML gives an empty array.
    /// </summary>
    public static TextureInfo[] AnalyzeAtlasXml(string xml, Dictionary<string, AtlasInfo> atlases)
    {
        List<TextureInfo> result = new List<TextureInfo>();
        SecurityElement root = ParseXml(xml);
        if (root == null)
        {
            return result.ToArray();
        }

        if (root.Tag == "TextureAtlas")
        {
            AnalyzeAtlas(root, atlases, result);
        }
        else if (root.Children != null)
        {
            foreach (SecurityElement child in root.Children)
            {
                if (child.Tag == "TextureAtlas")
                {
                    AnalyzeAtlas(child, atlases, result);
                }
            }
        }
        return result.ToArray();
    }

    private static void AnalyzeAtlas(SecurityElement atlasXml, Dictionary<string, AtlasInfo> atlases, List<TextureInfo> result)
    {
        string imagePath = atlasXml.Attribute("imagePath");
        string atlasName = string.IsNullOrEmpty(imagePath) ? string.Empty : Path.GetFileNameWithoutExtension(imagePath);

        if (atlases != null)
        {
            AtlasInfo atlasInfo = new AtlasInfo();
            atlasInfo.atlasName = atlasName;
            atlasInfo.atlasWidth = ParseInt(atlasXml.Attribute("width"));
            atlasInfo.atlasHeight = ParseInt(atlasXml.Attribute("height"));
            atlases[atlasName] = atlasInfo;
        }

        if (atlasXml.Children == null)
        {
            return;
        }
        foreach (SecurityElement subXml in atlasXml.Children)
        {
            if (subXml.Tag != "SubTexture")
            {
                continue;
            }
            TextureInfo info = new TextureInfo();
            string name = subXml.Attribute("name");
            if (name != null && name.Contains("__"))
            {
                info.AnalyzePackageSubXml(subXml);
            }
            else
            {
                info.AnalyzeSubXml(subXml);
            }
            info.atlasName = atlasName;
            result.Add(info);
        }
    }

    /// <summary>
    /// Reads the XML into SecurityElements (the form TextureInfo reads). SecurityElement.FromString
    /// does not parse on .NET, so System.Xml reads it; null when the XML is empty or broken.
    /// </summary>
    private static SecurityElement ParseXml(string xml)
    {
        if (string.IsNullOrEmpty(xml))
        {
            return null;
        }
        try
        {
            return ToSecurityElement(XElement.Parse(xml.Trim().TrimStart('\uFEFF')));
        }
        catch (XmlException)
        {
            return null;
        }
    }

    private static SecurityElement ToSecurityElement(XElement element)
    {
        SecurityElement result = new SecurityElement(element.Name.LocalName);
        foreach (XAttribute attribute in element.Attributes())
        {
            result.AddAttribute(attribute.Name.LocalName, SecurityElement.Escape(attribute.Value));
        }
        foreach (XElement child in element.Elements())
        {
            result.AddChild(ToSecurityElement(child));
        }
        return result;
    }
}
