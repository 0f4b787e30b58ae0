using UnityEngine;

public class StartMenuLightMap : MonoBehaviour {

	public Material sky_01;
	public Material sky_night;

	// Use this for initialization
	void Start () {
		// The lightmap is changed before IsNight is read, so the skybox matches it.
		LightMapManager.lightmapManager.RandomChange ();
		RenderSettings.skybox = LightMapManager.lightmapManager.IsNight()?sky_night:sky_01 ;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
