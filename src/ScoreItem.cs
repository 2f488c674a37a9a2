/*
 * When the player touches the item, it sends okaneRyou to the GameController's GetScore and
 * GetMoney. The item is destroyed whatever touched it.
 */
using UnityEngine;

public class ScoreItem : MonoBehaviour {
	
	// スコアに足す点数を保存しておく
	public int okaneRyou;

	public void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			// ゲームコントローラーのGetScoreメソッドを呼び出して引数にItemの点数を渡す
			GameObject.FindWithTag ("GameController").SendMessage ("GetScore", okaneRyou);
			GameObject.FindWithTag ("GameController").SendMessage ("GetMoney", okaneRyou);
		}
		
		// 自身を破壊する
		Destroy (gameObject);
	}
}
