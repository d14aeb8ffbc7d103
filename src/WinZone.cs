/*
 * Reports a win to GameManager when a collider on the Player layer, resolved once at start,
 * enters.
 */
using UnityEngine;
public class WinZone : MonoBehaviour {
    private int playerLayer;
    void Start () {
        playerLayer = LayerMask.NameToLayer("Player");
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.layer != playerLayer) return;
        Debug.Log("Player Won!");
        GameManager.PlayerWon();
    }
}
