/*
 * Holds the icon and time label of a card's gift button, filled every frame by
 * ChongItem.ChangeGift.
 */
using UnityEngine;

public class ChongItemAddgift : MonoBehaviour {

    public UITexture icon;
    public UILabel Ltime;
}
