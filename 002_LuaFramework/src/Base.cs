using UnityEngine;

/// <summary>
/// Common base of the framework's managers and views.
/// </summary>
public class Base : MonoBehaviour
{
}
