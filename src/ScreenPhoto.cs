using UnityEngine;

/// <summary>
/// Declares a component with no members or behaviour.
/// </summary>
public class ScreenPhoto : MonoBehaviour
{
}
