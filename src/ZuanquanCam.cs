/*
 * Follows the player with the main camera. The camera is parented under the player's parent, which
 * is moved onto the player each frame. The camera's local position eases toward a point distance
 * behind and heightOffset above this object while it looks just above it. Zoom methods tween
 * distance and heightOffset to preset values; while the player is dead or isQipao is set, the
 * camera only turns to face this object.
 */
using UnityEngine;

public class ZuanquanCam : MonoBehaviour {
	
	/// <summary>
	/// These wrapper properties give the tweens string names for driving distance and heightOffset.
	/// </summary>
	public float distance_p
	{
		get{ return distance; }
		set{ distance = value; }
	}
	
	
	public float height_offset_p
	{
		get{ return heightOffset; }
		set{ heightOffset = value; }
	}
	public float distance = 3.0f;//距离
	public float heightOffset = 1f;
	public float ditouOffset = 15f;
	
	public float heightDamping = 100f;
	public float rotationDamping = 2f;
	
	public GameObject pkCam;//摄像机
	protected bool bFirst = true;
	public AbstractGoTween tween;
	public float rotationOffset = 0;
	public PlayerController player;
	
	public bool isQipao = true;
	public float scaleZoomDis =0f;
	public float scaleZoomHigh = 0f;
	public void 变大()
	{
		// Destroying the previous tween first stops two tweens from driving the same fields.
		if(tween != null) tween.destroy();
		 tween = Go.to( this, 0.7f, new GoTweenConfig().floatProp("distance_p", 17f, false).floatProp("height_offset_p", 10f, false) );
	}
	
	public void 复原()
	{
		if(tween != null) tween.destroy();
		 tween = Go.to( this, 1f, new GoTweenConfig().floatProp("distance_p", 3f, false).floatProp("height_offset_p", 1f, false) );
	}
	
	
	public void 变小()
	{
		if(tween != null) tween.destroy();
		 tween = Go.to( this, 0.7f, new GoTweenConfig().floatProp("distance_p", 2f, false).floatProp("height_offset_p", 0.2f, false) );
	}
	
	public void 镜头复位()
	{
		distance_p = 3f;
		height_offset_p = 1f;
	}
	
	void Start()
	{
		if(null==pkCam && null!=Camera.main)
		{
			pkCam = Camera.main.gameObject;
		}
		if(null==pkCam)
		{
			Debug.LogError("PaokuCam 没有找到 主摄像机!");
			this.enabled = false;
			return;
		}else	//保护玩家
		{
			// Renders every layer except 5 and 13.
			pkCam.camera.cullingMask = ~( 1<<5 | 1<<13);
		}
		
		if(this.gameObject == PlayerInfo.Player.gameObject)
		{
			pkCam.transform.position = PlayerController.CameraPos;
		}
	}
	
	
	//移动摄像机
	void Update()
	{
		SmoothMoveCamera();
	}
	
	void SmoothMoveCamera()
	{
		float time = PlayerInfo.IsPause ? RealTime.deltaTime :  Time.deltaTime;
		if(!PlayerInfo.IsDie && !isQipao)
		{		
			if(bFirst)
			{
				pkCam.transform.parent = null;
			}
		
			// On the first frame the camera is detached before the parent moves, so it is not
			// dragged along, and then attached; after that, the parent carries both player and
			// camera.
			player.transform.parent.position = player.transform.position;
			if(bFirst)
			{
				pkCam.transform.parent = player.transform.parent;
				bFirst = false;
			}
			player.transform.localPosition = Vector3.zero; 
			Vector3 offset = transform.localPosition - ( transform.forward * distance)
				+ new Vector3(0, heightOffset, 0);
			
			Vector3 camPoint = pkCam.transform.localPosition;
			
			// With rotationDamping 2 at 30 fps, the camera closes about 6.7% of the remaining gap
			// per frame; Lerp clamps the factor at 1.
			Vector3 newCamPoint = Vector3.Lerp(camPoint, offset, 
			                                rotationDamping * time);

			Vector3 targetLook = transform.position + Vector3.up *(heightOffset*0.5f);
			
			pkCam.transform.localPosition = newCamPoint;
			pkCam.transform.LookAt(targetLook);
		}else
		{
			
			pkCam.transform.LookAt(transform);
		}
	}

}
