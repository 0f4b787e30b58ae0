/*
 * Plays a set of particle systems after a delay: PlayPS starts a coroutine that waits waitSeconds,
 * then plays each one.
 */
using System.Collections;
using UnityEngine;

public class PlayParticle : MonoBehaviour
{
    public ParticleSystem[] PS;
    public float waitSeconds=0.5f;

    // Use this for initialization
    void Start ( )
    {
        if (PS == null || PS.Length == 0)
        {
            // With nothing assigned, every particle system on this object and its children is
            // used.
            PS = this.gameObject.GetComponentsInChildren<ParticleSystem>();
        }
    }
    
    public void PlayPS()
    {
		StartCoroutine(PlayAfterWait());
       
    }

    IEnumerator PlayAfterWait()
    {
        yield return new WaitForSeconds(waitSeconds);
        for (int i = 0; i < PS.Length; i++)
        {
            PS[i].Play();
        }
    }
}
