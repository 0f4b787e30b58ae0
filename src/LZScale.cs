/*
 * Keeps a particle system's start size in step with world scale: LZScale_hong sets it to startsize
 * times lossyScale.x at start and on every frame, so a world x scale of 0.5 gives 0.85 by default.
 */
using UnityEngine;

public class LZScale : MonoBehaviour
{
    public ParticleSystem ps;
    protected virtual void Start()
    {

    }
    protected virtual void Update()
    {

    }



}


public class LZScale_hong : LZScale
{
    public float startsize = 1.7f;
    protected override void Start()
    {
        ps.startSize = startsize * transform.lossyScale.x;
        base.Start();
    }
    protected override void Update()
    {
        ps.startSize = startsize * transform.lossyScale.x;
        base.Update();
    }
}
