// Stand-in for the NGUI interface kit: UISprite keeps the name of the atlas sprite it shows.
public class UISprite : UIWidget
{
	public string spriteName = "";
}
