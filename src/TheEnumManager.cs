using UnityEngine;

/// <summary>
/// Empty class kept as a holder for enum types.
/// </summary>
public class TheEnumManager
{
    
}
