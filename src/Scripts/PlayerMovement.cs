/*
 * Moves the owning player top-down, with a stamina-limited sprint. Update reads the input axes,
 * rotates the sprite toward the pressed direction and sets the Rigidbody velocity. Left Shift
 * switches ssm between 1 and sprintSpeedMultiplier. FixedUpdate drains stamina while sprinting,
 * refills it otherwise and caps it at staminaCapacity. It also reloads sprintSpeedMultiplier from
 * the HUD slider, which Start finds by the name "Slider".
 */
using Unity.Netcode;
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : NetworkBehaviour
{

    [SerializeField]
    private int movementSpeed= 200;
    private float sprintSpeedMultiplierRound;
    [SerializeField]
    private float sprintSpeedMultiplier = 1.5f;
    [SerializeField]
    private float ssm = 1f;
    [SerializeField]
    private float stamina = 10;
    [SerializeField]
    private float staminaCapacity = 10;
    private bool sprinting;
    [SerializeField]
    private float staminaRegen = 1f;
    private Rigidbody2D rb;
    Vector2 movementDirection;
    private float inputHorizontal;
    private float inputVertical;
    [SerializeField]
    private GameObject sSprite;
    [SerializeField]
    private GameObject hudSlider;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Debug.Log(OwnerClientId);
        // Only the local player replaces hudSlider with the scene object named "Slider"; other
        // instances keep the Inspector reference.
        if (!IsLocalPlayer) { return; }
        {
            hudSlider = GameObject.Find("Slider");
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!IsOwner) { return; }

        movementDirection = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        inputHorizontal = Input.GetAxis("Horizontal");
        inputVertical = Input.GetAxis("Vertical");
        // Horizontal input wins over vertical, so diagonal input faces sideways, and with no input
        // the last rotation is kept.
        if (inputHorizontal < 0)
        {
            sSprite.transform.localRotation = Quaternion.Euler(0, 0, 90);

        }

        else if (inputHorizontal > 0)
        {
            sSprite.transform.localRotation = Quaternion.Euler(0, 0, -90);

        }

        else if (inputVertical < 0)
        {
            sSprite.transform.localRotation = Quaternion.Euler(0, 0, 180);

        }

        else if (inputVertical > 0)
        {
            sSprite.transform.localRotation = Quaternion.Euler(0, 0, 0);

        }
        // Example with full right input, no sprint, and Unity's default fixedDeltaTime of 0.02: 1
        // * 200 * 1 * 0.02 = 4 units per second, or 6 with ssm at 1.5. ssm changes below take
        // effect on the next frame.
        rb.velocity = (movementDirection * movementSpeed*ssm) * Time.fixedDeltaTime;
        // A sprint starts only on the frame Shift is pressed and stamina is at least 1. It ends
        // when Shift is released or stamina falls below 0.
        if(Input.GetKeyDown(KeyCode.LeftShift)==true&&stamina>=1)
        {
            ssm = sprintSpeedMultiplier;
            sprinting= true;

        }
        else if(Input.GetKeyUp(KeyCode.LeftShift)== true|stamina<0)
        {
            ssm=1;
            sprinting= false;
        }

    }

    private void FixedUpdate()
    {
        if(sprinting==true)
        {
            // Drains ssm units per second; at 1.5, a full 10 lasts about 6.7 seconds.
            stamina -= ssm * Time.deltaTime;

        }
        else if(sprinting==false && stamina <= staminaCapacity)
        {
            // At a regen of 1 per second, stamina goes from 0 to 10 in 10 seconds.
            stamina = stamina+ Time.deltaTime * staminaRegen;
        }
        if(stamina >= staminaCapacity)
        {
            stamina = staminaCapacity;
        }

        // The slider overrides the Inspector multiplier on every physics step, but a sprint
        // already running keeps its ssm until Shift is pressed again.
        sprintSpeedMultiplierRound = hudSlider.GetComponent<Slider>().value;
        sprintSpeedMultiplier = hudSlider.GetComponent<Slider>().value;
        // The short cast truncates toward zero, so 1.7 becomes 1.
        sprintSpeedMultiplierRound = (short)sprintSpeedMultiplier;
    }

}
