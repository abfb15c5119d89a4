/*
 * Red burst skill. Enabling it switches the circle trigger on, plays the red sound and runs
 * E_ColSize, which turns the collider off after 0.5 scaled seconds and deactivates the object
 * after lifeTime or when play stops. Each enemy entering the trigger gets one red hit carrying
 * isOrizin and levelCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Red_Explosion : Skill {
    CircleCollider2D _col;
    TweenScale _Ts;
    public UI2DSprite _sprite;
    float Default_Range = 1.2f;
	void Awake ()
    {
        _col = GetComponent<CircleCollider2D>();
    }
    void OnEnable()
    {
        
        _col.enabled = true;
        Singleton<GameManager>.Instance.SoundManager.EffectSound(_audioSource, Singleton<GameManager>.Instance.SoundManager.Red, 1f);
        StartCoroutine(E_ColSize());
    }
    

    public override void SkillAbility(int levelCount)
    {
        range = 30;
        this.levelCount = levelCount;
        // Level 5 gives range 34, radius 34 and a 102-square sprite.
        float _skillUP = Singleton<GameManager>.Instance.PM.Get_Level(GameManager.BulletColor.red) * 0.8f;
        range = range + _skillUP;
        _col.radius = range;
        int SkillSize = (int)range * 3;
        _sprite.width = SkillSize;
        _sprite.height = SkillSize;
        isOrizin = true;
    }

    public override void SkillServe(int _gridCount)
    {
        // A grid count of 3 gives range 11 and a 33-square sprite.
        range = 5;
        range += _gridCount * 2;
        _col.radius = range;
        int SkillSize = (int)range * 3;
        _sprite.width = SkillSize;
        _sprite.height = SkillSize;
        isOrizin = false;
        gridCount = _gridCount;
    }
    

    IEnumerator E_ColSize()
    {
        float rateTime = 0;
        while(true)
        {
            yield return null;
            if(rateTime > lifeTime || Singleton<GameManager>.Instance.isPlay == false)
            {
                break;
            }
            if (rateTime > 0.5f)
            {
                _col.enabled = false;
            }
            rateTime = rateTime + (Time.deltaTime * 1 * Singleton<GameManager>.Instance.GameSpeed);
            // Each frame the radius is reset to half the sprite width, so the 102 sprite above
            // gives radius 51 from the first frame on.
            _col.radius = _sprite.width / 2;
        }
        this.gameObject.SetActive(false);
    }
     void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == Shared.Enemy())
        {
            EnemyColor enemy = other.GetComponent<EnemyColor>();
            enemy.GetAttack(GameManager.BulletColor.red, isOrizin, levelCount);
        }
    }
}
