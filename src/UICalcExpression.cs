using UnityEngine;
using System.Globalization;

/// <summary>
/// Lays a widget out by an arithmetic expression of the UI root's width w, such as "w*0.5-20": the
/// result is its width (scale x), or its local x with isPositionX. EquipTableWeaponCell stretches
/// its background and places its two ends so.
/// </summary>
public class UICalcExpression : MonoBehaviour {
	public string expression = "w";
	public bool isPositionX;

	void Start(){
		float w = NGUITools.GetRoot(gameObject).GetComponent<UIRoot>().GetFixedWidth();
		string formula = expression.Replace("w", w.ToString(CultureInfo.InvariantCulture));
		float value = System.Convert.ToSingle(new System.Data.DataTable().Compute(formula, ""), CultureInfo.InvariantCulture);
		if(isPositionX){
			transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z);
		}else{
			transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);
		}
	}
}
