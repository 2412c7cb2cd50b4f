/*
 * Scrolls four menu backgrounds at a constant velocity every physics step. Each one is teleported
 * to a restart position once it passes a left x-limit, which makes the scroll loop. Escape also
 * opens and closes an in-game menu while connected in any role. Opening it hides the speed slider
 * and shows NetworkManagerUI's disconnect button. escMenu records whether that menu is open.
 */
using UnityEngine;

public class MenuBehaviourScript : MonoBehaviour
{

    [SerializeField] private Rigidbody2D backGround1;
    [SerializeField] private Rigidbody2D backGround2;
    [SerializeField] private Rigidbody2D backGround3;
    [SerializeField] private Rigidbody2D backGround4;
    [SerializeField] private GameObject backGround1B;
    [SerializeField] private GameObject backGround2B;
    [SerializeField] private GameObject backGround3B;
    [SerializeField] private GameObject backGround4B;
    [SerializeField] private GameObject playerSpeedSlider;
    [SerializeField] private int xPos = -50;
    [SerializeField] private int yPos;
    [SerializeField] int overSeconds= 1;
    [SerializeField] private float xConstraint = -800.0001f;
    [SerializeField] private float newXB = 5200;
    [SerializeField] private float newYB = -10550;
    [HideInInspector] public bool escMenu = false;
    [SerializeField] private NetworkManagerUI NetworkManagerUI;
    Vector2 movementDirection;
    // Start is called before the first frame update
    void Start()
    {

    }

  /// <summary>
  /// Velocity is (xDistance, yDistance) / seconds; with the defaults, (-50, 0) / 1 moves 50 units
  /// per second left. seconds must be nonzero.
  /// </summary>
  void MenuMover(GameObject background, Rigidbody2D backgroundBody, float xDistance, float yDistance, int seconds, float constraintX, float newX, float newY)
    {
        movementDirection = new Vector2(xDistance, yDistance);
        backgroundBody.velocity = movementDirection / seconds;
        // This tests the Rigidbody's x but moves the GameObject's transform. With the defaults, a
        // background that drops below -800.0001 jumps to (5200, -10550).
        if (backgroundBody.position.x < constraintX)
        {
            background.transform.position = new Vector3(newX, newY, 0);
        } 
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        MenuMover(backGround1B, backGround1, xPos, yPos, overSeconds, xConstraint, newXB, newYB);
        MenuMover(backGround2B, backGround2, xPos, yPos, overSeconds, xConstraint, newXB, newYB);
        MenuMover(backGround3B, backGround3, xPos, yPos, overSeconds, xConstraint, newXB, newYB);
        MenuMover(backGround4B, backGround4, xPos, yPos, overSeconds, xConstraint, newXB, newYB);
    }

    private void Update()
    {
        // While not connected, this does nothing; NetworkManagerUI.Update handles Escape instead.
        if (Input.GetKeyDown(KeyCode.Escape) && escMenu == false)
        {
            if (NetworkManagerUI.isConnectedClient == true || NetworkManagerUI.isConnectedHost == true || NetworkManagerUI.isConnectedServer == true)
            {
                playerSpeedSlider.SetActive(false);
                escMenu = true;
                NetworkManagerUI.dissconnectB.SetActive(true);
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && escMenu == true && NetworkManagerUI.isConnectedServer == true)
        {
            escMenu = false;
            NetworkManagerUI.dissconnectB.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && escMenu == true)
        {
            // Clients and hosts closing the menu get the speed slider back.
            if (NetworkManagerUI.isConnectedClient == true || NetworkManagerUI.isConnectedHost == true)
            {
                if (NetworkManagerUI.isConnectedServer == false)
                {
                    playerSpeedSlider.SetActive(true);
                    escMenu = false;
                    NetworkManagerUI.dissconnectB.SetActive(false);
                }

            }
        }
    }
}
