// Stand-in for 2D Toolkit (tk2d): sprites whose names map to ids, a sprite animator, text meshes,
// UI buttons that the host clicks, and the camera's resolution override. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	static readonly List<string> names = new List<string> ();
	public int spriteId = -1;

	public int GetSpriteIdByName (string name)
	{
		if (!names.Contains (name)) {
			names.Add (name);
		}
		return names.IndexOf (name);
	}

	public void SetSprite (string name)
	{
		spriteId = GetSpriteIdByName (name);
	}

	/// <summary>The name of the sprite shown, read back from its id.</summary>
	public string spriteName {
		get { return spriteId >= 0 && spriteId < names.Count ? names [spriteId] : ""; }
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	/// <summary>The part of the sprite shown, in fractions of its size.</summary>
	public Rect ClipRect;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>The clip last played.</summary>
	public string clipName = "";

	public void Play (string name)
	{
		clipName = name;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	public void Commit ()
	{
		// No mesh to rebuild: the text is read as it is.
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnClick;

	/// <summary>A click from the host: it reaches the handlers only while the item is enabled and active.</summary>
	public void Click ()
	{
		if (enabled && gameObject.activeInHierarchy && OnClick != null) {
			OnClick ();
		}
	}
}

public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode
	{
		None,
		FitWidth,
		FitHeight
	}

	public AutoScaleMode autoScaleMode;
}

public class tk2dCamera : MonoBehaviour
{
	public tk2dCameraResolutionOverride[] resolutionOverride = { new tk2dCameraResolutionOverride () };
}
