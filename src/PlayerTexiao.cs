using UnityEngine;

public class PlayerTexiao : MonoBehaviour {

    public PlayerController player = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (player && player.PlayerModel)
        {
            // Each frame this copies the world position, rotation and world scale of the model's
            // Bip001 child.
            Transform fa = player.PlayerModel.transform.FindChild("Bip001");
            transform.position = fa.position;
            transform.rotation = fa.rotation;
            transform.localScale = fa.lossyScale;
        }
	}
}
