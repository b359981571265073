using UnityEngine;

/// <summary>
/// Looked up by LevelSystem; it has no members of its own.
/// </summary>
public class LevelLoader : MonoBehaviour
{
}
