/*
 * Queues cards for newly gained pets and shows them one at a time. AddChongnew creates an inactive
 * card per pet and shows the head of the queue. When a shown card is selected it calls HideOne,
 * which destroys the head and shows the next card.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChongNewlist : MonoBehaviour {

    public ChongItem PTItemNew;

    private List<ChongItem> ChongNewboxList = new List<ChongItem>();
	
	public void AddChongnew(List<PetSaveStruct> newlist)
    {
        foreach (PetSaveStruct pet in newlist)
        {
            if (pet.petConfig == null)
                continue;
            ChongItem citem = (ChongItem)Instantiate(PTItemNew);

            citem.name = pet.petConfig.name;
            citem.transform.parent = transform;
            citem.transform.localPosition = Vector3.zero;
            citem.transform.localRotation = Quaternion.identity;
            citem.transform.localScale = Vector3.one;

            citem.SetPetDate(pet);
            citem.mChongNewlist = this;
            citem.gameObject.SetActive(false);

            ChongNewboxList.Add(citem);
        }
        ShowOne();
    }

    public void ShowOne()
    {
        if (ChongNewboxList.Count > 0)
        {
            ChongNewboxList[0].Showthis();
        }
    }

    public void HideOne()
    {
        // Expects a non-empty queue; it is only reached from a card that was shown.
        Destroy(ChongNewboxList[0].gameObject);
        ChongNewboxList.RemoveAt(0);

        ShowOne();
    }
}
