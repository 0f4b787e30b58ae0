/*
 * Scene-persistent singleton that switches Unity's baked lightmaps between a day texture set and a
 * night texture set. ToDay and ToNight rebuild LightmapSettings.lightmaps as far lightmaps from
 * their array. Then, when a DGManager exists, they turn its non-null lamps off or on and set its
 * player light to white or dark blue.
 */
using UnityEngine;
using System;
using System.Linq;


public class LightMapManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so the latest instance to wake replaces any earlier one.
    /// </summary>
    public static LightMapManager lightmapManager;

    public Texture2D[] 白天烘培贴图;
    public Texture2D[] 黑夜烘培贴图;

    bool isNight = false;
    // Use this for initialization
    public void Awake() {
        lightmapManager = this;
        DontDestroyOnLoad(this);
    }
    public void ToDay() {
        isNight = false;
        Debug.LogWarning("To Day");
        int tl = 白天烘培贴图.Length;
        // One LightmapData per texture, so an empty array leaves no lightmaps.
        LightmapData[] newlightmaps = new LightmapData[tl];

        for (int k = 0; k < tl; k++) {
            newlightmaps[k] = new LightmapData();
            newlightmaps[k].lightmapFar = 白天烘培贴图[k];
        }

        LightmapSettings.lightmaps = newlightmaps;

        // The lightmaps are already swapped at this point; without a DGManager only the lamp and
        // light changes are skipped.
        if (!DGManager.manager) {
            return;
        }

        GameObject[] dengguangs = DGManager.manager.dengguangs;
        foreach (GameObject dengguang in from d in dengguangs where d != null select d) {
            dengguang.SetActive(false);
        }

        if (DGManager.manager.PlayerLight) {
            Debug.Log("Change Light 0");
            DGManager.manager.PlayerLight.color = new Color(1f, 1f, 1f);
        }
    }

    public void ToNight() {
        isNight = true;
        Debug.LogWarning("To Night");
        int tl = 黑夜烘培贴图.Length;
        LightmapData[] newlightmaps = new LightmapData[tl];

        for (int k = 0; k < tl; k++) {
            newlightmaps[k] = new LightmapData();
            newlightmaps[k].lightmapFar = 黑夜烘培贴图[k];
        }

        LightmapSettings.lightmaps = newlightmaps;

        if (!DGManager.manager) {
            return;
        }

        GameObject[] dengguangs = DGManager.manager.dengguangs;
        foreach (GameObject dengguang in from d in dengguangs where d != null select d) {
            dengguang.SetActive(true);
        }

        if (DGManager.manager.PlayerLight) {
            Debug.Log("Change Light 1" );
            DGManager.manager.PlayerLight.color = new Color(0f, 0f, .5f); 
        }
    }

    public bool IsNight() {
        return isNight;
    }

    public void RandomChange() {
        // Yields 0..999: values below 600 (60%) pick day, and the other 40% pick night.
        int ran = UnityEngine.Random.Range(0, 1000);
        if (ran < 600)
            ToDay();
        else
            ToNight();
    }
}
