/*
 * Forwards a click to the 领取 method of the QuestItem that assigned itself to item.
 */
using UnityEngine;

public class QuestButton : MonoBehaviour
{

    public QuestItem item;

    void OnClick()
    {
        item.领取();
    }
}
