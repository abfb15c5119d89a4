/*
 * Computes battle numbers and spawns skill effects: damage and cooldown per color from the upgrade
 * levels in GameManager.PM and the socket bonus in GameManager.SL, combo damage, enemy HP and
 * count per wave, and facing angles. AttackType is the dispatch point. It maps a skill name and
 * color to one or two S_ spawn calls, and each call takes an object from GameManager.pool_bundle,
 * places it and starts its Skill component. Yellow works differently: the enemy is hit directly
 * through GetAttack, and S_Yellow only shows the lightning and plays its sound. The methods read
 * every tuning value from the GameManager singleton at call time and keep no state between calls.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class BattleAction : MonoBehaviour {

	public GameObject _Explosion;
	public Transform _TopLayer;
	public GameObject _Lightning;
	public GameObject _Straight;

	public int OneMoreChangeCount;

	GameManager.BulletColor nerfColor;


	/// <summary>
	/// Damage is base + (level − 1) × step, so level 1 gives the bare base: red 70, yellow 20,
	/// green 50, blue 30. The socket percentage from SL is then added, truncated to int. Example:
	/// red at level 5 gives 67 + 15 = 82, and a socket value of 10 adds (int)8.2 = 8, returning 90.
	/// </summary>
	public int GetDamage(GameManager.BulletColor color, int levelCount) {
		int colorSum = 0;
		int redStep = 3;
		int yellowStep = 1;
		int greenStep = 2;
		int blueStep = 3;
		switch(color) {
		case GameManager.BulletColor.red:
			colorSum += 70 - redStep + Singleton<GameManager>.Instance.PM.red_lv * redStep;
			break;
		case GameManager.BulletColor.yellow:
			colorSum += 20 - yellowStep + Singleton<GameManager>.Instance.PM.yellow_lv * yellowStep;
			break;
		case GameManager.BulletColor.green:
			colorSum += 50 - greenStep + Singleton<GameManager>.Instance.PM.green_lv * greenStep;
			break;
		case GameManager.BulletColor.blue:
			colorSum += 30 - blueStep + Singleton<GameManager>.Instance.PM.blue_lv * blueStep;
			break;
		}

		float sorketLv = Singleton<GameManager>.Instance.SL.SorketLv(color);
		sorketLv = (colorSum * (sorketLv * 0.01f));
		colorSum += (int)sorketLv;

		// A result of zero or less is raised to 10. This includes a color outside the four cases,
		// which never leaves 0.
		if (colorSum <= 0)
			colorSum = 10;
		return colorSum;
	}

	/// <summary>
	/// The cut is half the level, integer-divided, taken as hundredths. Red at level 9 gives 9 / 2
	/// = 4, so 7 − 0.04 = 6.96. Yellow loses an extra 0.01, so it is 0.99 at level 0. A color
	/// outside the four cases returns 0.
	/// </summary>
	public float ColorCoolTime(GameManager.BulletColor color) {
		float colorSum = 0f;
		float cut = 0f;

		float redCoolTime = 7f;
		float yellowCoolTime = 1f;
		float greenCoolTime = 4f;
		float blueCoolTime = 4f;
		switch (color) {
		case GameManager.BulletColor.red:
			cut = Singleton<GameManager>.Instance.PM.red_lv / 2 * 0.01f;
			colorSum += redCoolTime - cut;
			break;
		case GameManager.BulletColor.yellow:
			cut = Singleton<GameManager>.Instance.PM.yellow_lv / 2 * 0.01f;
			colorSum += yellowCoolTime - (cut + 0.01f);
			break;
		case GameManager.BulletColor.green:
			cut = Singleton<GameManager>.Instance.PM.green_lv / 2 * 0.01f;
			colorSum += greenCoolTime - (cut);
			break;
		case GameManager.BulletColor.blue:
			cut = Singleton<GameManager>.Instance.PM.blue_lv / 2 * 0.01f;
			colorSum += blueCoolTime - (cut);
			break;
		}
		return colorSum;
	}

	/// <summary>
	/// 공격 타입
	/// </summary>
	/// <param name="enemy">Enemy.</param>
	/// <param name="StartPos">Start position.</param>
	/// <param name="color">Color.</param>
	/// <param name="skillName">Skill name.</param>
	public void AttackType(EnemyColor enemy, Vector3 StartPos, GameManager.BulletColor color, string skillName) {
		// "Circle" fires the single-color skill with plusLevel 0. Any other name is matched as a
		// two-element combo, and an unknown name spawns nothing.
		if ("Circle" == skillName) {
			switch (color) {
			case GameManager.BulletColor.red:
				S_Red (StartPos, 0, false, 0);
				break;
			case GameManager.BulletColor.yellow:
				// Yellow damage is dealt here through GetAttack, before the lightning; S_Yellow
				// itself deals no damage.
				enemy.GetAttack (color, true, 0);
				S_Yellow (StartPos);
				break;
			case GameManager.BulletColor.green:
				S_Green (StartPos, 0, false, 0);
				break;
			case GameManager.BulletColor.blue:
				S_Blue (StartPos, 0, false, 0);
				break;
			}
		} else {
			// Each combo spawns its two colors with one shared plusLevel: 1 for fire_water and
			// wind_thunder, 3 for fire_thunder and wind_water, and 5 for fire_wind and
			// water_thunder. The thunder combos pass the caller's color to GetAttack.
			switch (skillName) {
			case "fire_water":
				S_Red (StartPos, 0, false, 1);
				S_Green (StartPos, 0, false, 1);
				break;
			case "wind_thunder":
				enemy.GetAttack (color, true, 1);
				S_Yellow (StartPos);
				S_Blue (StartPos, 0, false, 1);
				break;
			case "fire_thunder":
				S_Red (StartPos, 0, false, 3);
				enemy.GetAttack (color, true, 3);
				S_Yellow (StartPos);
				break;
			case "wind_water":
				S_Green (StartPos, 0, false, 3);
				S_Blue (StartPos, 0, false, 3);
				break;
			case "fire_wind":
				S_Red (StartPos, 0, false, 5);
				S_Blue (StartPos, 0, false, 5);
				break;
			case "water_thunder":
				S_Green (StartPos, 0, false, 5);
				enemy.GetAttack (color, true, 5);
				S_Yellow (StartPos);
				break;
			}
		}
	}


	/// <summary>
	/// 콤보 데미지
	/// </summary>
	/// <returns>The double damage.</returns>
	/// <param name="type">Type.</param>
	public int ResultDoubleDamage(int type) {
		// Combo damage is the integer average of two color damages times 3 or 5. With red 70 and
		// yellow 20, type 0 gives (90 / 2) × 3 = 135. With red 70 and blue 30, type 1 gives 50 × 5
		// = 250. Any other type returns 0.
		int damage = 0;
		int myColor1 = GetDamage (GameManager.BulletColor.red, 0);
		int myColor2 = GetDamage (GameManager.BulletColor.yellow, 0);
		switch(type) {
		case 0:
			myColor1 = GetDamage (GameManager.BulletColor.red, 0);
			myColor2 = GetDamage (GameManager.BulletColor.yellow, 0);
			damage = ((myColor1 + myColor2) / 2) * 3;
			break;
		case 1:
			myColor1 = GetDamage (GameManager.BulletColor.red, 0);
			myColor2 = GetDamage (GameManager.BulletColor.blue, 0);
			damage = ((myColor1 + myColor2) / 2) * 5;
			break;
		case 2:
			myColor1 = GetDamage (GameManager.BulletColor.yellow, 0);
			myColor2 = GetDamage (GameManager.BulletColor.green, 0);
			damage = ((myColor1 + myColor2) / 2) * 5;
			break;
		case 3:
			myColor1 = GetDamage (GameManager.BulletColor.green, 0);
			myColor2 = GetDamage (GameManager.BulletColor.blue, 0);
			damage = ((myColor1 + myColor2) / 2) * 3;
			break;
		default:
			damage = 0;
			break;
		}
		return damage;
	}

	/// <summary>
	/// 각도
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="_Target">Target.</param>
	/// <param name="_AngleTrans">Angle trans.</param>
	public Quaternion Angle(Vector3 _Target, Vector3 _AngleTrans) {
		// Atan2 gives the direction to the target in degrees from +X, and adding 270 turns the
		// object's local up axis onto that direction. A target straight to the right gives 0°, so
		// z = 270 and local up points along +X.
		float dx = _Target.x - _AngleTrans.x;
		float dy = _Target.y - _AngleTrans.y;
		float rotateDegree = Mathf.Atan2(dy, dx) * 180 / Mathf.PI;
		return Quaternion.Euler(0f, 0f, rotateDegree + 270f);
	}

	/// <summary>
	/// 빨간색 오브젝트 호출
	/// </summary>
	/// <param name="StartPos">Start position.</param>
	/// <param name="count">Count.</param>
	/// <param name="serveType">If set to <c>true</c> serve type.</param>
	/// <param name="plusLevel">Plus level.</param>
	public void S_Red(Vector3 StartPos, int count, bool serveType, int plusLevel) {
		// Scale is set on every spawn because the object comes from the pool. serveType chooses
		// SkillServe(count) over SkillAbility(plusLevel).
		GameObject Obj = Singleton<GameManager>.Instance.pool_bundle.GetS_Red ();
		Obj.transform.position = StartPos;
		Obj.transform.localScale = new Vector3 (1, 1, 1);
		Skill SM = Obj.GetComponent<Skill> ();
		if (!serveType) {
			SM.SkillAbility (plusLevel);
		} else {
			SM.SkillServe (count);
		}
	}

	/// <summary>
	/// 파란색 오브젝트 호출
	/// </summary>
	/// <param name="StartPos">Start position.</param>
	/// <param name="count">Count.</param>
	/// <param name="serveType">If set to <c>true</c> serve type.</param>
	/// <param name="plusLevel">Plus level.</param>
	public void S_Blue(Vector3 StartPos, int count, bool serveType, int plusLevel) {
		GameObject Obj = Singleton<GameManager>.Instance.pool_bundle.GetS_Blue ();
		Obj.transform.position = StartPos;
		Obj.transform.localScale = new Vector3 (1, 1, 1);
		Skill SM = Obj.GetComponent<Skill> ();
		if (!serveType) {
			SM.SkillAbility (plusLevel);
		} else {
			SM.SkillServe (count);
		}
	}

	/// <summary>
	/// 녹색 오브젝트 호출
	/// </summary>
	/// <param name="StartPos">Start position.</param>
	/// <param name="count">Count.</param>
	/// <param name="serveType">If set to <c>true</c> serve type.</param>
	/// <param name="plusLevel">Plus level.</param>
	public void S_Green(Vector3 StartPos, int count, bool serveType, int plusLevel) {
		GameObject Obj = Singleton<GameManager>.Instance.pool_bundle.GetS_Green ();
		Obj.transform.position = StartPos;
		Obj.transform.localScale = new Vector3 (1, 1, 1);
		Skill SM = Obj.GetComponent<Skill> ();
		if (!serveType) {
			SM.SkillAbility (plusLevel);
		} else {
			SM.SkillServe (count);
		}
	}

	/// <summary>
	/// 노랑색 오브젝트 호출
	/// </summary>
	/// <param name="_StartPos">Start position.</param>
	public void S_Yellow(Vector3 _StartPos) {
		// The lightning is placed at the start point, raised 20 units along the parent's local y,
		// scaled down to 0.1 and then activated explicitly.
		GameObject Obj = Singleton<GameManager>.Instance.pool_bundle.Get_Lightning ();
		Obj.transform.position = _StartPos;

		Vector3 t = Obj.transform.localPosition;
		t.y = t.y + 20f;
		Obj.transform.localPosition = t;

		Obj.transform.localScale = new Vector3 (0.1f, 0.1f, 1);
		Obj.gameObject.SetActive (true);
		// The sound plays through the lightning object's own AudioSource, and only while effect
		// sound is on.
		if (Singleton<GameManager>.Instance.SoundManager.isEffect) {
			var _AniSrc = Obj.GetComponent<AudioSource> ();
			Singleton<GameManager>.Instance.SoundManager.EffectSound (_AniSrc, Singleton<GameManager>.Instance.SoundManager.Yellow, 0.6f);
		}
	}

	/// <summary>
	/// DeadAnimation호출 (죽는 모션)
	/// </summary>
	/// <param name="_Startpos">Startpos.</param>
	/// <param name="size">Size.</param>
	public void CreateDeadEffectAnim(Vector3 _Startpos, int size) {
		// Scale grows linearly with size: size 50 gives 50 × 0.02 = 1.0.
		float p_size = size * 0.02f;
		GameObject Obj = Singleton<GameManager>.Instance.pool_bundle.GetDeadAnim ();
		Obj.transform.position = _Startpos;
		Obj.transform.localScale = new Vector3 (p_size, p_size, 1);
	}

	/// <summary>
	/// 적 한마리의 체력 적용
	/// </summary>
	/// <param name="type">Type.</param>
	public int EnemyWaveHp(int type) {
		// HP starts at 8 per wave. It gains 10% for every full 10 waves, then 30% of that raised
		// value for every full 50 waves, both counted by integer division. Wave 25 gives 200 + 2 ×
		// 0.1 × 200 = 240. Wave 50 gives 400, then 600, then 780.
		float HP = 0f;
		HP += Singleton<GameManager>.Instance.wave * 8;
		HP += ((Singleton<GameManager>.Instance.wave / 10)) * 0.1f * HP;
		HP += ((Singleton<GameManager>.Instance.wave / 50)) * 0.3f * HP;

		// Type 1 multiplies by 35 and type 2 by 70, and any other type keeps the base. At wave 25
		// that gives 8400, 16800 or 240.
		if (type == 1) {
			HP *= (70f / 2f);
		} else if (type == 2) {
			HP *= 70;
		}
		return (int)HP;
	}

	/// <summary>
	/// 총 웨이브에 나오는 적 숫자
	/// </summary>
	/// <returns>The enemy count.</returns>
	public int WaveEnemyCount() {
		// Two enemies per wave, capped at 300 from wave 150 on.
		int count = Singleton<GameManager>.Instance.wave * 2;
		if (count > 300) {
			count = 300;
		}
		return count;
	}

	/// <summary>
	/// 타겟 방향 반환
	/// </summary>
	/// <returns>The target dir.</returns>
	/// <param name="dir">Dir.</param>
	public Vector3 GetTargetDir(Vector3 dir) {
		Vector3 targetDir = Vector3.zero;
		float range = 3f;
		float addX = Random.Range (-range, range);

		int choice = Random.Range (0, 4);
		if (choice == 0)
			targetDir = new Vector3 (addX, 1f);
		else if (choice == 1)
			targetDir = new Vector3 (1f, addX);
		else if (choice == 2)
			targetDir = new Vector3 (addX, -1f);
		else if (choice == 3)
			targetDir = new Vector3 (-1f, addX);

		targetDir = Vector3.up;
		return targetDir;
	}
}
