/*
 * Lists owned pets for one tier as a horizontal row of ChongItem cards, tier 0 showing all.
 * ShowXingji destroys the old cards and recreates one per matching pet, 180 units apart under
 * GridTrans. Other code requests a rebuild through the static isUpdateItemlist, which Update
 * consumes. isResetPostion set to false keeps the drag camera's position for one rebuild. While
 * isjxStart is set, Update shows the first guide until its training flag is set, then the second,
 * then clears isjxStart.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChongItems : MonoBehaviour {

    public Transform GridTrans;
    public ChongItem ItemAPre;

    public UIDraggableCamera draggableCamera;

    public UILabel isCount0;


    public List<ChongItem> petItemList = new List<ChongItem>();

    private float paddingX = 180;
    int nowJi = -1;

    public static bool isjxStart = false;
    /// <summary>
    /// Keep each guide from being shown more than once by this instance.
    /// </summary>
    bool jxIN1 = false;
    bool jxIN2 = false;
    void Update()
    {

        if (isjxStart)
        {
            if(!PlayerInfo.Prop.GetTrainingFlgs(PlayerProp.jx宠购))
            {
                if (!jxIN1)
                {
                    jxIN1 = true;

                    UITongyong.Instance.UIJiaoxue.Show宠购();
                }
            }
            else if(!PlayerInfo.Prop.GetTrainingFlgs(PlayerProp.jx宠合))
            {

                if (!jxIN2)
                {
                    jxIN2 = true;
                    UITongyong.Instance.UIJiaoxue.Show宠合();
                }
            }else
            {
                isjxStart = false;
            }
        }

        if(isUpdateItemlist)
        {
            isUpdateItemlist = false;
            UpdateItemlist();
        }
    }

    /// <summary>
    /// Static so any card can request a rebuild; the first Update that sees it clears it.
    /// </summary>
    public static bool isUpdateItemlist = false;
    public static bool isResetPostion = true;

    public void ShowXingji(int _ji)
    {
        // Same tier is skipped; UpdateItemlist passes -1 through nowJi to bypass this.
        if (nowJi == _ji)
            return;

        //destory 
        for (int i = 0; i < petItemList.Count; i++)
        {
            Destroy(petItemList[i].gameObject);
        }
        petItemList.Clear();

        nowJi = _ji;
        Debug.Log("-----------show title ID" + _ji);

        // A false value is consumed here: it skips the reset once and is set back to true.
        if (isResetPostion)
        {
            draggableCamera.transform.localPosition = Vector3.zero;
        }else
        {
            isResetPostion = true;
        }

        var petlist = PlayerInterface.GetHavePetList();
        // The empty label shows only when no pets are owned, not when the filter matches none.
        isCount0.enabled = petlist.Count == 0;

        foreach (PetSaveStruct pet in petlist)
        {
            if (pet.petConfig == null)
                continue;
            //是那种类型的宠物
            if ( _ji == 0 || pet.petConfig.rank / 10 == (_ji - 1) )
            {

                ChongItem citem = (ChongItem)Instantiate(ItemAPre);

                citem.name = pet.petConfig.name;
                citem.transform.parent = GridTrans.transform;
                // x is 180 times the cards already placed, e.g. the third card sits at 360.
                citem.transform.localPosition = new Vector3(paddingX * petItemList.Count, 0, 0);
                citem.transform.localRotation = Quaternion.identity;
                citem.transform.localScale = Vector3.one;

                citem.SetPetDate(pet);
                // Set after SetPetDate; this reference enables the card's click, press and gift
                // behaviour.
                citem.ChongBao = this;

                UIDragCamera uid = citem.gameObject.GetComponent<UIDragCamera>();
                if (uid != null)
                {
                    uid.draggableCamera = draggableCamera;
                }

                petItemList.Add(citem);
            }
        }
    }

    //更改list
    private void UpdateItemlist()
    {
        Debug.Log("update");
        int backupji = nowJi;
        nowJi = -1;

        ShowXingji(backupji);
    }
}
