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
            Transform bone = player.PlayerModel.transform.FindChild("Bip001");
            transform.position = bone.position;
            transform.rotation = bone.rotation;
            transform.localScale = bone.lossyScale;
        }
	}
}
