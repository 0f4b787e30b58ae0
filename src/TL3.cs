/*
 * The same follow as TL1, but the target is the player's current PlayerModel, or a child of it at
 * childrenPath, looked up again whenever the model object changes. Facing blends the target's
 * forward with the starting forward, and reparenting snaps the object onto the target.
 */
using UnityEngine;

public class TL3 : MonoBehaviour
{
	public bool ChangePosition = true;
	public bool ChangeRotation = true;
	public bool ChangeLocalScale = true;
	public Transform ToCtrl;
	public PlayerController player;
	public string childrenPath;
	public bool ChangeLossyScale;
	public bool ChangeParent;
	public bool NotNormalHide;
	private Vector3 startpos = Vector3.zero;
	private Vector3 startrot = Vector3.zero;
	private bool firstframe = true;
	private Transform model;
	private Transform target;
	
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
		
		if (player != null && player.PlayerModel != null)
		{
			// Comparing model with the current PlayerModel picks up a swapped character model on
			// the next LateUpdate.
			if (target == null || model != player.PlayerModel.transform)
			{
				model = player.PlayerModel.transform;
				target = string.IsNullOrEmpty (childrenPath) ? model : model.FindChild (childrenPath);
			}
			if (target != null)
			{

				if (ChangePosition)
				{
					ctrl.position = target.position + startpos;
				}
				if (ChangeRotation)
				{
					// Sum of two unit directions, normalised: starting forward (0,0,1) with target
					// forward (1,0,0) gives about (0.71,0,0.71), halfway between.
					ctrl.rotation = Quaternion.LookRotation ((target.rotation * Vector3.forward + startrot).normalized);
				}
				if (ChangeLocalScale)
				{
					ctrl.localScale = target.localScale;
				}
				if (ChangeLossyScale)
				{
					ctrl.localScale = target.lossyScale;	
				}
				// Unlike TL1, the local pose is reset to zero and identity, so the object sits
				// exactly on the target.
				if (ChangeParent && ctrl.parent != target)
				{
					ctrl.parent = target;
					ctrl.localPosition = Vector3.zero;
					ctrl.localRotation = Quaternion.identity;
				}
			}
		}
	}
	
	void OnDestroy()
	{

	}
}
