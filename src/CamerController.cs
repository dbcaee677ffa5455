using UnityEngine;

/// <summary>
/// Keeps the camera locked horizontally on the hero at a fixed height.
/// </summary>
public class CamerController : MonoBehaviour
{

    private GameObject player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("TOKO");
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 PlayerPos = player.transform.position;
        // Only x follows the hero; y is pinned at 1.0 and z is kept so the camera stays in front
        // of the scene.
        transform.position = new Vector3(PlayerPos.x, 1.0f, transform.position.z);
    }
}
