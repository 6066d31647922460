/*
 * Popup for the special offer purchase. A lazily found singleton is cached by Start and cleared in
 * OnDestroy. updateData loads the offer payment and sprite. A successful payment records a fixed
 * sku, refreshes the top bar and destroys the popup.
 */
using UnityEngine;

public class SpecialOffPopupController : MonoBehaviour
{
private const string BILLING_ID_OFF_GIFT = "com.lianyun.gf.off";

    public UISprite sprite;

    public UILabel timeLabel;

    public GameEntry gameEntry;

    private WeaponConfiguration.Payment payment;

    private static SpecialOffPopupController _instance;
    /// <summary>
    /// Returns the cached instance, falling back to a scene search when none is cached; the result
    /// is null if no popup exists.
    /// </summary>
    public static SpecialOffPopupController GetInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType(typeof(SpecialOffPopupController)) as SpecialOffPopupController;
        }
        return _instance;
    }
    public void OnBuy()
    {
    }

    public void OnPaymentSuccess(string billingIdStr,string data)
    {
        //购买物品的下标
        int payIndex = -1;

        // payIndex feeds only the log line below; whatever the billing id, the same fixed sku is
        // recorded.
        if (billingIdStr.Equals(BILLING_ID_OFF_GIFT))
        {
            payIndex = 7;
        }

        GameSetting.GetInstance().OnPaySuccess("sc_zas_s_1");
        gameEntry.topBarLogic.updateUserInfo();
        // Destroying the popup triggers OnDestroy, which clears the cached instance.
        Object.Destroy(this.gameObject);

        Debug.Log("On billing success : " + payIndex);
    }

    public void OnClose()
    {
        Object.Destroy(this.gameObject);
    }

    void Start()
    {
        _instance = this;
        
    }

    void OnDestroy()
    {
        _instance = null;
    }
    void Update()
    {

    }

    public void updateData()
    {
        // i is fixed at 0, so this loads the first special offer payment and sets sprite "1"; if
        // the payment list is empty, it logs an error instead.
        int i = 0;
        if (i < GameSetting.GetInstance().weaponConfiguration.specialOffPayments.Length)
        {
            payment = GameSetting.GetInstance().weaponConfiguration.specialOffPayments[i];

            if (i == 0)
            {
                sprite.spriteName = "1";
            }
            else
            {
                sprite.spriteName = "2";
            }
        }
        else
        {
            Debug.LogError("specialOffPayments index error:" + i);
        }

    }
}
