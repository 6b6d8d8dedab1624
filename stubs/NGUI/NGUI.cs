// Stand-in for the NGUI interface library: the widgets and tweens the scripts use, as plain
// MonoBehaviours holding their values. Nothing is drawn; taps come from the host (SendMessage OnClick).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public Effect effectStyle = Effect.Outline;

	/// <summary>Size of the printed text: a fixed advance per character, one line height a line.</summary>
	public Vector2 printedSize
	{
		get
		{
			int longest = 0;
			string[] lines = (text ?? "").Split('\n');
			foreach (string line in lines) longest = System.Math.Max(longest, line.Length);
			return new Vector2(longest * 20f, lines.Length * 20f);
		}
	}
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

/// <summary>While enabled, moves its object to target, then disables itself. Like NGUI's, it ignores
/// the time scale, so a panel still springs in while the game is paused.</summary>
public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		Vector3 from = transform.localPosition;
		Vector3 to = Vector3.Lerp(from, target, strength * Engine.FrameTime);
		transform.localPosition = (to - target).sqrMagnitude < 0.01f ? target : to;
		if (transform.localPosition == target) enabled = false;
	}
}

public class UITweener : MonoBehaviour
{
	public float factor;

	public void ResetToBeginning() { factor = 0f; }
}

public class TweenPosition : UITweener { }

public class TweenAlpha : UITweener { }
