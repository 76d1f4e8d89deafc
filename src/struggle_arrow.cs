using UnityEngine;

//게임용 화살표 위기극복: 인트로의 struggle_intro에서 연출 부분만 다름
[System.Serializable]
public class struggle_arrow : struggle_intro
{
	/// <summary>
	/// Skips the tutorial overlay and starts the arrow run directly.
	/// </summary>
	public override void tutoappear() //놓치면 튜토리얼 없이 바로 다음 판
	{
		StartCoroutine(arrowgo());
	}

	public override void strugglesuccess() //성공시 매니저에게 지금 체력으로 위기 탈출
	{
		transform.parent.SendMessage("struggleoff", transform.parent.gameObject.GetComponent<gamemanager>().myhp);
	}
}
