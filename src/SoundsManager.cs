/*
 * Plays the buy-food and button-click clips through one shared SoundSource. Instance is whichever
 * SoundsManager woke last. Each play replaces the clip the source had.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour
{
    public static SoundsManager Instance;

    public AudioSource SoundSource;
    public AudioClip BuyFoodClip;
    public AudioClip ButtonClickClip;

    void Awake()
    {
        Instance = this;
    }

    public void BuyFoodClick()
    {
        PlayClip(BuyFoodClip);
    }

    public void ButtonClick()
    {
        PlayClip(ButtonClickClip);
    }

    void PlayClip(AudioClip _clip)
    {
        SoundSource.clip = _clip;
        SoundSource.Play();
    }
}
