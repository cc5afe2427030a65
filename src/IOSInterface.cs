using UnityEngine;

/// <summary>
/// Empty type with no members here, despite living in the Android interface file.
/// </summary>
public class IOSInterface
{
}
