/*
 * Each frame, sets this object's x position, its x scale, or both, as a weighted sum of the UI
 * root's fixed width, an anchor's x scale and fixed-space x, and a constant. Start looks up the
 * root, and Update picks the calculation by type, doing width before position when both are set.
 */
using UnityEngine;

public class FixUIMatrix : MonoBehaviour {
  public enum TYPE {PositionX, Width, Both};

  public TYPE type;
  public float XWidthRate;
  public float XAnchorWidthRate;
  public float XAnchorPositionRate;
  public float XDelta;
  public float WWidthRate;
  public float WAnchorWidthRate;
  public float WAnchorPositionRate;
  public float WPositionX;
  public float WDelta;

  public Transform anchor;
  public UIRoot root;

  private void calculatorWW () {
    float rootWidth = 0;
    float anchorW = 0;
    float anchorPos = 0;
    float CurPos = 0;
    if(root != null) {
      rootWidth = root.GetFixedWidth();
      CurPos = root.GetFixedPosition(transform.position).x;
    }
    if(anchor != null && root != null) {
      anchorW = anchor.localScale.x;
      anchorPos = root.GetFixedPosition(anchor.position).x;
    }
    // Without a root or anchor those terms stay 0, so only the rest count; e.g. WWidthRate 0.25
    // with root width 800 and WDelta 10 gives a width of 210.
    float newW = WWidthRate * rootWidth + WAnchorWidthRate * anchorW  + WAnchorPositionRate * anchorPos + WPositionX * CurPos + WDelta;
    Vector3 scale = transform.localScale;
    scale.x = newW;
    transform.localScale = scale;
  }

  private void calculatorXX () {
    float rootWidth = 0;
    float anchorW = 0;
    float anchorPos = 0;
    if(root != null) {
      rootWidth = root.GetFixedWidth();
    }
    if(anchor != null && root != null) {
      anchorW = anchor.localScale.x;
      anchorPos = root.GetFixedPosition(anchor.position).x;
    }
    // The result is in the root's fixed coordinate space; e.g. XWidthRate 0.5, root width 800 and
    // XDelta -10 give x = 390.
    float newX = XWidthRate * rootWidth + XAnchorWidthRate * anchorW + XAnchorPositionRate * anchorPos + XDelta;
    Vector3 position = root.GetFixedPosition(transform.position);
    position.x = newX;
    // Only x is replaced, and y and z keep their fixed-space values before the position is
    // converted back to world space.
    transform.position = root.GetOriginalPosition(position);
  }

  void Start () {
    root = NGUITools.GetRoot(gameObject).GetComponent<UIRoot>();
  }
	
  // Update is called once per frame
  void Update () {
    if(type == TYPE.PositionX) {
      calculatorXX();
    }
    if(type == TYPE.Width) {
      calculatorWW();
    }
    if(type == TYPE.Both) {
      calculatorWW();
      calculatorXX();
    }
  }
}
