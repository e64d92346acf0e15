/*
 * Contract for playing the click, star and reward sound effects.
 */
using UnityEngine;

public interface ISound
{
    void PlayClickSound();
    void PlayStarSound();
    void PlayRewardSound();
}
