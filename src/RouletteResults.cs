/*
 * Lists roulette outcomes; SpecialBall, declared first, holds the value zero.
 */
using UnityEngine;
using UnityEngine.UI;

public enum RouletteResults
{
    SpecialBall,
    Ball,
    StarsX200,
    Objetive,
    SpecialObjetive
}
