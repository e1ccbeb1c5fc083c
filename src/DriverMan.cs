/*
 * Plays a driver animation that follows the sign of the "Horizontal" input axis: a right turn
 * above zero, a left turn below zero and idle at exactly zero.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class DriverMan : MonoBehaviour
{
    private Animator animator;
    void Start()
    {
        animator = GetComponent<Animator>();
    }
    void Update()
    {
        if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
        {

            // Checking the current state on layer 0 first stops the crossfade from restarting
            // every frame while input is held.
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnRight"))
            {
                // The 0.1 is a normalized transition length, a tenth of the state.
                animator.CrossFade("DriveTurnRight", 0.1f);
            }
        }
        if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnLeft"))
            {
                animator.CrossFade("DriveTurnLeft", 0.1f);
            }
        }
        if (CrossPlatformInputManager.GetAxis("Horizontal") == 0)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("IdleDrive"))
            {
                animator.CrossFade("IdleDrive", 0.1f);
            }
        }


      
        
            oldAxis = CrossPlatformInputManager.GetAxis("Horizontal");
    }
    private float oldAxis;
}
