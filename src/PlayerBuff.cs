using UnityEngine;

// Player自身のバフを管理するクラス
// PlayerControllerが負担に感じそうな処理をなるべくこっちに分けたい
public class PlayerBuff : MonoBehaviour
{
    // jumpCountupの効果時間
    private const int kItemJumpTurnMax = 3;
    // jumpCountup残り時間
    private int itemJumpTurn;

    // jumpCountup中のジャンプの最大回数
    private const int itemJumpCountLimit = 3;

    // Start is called before the first frame update
    void Start()
    {
        // 残りのターン数を0に初期化
        itemJumpTurn = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Picking up another item resets the count to the maximum rather than adding to it.
        if (collision.gameObject.CompareTag("jumpCountup"))
        {
            // ジャンプ力アップを3回獲得
            itemJumpTurn = kItemJumpTurnMax;
        }
    }

    // 3を返すとジャンプ力アップ状態
    // 2を返すとアップしていない
    public int PlayerItemJump()
    {
        // Returns 3 while the pickup effect lasts, otherwise 2, and each call spends one of the
        // remaining uses.
        int count = 2;
        if (itemJumpTurn > 0)
        {
            // itemJumpTurnが0より多いなら値を3にして
            // itemJumpTurnを1減らして置く
            count = itemJumpCountLimit;
            // Decrements even when the caller only asks, so querying it counts as using a turn.
            itemJumpTurn--;
        }
        else
        {
            // そうじゃなかったら2
            count = 2;
        }
        return count;
    }
}
