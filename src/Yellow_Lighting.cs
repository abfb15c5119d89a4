/*
 * Yellow bolt skill: a 10-wide sprite whose height comes from the player level or the grid count,
 * with a box trigger that hits enemies on contact. Enabling it turns the collider on, switches it
 * off after 0.5 scaled seconds and deactivates the object after lifeTime or when play stops.
 * Unlike the other skills, it plays no sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Yellow_Lighting : Skill {
    BoxCollider2D _col;
    TweenScale _Ts;
    public UISprite _sprite;
	void Awake ()
    {
        _col = GetComponent<BoxCollider2D>();
    }
    void OnEnable()
    {
        _col.enabled = true;
        StartCoroutine(E_ColSize());
    }

    public override void SkillAbility(int gridCount)
    {
        range = 70;
        float _skillUP = Singleton<GameManager>.Instance.PM.Get_Level(GameManager.BulletColor.yellow) *0.5f;
        // The level bonus is capped at 30, so level 20 gives height 80 and level 60 or more gives
        // 100.
        if(_skillUP > 30)
        {
            _skillUP = 30;
        }
        range += _skillUP;
        _sprite.height = (int)range;
        _sprite.width = 10;
        isOrizin = true;
    }
    public override void SkillServe(int _gridCount)
    {
        range = 20;
        // A grid count of 2 gives height 60.
        range += _gridCount * 20;
        _sprite.height = (int)range;
        _sprite.width = 10;
        isOrizin = false;
        gridCount = _gridCount;
       
    }

    IEnumerator E_ColSize()
    {
        float rateTime = 0;
        while (true)
        {
            yield return null;
            if (rateTime > lifeTime || Singleton<GameManager>.Instance.isPlay == false)
            {
                break;
            }
            if (rateTime > 0.5f)
            {
                _col.enabled = false;
            }
            rateTime = rateTime + (Time.deltaTime * 1 * Singleton<GameManager>.Instance.GameSpeed);
        }
        this.gameObject.SetActive(false);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == Shared.Enemy())
        {
            EnemyColor enemy = other.GetComponent<EnemyColor>();
            // The hit passes gridCount, which only SkillServe sets, where the other skills pass
            // levelCount.
            enemy.GetAttack(GameManager.BulletColor.yellow, isOrizin, gridCount);
        }
    }
}
