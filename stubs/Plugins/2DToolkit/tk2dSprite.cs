// Stand-in for 2D Toolkit's tk2dBaseSprite and tk2dSprite: the sprite's color and scale (nothing is drawn).
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
}

public class tk2dSprite : tk2dBaseSprite { }
