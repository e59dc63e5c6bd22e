using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the runner: constant forward push, speed cap, brake, double jump and the hazard and goal
/// checks.
/// </summary>
public class PlayerController : MonoBehaviour
{
    // Rigidbodyを格納する用の変数
    private Rigidbody2D rigid;
    // 少しずつ進む定数
    private Vector2 defSpeed;
    // ジャンプ力
    private Vector2 jumpPower;
    // プレイヤーを右に進める力
    private Vector2 addSpeed;
    // スペースを押している間プレイヤーが減速する力
    private Vector2 stopSpeed;

    //プレイヤーが移動する実際のスピード
    private float playerSpeed;
    // プレイヤー最大速度
    private const float kPlayerMaxSpeed = 120f;

    // ジャンプの最大回数
    private const int kJumpCountLimit = 2;
    //ジャンプした回数をカウントする変数
    private int jumpCount;

    // プレイヤーのバフに関する
    private PlayerBuff buff;

    // Start is called before the first frame update
    void Start()
    {
        // The forward push and right-click boost are equal, so holding the right button doubles
        // forward force.
        defSpeed = new Vector2(0.2f, 0);
        jumpPower = new Vector2(0, 24f);
        addSpeed = new Vector2(0.2f, 0);
        // The brake outweighs the forward push, so holding Space makes net force negative and can
        // reverse motion.
        stopSpeed = new Vector2(-0.9f, 0);
        playerSpeed = 0;

        jumpCount = 0;
        // Rigidbody2Dを取得
        rigid = gameObject.GetComponent<Rigidbody2D>();
        buff = GetComponent<PlayerBuff>();
    }

    /// <summary>
    /// The steady forces and the speed cap run once a physics step, so their total per second does
    /// not depend on frame rate.
    /// </summary>
    void FixedUpdate()
    {

        // プレイヤーに速度を加える(スタート位置から進んでいく処理)
        rigid.AddForce(defSpeed);


        //プレイヤー自体の速度
        playerSpeed = Mathf.Sqrt(Mathf.Pow(rigid.velocity.x, 2));
        // playerSpeedが設定値の120より大きいとき
        if (playerSpeed > kPlayerMaxSpeed)
        {
            // 120で固定
            rigid.velocity = new Vector2(rigid.velocity.x / (playerSpeed / kPlayerMaxSpeed), rigid.velocity.y);
        }

        // 減速用処理
        // スペースを押している間
        if (Input.GetKey(KeyCode.Space))
        {
            // playerの速度を減らす
            rigid.AddForce(stopSpeed);
            // コンソールに減速中と表示する
            Debug.Log("stop");
        }

        // 右クリックを押している間
        if (Input.GetMouseButton(1))
        {
            // プレイヤーを加速させる
            rigid.AddForce(addSpeed);
        }

    }

    // クリックのように1フレームだけの入力はこっち
    void Update()
    {

        // ボタンが押したとき(クリック、タッチ)
        if (Input.GetMouseButtonDown(0))
        {
            // ジャンプ回数が制限未満なら
            if (jumpCount < buff.PlayerItemJump())
            {
                // ジャンプする
                rigid.AddForce(jumpPower);
                // ジャンプ回数をカウントする
                jumpCount++;

            }
        }

    }

    /// <summary>
    /// Only Floor contact refills jumps; touching walls or other objects while airborne does not.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // 接触した相手のタグがFloor(床)なら
        if (collision.gameObject.CompareTag("Floor"))
        {
            // ジャンプの回数を初期化
            jumpCount = 0;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // 接触した相手にEnemyタグが付けられているなら
        if (collision.gameObject.CompareTag("Enemy"))
        {
            // ゲームを終了する
            Application.Quit();
        }

        // 接触した相手にGimmickタグが付けられているなら
        if (collision.gameObject.CompareTag("Gimmick"))
        {
            // ゲームオーバー
            SceneManager.LoadScene("GameOverScene");
        }

        // プレイヤーがゴール地点にいるとき
        if (collision.gameObject.CompareTag("Goal"))
        {
            // Loading a new scene ends this run, so later checks in this call have no lasting
            // effect.
            SceneManager.LoadScene("ResultScene");
        }
    }
}
