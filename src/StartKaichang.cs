/*
 * Shows the Animators one at a time over background audio. Next advances only after the current
 * animation has finished; after the last one it stops the audio and sets HasRunedGame.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartKaichang : MonoBehaviour {
    public List<Animator> Animators = new List<Animator>();
    public AudioSource BGAS;

    private int state;
    void Awake()
    {

    }
	void Start () {
        state = 0;
        Animators[state].gameObject.SetActive(true);
        BGAS.Play();
	}
	void Update () {
	}

    public void Next()
    {
        if (!isAnimatorPlaying())
        {

            Debug.Log("开场 Next " + state);
            Animators[state].gameObject.SetActive(false);
            if (state < Animators.Count - 1)
            {
                state ++;
                Animators[state].gameObject.SetActive(true);
            }
            else
            {
                BGAS.Stop();
                PlayerInfo.Prop.HasRunedGame = true;
            }
        }
    }

    bool isAnimatorPlaying()
    {
        // Clamping means looping times above 1 count as finished; Start needs at least one
        // Animator.
        float anim_time = Mathf.Clamp01(Animators[state].GetCurrentAnimatorStateInfo(0).normalizedTime);
        return anim_time < 1;
    }
}
