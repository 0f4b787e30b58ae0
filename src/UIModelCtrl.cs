/*
 * Coordinates the menu's character models. It numbers them in Awake and keeps one selected through
 * SetSelect. It carries a holder for the chosen pet under the selected model, and shows or hides
 * each lock mesh by whether PlayerInterface reports that model as bought. Instance holds the last
 * controller to wake.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIModelCtrl:MonoBehaviour
{
    public static UIModelCtrl Instance;
    public List<UIModel> modelList=new List<UIModel>();
    private int SelectIndex=-1;
    public Texture2D lock0;
    public Texture2D lock1;
    private Vector3 postion;
    // Use this for initialization
    private void Awake()
    {
        Instance = this;
        postion = transform.localPosition;
        for(int i=0;i<modelList.Count;i++)
        {
            modelList[i].SetData(this, i);
        }
    }

    /// <summary>
    /// Selecting the current index again does nothing. Otherwise every model's isSelect is set, so
    /// the old one moves back and the new one forward, and the pet is reloaded on the new model.
    /// </summary>
    public void SetSelect(int _index)
    {
        if(_index!=SelectIndex)
        {
            for(int i=0;i<modelList.Count;i++)
            {
                if(_index==i)
                {
                    modelList[i].isSelect = true;
                    SetPetTrans(modelList[i].transform);
                }
                else
                {
                    modelList[i].isSelect = false;
                }
            }   
            UpdatePetModel();
            hideLock();
            SelectIndex = _index;
        }
    }
    private GameObject petModel;
    private void SetPetTrans(Transform trans)
    {
        // The holder is created once, then moved under each newly selected model at a fixed offset
        // and on that model's layer.
        if (petModel == null) { petModel = new GameObject("petModel"); }
        petModel.transform.parent = trans;
        petModel.transform.localPosition = new Vector3(-0.35f, 1.45f);
        petModel.transform.localRotation = Quaternion.identity;
        petModel.transform.localScale = Vector3.one;
        JFTools.ChangeLayer(petModel, trans.gameObject.layer, true);
    }
    /// <summary>
    /// 设置宠物模型
    /// </summary>
    public void UpdatePetModel()
    {
        // Needs SetPetTrans to have made the holder first. Destroy takes effect at the end of the
        // frame, so it doesn't disturb this loop over the holder's children.
        foreach (Transform c in petModel.transform)
        {
            Destroy(c.gameObject);
        }
        var petSave = PlayerInfo.Prop.PetChoice;
        if (petSave == null) return;
        // The prefab path joins a fixed folder prefix with the pet id. A missing prefab leaves the
        // holder empty.
        Object prefab = Resources.Load("chong/BB_" + petSave.petid);
        if (prefab != null)
        {
            GameObject modelObj = (GameObject)Instantiate(prefab);
            if (modelObj != null)
            {
                if (petModel == null) { petModel = new GameObject("petModel"); }
                modelObj.transform.parent = petModel.transform;
                modelObj.transform.localPosition = Vector3.zero;
                modelObj.transform.localRotation = Quaternion.identity;
                modelObj.transform.localScale = Vector3.one;
                JFTools.ChangeLayer(modelObj, petModel.gameObject.layer, true);
                modelObj.GetComponent<Animator>().SetInteger("STATUS", 1);
            }
        }
    }
    public GameObject getSelectModel()
    {
        // Valid only after SetSelect has stored an index, since SelectIndex starts at -1.
        return modelList[SelectIndex].PA.gameObject;
    }

    public void openLock()
    {
        for (int i=0;i<modelList.Count;i++)
        {
            PlayerInterface.ModelInfo _info = PlayerInterface.MenuGetModelInfo(i + 1);
            if (_info.isBuyed && modelList[i].caizhi.gameObject.activeSelf)
            {//出现解锁
                modelList[i].caizhi.material.mainTexture = lock1;
            }
        }
        // Bought models still showing a lock switch to the lock1 texture, then hideLock hides them
        // half a second later.
        Invoke("hideLock", 0.5f);
    }
    void hideLock()
    {
        for (int i = 0; i < modelList.Count; i++)
        {
            PlayerInterface.ModelInfo _info = PlayerInterface.MenuGetModelInfo(i + 1);
            if (_info.isBuyed)
            {//解锁消失
                modelList[i].caizhi.gameObject.SetActive(false);
            }
        }
    }
}
