using UnityEngine;

public class OffsetScroller : MonoBehaviour
{
	public float scrollSpeed;
	private Vector2 savedOffset;
	public Renderer rend;

	void Start() //initialize backgroundtexture
	{
		rend = GetComponent<Renderer>();
		// The offset is saved because sharedMaterial changes the material asset shared by all
		// renderers using it.
		savedOffset = rend.sharedMaterial.GetTextureOffset("_MainTex");
	}

	void Update() //continuously change the material offset
	{ //texture is tiling, offset is decreasing in value with a tiling rate based on scrollspeed https://docs.unity3d.com/ScriptReference/Material-mainTextureOffset.html
		// Repeat keeps the offset in [0, 1). x and y are equal, so the texture scrolls diagonally.
		float x = Mathf.Repeat(Time.time * scrollSpeed, 1);
		float y = Mathf.Repeat(Time.time * scrollSpeed, 1);
		Vector2 offset = new Vector2(x, y);

		rend.sharedMaterial.SetTextureOffset("_MainTex", offset);
	}
	void OnDisable() //upon disable reset the offset to remove visible editing
	{
		// Puts back the saved offset so the material asset is left unchanged.
		rend.sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
	}
}
