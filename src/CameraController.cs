using UnityEngine;

public class CameraController : MonoBehaviour
{
    private GameObject player;
    private Transform playerTransform;
    // Start is called before the first frame update
    void Start()
    {
        // プレイヤーのオブジェクトを検索
        player = GameObject.Find("Player");
        // プレイヤーオブジェクトのTransformを取得
        playerTransform = player.transform;
    }

    void FixedUpdate()
    {
        // Runs in FixedUpdate so the follow matches physics steps; z is kept from the camera so
        // the view does not sit at the player's depth.
        transform.position = new Vector3(playerTransform.position.x,playerTransform.position.y,transform.position.z);
    }
}
