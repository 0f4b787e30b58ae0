/*
 * Only holds a UITexture reference for other code; no behaviour.
 */
using UnityEngine;

public class SkillDesc : MonoBehaviour {
	public UITexture skillDesc;
}
