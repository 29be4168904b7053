/*
 * Spins the object about its parent's up vector by speed degrees each frame, not scaled by time.
 * Speed restarts at defaultSpeed on every enable and drops by delta per frame down to minSpeed.
 * With 50, 0.05 and 1, reaching the floor takes 980 frames.
 */
using UnityEngine;

public class CustomPunchRotator : MonoBehaviour 
{
    private float speed = 10;
    public float minSpeed = 1;
    public float defaultSpeed = 50;
    public float delta = 0.05f;

    // Use this for initialization
    void OnEnable () 
    {
        this.speed = this.defaultSpeed;
    }
    
    // Update is called once per frame
    void Update () 
    {
        this.transform.Rotate(this.transform.parent.up, this.speed);
        this.speed -= this.delta;

        if (this.speed <= this.minSpeed)
        {
            this.speed = this.minSpeed;
        }
    }
}
