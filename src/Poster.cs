using UnityEngine;
using System.Collections;

/// <summary>
/// One poster place in the room; its index is its place in Cont.posters.
/// </summary>
[System.Serializable]
public class Poster : MonoBehaviour
{
	public int imageNum = -1;
	bool placing;
	
	public void SetTexture (Texture t)
	{
		Renderer r = GetComponent<Renderer>();
		r.enabled = t != null;
		r.material.SetTexture("_MainTex", t);
	}
	
	public void Enabled (bool v)
	{
		placing = v;
	}
	
	public void OnMouseDown ()
	{
		Cont c = Cont.use;
		if(placing)
		{
			SetTexture(c.shopComputer.item[1].item[c.cPoster].tex);
			imageNum = c.cPoster;
			c.PosterClick(System.Array.IndexOf(c.posters, this));
		}
		else if(imageNum != -1 && c.guiStat)
			c.Posters(imageNum, true);
	}
	
	public void OtherClick ()
	{
		Cont c = Cont.use;
		if(imageNum == c.cPoster)
		{
			// Back to the saved poster of this place, or to none when that is the one being placed.
			imageNum = c.data.posters[System.Array.IndexOf(c.posters, this)] - 1;
			if(imageNum == c.cPoster)
				imageNum = -1;
			SetTexture(imageNum == -1 ? null : c.shopComputer.item[1].item[imageNum].tex);
		}
	}
}
