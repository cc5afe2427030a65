using UnityEngine;

/// <summary>
/// Empty type with no members here.
/// </summary>
public class IOSInterface
{
}
