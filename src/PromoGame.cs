/*
 * Serializable data for one promoted game: a name, a package string and an icon.
 */
using UnityEngine;

[System.Serializable]
public class PromoGame
{
    public string Name;
    public string Package;
    public Sprite Icon;
}
