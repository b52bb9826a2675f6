using UnityEngine;

/// <summary>
/// Dresses the dog: its coat's material, and the mark of a dress not yet unlocked.
/// </summary>
public class PlayerChangeSet : MonoBehaviour
{
    public SkinnedMeshRenderer DogRender;
    public GameObject Mark;

    public void ChangePlayerDogDresss(string _name, string _material, bool _is_mark)
    {
        Material[] _materials = DogRender.materials;
        _materials[0] = Resources.Load(_material, typeof(Material)) as Material;
        DogRender.materials = _materials;
        Mark.SetActive(_is_mark);
    }
}
