using UnityEngine;

/// <summary>
/// Component that LuaBaseView.GetInlineManager adds to the object holding the inline texts and
/// their SpriteGraphic.
/// </summary>
public class InlineManager : MonoBehaviour
{
}
