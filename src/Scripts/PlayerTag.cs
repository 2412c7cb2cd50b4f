using Unity.Collections;
using UnityEngine;

/// <summary>
/// Empty component; attaching it adds no behaviour.
/// </summary>
public class PlayerTag : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
