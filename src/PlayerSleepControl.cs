using UnityEngine;

/// <summary>
/// For the kinds with no sleep blend shape (bird, parrot, unicorn): puts the closed-eyes or the
/// open-eyes material on the face, from PlayerPrefsKey.PlayerIsSleep.
/// </summary>
public class PlayerSleepControl : MonoBehaviour
{
    public Renderer FaceRender;
    public Material SleepMaterial;
    public Material AwakeMaterial;

    public void SetRenderState()
    {
        FaceRender.material = PlayerPrefsKey.PlayerIsSleep ? SleepMaterial : AwakeMaterial;
    }
}
