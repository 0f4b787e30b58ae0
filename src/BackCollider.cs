/*
 * Moves the object back to its parent's origin every frame by zeroing its local position.
 */
using UnityEngine;

public class BackCollider : MonoBehaviour {

    void Update () {
        transform.localPosition = Vector3.zero;
	}
	
}
