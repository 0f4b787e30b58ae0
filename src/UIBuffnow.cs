/*
 * Holds icon and description references for a buff; Start and Update are empty.
 */
using UnityEngine;

public class UIBuffnow : MonoBehaviour 
{

	public UITexture icon;
    public UILabel desc;

	void Start () 
	{
		
	}
	
	void Update () 
	{
        
	}


}
