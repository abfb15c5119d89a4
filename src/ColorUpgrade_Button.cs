/*
 * Holds two UI behaviours for color upgrades. ColorBoxActive slides a panel between its up and
 * down positions, and scales it if a TweenScale is present, depending on whether a game is in
 * play. ColorUpgrade_Button shows one color's level, price, damage and cooldown, taken from
 * GameManager.PM and Battle_Action. Its price is stored in ObscuredPrefs under the object's name
 * plus "Price". Only UpgradePackBuyPriceUp both saves and redraws; the other price methods leave
 * the labels unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorBoxActive : MonoBehaviour {

	/// <summary>
	/// 스프라이트 액티브 트윈스크립트
	/// </summary>
	public TweenPosition _TweenPos;
	public Vector3 UpVec;
	public Vector3 DownVec;
	public Vector3 ScaleInvec;
	public Vector3 ScaleOutVec;

	void Awake () {
		_TweenPos = GetComponent<TweenPosition> ();
	}

	public void UpgradeToggle() {
		Vector3 vec = Vector3.zero;
		// Only the object named "ColorTrans" has its up position replaced: y is 150 when _isNoADS
		// is set and 100 otherwise.
		if (Singleton<GameManager>.Instance.SL._isNoADS) {
			vec = new Vector3 (0f, 150f, 0f);
		} else {
			vec = new Vector3 (0f, 100f, 0f);
		}
		if (transform.gameObject.name == "ColorTrans")
			UpVec = vec;
		
		// While playing, the panel moves from UpVec to DownVec, and otherwise the reverse. The
		// optional scale tween follows the same rule.
		_TweenPos.from = (Singleton<GameManager>.Instance.isPlay) ? UpVec : DownVec;
		_TweenPos.to = (Singleton<GameManager>.Instance.isPlay) ? DownVec : UpVec;

		_TweenPos.ResetToBeginning ();
		_TweenPos.enabled = true;

		if (gameObject.GetComponent<TweenScale> ()) {
			TweenScale _ts = gameObject.GetComponent<TweenScale> ();
			_ts.from = (Singleton<GameManager>.Instance.isPlay) ? ScaleInvec : ScaleOutVec;
			_ts.to = (Singleton<GameManager>.Instance.isPlay) ? ScaleOutVec : ScaleInvec;

			_ts.ResetToBeginning ();
			_ts.enabled = true;
		}
	}

	public void EndMove() {
	}
}

public class ColorUpgrade_Button : MonoBehaviour {

	public UILabel needCoin;
	public UILabel Lv;
	public UILabel name;

	public GameManager.BulletColor myColor;

	// 올라갈 정보
	public UILabel powerLabel;
	public UILabel timeLabel;

	// 설명
	public GameObject explain;

	// 이펙트 오브젝트
	public GameObject EffetObj;

	public ShakeEvent _shake;
	public GameObject _blind;

	public GetSorketAction getSA;

	int count;

	void Awake () {
		_shake = GetComponent<ShakeEvent> ();
	}

	public int _buyPrice = 10;

	public void buyPriceUp () {
		// Adds 100 per call without saving, so SavePrice must follow for the price to persist.
		_buyPrice += 100;
	}

	public void UpgradePackBuyPriceUp () {
		int money = 100;
		// Every pass sees the same level and adds its tier value, so levels 1–10 give 150, 11–20
		// give 250, 21–50 give 350 and 51 and up give 600. Level 0 or below keeps 100.
		for (int i = 0; i < 5; i ++) {
			if (Singleton<GameManager>.Instance.PM.Get_Level (myColor) >= 51) {
				money += 100;
			} else if (Singleton<GameManager>.Instance.PM.Get_Level (myColor) >= 41) {
				money += 50;
			} else if (Singleton<GameManager>.Instance.PM.Get_Level (myColor) >= 31) {
				money += 50;
			} else if (Singleton<GameManager>.Instance.PM.Get_Level (myColor) >= 21) {
				money += 50;
			} else if (Singleton<GameManager>.Instance.PM.Get_Level (myColor) >= 11) {
				money += 30;
			} else if (Singleton<GameManager>.Instance.PM.Get_Level (myColor) >= 1) {
				money += 10;
			}
		}
		_buyPrice = money;
		SavePrice ();
		viewUpdate ();
	}

	void Start () {
		viewUpdate ();
	}

	/// <summary>
	/// 업그레이드된 수치를 보여주는 뷰
	/// </summary>
	public void viewUpdate() {

		Lv.text = string.Format ("Lv.{0}", Singleton<GameManager>.Instance.PM.Get_Level(this.myColor).ToString());
		needCoin.text = string.Format ("{0}", GameManager.getCommaPrice (_buyPrice));

		powerLabel.text = Singleton<GameManager>.Instance.Battle_Action.GetDamage (myColor, 0).ToString ();
		name.color = Shared.GetColor (myColor);
		// The cooldown is shown with one decimal, so 6.96 appears as 7.0.
		timeLabel.text = Singleton<GameManager>.Instance.Battle_Action.ColorCoolTime (myColor).ToString ("F1");
    }

	/// <summary>
	/// 금액을 저장
	/// </summary>
	public void SavePrice() {
		string _key = string.Format("{0}Price", this.gameObject.name);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(_key, _buyPrice);
	}

	/// <summary>
	/// 저장된 금액을 있으면 불러옴.. 없으면 그대로 둠..
	/// </summary>
	public void LoadPrice() {
		string _key = string.Format("{0}Price", this.gameObject.name);
		// With no stored key, _buyPrice keeps its current value, which is 10 from the initializer
		// unless something has changed it.
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(_key)) {
			//save된 코스트
			this._buyPrice = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(_key);
		}
	}

	/// <summary>
	/// 금액 저장된걸 지우고 초기화
	/// </summary>
	public void DeletePrice() {
		string _key = string.Format("{0}Price", this.gameObject.name);
		// The price is reset to 100 only when a stored key existed.
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(_key)) {
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteKey(_key);
			this._buyPrice = 100;
		}
	}

	public void GetSorketUpgrade(int SorketLv) {
		// Any exception here, such as one from an unassigned getSA, is swallowed. Activating the
		// popup runs GetSorketAction's OnEnable, which plays its tweens.
		try {
			getSA.Value.text = string.Format ("% {0}", SorketLv.ToString());
			getSA.gameObject.SetActive (true);
		} catch {}
	}
}
