/*
 * Drives one selectable character model in the menu. Setting isSelect to true shows the model's
 * info panel. If the value changed, the model turns to face the camera, takes status 21 and, after
 * 0.35 seconds, Update slides it toward its selected or start position. On arrival the status
 * becomes 22 or 0, and a deselected model's rotation is reset. Clicks go through UIModelCtrl.
 */
using System.Collections;
using UnityEngine;

public class UIModel : MonoBehaviour
{
    public MeshRenderer caizhi;
    private UIModelCtrl Ctrl;
    private int Index;
    public PlayerActionCallback PA;

    private bool mIsmove;
    private Vector3 mStartPos;
	private Vector3 mSelectPos;
    private Vector3 toPos;
    public bool isSelect
    {
        set
        {
            bool changed = (misSelect != value);
            misSelect = value;
            if (misSelect)
            {
                // Model info IDs start at 1, so Index 0 shows the info for model 1.
                PlayerInterface.ModelInfo _info = PlayerInterface.MenuGetModelInfo(Index + 1);
                MenuManage.Instance.UI_Modelinfo.SetModelinfo(_info);
            }
            if (changed)
            {
                ToMove();
            }
            else
            {
                // With no change, no move starts; the status is only set back to 22 or 0 if it
                // differs.
                if (misSelect)
                {
                    if (PA.GetStatus() != 22)
                    {
                        PA.ChangeStatus(22);
                    }
                }
                else
                {
                    if(PA.GetStatus() != 0)
                    {
                        PA.ChangeStatus(0);
                    }
                }
            }
        }
        get
        {
            return misSelect;
        }
    }
    private bool misSelect = false;
    // Use this for initialization
    void Start ( )
    {
        mStartPos = transform.localPosition;
        // The selected position is 2 units along the model's local forward from where it starts.
        mSelectPos = (transform.localRotation * Vector3.forward) * 2 + transform.localPosition;
    }

    // Update is called once per frame
    void Update ( )
    {
        if (mIsmove)
        {
            // At 2 units per second the 2-unit trip takes about one second. MoveTowards lands
            // exactly on toPos, which makes the distance 0 and ends the move.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, toPos, Time.deltaTime * 2);

            float dis = Vector3.Distance(transform.localPosition, toPos);
            if (dis <= 0)
            {
                transform.localPosition = toPos;
                mIsmove = false;
                if (misSelect)
                { 
                    PA.ChangeStatus(22);
                }
                else
                {
                    PA.ChangeStatus(0);
                    transform.localRotation = Quaternion.identity;
                }
            }
        }
    }
    void OnClick()
    {
        if (!misSelect)
        {
            Ctrl.SetSelect(Index);
        }
    }
    void ToMove()
    {
        transform.LookAt(Camera.main.transform);
        Vector3 _rotation = transform.localRotation.eulerAngles;
        transform.localRotation = Quaternion.Euler(0, _rotation.y, 0);
        if (misSelect) toPos = mSelectPos; else toPos = mStartPos;
        
        if (PA.GetStatus() != 21)
        {
            PA.ChangeStatus(21);
        }
        StartCoroutine(toMovetrue());
    }

    IEnumerator toMovetrue()
    {
        yield return new WaitForSeconds(.35f);
		mIsmove = true;
    }

    /// <summary>
    /// Must run before isSelect is set or a click arrives, because both use PA and Ctrl.
    /// </summary>
    public void SetData(UIModelCtrl _Ctrl, int _Index)
    {
        PA = gameObject.GetComponentInChildren<PlayerActionCallback>();
        PA.ChangeStatus(0);
        Ctrl = _Ctrl;
        Index = _Index;
    }
}
