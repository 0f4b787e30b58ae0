/*
 * Draws a row of star copies: Pre is reused as the first star and the rest are clones placed
 * paddingX apart to its right.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChongRankCount : MonoBehaviour {

    public GameObject Pre;
    public float paddingX = 20;

    [HideInInspector]
    public List<GameObject> ranklist = new List<GameObject>();
    public void SetCount(int _count)
    {


        // Starts at 1 so Pre, kept at index 0, is never destroyed.
        for (int i = 1; i < ranklist.Count; i++)
        {
            Destroy(ranklist[i]);
        }

        ranklist.Clear();

        if (_count > 0)
        {
            Pre.gameObject.SetActive(true);
            ranklist.Add(Pre);
            // e.g. count 3 with padding 20 gives Pre plus clones at +20 and +40.
            for (int i = 1; i < _count; i++)
            {
                GameObject tpre = (GameObject)Instantiate(Pre);
                tpre.transform.parent = Pre.transform.parent;
                tpre.transform.localScale = Vector3.one;
                tpre.transform.localPosition = Pre.transform.localPosition + new Vector3(paddingX * i, 0, 0);

                ranklist.Add(tpre);
            }

        }else
        {
            // Zero or negative hides Pre and leaves the list empty.
            Pre.gameObject.SetActive(false);
        }
            
    }

	public List<GameObject>  GetRankList()
    {
        return ranklist;
    }
}
