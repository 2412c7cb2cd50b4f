/*
 * Drives each player's camera. On network spawn, only the owning client keeps its camera holder
 * active. Each frame the camera follows the player 11 units back on z. The mouse wheel zooms the
 * orthographic size in steps of 1, and the OrthoSize counter keeps it between 1 and 10.
 */
using Unity.Netcode;
using UnityEngine;

public class CameraScript : NetworkBehaviour
{
    [SerializeField] private Transform playerTransformLocation;
    [SerializeField] private Transform cameraTransformLocation;
    [SerializeField] private bool CameraPlayerFollow = true;
    public GameObject cameraHolder;
    /// <summary>
    /// This counter mirrors the camera's orthographicSize, so the camera must start at size 5 for
    /// the 1 to 10 bounds to match.
    /// </summary>
    private int OrthoSize = 5;
    [SerializeField] private bool ZoomIn=  true;
    [SerializeField] private bool ZoomOut= true;

    public override void OnNetworkSpawn()
    {
        // Remote copies of the player keep their camera disabled, so each client renders only
        // through its own camera.
        cameraHolder.SetActive(IsOwner);
        base.OnNetworkSpawn();
        Debug.Log("Successfull Set Camera Owner");
    }
    // Update is called once per frame
    void Update()
    {
        if (CameraPlayerFollow == true)
        {
            cameraTransformLocation.transform.localPosition = playerTransformLocation.transform.localPosition + (Vector3.back * 11);
            //camera transform position equals player transform position. With z axis being pushed by -11 for camera angle
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0f && ZoomIn == true)
        {
            // Example: from 5, four wheel-up steps reach 1, and further wheel-up input is ignored.
            if(OrthoSize > 1)
            {
            GetComponent<Camera>().orthographicSize--;
            OrthoSize--;
            }
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0f && ZoomOut == true )
        {
            if(OrthoSize < 10)
            {
            GetComponent<Camera>().orthographicSize++;
            OrthoSize++;
        }
        }
    }
}
