/*
 * Makes a tappable character jump once. OnBoku disables its collider, plays "jump" and sets
 * isanima. Further OnBoku calls are ignored until BokuAnimaEnd plays "wait" again and turns the
 * collider and the flag back.
 */
using UnityEngine;
using DG.Tweening;
using Tween = DG.Tweening;

public class TitleBoku : MonoBehaviour {

    public Animator boku;
    private bool isanima;

    public void OnBoku() {
        if (!isanima) {
            boku.GetComponent<Collider>().enabled = false;
            boku.Play("jump");
            isanima = true;
        }
    }

    public void BokuAnimaEnd() {
        boku.Play("wait");
        boku.GetComponent<Collider>().enabled = true;
        isanima = false;
    }
}
