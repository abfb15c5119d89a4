/*
 * Drives a pop-up picker of color options. ColorGrid positions its ChoiseColor options and the
 * create and cure buttons, marks options as unavailable or as the cure target, and resets them
 * when hidden. Each ChoiseColor reads its isSelect_Suc flag when enabled, showing its blind and
 * blocking taps when the flag is set, and clears the flag again when disabled. ColorGrid also
 * shows a blind over the create button when GameManager's money is below the create cost.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChoiseColor : MonoBehaviour {

	public GameManager.BulletColor myColor;
	UISprite _sprite;
	public UISprite _childSprite;
	public UISprite blind;

	BoxCollider _col;
	TweenScale _ts;

	public bool isSelect_Suc;

	void Awake() {
		_sprite = GetComponent<UISprite> ();
		_col = GetComponent<BoxCollider> ();
		_ts = GetComponent<TweenScale> ();
	}

	void Start () {
	}

	/// <summary>
	/// Each time it is enabled, a flagged option gets its blind shown and its collider turned off.
	/// The flag must therefore be set before the option is enabled.
	/// </summary>
	void OnEnable () {
		_ts.ResetToBeginning ();
		_ts.enabled = true;
		if (isSelect_Suc) {
			blind.gameObject.SetActive (true);
			_col.enabled = false;
		}
	}

	void OnDisable () {
		// Only an option that is still flagged gets its collider back and its blind hidden here.
		if (isSelect_Suc) {
			blind.gameObject.SetActive (false);
			isSelect_Suc = false;
			_col.enabled = true;
		}
	}
}

public class ColorGrid : MonoBehaviour {

	public GameObject _background;

	public GameObject CreateObj;
	public GameObject CureObj;

	//구매 불가 창
	public GameObject CreateBlind;
	public GameObject CureBlind;

	public UILabel money_Label;
	public UILabel cure_Label;

	public TweenScale _ts;
	AudioSource _audio;

	public bool isSelect;

	public List<ChoiseColor> Colors = new List<ChoiseColor>();

	/// <summary>
	/// 맥스 색상 체크
	/// </summary>
	/// <param name="ColorList">Color list.</param>
	public void MaxColorCheck(List<GameManager.BulletColor> ColorList) {
		// Offed All
		for (int i = 0; i < Colors.Count; i ++) {
			if (Colors [i].blind.gameObject.activeSelf) {
				Colors [i].blind.gameObject.SetActive (false);
				Colors [i].isSelect_Suc = false;
			}
		}
		// Marking sets only the blind and the flag. The collider follows in ChoiseColor.OnEnable,
		// so an option that is already enabled stays tappable until it is enabled again.
		for (int i = 0; i < ColorList.Count; i ++) {
			//MaxColor On
			ColorOff (ColorList [i]);
		}
	}

	/// <summary>
	/// Every option whose color matches is blinded, so duplicate colors in Colors are all covered.
	/// </summary>
	void ColorOff (GameManager.BulletColor color) {
		for (int i = 0; i < Colors.Count; i ++) {
			if (Colors [i].myColor == color) {
				Colors [i].blind.gameObject.SetActive (true);
				Colors [i].isSelect_Suc = true;
			}
		}
	}

	void Awake () {
		_audio = GetComponent<AudioSource> ();
	}

	void OnEnable() {
		_background.transform.position = Vector3.zero;

		_ts.ResetToBeginning ();
		_ts.enabled = true;

		// Local z is kept at −0.5 or lower, and a value already below that is left alone.
		if (transform.localPosition.z > -0.5f) {
			Vector3 pos = transform.localPosition;
			pos.z = -0.5f;
			transform.localPosition = pos;
		}

		// When creating is unaffordable, the create button shakes and its blind is shown;
		// otherwise the blind is hidden.
		if (Singleton<GameManager>.Instance.money < Singleton<GameManager>.Instance.PM.GetCreateNeedMoney ()) {
			ShakeEvent sE = CreateObj.GetComponent<ShakeEvent> ();
			sE.ShakeCamera (0.3f, 2f, 1f);

			CreateBlind.SetActive (true);
		} else {
			CreateBlind.SetActive (false);
		}
    }

	void OnDisable() {
		// Restores each option's own icon and size from Shared and clears every flag, undoing
		// ColorIconSetting.
		for (int i = 0; i < Colors.Count; i++) {
			Colors [i]._childSprite.spriteName = Shared.GetColorSpriteName (Colors [i].myColor);
			Vector2 size = Shared.GetColorSpriteSize (Colors [i].myColor);
			Colors [i]._childSprite.width = (int)size.x;
			Colors [i]._childSprite.height = (int)size.y;
			Colors [i].isSelect_Suc = false;
		}
    }

	/// <summary>
	/// 정화 아이콘 설정
	/// </summary>
	/// <param name="color">Color.</param>
	public void ColorIconSetting (GameManager.BulletColor color) {
		// The matching color shows the 78 × 78 cure icon and is flagged. Every other option gets
		// its own icon back and loses its flag.
		for (int i = 0; i < Colors.Count; i ++) {
			Colors [i].isSelect_Suc = false;
			if (Colors [i].myColor == color) {
				Colors [i]._childSprite.spriteName = "cureIcon";
				Colors [i]._childSprite.width = 78;
				Colors [i]._childSprite.height = 78;
				Colors [i].isSelect_Suc = true;
			} else {
				Colors [i]._childSprite.spriteName = Shared.GetColorSpriteName (Colors [i].myColor);
				Vector2 size = Shared.GetColorSpriteSize (Colors [i].myColor);
				Colors [i]._childSprite.width = (int)size.x;
				Colors [i]._childSprite.height = (int)size.y;
				Colors [i].isSelect_Suc = false;
			}
		}
	}

	/// <summary>
	/// 6방향 격자 위치
	/// </summary>
	/// <param name="Dir">Dir.</param>
	public void ColorNodePos(Vector3 Dir) {
		// Colors needs at least four entries; entries 0–3 take the right, left, up and down
		// offsets. For a left or right Dir, the create and cure buttons sit 110 units toward the
		// opposite side. For up and down they sit at y −120 and +120. A Dir matching none of the
		// five cases leaves all six objects at the local origin.
		Vector3 right = Vector3.zero;
		Vector3 left = Vector3.zero;
		Vector3 up = Vector3.zero;
		Vector3 down = Vector3.zero;
		Vector3 create = Vector3.zero;
		Vector3 cure = Vector3.zero;

		if (Dir == Vector3.right) {
			right.y = 80;
			left.y = -80;
			up.x = 80;
			down.x = -80;
			create.x = -110;
			create.y = -80;
			cure.x = -110;
			cure.y = 80;
		} else if (Dir == Vector3.down) {
			right.y = 80;
			left.y = -80;
			up.x = -80;
			up.y = 45;
			down.x = -80;
			down.y = -45;
			cure.x = -110;
			cure.y = 120;
			create.x = -110;
			create.y = -120;
		} else if (Dir == Vector3.left) {
			right.y = 80;
			left.y = -80;
			up.x = 80;
			down.x = -80;
			create.x = 110;
			create.y = -80;
			cure.x = 110;
			cure.y = 80;
		} else if (Dir == Vector3.up) {
			right.y = 80;
			left.y = -80;
			up.x = 80;
			up.y = 45;
			down.x = 80;
			down.y = -45;
			create.x = 110;
			create.y = -120;
			cure.x = 110;
			cure.y = 120;
		} else if (Dir == Vector3.zero) {
			right.y = 80;
			left.y = -80;
			up.x = 80f;
			down.x = -80f;
			create.x = 110;
			create.y = -85;
			cure.x = -110;
			cure.y = -85;
		}

		Colors[0].transform.localPosition = right;
		Colors[1].transform.localPosition = left;
		Colors[2].transform.localPosition = up;
		Colors[3].transform.localPosition = down;

		CreateObj.transform.localPosition = create;
		CureObj.transform.localPosition = cure;
	}
}
