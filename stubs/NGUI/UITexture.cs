// Stand-in for the NGUI interface kit: UITexture, a widget that draws a whole texture (its alpha is UIWidget's).
public class UITexture : UIWidget
{
}
