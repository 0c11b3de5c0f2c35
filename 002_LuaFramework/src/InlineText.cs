using UnityEngine.UI;

/// <summary>
/// Text that may carry inline sprite tags; LuaBaseView.GetInlineText puts it in place of a plain
/// Text and copies the text settings over.
/// </summary>
public class InlineText : Text
{
}
