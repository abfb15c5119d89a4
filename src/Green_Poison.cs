/*
 * Green skill visual: enabling it rewinds the animation, plays the green sound and deactivates the
 * object once the animation reaches its last frame. Both setup methods take a GreenZone from the
 * pool, place it here at scale 1 and size its sprite, so the zone, not this object, deals the
 * damage. SkillAbility sizes from the green player level and hands the zone levelCount. SkillServe
 * sizes from the grid count and leaves the zone's levelCount unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Green_Poison : Skill {
    public float attackTime = 0;
    CircleCollider2D _col;
    TweenScale _Ts;
    public UISprite _sprite;
    public UI2DSpriteAnimation _anim;
    public UI2DSprite _2dsprite;

	void Awake ()
    {
        
    }
    void OnEnable()
    {
        StopAllCoroutines();
        _anim.frameIndex = 0;
        _anim.gameObject.SetActive(true);
        Singleton<GameManager>.Instance.SoundManager.EffectSound(_audioSource, Singleton<GameManager>.Instance.SoundManager.Green, 0.6f);
        StartCoroutine(E_ColSize());
    }

    public override void SkillAbility(int levelCount)
    {
        range = 30;
        this.levelCount = levelCount;
        // Level 10 gives range 32, a 72-wide animation sprite and a 62-wide zone, whose collider
        // radius becomes 31.
        float _skillUP = Singleton<GameManager>.Instance.PM.Get_Level(GameManager.BulletColor.green) * 0.2f;
        range = range + _skillUP;
        int SkillSize = (int)range;
        _2dsprite.width = SkillSize + 40;
        _2dsprite.height = SkillSize + 40;
        isOrizin = true;

        GameObject _Zone = Singleton<GameManager>.Instance.pool_bundle.Get_GreenZone();
        _Zone.transform.position = this.transform.position;
        _Zone.transform.localScale = new Vector3(1, 1, 1);
        GreenZone _GZ = _Zone.GetComponent<GreenZone>();
        _GZ.levelCount = levelCount;
        _GZ._sprite.width = SkillSize + 30;
        _GZ._sprite.height = SkillSize + 30;
    }

    public override void SkillServe(int _gridCount)
    {
        Debug.Log("SkillServe");
        range = 50;
        // A grid count of 3 gives range 80 for both this sprite and the zone.
        range += _gridCount * 10;
        gridCount = _gridCount;
        _sprite.width = (int)range;
        _sprite.height = (int)range;
        isOrizin = false;

        GameObject _Zone = Singleton<GameManager>.Instance.pool_bundle.Get_GreenZone();
        _Zone.transform.position = this.transform.position;
        _Zone.transform.localScale = new Vector3(1, 1, 1);
        GreenZone _GZ = _Zone.GetComponent<GreenZone>();
        _GZ._sprite.width = (int)range;
        _GZ._sprite.height = (int)range;
    }

    IEnumerator E_ColSize()
    {
        // Polled once per frame until the last frame index is shown.
        while (_anim.frameIndex != (_anim.frames.Length - 1))
        {
            yield return null;
        }
        this.gameObject.SetActive(false);
    }
}
