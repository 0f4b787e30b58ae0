/*
 * Map wraps its transform. position reads and writes it offset by (150,40,150); Hide parks the
 * object at (0, hide_height, 0) after saving its place, and Show restores it.
 */
using UnityEngine;
public class Way{
	public MapDirection in_dir;
	public MapDirection dir_out;
}

public class Map : MonoBehaviour
{
	public float hide_height=3553f;
	public Vector3 wantted=Vector3.zero;
	//some bug let me transform the wrong place
	
	public static MapDirection Random_Direction(MapDirection in_dir){
		// Draws 0..3. A draw equal to in_dir becomes the value before it, with 0 wrapping to 3, so
		// in_dir never comes back and that previous value has a 2-in-4 chance.
		int num_in =Random.Range(0,4);
		if(in_dir==(MapDirection)num_in ){
			Debug.Log((MapDirection)num_in );
			return (MapDirection)(num_in==0?3:num_in-1);
		}
		Debug.Log((MapDirection)num_in );
		return (MapDirection)num_in;
	}
	
	public new Transform transform{
		get{
			throw new System.Exception("Can't access transform form Map");
		}
	}
	public Transform getTransform(){
		return base.transform;
	}
	public Vector3 position{
		get{
			return base.transform.position+new Vector3(150,40,150);
		}
		set{
			if(IsHidden())throw new System.Exception("Can't move when hidden");
			base.transform.position=value+new Vector3(-150,-40,-150);
		}
	}
	
	public bool IsHidden(){
		return Vector3.Distance(base.transform.position,new Vector3(0,hide_height,0))>0.1f?false:true;
	}
	
	public void Hide(){
		if(IsHidden())return ;
		wantted =base.transform.position;
		base.transform.position=new Vector3(0,hide_height,0);
	}
	
	public void Show(){
		if(IsHidden()==false) return;
		base.transform.position=wantted;
	}
}
