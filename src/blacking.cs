/*
 * Fades the ghost's child renderers to black over blacktime seconds each time the component is
 * enabled, then switches itself off; struggle puts back the colors saved at the first fade.
 */
using UnityEngine;

//위기 탈출 후 귀신을 어둡게 사라지게 한다(strugglefigure가 켬)
[System.Serializable]
public class blacking : MonoBehaviour
{
	public float blacktime = 1.5f;
	/// <summary>
	/// Fraction of the fade done, from 0 to 1, reset on every enable.
	/// </summary>
	private float blackprogress;
	private Component[] blackrenderers;
	private Color[] colororigin;

	public virtual void OnEnable()
	{
		blackprogress = 0;
	}

	public virtual void Update()
	{
		if(blackrenderers == null){
			// Renderers and their starting _Color are gathered once, on the first Update, before
			// any darkening here, and are reused by later fades and by struggle.
			blackrenderers = GetComponentsInChildren(typeof(Renderer));
			colororigin = new Color[blackrenderers.Length];
			for(int i = 0; i < blackrenderers.Length; i++) colororigin[i] = ((Renderer)blackrenderers[i]).material.GetColor("_Color");
		}
		// Example: blacktime 1.5 and a 0.5 s frame add 1/3, so each channel becomes 2/3 of its
		// original; alpha is left as it was.
		blackprogress = Mathf.Clamp01(blackprogress + Time.deltaTime / blacktime);
		for(int i = 0; i < blackrenderers.Length; i++){
			Color dark = colororigin[i];
			dark.r *= 1 - blackprogress;
			dark.g *= 1 - blackprogress;
			dark.b *= 1 - blackprogress;
			((Renderer)blackrenderers[i]).material.SetColor("_Color", dark);
		}
		// Disabling stops Update until the next enable.
		if(blackprogress >= 1) enabled = false;
	}

	public virtual void struggle(string takedir) //다음 위기에서는 원래 색으로
	{
		for(int i = 0; blackrenderers != null && i < blackrenderers.Length; i++) ((Renderer)blackrenderers[i]).material.SetColor("_Color", colororigin[i]);
	}
}
