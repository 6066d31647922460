/// <summary>
/// An amount of the two currencies: gold (bought with money) and cash (earned in play).
/// </summary>
public struct Resource {
	public int gold;
	public int cash;
	
	public Resource(int gold,int cash){
		this.gold=gold;
		this.cash=cash;
	}
	
	public static Resource operator +(Resource a,Resource b){
		return new Resource(a.gold+b.gold,a.cash+b.cash);
	}
	
	public static Resource operator -(Resource a,Resource b){
		return new Resource(a.gold-b.gold,a.cash-b.cash);
	}
	
	public static Resource operator *(Resource a,int n){
		return new Resource(a.gold*n,a.cash*n);
	}
	
	/// <summary>
	/// True when have lacks either currency to pay cost.
	/// </summary>
	public static bool IsLess(Resource have,Resource cost){
		return have.gold<cost.gold||have.cash<cost.cash;
	}
}
