using UnityEngine;

public class GetSorketAction : MonoBehaviour {

	/// <summary>
	/// 보여줄 값
	/// </summary>
	public UILabel Value;

	/// <summary>
	/// 트윈 알파
	/// </summary>
	public TweenAlpha _ta;
	/// <summary>
	/// 트윈 로테이션
	/// </summary>
	public TweenRotation _tr;
	/// <summary>
	/// 트윈 스케일
	/// </summary>
	public TweenScale _ts;
	/// <summary>
	/// 트윈 포지션
	/// </summary>
	public TweenPosition _tp;

	void OnEnable() {


		// The fade waits 1.5 seconds, while rotation, scale and position start at once.
		_ta.from = 1f;
		_ta.to = 0f;
		_ta.delay = 1.5f;

		_tr.from = Vector3.zero;

		_tr.to = new Vector3(0f, 0f, 35f);

		_ts.from = new Vector3(0.5f, 0.5f, 0f);
		_ts.to = new Vector3 (1f, 1f, 1f);

		_tp.from = new Vector3(0f, -50f, 0f);
		_tp.to = new Vector3 (0f, -20, 0f);

		_ta.ResetToBeginning ();
		_ta.enabled = true;
		_tr.ResetToBeginning ();
		_tr.enabled = true;
		_ts.ResetToBeginning ();
		_ts.enabled = true;
		_tp.ResetToBeginning ();
		_tp.enabled = true;

		// Hides the popup once the fade has run, so the next upgrade plays it again.
		Invoke ("ActionOff", _ta.delay + _ta.duration);
	}

	public void ActionOff() {
		gameObject.SetActive (false);
	}
}
