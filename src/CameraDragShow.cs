/*
 * Show plays two UIPlayTweens forward and Hide plays them backward; only Show sets
 * ChongItems.isjxStart, and Hide leaves it unchanged.
 */
using UnityEngine;

public class CameraDragShow : MonoBehaviour {

    public UIPlayTween myBox;
    public UIPlayTween dragBox;

    public void Show()
    {
        dragBox.Play(true);
        myBox.Play(true);
        ChongItems.isjxStart = true;
    }
    public void Hide()
    {
        dragBox.Play(false);
        myBox.Play(false);
    }
}
