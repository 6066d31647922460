/// <summary>
/// Holds weapon and shop configuration as plain data: weapons with arrays of WeaponProperty,
/// several kinds of shop item, payment offers and fail-recommend entries. BaseCommodity mirrors its
/// price fields into two Resource objects, so setting cash, gold, unlockCash or unlockGold writes
/// both the private field and the matching Resource. Nothing here loads or checks the data; it only
/// holds what is assigned.
/// </summary>
public class WeaponConfiguration
{
    public class BaseCommodity
    {
        //unlock    
        public int unlockLevel = 0;
        //price
        public Resource resource;
        /// <summary>
        /// resource and unLockResource start null and must be assigned before the price setters are
        /// used, because each setter writes through to them.
        /// </summary>
        public Resource unLockResource;
        /// <summary>
        /// The getters return these backing fields, not the Resource values, so a direct edit to a
        /// Resource is not seen through the properties.
        /// </summary>
        private int _cash;
        private int _gold;
        private int _unlockCash;
        private int _unlockGold;

        public int cash
        {
            get
            {
                return _cash;
            }
            set
            {
                // The field is assigned before the Resource write, so a null resource throws only
                // after _cash has already changed.
                _cash = value;
                resource.cash = _cash;
            }
        }
        public int gold
        {
            get
            {
                return _gold;
            }
            set
            {
                _gold = value;
                resource.gold = _gold;
            }
        }
        public int unlockCash
        {
            get
            {
                return _unlockCash;
            }
            set
            {
                // Unlock prices go to unLockResource, kept apart from the purchase price held in
                // resource.
                _unlockCash = value;
                unLockResource.cash = _unlockCash;
            }
        }
        public int unlockGold
        {
            get
            {
                return _unlockGold;
            }
            set
            {
                _unlockGold = value;
                unLockResource.gold = _unlockGold;
            }
        }
    }

    //weapon    
    public class WeaponProperty : BaseCommodity
    {
        public int damage = 0;
        public double fireRate = 0;
        public double reloadRate = 0;
        public int ammo = 0;
        public double acc = 0;

        /// <summary>
        /// The R-prefixed values are separate doubles stored next to the raw stats; nothing here
        /// derives one from the other.
        /// </summary>
        public double Rdamage = 0;
        public double RfireRate = 0;
        public double RreloadRate = 0;
        public double Rammo = 0;
        public double Racc = 0;
    }

    public class Weapon
    {
        public string id;
        public string name;
        public string showName;
        public string description;
        public int pricePerClip;
        public int buyClipCount;
        public string feature;
        /// <summary>
        /// Each WeaponProperty carries its own stats plus price and unlock data inherited from
        /// BaseCommodity.
        /// </summary>
        public WeaponProperty[] property;
    }

    //shopItem    
    public class ShopItem : BaseCommodity
    {
        public string name; // to find altas
        public string altasName; // to find altas name
        public string description;
        public string id;
    }

    /// <summary>
    /// Every shop item type below derives from ShopItem and so inherits both price pairs and the
    /// Resource mirroring.
    /// </summary>
    public class BulletProof : ShopItem
    {
        public int hp = 0;
    }

    public class Glove : ShopItem {
        public double increaseCash = 0.0f;
    }

    public class GoldenClip : ShopItem { }
    public class GoldenBullet : ShopItem { }
    public class NormalGrenade : ShopItem
    {
        public int damage = 0;
        public double range = 0.0;
    }
    public class HighGrenade : ShopItem
    {
        public int damage = 0;
        public double range = 0.0;
    }

    public class BurnGrenade : ShopItem
    {
        public int damage = 0;
        public double range = 0.0;
    }

    public class HealthRecover : ShopItem
    {
        public int health;
    }

    public class TimeFreeze : ShopItem
    {
        public double duration;
    }

    public class HeadLargen : ShopItem {
        public double duration;
    }

    public class ZombieAttractTarget : ShopItem {
        public int hp = 0;
    }

    public class Payment : ShopItem
    {
        public int dollar;
        public double cutOffRate = 0.0;
        public string sku;
        public bool isHot = false;
        public int buffUp = 0;
        /// <summary>
        /// Has no initializer, so it stays false unless it is set.
        /// </summary>
        public bool isAvailable;
    }

    public Weapon[] weapons;
    public BulletProof[] bulletProofs;
    public Glove[] gloves;
    /// <summary>
    /// Single items are held as one object each, while weapons, bulletProofs, gloves and the
    /// payment lists are arrays.
    /// </summary>
    public GoldenClip goldenClip;
    public GoldenBullet goldenBullet;
    public NormalGrenade normalGrenade;
    public HighGrenade highGrenade;
    public BurnGrenade burnGrenade;
    public HealthRecover healthRecover;
    public TimeFreeze timeFreeze;
    public HeadLargen headLargen;
    public ZombieAttractTarget zombieAttractTarget;

    public Payment[] payments;
    public Payment[] specialOffPayments;

    public class FailRecommendItem
    {
        public string name;
        public string description;
        public ShopItem item;
        public bool isItem; // weapon or item
    }
    public FailRecommendItem[] failRecommendItems;

    public WeaponConfiguration()
    {
    }
}
