/*
 * Each LateUpdate, after targets have moved, makes ToCtrl (or this object when unset) follow
 * Target or a child of it found by childrenPath. Position is the target's plus the starting local
 * position, facing turns the starting local forward by the target's rotation, scale is copied, and
 * the object can be reparented. With NotNormalHide, the active state follows PlayerInfo.IsNormal.
 */
using UnityEngine;

public class TL1 : MonoBehaviour
{
	public Transform ToCtrl;
	public bool ChangePosition = true;
	public bool ChangeRotation = true;
	public bool ChangeLocalScale = true;
	private Vector3 startpos;
	private Vector3 startrot;
	private bool firstframe = true;
	
	private Transform model;
	private Transform target;
	public Transform Target;
	public string childrenPath;
	
	public bool ChangeLossyScale;
	
	public bool ChangeParent;
	
	public bool NotNormalHide;
	
	void Start()
	{
		Transform ctrl = ToCtrl ? ToCtrl : transform;
		startpos = ctrl.localPosition;
		startrot = ctrl.localRotation * Vector3.forward;
	}
	void LateUpdate()
	{
		MainWork();
	}
	
	void MainWork()
	{
		Transform ctrl = ToCtrl ? ToCtrl : transform;
		
		if (NotNormalHide && PlayerInfo.IsNormal != ctrl.gameObject.activeSelf)
		ctrl.gameObject.SetActive(PlayerInfo.IsNormal);
		
		if (Target != null)
		{
			if (target == null)
			{
				// Found once and cached; while a child path finds nothing, this stays null and the
				// lookup is retried every frame.
				target = string.IsNullOrEmpty(childrenPath) ? Target : Target.FindChild(childrenPath);
			}
			if (target != null)
			{
				if (ChangePosition)
				{
					ctrl.position = target.position + startpos;
				}
				if (ChangeRotation)
				{
					// LookRotation uses world up, so the target's roll is not copied.
					ctrl.rotation = Quaternion.LookRotation(target.rotation * startrot);
				}
				if (ChangeLocalScale)
				{
					ctrl.localScale = target.localScale;
				}
				if (ChangeLossyScale)
				{
					// Applied after the local-scale copy, so it wins when both flags are set.
					ctrl.localScale = target.lossyScale;	
				}
				if (ChangeParent && ctrl.parent != target)
				{
					// The local pose is saved before reparenting and restored after, so the old
					// local offset is re-applied relative to the target; once parented, the check
					// above stops this from repeating.
					Vector3 p = ctrl.localPosition;
					Quaternion r = ctrl.localRotation;
					
					ctrl.parent = target;
					
					ctrl.localPosition = p;
					ctrl.localRotation = r;
				}
			}
		}
	}
	
	void OnDestroy()
	{
		
	}
}
