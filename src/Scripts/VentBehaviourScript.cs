/*
 * Powers a vent's animation on or off through the Animator's "PoweredAnimation" bool; VentTrigger
 * calls these methods.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class VentBehaviourScript : MonoBehaviour
{
    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void VentOn()
    {
        animator.SetBool("PoweredAnimation", true);
    }

    public void VentOff()
    {
        animator.SetBool("PoweredAnimation", false);

    }
}
