/*
 * Blue area skill with a circle trigger that hits enemies on contact. SkillAbility sizes the
 * collider and sprite from the blue player level, while SkillServe sizes only the sprite from a
 * grid count; either one sets isOrizin, which is passed with each hit. Enabling the object turns
 * the collider on, plays the blue sound and starts E_ColSize. That coroutine switches the collider
 * off after 0.5 game-speed-scaled seconds and deactivates the object after lifeTime or when play
 * stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blue_Ice : Skill {
    CircleCollider2D _col;
    TweenScale _Ts;
    public UI2DSprite _sprite;
    void Awake()
    {
        // Awake runs before OnEnable on the same object, so the collider is cached before OnEnable
        // switches it on.
        _col = GetComponent<CircleCollider2D>();
    }
    void OnEnable ()
    {
        
        _col.enabled = true;
        Singleton<GameManager>.Instance.SoundManager.EffectSound(_audioSource, Singleton<GameManager>.Instance.SoundManager.Blue, 0.6f);
        StartCoroutine(E_ColSize());
    }


    public override void SkillAbility(int levelCount)
    {
        range = 30;
        this.levelCount = levelCount;
        // Level 10 gives _skillUP 3 and range 31.5, so the radius is 31.5, SkillSize is (int)31.5
        // * 3 = 93, and the sprite is 123 by 93.
        float _skillUP = Singleton<GameManager>.Instance.PM.Get_Level(GameManager.BulletColor.blue) * 0.3f;
        range = range + (_skillUP/2);
        _col.radius = range;
        int SkillSize = (int)range * 3;
        _sprite.width = SkillSize + 30;
        _sprite.height = SkillSize;
        isOrizin = true;
    }

    public override void SkillServe(int _gridCount)
    {
        // Sprite size only; the collider radius set by an earlier SkillAbility call is left
        // unchanged.
        range = 100;
        range += _gridCount * 10;
        _sprite.width = (int)range;
        _sprite.height = (int)range;
        gridCount = _gridCount;
        isOrizin = false;
    }
    IEnumerator E_ColSize()
    {
        float rateTime = 0;
        while (true)
        {
            // The yield comes before the checks, so the collider stays on for at least one frame;
            // time advances by deltaTime times GameSpeed.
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
            enemy.GetAttack(GameManager.BulletColor.blue, isOrizin, levelCount);
        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == Shared.Enemy())
        {
            EnemyColor enemy = col.gameObject.GetComponent<EnemyColor>();
            enemy.GetAttack(GameManager.BulletColor.blue, isOrizin, levelCount);
        }
    }
}
