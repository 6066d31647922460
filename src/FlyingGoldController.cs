/*
 * Shows a floating gold-change label that rises 60 local units over the given time, fades its
 * label and sprite during the last third, and then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class FlyingGoldController : MonoBehaviour {
  public UILabel label;
  public UISprite sprite;
  public bool debug;
  private IEnumerator dismissDelay(float time, float duration) {
    yield return new WaitForSeconds(time);
    TweenAlpha.Begin(sprite.gameObject, duration, 0);
    TweenAlpha.Begin(label.gameObject, duration, 0);
  }
  // Use this for initialization
  void Start () {
    
  }

  public void startAnim (int gold, float time) {
    label.text = "+" + gold.ToString();
    iTween.MoveTo(gameObject, iTween.Hash(
      "position", gameObject.transform.localPosition + new Vector3(0, 60),
      "time", time,
      "islocal", true));
    // For time 1.5 the fade waits 1 second and runs 0.5 seconds, ending with the move, and
    // destruction follows 0.1 seconds later.
    StartCoroutine(dismissDelay(time / 3 * 2, time / 3));
    Destroy(gameObject, time + 0.1f);
  }

  public void startNegativeAnim (int gold, float time) {
    label.text = "-" + gold.ToString();
    iTween.MoveTo(gameObject, iTween.Hash(
      "position", gameObject.transform.localPosition + new Vector3(0, 60),
      "time", time,
      "islocal", true));
    StartCoroutine(dismissDelay(time / 3 * 2, time / 3));
    Destroy(gameObject, time + 0.1f);
  }

  // Update is called once per frame
  void Update () {
    // Setting debug in the Inspector plays one +20 test over 1 second, then clears the flag so it
    // runs once.
    if(debug) {
      startAnim(20, 1);
      debug = false;
    }
  }
}
