/*
 * Scatters gift pickups along the approach to a newly placed ring. PlaceGift is the entry point:
 * it draws one of three layouts, and each layout walks back from the ring toward the previous one,
 * calling belong.AddGift for each slot. Spacing comes from PlayerInfo.Quan_Distance, not from the
 * measured gap between the two rings.
 */
using UnityEngine;

public class GiftSeq
{
	public GiftSeq ()
	{
	}

    public static void PlaceEmptyGift()
    {
        // 无方法里的作用
    }

    /// <summary>
    /// Slots sit at tenths of Quan_Distance behind the ring, in three lanes 4 units apart, and each
    /// slot is rolled separately. For example, with a distance of 60, midDis is 10 and rows fall
    /// 20, 30 and 40 units back.
    /// </summary>
    public static void PlaceLittleGifts(GameObject _GPre, GameObject gifts_parent, Quan belong, Quan last)
    {
		Vector3 normal = (belong.transform.position - last.transform.position).normalized;
		float dis = PlayerInfo.Quan_Distance;
		float midDis = dis/6;
		for (int i = 2; i<5; i++)
		{
			// A draw of 0–99 below 20 fills the right lane 20% of the time.
			if(UnityEngine.Random.Range(0, 100) < 20)
			{
				belong.AddGift(_GPre, gifts_parent, belong.transform.position + belong.transform.right*4 - normal * midDis*i);
			}
			
			// Draws run 30–129, and only 111–129 pass, so the centre lane fills 19% of the time.
			if(UnityEngine.Random.Range(30, 130) > 110)
			{
				belong.AddGift(_GPre, gifts_parent, belong.transform.position - normal * midDis*i);
			}
			
			// Draws run 1–12, and 3, 6, 9 and 12 pass, so the left lane fills one time in three.
			if(UnityEngine.Random.Range(1, 13)%3==0)
			{
				belong.AddGift(_GPre, gifts_parent, belong.transform.position - belong.transform.right*4 - normal * midDis*i);
			}
		}
    }
    /// <summary>
    /// Places four centre gifts at 2/7 to 5/7 of Quan_Distance behind the ring.
    /// </summary>
    public static void PlaceLineGift(GameObject _GPre, GameObject gifts_parent, Quan belong, Quan last)
    {
        Vector3 normal = (belong.transform.position - last.transform.position).normalized;
        float dis = PlayerInfo.Quan_Distance;
        float midDis = dis / 7;
        for (int i = 2; i < 6; i++)
        {
            belong.AddGift(_GPre, gifts_parent, belong.transform.position - normal * midDis * i);
        }
    }
    public static void PlaceGift(GameObject _GPre, GameObject gifts_parent, Quan belong, Quan last)
    {
        if (last == null || belong == null)
        {
            return;
        }
        // Draws 0–99: 0–39 gives the line layout, 41–49 the three-lane layout, and 40 or 50–99 the
        // scattered layout.
        int r = UnityEngine.Random.Range(0, 100);
        if (r<40)
        {
            PlaceLineGift(_GPre, gifts_parent, belong, last);
        }
        else if (r > 40 && r < 50)
        {
            PlaceThreeLineGift(_GPre, gifts_parent, belong, last);
        }
        else
        {
            PlaceLittleGifts(_GPre, gifts_parent, belong, last);
        }
    }
    /// <summary>
    /// Fills all three lanes, 5 units apart, on three rows, so it always places nine gifts.
    /// </summary>
    public static void PlaceThreeLineGift(GameObject _GPre, GameObject gifts_parent, Quan belong, Quan last)
    {
		Vector3 normal = (belong.transform.position - last.transform.position).normalized;
		float dis = PlayerInfo.Quan_Distance;
		float midDis = dis/6;
		for (int i = 2; i<5; i++)
		{
			belong.AddGift(_GPre, gifts_parent, belong.transform.position + belong.transform.right*5 - normal * midDis*i);
			belong.AddGift(_GPre, gifts_parent, belong.transform.position - normal * midDis*i);
			belong.AddGift(_GPre, gifts_parent, belong.transform.position - belong.transform.right*5 - normal * midDis*i);
		}
    }
}
