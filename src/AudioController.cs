/*
 * Plays click, reward and star sound effects through the AudioSource found on this object or a
 * parent, and on Start registers itself as the ISound delegate with the game, canvas and click
 * controllers so they can trigger these sounds.
 */
using UnityEngine;

public class AudioController : MonoBehaviour, ISound {
    public AudioClip RewardStarsSound;
    public AudioClip StarSound;
    public AudioClip Click;
    AudioSource Audio;
    // Use this for initialization
    void Start () {
        Audio = GetComponentInParent<AudioSource>();
        Init();
    }

    public void PlayClickSound()
    {
        Audio.PlayOneShot(Click, 0.5f);
    }

    public void PlayRewardSound()
    {
        // The reward clip plays at 0.8 volume, the click at 0.5, and the star clip at
        // PlayOneShot's default full volume.
        Audio.PlayOneShot(RewardStarsSound,0.8f);

    }
    
    public void PlayStarSound()
    {
        Audio.PlayOneShot(StarSound);
    }
    void Init()
    {
        GetComponentInParent<GameController>().SetSoundDelegate(this);
        GetComponentInParent<CanvasController>().SetSoundDelegate(this);
        GetComponentInParent<EventClickController>().SetSoundDelegate(this);

    }
}
