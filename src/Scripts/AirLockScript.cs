using System.Threading.Tasks;
using UnityEngine;

public class AirLockScript : MonoBehaviour
{
    int milliseconds = 1000;
    public DoorTrigger DoorA;
    public DoorTrigger DoorB;
    public GameObject CycleAirLock;
    // Start is called before the first frame update
    void Start()
    {
    }
    // Update is called once per frame
    async void Update()
    {
        // F locks both doors for two seconds; the await returns control to Unity, so frames keep
        // running meanwhile.
        if(Input.GetKeyDown(KeyCode.F)==true)
        {
            DoorA.AirDoorlock = DoorB.AirDoorlock = true;
            await Task.Delay(milliseconds * 2);
            DoorA.AirDoorlock = DoorB.AirDoorlock = false;
        }
    }
}
