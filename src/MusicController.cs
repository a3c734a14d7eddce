/*
 * Gives global access through Instance, set in Awake, to mute background music and sound effects
 * separately.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public static MusicController Instance;
    public AudioSource bgMusic;
    public AudioSource effectMusic;

    private void Awake()
    {
        Instance = this;
    }

    public void MuteBG(bool mute)
    {
        bgMusic.mute = mute;
    }

    public void MuteEffect(bool mute)
    {
        effectMusic.mute = mute;
    }
}
