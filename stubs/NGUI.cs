// Stand-in for NGUI's label and sprite widgets: they hold what the screen would show.
using UnityEngine;

public class UILabel : Component
{
	public string text = "";
}

public class UISprite : Component
{
	public string spriteName;
}
