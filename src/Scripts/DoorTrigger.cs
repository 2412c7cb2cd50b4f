/*
 * Opens and closes a pair of doors each frame from player proximity and two lock levels. The
 * trigger callbacks set isNear. Update opens both doors when someone is near and both locks are
 * off, and closes them again when they leave. Otherwise, Doorlock with OverRide, and then
 * AirDoorlock with AirOverRide, force the doors shut or open. toggle1 holds the last commanded
 * state, so proximity commands are sent once per change. The lock branches resend their command
 * every frame.
 */
using System.Threading.Tasks;
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{
    [SerializeField] private DoorAnimated door;
    [SerializeField] private DoorAnimated door2;
    [HideInInspector] public bool toggle1;
    bool isNear;
    [SerializeField] public bool Doorlock;
    [SerializeField] public bool OverRide;
    [HideInInspector] public bool AirDoorlock;
    [HideInInspector] public bool AirOverRide;


    async void Start()
    {
        // Doors stay shut, unless OverRide is set, for the first 1000 ms; after that, any Doorlock
        // value from the Inspector is replaced by false.
        Doorlock = true;
        await Task.Delay(1000);
        Doorlock = false;
    }



    void Update()
    {
        // Branch order sets priority: Doorlock is tested before AirDoorlock. Example: with
        // Doorlock, OverRide and AirDoorlock all true, the doors open.
        if (toggle1 == true && isNear == false && Doorlock == false && AirDoorlock == false)
        {
            door.CloseDoor();
            door2.CloseDoor();
            toggle1= false;
        }
        else if (toggle1 == false && isNear == true && Doorlock == false && AirDoorlock == false)
        {
            door.OpenDoor();
            door2.OpenDoor();
            toggle1= true;
        }
        else if (OverRide == false && Doorlock == true)
        {
            door.CloseDoor();
            door2.CloseDoor();
            toggle1 = false;
        }
        else if (OverRide == true && Doorlock == true)
        {
            door.OpenDoor();
            door2.OpenDoor();
            toggle1 = true;
        }
        else if (AirOverRide == false && AirDoorlock == true)
        {
            door.CloseDoor();
            door2.CloseDoor();
            toggle1 = false;
        }
        else if (AirOverRide == true && AirDoorlock == true)
        {
            door.OpenDoor();
            door2.OpenDoor();
            toggle1 = true;
        }
    }

/// <summary>
/// Any collider counts, so when two overlap and one leaves, isNear becomes false.
/// </summary>
void OnTriggerEnter2D(Collider2D collision)
    {
        isNear = true;
    }
 void OnTriggerExit2D(Collider2D collision)
    {
        isNear = false;
    }
}
