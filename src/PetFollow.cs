/*
 * Circles a pet horizontally around the player at angelPerSec degrees per second. The radius is
 * Offset times the player model's x scale, and the pet copies that scale.
 */
using UnityEngine;

public class PetFollow : MonoBehaviour
{

    public PlayerController Player;
    public float angelPerSec = 120;
    public float Offset = 1.0f;
    /// <summary>
    /// Flips the radius sign, placing the pet opposite one with the other value.
    /// </summary>
    public bool AtLeft = true;
    float angel = 0;

    // Use this for initialization
    void Start()
    {
        UpdatePosition();
    }

    // Update is called once per frame
    void Update()
    {
        UpdatePosition();
    }

    void UpdatePosition()
    {
        if (!Player || !Player.PlayerModel)
        {
            return;
        }
        // At 120 degrees per second a lap takes 3 seconds; the angle is wrapped back below 360.
        angel += angelPerSec * Time.deltaTime;
        if(angel>360)
        {
            angel -= 360;
        }
        transform.position = Player.transform.position + (AtLeft ? -1 : 1) * Offset * Player.PlayerModel.transform.localScale.x * (Quaternion.Euler(0f, angel, 0f) * Vector3.forward);
        transform.localScale = Player.PlayerModel.transform.localScale;
        transform.rotation = Quaternion.Euler(Quaternion.LookRotation((transform.position - Player.transform.position).normalized).eulerAngles + new Vector3(0, 90, 0));
    }
}
