/*
 * Shows the diamond cost and, at Start, gives the NO and YES buttons under Anchor group index 2.
 */
using UnityEngine;

public class UIDieP : MonoBehaviour {

    public UILabel needZuan;

    public void SetNeedZuan(int _zuan)
    {
        needZuan.text = _zuan.ToString();
    }
	void Start () {
        UICamera.SetGoGroupIndex(transform.FindChild("Anchor/ButtonNO").gameObject,2);
        UICamera.SetGoGroupIndex(transform.FindChild("Anchor/ButtonYES").gameObject, 2);
	}
}
