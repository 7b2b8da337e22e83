using UnityEngine;

/// <summary>
/// Marks the manager object for ExperienceManager, which keeps a reference to it.
/// </summary>
public class AnimalUnlockManger : MonoBehaviour
{
}
