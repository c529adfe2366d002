using UnityEngine;

/// <summary>
/// Race camera switcher; the race camera follows cameraTarget, which GPlayManager points at the
/// chosen bike.
/// </summary>
public class camSwitcher : MonoBehaviour
{
    public Transform cameraTarget;
}
