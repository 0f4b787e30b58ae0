using UnityEngine;

/// <summary>
/// 灯光: the scene's lamps and the player light that LightMapManager switches between day and
/// night.
/// </summary>
public class DGManager : MonoBehaviour {
	public static DGManager manager;

	public GameObject[] dengguangs;
	public Light PlayerLight;

	void Awake() {
		manager = this;
	}
}
