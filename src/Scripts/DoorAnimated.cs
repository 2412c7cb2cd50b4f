/*
 * Opens or closes a door through the Animator's "Open" bool, which is fetched once in Awake;
 * DoorTrigger calls these methods.
 */
using UnityEngine;

public class DoorAnimated : MonoBehaviour
{
    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

   public void OpenDoor()
    {
        animator.SetBool("Open", true);
    }

   public void CloseDoor()
    {
        animator.SetBool("Open", false);

    }
}
