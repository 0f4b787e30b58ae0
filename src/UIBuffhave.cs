/*
 * Holds an icon texture reference for a buff entry; it has no behaviour.
 */
using UnityEngine;

public class UIBuffhave : MonoBehaviour {

    public UITexture icon;
}
