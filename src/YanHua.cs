/*
 * Blinks a group of child objects, then hides itself. Over sleeptime seconds, 5 by default, the
 * children toggle each second. Every toggle re-randomises their local positions within per-axis
 * ranges, and at zero the whole object deactivates.
 */
using UnityEngine;

public class YanHua : MonoBehaviour {
	
	private float sleeptime;
	public GameObject[] gos;
	public Vector2 xOffsetMinXMaxY;
	public Vector2 yOffsetMinXMaxY;
	public Vector2 zOffsetMinXMaxY;

	void Start()
	{
		// Update leaves sleeptime at or below 0 before deactivating, so re-enabling restarts a
		// full 5 seconds.
		if(this.sleeptime <= 0)
		{
			this.sleeptime = 5;
		}
		
		ChangePos();
	}
	
	void OnEnable()
	{
		if(this.sleeptime <= 0)
		{
			this.sleeptime = 5;
		}
		
		ChangePos();
	}
	
	private void SetChiuldActive(bool setto)
	{
		// gos[0] stands in for the whole group, so gos needs at least one element; positions
		// change only when the state actually flips.
		if(gos[0].activeSelf != setto)
		{
			for (int i = 0; i < gos.Length; i++) {
				gos[i].SetActive(setto);
			}
			ChangePos();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With the default 5, the children are on from 5 to 4, off to 3, on to 2, off to 1 and on
		// to 0, after which everything is hidden.
		sleeptime -= Time.deltaTime;
		if(sleeptime <= 0)
		{
			SetChiuldActive(false);
			this.gameObject.SetActive(false);
		}
		else if(sleeptime <= 1)
		{
			SetChiuldActive(true);
		}
		else if(sleeptime <= 2)
		{
			SetChiuldActive(false);
		}
		else if(sleeptime <= 3)
		{
			SetChiuldActive(true);
		}
		else if(sleeptime <= 4)
		{
			SetChiuldActive(false);
		}
		else if(sleeptime <= 5)
		{
			SetChiuldActive(true);
		}
	}
	
	private void ChangePos()
	{
		for (int i = 0; i < gos.Length; i++) {
			int cycl_check = 0;
			bool retry = true;
			while(retry)
			{
				retry = false;
				// In each Vector2, x is the minimum and y is the maximum for that axis.
				gos[i].transform.localPosition = new Vector3(Random.Range(xOffsetMinXMaxY.x,xOffsetMinXMaxY.y),
					Random.Range(yOffsetMinXMaxY.x,yOffsetMinXMaxY.y),
					Random.Range(zOffsetMinXMaxY.x,zOffsetMinXMaxY.y));
				
				for (int j = 0; j < i; j++) {
					// World positions convert to Vector2, so z is ignored. A child within 1.5 of
					// an earlier child is re-placed, but after 100 collisions its last position is
					// kept.
					if(Vector2.Distance(gos[i].transform.position,gos[j].transform.position) < 1.5f)
					{
						cycl_check ++;
						if(cycl_check < 100)
						{
							retry = true;
							break;
						}
					}
				}
			}
		}
	}
}
