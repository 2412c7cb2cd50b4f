/*
 * Applies DoorTrigger's decision chain to one vent. When Ventlock and AirDoorlock are both off,
 * someone being near powers the vent. Otherwise Ventlock with OverRide, and then AirDoorlock with
 * AirOverRide, force it on or off. toggle1 holds the last state, so proximity changes send one
 * call each, while the lock branches resend every frame.
 */
using UnityEngine;

public class VentTrigger : MonoBehaviour
{
    [SerializeField] private VentBehaviourScript Vent;
    [HideInInspector] public bool toggle1;
    bool isNear;
    [SerializeField] public bool Ventlock;
    [SerializeField] public bool OverRide;
    [HideInInspector] public bool AirDoorlock;
    [HideInInspector] public bool AirOverRide;


    void Update()
    {
        // With both locks off and toggle1 already matching isNear, no branch runs and the vent is
        // left alone.
        if (toggle1 == true && isNear == false && Ventlock == false && AirDoorlock == false)
        {
            Vent.VentOff();
            toggle1 = false;
        }
        else if (toggle1 == false && isNear == true && Ventlock == false && AirDoorlock == false)
        {
            Vent.VentOn();
            toggle1 = true;
        }
        else if (OverRide == false && Ventlock == true)
        {
            Vent.VentOff();
            toggle1 = false;
        }
        else if (OverRide == true && Ventlock == true)
        {
            Vent.VentOn();
            toggle1 = true;
        }
        else if (AirOverRide == false && AirDoorlock == true)
        {
            Vent.VentOff();
            toggle1 = false;
        }
        else if (AirOverRide == true && AirDoorlock == true)
        {
            Vent.VentOn();
            toggle1 = true;
        }
    }

    /// <summary>
    /// Any collider entering or leaving the trigger changes isNear.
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
