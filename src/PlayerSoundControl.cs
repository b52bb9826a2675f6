using UnityEngine;

/// <summary>
/// The pet's own sounds, on its Animator's object.
/// </summary>
public class PlayerSoundControl : MonoBehaviour
{
    public AudioClip EatAudio;
}
