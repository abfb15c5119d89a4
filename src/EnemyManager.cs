/*
 * Spawns and tracks each wave's enemies and decides when a wave is cleared. GameStart reads the
 * GameManager wave number and derives a spawn pattern, an enemy count and a cycle count from it.
 * It then starts E_CreateEnemy, which hands off to one of the pattern coroutines or, on waves that
 * are multiples of 10, runs the boss loop. Every spawn goes through CreateEnemyObject, which adds
 * the pooled enemy to _enemys, and DestroyEnemy, ResetEnemy and AllDestroyEnemy take enemies out.
 * DeadCount, _totalCount, isCreate and BossTrans are shared between the spawn coroutines and
 * DestroyEnemy, which calls GameClear when a boss dies with type true, or when the list empties
 * with DeadCount at _totalCount while nothing is spawning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public Transform[] UpEnemyBossTrans;
    public Transform[] DownEnemyBossTrans;
    public Transform _enemyTrans;
    public EnemyColor _Ec;
    /// <summary>
    /// Spawn points collected from children in Awake; the stepping code below uses indices 0 to 6,
    /// and from 3 it jumps straight to 5.
    /// </summary>
    public CreateEnemy_Way[] _StartTrans;
    /// <summary>
    /// Live enemies; only CreateEnemyObject adds to it and the destroy methods empty it, and the
    /// targeting queries below search it.
    /// </summary>
    public List<EnemyColor> _enemys = new List<EnemyColor>();
    private int _enemyCount;
    private float _loadingTime;
    private float _CreateTime;
    private bool doublePattern;
    private int _createIndexCount;
    private int _enemyCreateCount;
    /// <summary>
    /// Number of deaths that clears a normal wave, set near the end of E_CreateEnemy; boss waves
    /// leave it unchanged.
    /// </summary>
    private int _totalCount;
    /// <summary>
    /// True while spawning is in progress; DestroyEnemy will not clear the wave while it is set.
    /// </summary>
    private bool isCreate;
    public int BossMaxHp;
    /// <summary>
    /// Holds the boss while it lives and is reset by AllDestroyEnemy; while it is non-null,
    /// E_NormalCreateEnemy spawns from the boss position at a slower rate.
    /// </summary>
    private Transform BossTrans;
    /// <summary>
    /// Deaths counted by DestroyEnemy since the last CreateEnemySetting; ResetEnemy does not add to
    /// it.
    /// </summary>
    private int DeadCount;

    private void Awake()
    {
        // Runs in Awake so the spawn points exist before GameStart or EnemyWarning index into
        // them.
        _StartTrans = GetComponentsInChildren<CreateEnemy_Way>();
        doublePattern = false;
    }
    private void Start()
    {
        _loadingTime = 5;
        _enemyCount = 10;
        _CreateTime = 0.1f;
    }

    // 게임 시작
    public void GameStart()
    {
        CreateEnemySetting();
    }

    //scene ready 상태
    public void EnemyWarning()
    {
        int index = 0;
        // Waves that are multiples of 10 are boss waves and show no warnings.
        if ((Singleton<GameManager>.Instance.wave % 10) != 0)
        {
            int rnd = UnityEngine.Random.Range(0, _StartTrans.Length);
            // Shows _enemyCount warnings (10, set in Start), stepping from the rolled point.
            for( int i = 0; i <_enemyCount; i++)
            {
                // Steps before warning, so the rolled point is not warned first; e.g. a roll of 2
                // warns 3, 5, 6, 0, 1, 2, 3, 5, 6, 0, because 3 jumps to 5, 4 steps to 5 and 7
                // wraps to 0.
                if (rnd == 3)
                {
                    rnd += 2;
                }
                else if (rnd == 4)
                {
                    rnd += 1;
                }else 
                {
                    rnd += 1;
                }
                if (rnd >= 7)
                {
                    rnd = 0;
                }
                _StartTrans[rnd].Warning();
            }
        }
    }

    //크리쳐 수
    private int GetEnemyCount()
    {
        // Boss waves keep the 30 default, and other multiples of 5 get 2 to 4 by wave range (wave
        // 15 gives 2, wave 45 gives 4); the remaining waves grow with their last digit.
        int pattern = (Singleton<GameManager>.Instance.wave % 5);
        int enemycount = 30;

        if (pattern == 0)
        {
            if((Singleton<GameManager>.Instance.wave % 10) == 0)
            {
                //boss
            }
            else
            {
                if (Singleton<GameManager>.Instance.wave > 40)
                {
                    enemycount = 4;
                }
                else if (Singleton<GameManager>.Instance.wave > 20)
                {
                    enemycount = 3;
                }else
                {
                    enemycount = 2;
                }
            }
        }
        else
        {
            pattern = (Singleton<GameManager>.Instance.wave % 10);

            // wave % 10 cannot be 0 or 5 in this branch, so this covers digits 1 and 2; e.g. wave
            // 23 gives 40, wave 36 gives 60 and wave 49 gives 90.
            if (pattern <= 2)
            {
                enemycount = 20;
            }
            else if (pattern.Equals(3) || pattern.Equals(4))
            {
                enemycount = 40;
            }
            else if (pattern.Equals(5) || pattern.Equals(6))
            {
                enemycount = 60;
            }
            else if (pattern.Equals(7) || pattern.Equals(8))
            {
                enemycount = 80;
            }
            else if (pattern.Equals(9) )
            {
                enemycount = 90;
            }
        }

        return enemycount;
    }

    //cycle counter
    private int GetCycleCount()
    {
        // Cycle counts mirror GetEnemyCount by wave % 5 and wave % 10, e.g. wave 7 -> 10 and
        // wave 19 -> 12; boss waves keep 1.
        int cycleCount = 1;
        int pattern = (Singleton<GameManager>.Instance.wave % 5);

        if (pattern == 0)
        {
            if((Singleton<GameManager>.Instance.wave % 10) == 0)
            {
                //boss
            }
            else
            {
                cycleCount = 1;
            }
        }
        else 
        {
            pattern = (Singleton<GameManager>.Instance.wave % 10);

            if (pattern <= 2)
            {
                cycleCount = 4;
            }
            else if (pattern.Equals(3) || pattern.Equals(4))
            {
                cycleCount = 6;
            }
            else if (pattern.Equals(5) || pattern.Equals(6))
            {
                cycleCount = 8;
            }
            else if (pattern.Equals(7) || pattern.Equals(8))
            {
                cycleCount = 10;
            }
            else if (pattern.Equals(9))
            {
                cycleCount = 12;
            }
        }

        return cycleCount;
    }

    private int GetWavePattern()
    {

        // Boss waves get 8 and other multiples of 5 get 7. A wave % 5 of 1 or 3 gets 1, while 2 or
        // 4 rolls 2 to 5 because the int Range excludes 6; e.g. wave 13 gets 1 and wave 12 rolls.
        int pattern = (Singleton<GameManager>.Instance.wave % 5);
        int wavePattern = 1;
        if (pattern == 0)
        {
            if((Singleton<GameManager>.Instance.wave % 10) == 0)
            {
                wavePattern = 8;
            }
            else
            {
                wavePattern = 7;
            }
        }
        else
        {
            if ((pattern % 2) == 1)
            {
                wavePattern = 1;
            }
            else
            {
                wavePattern = UnityEngine.Random.Range(2, 6);
            }
        }
        return wavePattern;
    }

    //생성
    private void CreateEnemySetting()
    {
        int wavePattern = GetWavePattern();
        int enemyCount = GetEnemyCount();
        int cycleCount = GetCycleCount();
        // Reset before spawning so the counter shown and checked in DestroyEnemy starts from zero
        // for this wave.
        this.DeadCount = 0;
        // The three values are passed as ints computed now, so a later change of wave does not
        // alter this wave's spawns.
        StartCoroutine(E_CreateEnemy(wavePattern, enemyCount, cycleCount));
    }

    IEnumerator E_CreateEnemy(int wavePattern, int enemyCount, int cycleCount)
    {
        isCreate = true;
        // Each case except 8 only starts its pattern coroutine and moves on without waiting for
        // it.
        switch (wavePattern)
        {
            case 1:
                StartCoroutine(E_NormalCreateEnemy(enemyCount));
                break;
            case 2:
                StartCoroutine(E_CreateUnityEnemy(cycleCount,10));
                break;
            case 3:
                StartCoroutine(E_CreateLineEnemy(cycleCount, UnityEngine.Random.Range(0.02f, 0.04f)));
                break;
            case 4:
                StartCoroutine(E_CreateOnTopEnemy(cycleCount));
                break;
            case 5:
                StartCoroutine(E_CreateUnityEnemy(cycleCount, 30));
                break;
            case 6:
                StartCoroutine(E_CreateLineEnemy(cycleCount, 0.08f));
                break;
            case 7:
                StartCoroutine(E_NormalWave(enemyCount));
                break;
            case 8:
                // The boss banner shows for two seconds, and the boss appears only if play is
                // still running after it.
                Singleton<GameManager>.Instance._uiRoot.BossEffect(true);
                yield return new WaitForSeconds(2);
                Singleton<GameManager>.Instance._uiRoot.BossEffect(false);
                if (Singleton<GameManager>.Instance.isPlay)
                {
                    BossEnemyCreate();
                    float rateTime = 0;
                    float maxRateTime = 5;
                    int bossEnemyCount = 0;
                    // Loops until play stops; rateTime advances by game-speed-scaled time, so the
                    // first extra spawn comes after 5 scaled seconds.
                    while (Singleton<GameManager>.Instance.isPlay.Equals(true))
                    {
                        yield return null;
                        rateTime += Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
                        if (rateTime > maxRateTime)
                        {
                            int attackTypeRndSeed = 0;
                            // The int Range excludes its upper bound. Above wave 70 the next
                            // interval is therefore always 1 second with 18 to 29 enemies, and at
                            // wave 30 or below it is 6 to 9 seconds with 5 to 9 enemies.
                            if (Singleton<GameManager>.Instance.wave > 70)
                            {
                                maxRateTime = UnityEngine.Random.Range(1, 2);
                                bossEnemyCount = UnityEngine.Random.Range(18, 30);
                            }
                            else if (Singleton<GameManager>.Instance.wave > 60)
                            {
                                maxRateTime = UnityEngine.Random.Range(1, 3);
                                bossEnemyCount = UnityEngine.Random.Range(15, 20);
                            }
                            else if (Singleton<GameManager>.Instance.wave > 50)
                            {
                                maxRateTime = UnityEngine.Random.Range(1, 4);
                                bossEnemyCount = UnityEngine.Random.Range(10, 20);
                            }
                            else if (Singleton<GameManager>.Instance.wave > 40)
                            {
                                maxRateTime = UnityEngine.Random.Range(1, 5);
                                bossEnemyCount = UnityEngine.Random.Range(10, 20);
                            }
                            else if (Singleton<GameManager>.Instance.wave > 30)
                            {
                                maxRateTime = UnityEngine.Random.Range(3, 6);
                                bossEnemyCount = UnityEngine.Random.Range(5, 10);
                            }
                            else
                            {
                                maxRateTime = UnityEngine.Random.Range(6, 10);
                                bossEnemyCount = UnityEngine.Random.Range(5, 10);
                            }
                            // Each interval starts line spawns at points 3 and 4. The normal burst
                            // from the boss position follows only on rolls of 71 to 99, about 29
                            // percent of the time.
                            StartCoroutine(E_CreateWidthEnemy(2));

                            attackTypeRndSeed = UnityEngine.Random.Range(0, 100);
                            if (attackTypeRndSeed > 70)
                            {
                                StartCoroutine(E_NormalCreateEnemy(bossEnemyCount));
                            }
                            rateTime = 0;
                        }
                    }
                }
                break;
        }

        //입력 카운트 표시
        if (wavePattern != 8)
        {
            // Boss waves skip this block, so _totalCount and the counter keep their previous
            // state; those waves end through the boss kill.
            _totalCount = 0;
            if(wavePattern == 1)
            {
                _totalCount += enemyCount;
            }
            else if(wavePattern == 7)
            {
                _totalCount = enemyCount;
            }
            else
            {
                // The remaining patterns count 15 enemies per cycle; e.g. wave 12 has a cycle
                // count of 4, giving 60.
                _totalCount += (cycleCount * 15);
            }

            Singleton<GameManager>.Instance._uiRoot.enemyCount_label.gameObject.SetActive(true);
            Singleton<GameManager>.Instance.EnemyDeadCountView(0, _totalCount);
        }
        isCreate = false;
    }

    private void BossEnemyCreate()
    {

        BossMaxHp = 0;
        EnemyColor _mNormal = CreateEnemyObject();
        _mNormal.isBoss = true;
        // The boss's HP comes from EnemyWaveHp(2), and the same value seeds the boss progress bar.
        _mNormal.hp = Singleton<GameManager>.Instance.Battle_Action.EnemyWaveHp(2);
        BossMaxHp = _mNormal.hp;
        // Storing the transform switches E_NormalCreateEnemy to spawning from the boss.
        BossTrans = _mNormal.transform;
        Singleton<GameManager>.Instance._uiRoot.BossProgressBar(this.BossMaxHp);

        int randomPosX = UnityEngine.Random.Range(-360, 360);
        int randomPosY = UnityEngine.Random.Range(-640, 640);
        int halfWidth = Screen.width / 2;
        int halfHeight = Screen.height / 2;
        // On 0, X snaps to the screen edge on the side of its roll (e.g. -120 becomes -360 on a
        // 720-pixel-wide screen); on 1, X keeps its roll.
        int randomW = UnityEngine.Random.Range(0, 2);
        if (randomW == 0)
        {
            //x side
            if (randomPosX >= 0)
            {
                randomPosX = halfWidth;
            }
            else
            {
                randomPosX = -halfWidth;
            }
        }
        else
        {
            //y side
            if (randomPosY >= 0)
            {
                randomPosY = halfHeight;
            }
            else
            {
                randomPosY = -halfHeight;
            }
        }

        randomPosY = 640;

        Vector3 startPos = new Vector3(randomPosX, randomPosY, 0);

        _mNormal.transform.localPosition = startPos;

    }

    IEnumerator E_NormalWave(int enemycount)
    {
        isCreate = true;
        // Enemies form a row at y 600 that starts at x -100 and steps by 100, so three enemies
        // land at -100, 0 and 100.
        int posX = -100;
        for (int i = 0; i < enemycount; i++)
        {
            EnemyColor _mNormal = CreateEnemyObject();
            _mNormal.hp = Singleton<GameManager>.Instance.Battle_Action.EnemyWaveHp(1);
            _mNormal.isBoss = false;
            _mNormal.type = 3;
            Vector3 StartPos = new Vector3(posX, 600, 0);
            _mNormal.transform.localPosition = StartPos;
            posX += 100;
            // The play check comes after the spawn, so an enemy is still created in the iteration
            // where play stops.
            if (!Singleton<GameManager>.Instance.isPlay)
            {
                break;
            }
            yield return new WaitForSeconds(_CreateTime);
        }
        isCreate = false;

    }

    IEnumerator E_NormalCreateEnemy(int enemycount)
    {
        isCreate = true;
        int VerWave =  ( Singleton<GameManager>.Instance.wave / 10);
        // The spread widens by 50 every ten waves, kept within 50 to 300; e.g. wave 37 gives 150,
        // so X is rolled from -150 to 149.
        int posXRange = Mathf.Clamp( ( VerWave * 50) , 50, 300);
       
        int RandomPosX = 0;
        
        // _CreateTime is shared: it is 0.2 seconds while a boss lives, and AllDestroyEnemy sets it
        // back to 0.1.
        if(BossTrans != null)
        {
            _CreateTime = 0.2f;
        }else
        {
            _CreateTime = 0.1f;
        }

        for (int i = 0; i < enemycount; i++)
        {
            EnemyColor _mNormal = CreateEnemyObject();
            _mNormal.hp = Singleton<GameManager>.Instance.Battle_Action.EnemyWaveHp(0);
            _mNormal.isBoss = false;
            _mNormal.type = 0;
            if (BossTrans != null)
            {
                // With a boss alive, each enemy and a 150 by 150 pooled effect appear at the boss
                // position instead of at the top.
                _mNormal.transform.position = BossTrans.position;
                GameObject DoubleUnit = Singleton<GameManager>.Instance.pool_bundle.Get_DoubleUnit();
                UI2DSprite _sprite = DoubleUnit.GetComponent<UI2DSprite>();
                _sprite.width = 150;
                _sprite.height = 150;
                DoubleUnit.transform.position = BossTrans.position;
                DoubleUnit.transform.localScale = new Vector3(1f, 1f, 1f) ;
            }else{
                RandomPosX = UnityEngine.Random.Range( -posXRange,posXRange);
                Vector3 StartPos = new Vector3( RandomPosX , 600, 0);
                _mNormal.transform.localPosition = StartPos;
            }
            if (!Singleton<GameManager>.Instance.isPlay)
            {
                break;
            }
            yield return new WaitForSeconds(_CreateTime);
        }
        isCreate = false;
    }

    /**
     * 크리쳐 3마리씩 3블럭분
     */
    IEnumerator E_CreateUnityEnemy(int _cycleCount, float distance)
    {
        int CurrentIndex = 0;
        isCreate = true;
        // Starts points 0, 1 and 2 with the same cycle count and distance; case 2 passes 10 and
        // case 5 passes 30.
        for (int i = 0; i < 3; i++)
        {
            if (!Singleton<GameManager>.Instance.isPlay)
            {
                break;
            }
            _StartTrans[CurrentIndex].CreateUnityEnemy(_cycleCount, distance);
            CurrentIndex++;
            if (CurrentIndex == 3)
            {
                CurrentIndex += 2;
            }
            else if (CurrentIndex == 4)
            {
                CurrentIndex += 1;
            }
            else if (CurrentIndex > 7)
            {
                CurrentIndex = 0;
            }
        }
        while (_StartTrans[CurrentIndex].isCreate.Equals(true))
        {
            yield return null;
        }
        isCreate = false;
    }
    
    IEnumerator E_CreateLineEnemy(int cycleCount, float speed)
    {
        int CurrentIndex = 0;
        // Walks the same points as E_CreateUnityEnemy with line spawns at the given speed: case 3
        // rolls 0.02 to 0.04 and case 6 uses 0.08.
        for (int i = 0; i < 3; i++)
        {
            if (!Singleton<GameManager>.Instance.isPlay)
            {
                break;
            }
            _StartTrans[CurrentIndex].CreateLineEnemy(cycleCount, speed);
            CurrentIndex++;
            if (CurrentIndex == 3)
            {
                CurrentIndex += 2;
            }
            else if (CurrentIndex == 4)
            {
                CurrentIndex += 1;
            }
            else if (CurrentIndex > 7)
            {
                CurrentIndex = 0;
            }
        }
        while (_StartTrans[CurrentIndex].isCreate.Equals(true))
        {
            yield return null;
        }
        isCreate = false;
    }
    
    IEnumerator E_CreateWidthEnemy(int cycleCount)
    {
        // Starts line spawns with speed 0 at points 3 and 4 and shows their warnings; within this
        // class only the boss loop starts it, with 2 cycles.
        int CurrentIndex = 3;
        for (int i = 0; i < 2; i++)
        {
            if (!Singleton<GameManager>.Instance.isPlay)
            {
                break;
            }
            _StartTrans[CurrentIndex].CreateLineEnemy(cycleCount, 0);
            _StartTrans[CurrentIndex].Warning();
            CurrentIndex++;
        }
        while (_StartTrans[CurrentIndex].isCreate.Equals(true))
        {
            yield return null;
        }
        isCreate = false;
    }

    IEnumerator E_CreateOnTopEnemy(int _cycleCount)
    {
        int CurrentIndex = 0;
        for (int i = 0; i < 3; i++)
        {
            if (!Singleton<GameManager>.Instance.isPlay)
            {
                break;
            }
            _StartTrans[CurrentIndex].CreateOnTopEnemy(_cycleCount);
            CurrentIndex++;
            if (CurrentIndex == 3)
            {
                CurrentIndex += 2;
            }
            else if (CurrentIndex == 4)
            {
                CurrentIndex += 1;
            }
            else if (CurrentIndex > 7)
            {
                CurrentIndex = 0;
            }
        }
        while (_StartTrans[CurrentIndex].isCreate.Equals(true))
        {
            yield return null;
        }
        isCreate = false;
    }

    IEnumerator E_CreateLineSpeedEnemy(int cycleCount, float speed, int index)
    {
        isCreate = true;
       
        int CurrentIndex = index;
        // A non-zero index starts one point with its warning object shown, while zero starts
        // points 0, 1 and 2 as the other line pattern does.
        if(index != 0)
        {
            _StartTrans[index].WarningObj.SetActive(true);
            _StartTrans[CurrentIndex].CreateLineEnemy(cycleCount, speed);
        }else{
            CurrentIndex = 0;
            for (int i = 0; i < 3; i++)
            {
                if (!Singleton<GameManager>.Instance.isPlay)
                {
                    isCreate = false;
                    break;
                }
                _StartTrans[CurrentIndex].CreateLineEnemy(cycleCount, speed);
                CurrentIndex++;
                if (CurrentIndex == 3)
                {
                    CurrentIndex += 2;
                }
                else if (CurrentIndex == 4)
                {
                    CurrentIndex += 1;
                }
                else if (CurrentIndex > 7)
                {
                    CurrentIndex = 0;
                }
            }
        }
        while (_StartTrans[CurrentIndex].isCreate.Equals(true))
        {
            yield return null;
        }



        isCreate = false;
    }

    //기본형 공격
    public Transform StraightAttack(Transform StartTrans)
    {
        Transform target_trans = null;

        // Only enemies closer than 10 units count, and StartTrans itself is skipped. With no
        // StartTrans, or no enemy in range, the GameManager transform is returned instead.
        float ShortDist = 10.0f;
        float tempDist = 0.0f;

        if (StartTrans == null)
        {
            target_trans = Singleton<GameManager>.Instance.transform;
        }
        else
        {
            foreach (EnemyColor _Enemy in _enemys)
            {
                if (_Enemy.transform != StartTrans)
                {
                    tempDist = Vector2.Distance(StartTrans.position, _Enemy.transform.position);
                    if (tempDist < ShortDist)
                    {
                        ShortDist = tempDist;
                        target_trans = _Enemy.transform;
                    }
                }
            }
            if (target_trans == null)
            {
                target_trans = Singleton<GameManager>.Instance.transform;
            }
        }
        return target_trans;
    }

    public void DestroyEnemy(EnemyColor enemyColor, bool type)
    {
        if (_enemys.Contains(enemyColor))
        {
            DeadCount++;

            // A boss destroyed with type true ends the wave at once; any other case, including a
            // boss with type false, is removed and counted like a normal enemy.
            if (enemyColor.isBoss && type)
            {
                Singleton<GameManager>.Instance.SoundManager.Play(Singleton<GameManager>.Instance.SoundManager.boss_dead, 1);
                AllDestroyEnemy();
                Singleton<GameManager>.Instance.GameClear();
            }else{
                _enemys.Remove(enemyColor);
                Singleton<GameManager>.Instance.Battle_Action.CreateDeadEffectAnim(enemyColor.transform.position, enemyColor._childSprite.width);
                enemyColor.gameObject.SetActive(false);
                Singleton<GameManager>.Instance.EnemyDeadCountView(this.DeadCount, this._totalCount);
                // The wave clears only when nothing is alive, no spawn is running and the deaths
                // match _totalCount; e.g. with 40 counted, the 40th death clears it.
                if(_enemys.Count == 0 && this.isCreate == false && this.DeadCount == this._totalCount)
                {
                    AllDestroyEnemy();
                    Singleton<GameManager>.Instance.GameClear();
                }
            }
        }
    }

    //모두 파괴하라
    public void AllDestroyEnemy()
    {
        // Plays the death effect and hides each live enemy without counting it toward DeadCount.
        foreach (EnemyColor _Enemy in _enemys)
        {
            if (_enemys.Contains(_Enemy))
            {
                Singleton<GameManager>.Instance.Battle_Action.CreateDeadEffectAnim(_Enemy.transform.position, _Enemy._childSprite.width);
                _Enemy.gameObject.SetActive(false);
            }
        }
        _enemys.Clear();
        // Stops every spawn point's coroutines and clears its isCreate flag, so the wait loops in
        // the pattern coroutines can end.
        for (int i = 0; i < _StartTrans.Length; i++)
        {
            _StartTrans[i].StopAllCoroutines();
            _StartTrans[i].isCreate = false;
        }
        if (_enemys.Count > 0)
        {
            foreach (EnemyColor _Enemy in _enemys)
            {
                if (_enemys.Contains(_Enemy))
                {
                    Singleton<GameManager>.Instance.Battle_Action.CreateDeadEffectAnim(_Enemy.transform.position , _Enemy._childSprite.width);
                    _Enemy.gameObject.SetActive(false);
                }
            }
        }

        if(BossTrans != null)
        {
            // Clearing the boss returns E_NormalCreateEnemy to top spawns, and the next line
            // restores its 0.1-second interval.
            BossTrans = null;
        }

        _CreateTime = 0.1f;

        isCreate = false;
    }


    /**
     * 단일 오브젝트 파괴
     */
    public void ResetEnemy(EnemyColor _ec)
    {
        // Removes one enemy with its effect, but without counting the death or checking for a wave
        // clear.
        if (_enemys.Contains(_ec))
        {
            Singleton<GameManager>.Instance.Battle_Action.CreateDeadEffectAnim(_ec.transform.position ,_ec._childSprite.width);
            _ec.gameObject.SetActive(false);
            _enemys.Remove(_ec);
        }
    }

    //타겟팅 재탐색
    public void ReTargetting(Player _player)
    {
        foreach (EnemyColor _Enemy in _enemys)
        {
            // Only enemies aimed at the given player are reassigned, each to whichever player
            // PM.ClosePlayer picks for it.
            if (_Enemy._targetTrans == _player.transform)
            {
                _Enemy._targetTrans = Singleton<GameManager>.Instance.PM.ClosePlayer(_Enemy.transform);
            }
        }
    }

    //적 찾기
    public Transform GetEnemy(Transform _SoldierTrans)
    {
        Transform _Trans = null;
        float dist = 0;
        float tmpDist = 10.0f;
        foreach (EnemyColor _Enemy in _enemys)
        {
            dist = Vector2.Distance(_Enemy.transform.position, _SoldierTrans.transform.position);
            // The 0.1 limit is below the starting 10, so only enemies within 0.1 units qualify,
            // and null is returned if none is that close.
            if (dist < 0.1f && dist < tmpDist)
            {
                tmpDist = dist;
                _Trans = _Enemy.transform;
            }
        }
        return _Trans;
    }
    public Transform GetEnemyFromPlayer(Vector3 Startpos)
    {
        Transform _Trans = null;
        float dist = 0;
        float tmpDist = 10.0f;
        foreach (EnemyColor _Enemy in _enemys)
        {
            // Returns the nearest enemy within 10 units of the point, or null if there is none.
            dist = Vector2.Distance(_Enemy.transform.position, Startpos);
            if (dist < tmpDist && dist < tmpDist)
            {
                tmpDist = dist;
                _Trans = _Enemy.transform;
            }
        }
        return _Trans;
    }
    public EnemyColor CreateEnemyObject()
    {
        // Pooled objects are reused, so the scale is reset here; adding to _enemys is how every
        // spawn path gets tracked.
        GameObject Normal = Singleton<GameManager>.Instance.pool_bundle.GetEnemy();
        Normal.transform.localScale = new Vector3(1f, 1f, 1f);
        EnemyColor _mNormal = Normal.GetComponent<EnemyColor>();
        _enemys.Add(_mNormal);
        return _mNormal;
    }

}
