/*
 * Pet buff that, on creation, adds one extra pet picked at random from the saved pets whose petid
 * differs from the chosen pet's. With fewer than two saved pets, or none that differs, nothing is
 * added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Buff_Pet_406 : Buff {

    public Buff_Pet_406() {
    }

    public override Buff CreateBuff() {
        return new Buff_Pet_406();
    }

    public override void OnCreate() {
        if (PlayerInfo.Prop.petList.Count > 1) {
            List<PetSaveStruct> list = new List<PetSaveStruct>();
            foreach (KeyValuePair<Guid, PetSaveStruct> pair in PlayerInfo.Prop.petList) {
                if (pair.Value.petid != PlayerInfo.Prop.PetChoice.petid) {
                    list.Add(pair.Value);
                }
            }
            if (list.Count > 0) {
                ownergo.petctrl.AddPet(list[UnityEngine.Random.Range(0, list.Count)]);
            }
        }
        base.OnCreate();
    }
}
