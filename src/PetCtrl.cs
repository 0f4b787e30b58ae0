/*
 * Spawns up to three pets around the player, starting with the saved pet choice at Start. AddPet
 * loads a model or creates a cube, attaches a PetFollow so the pet orbits the player, queues the
 * pet's buff on the player's BuffCtrl and recalculates player props.
 */
using System.Collections.Generic;
using UnityEngine;
public class PetCtrl : MonoBehaviour
{
    public struct PLS
    {
        public PetSaveStruct pss;
        public GameObject go;
    }
    public PlayerController Player;
    List<PLS> pets = new List<PLS>();

    // Use this for initialization
    void Start()
    {
        if (PlayerInfo.Prop.PetChoice != null)
        {
            AddPet(PlayerInfo.Prop.PetChoice);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    public bool AddPet(PetSaveStruct pet)
    {
        if (pet.petConfig == null)
        {
            return false;
        }
        // The check is Count > 2, so the list can reach three pets before AddPet refuses.
        if (pets.Count > 2)
        {
            return false;
        }
        PLS one = new PLS();
        one.pss = pet;
        // Looks under Resources for a prefab named chong/BB_ followed by the pet id; without one,
        // a primitive cube is created instead.
        Object petModel = Resources.Load("chong/BB_" + one.pss.petid);
        if (petModel != null)
        {
            one.go = (GameObject)Instantiate(petModel);
        }
        else
        {
            one.go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        }
        one.go.transform.parent = Player.transform;
        PetFollow pf = one.go.AddComponent<PetFollow>();
        pf.Player = Player;
        pf.Offset = 1f;
        // Only the second pet sits on the left, half a turn from the others. These fields are set
        // after AddComponent but before PetFollow.Start, which Unity runs later.
        pf.AtLeft = pets.Count == 1;
        JFTools.ChangeLayer(one.go, 16, true);
        
        // Queued, so the buff exists only after the next BuffLifeUpdate.
        Player.buffctrl.AddBuff(one.pss.petConfig.AddBuff);

        pets.Add(one);
        Player.PlayerCalcProps();
        return true;
    }
    /// <summary>
    /// A new array of the save entries, in the order the pets were added.
    /// </summary>
    public PetSaveStruct[] PetArray
    {
        get
        {
            List<PetSaveStruct> plist = new List<PetSaveStruct>();
            for (int i = 0; i < pets.Count; i++)
            {
                plist.Add(pets[i].pss);
            }
            return plist.ToArray();
        }
    }
    public GameObject MainPet
    {
        get
        {
            if (pets.Count > 0)
            {
                return pets[0].go;
            }
            return null;
        }
    }
}
