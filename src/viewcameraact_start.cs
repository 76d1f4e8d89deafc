/*
 * Sets up the view camera's side of play. It loops eight music tracks from Resources/sound on this
 * object, with the idle track playing, and finds the indoor, outdoor and item cameras by tag.
 * indoorbool swaps the idle camera and the rain. LateUpdate shakes the camera while
 * shake_intensity is positive. nextcinema steps the intro's struggle, and lastscene loads level 1.
 */
using UnityEngine;
using System.Collections;

//
//  view camera object control : start, indoor / outdoor, the intro's cinema
//
public partial class viewcameraact : MonoBehaviour
{
	public GameObject introstruggle;	// the intro's struggle (title scene)
	int cinemanumber;
	public virtual void Start ()
	{
		ww = Screen.width;
		hh = Screen.height;
		movaudio = audioinit("bgm_move");
		blocaudio = audioinit("bgm_bloc");
		rainaudio = audioinit("bgm_rain");
		tryaudio = audioinit("bgm_try");
		muteaudio = audioinit("bgm_mute");
		doomaudio = audioinit("bgm_doom");
		idleaudio = audioinit("bgm_idle");
		struggleaudio = audioinit("bgm_struggle");
		oldaudio = idleaudio;
		oldaudio.Play();
		indoorcam = GameObject.FindGameObjectWithTag("indoorcam");
		outdoorcam = GameObject.FindGameObjectWithTag("outdoorcam");
		getitemcam = GameObject.FindGameObjectWithTag("getitemcam");
		idlecamera = outdoorcam;
	}

	/// <summary>
	/// Each call adds a new AudioSource component to this object, so calling it twice with one name
	/// gives two sources.
	/// </summary>
	AudioSource audioinit ( string namae )
	{
		AudioSource source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		source.clip = (AudioClip)Resources.Load("sound/" + namae, typeof(AudioClip));
		source.loop = true;
		return source;
	}

	//	indoor : idle camera and rain
	public virtual void indoorbool ( bool indoor )
	{
		GameObject oldidle = idlecamera;
		if (indoor)
		{
			idlecamera = indoorcam;
			rainaudio.Stop();
		}else{
			idlecamera = outdoorcam;
			rainaudio.Play();
		}
		// The target follows the new idle camera only if it was unset or was following the old
		// one, so a camera chosen elsewhere stays the target.
		if (targetcamera == null || targetcamera == oldidle)
		{
			targetcamera = idlecamera;
		}
	}

	//	shake : about the origin while the intensity lasts
	public virtual void LateUpdate ()
	{
		if (shake_intensity > 0)
		{
			float s = shake_intensity;
			transform.position = originPosition + new Vector3(Random.Range(-s, s), Random.Range(-s, s), Random.Range(-s, s));
			transform.rotation = new Quaternion(originRotation.x + Random.Range(-s, s) * 0.2f, originRotation.y + Random.Range(-s, s) * 0.2f,
				originRotation.z + Random.Range(-s, s) * 0.2f, originRotation.w + Random.Range(-s, s) * 0.2f);
			// The shake decays linearly: an intensity of 0.3 with a decay of 0.01 shakes for 30
			// frames.
			shake_intensity -= shake_decay;
		}
	}

	//	intro : the struggle's tutorial, then its fade
	public virtual void nextcinema ( )
	{
		cinemanumber += 1;
		// cinemanumber starts at 0, so the first call shows the tutorial and every later call
		// sends fadein.
		if (cinemanumber == 1)
		{
			introstruggle.SendMessage("tutoappear");
		}else{
			introstruggle.SendMessage("fadein");
		}
	}

	/// <summary>
	/// This runs only when started as a coroutine; it loads scene 1 two seconds after it starts.
	/// </summary>
	public virtual IEnumerator lastscene ( )
	{
		yield return new WaitForSeconds(2);
		Application.LoadLevel(1);
	}
}
