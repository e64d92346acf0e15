/*
 * Enumerates panel identifiers, with None as the default zero value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public enum Panels
{
    None,
    Menu,
    Roulette,
    Customize,
    BuyStars,
    Shop
}
