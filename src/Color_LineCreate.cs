/*
 * Links two player slots that enter its trigger. During play it spawns a pooled double unit and
 * colour soldier at its position every CreateTime seconds while both slots hold live, undragged
 * players. Its behaviour runs as a chain of coroutines that restart one another: E_UnPlayLineCheck
 * fills and drains the plain and coloured lines between rounds, then hands over to
 * E_PlayLineCreateColor once play starts with a usable pair, and each returns to E_UnPlayLineCheck
 * when play ends or the pair breaks. The fill helpers are called once per frame and return 1 when
 * full, 0 when empty and 3 otherwise, so callers loop on them. DoubleDamageSetting turns the two
 * colours into a grade that sets the spawn interval and drives the grade display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Color_LineCreate : MonoBehaviour
{
    public PlayerSlot[] _ps;
    public UISprite LineUpSprite;
    public UISprite LineDownSprite;
    public UISprite UnPlayLineSprite;
    public UISprite UnNormalLine;
    public UISprite CircleUp;
    public UISprite CircleDown;
    public GameObject CircleObj;

    /// <summary>
    /// Seconds of game-speed-scaled time between spawns, computed at the start of
    /// E_PlayLineCreateColor.
    /// </summary>
    public float CreateTime;

    public bool isLineActive;
    public AudioSource _audiosource;

    BoxCollider2D _box;
    public UILabel numberLabel;
    /// <summary>
    /// Soldiers spawned by this line; DeadSoldier drops them one at a time and AllDeadColor resets
    /// and drops them all at once.
    /// </summary>
    public List<SoldierColor> mySoldier = new List<SoldierColor>();
    /// <summary>
    /// The two slots this line joins. OnTriggerEnter2D keeps the upper slot, or with direction not
    /// 0 the right-hand slot, at index 0, and the colour code reads indices 0 and 1.
    /// </summary>
    public List<PlayerSlot> ClosePlayerSlot = new List<PlayerSlot>();
    public ColorGrade m_ColorGrade;
    public int direction = 0;
    /// <summary>
    /// Set by DoubleDamageSetting when the pair has grade 0; it keeps the plain line filled and
    /// shown instead of the coloured halves.
    /// </summary>
    bool sameColor;

    private void Awake()
    {
        _audiosource = GetComponent<AudioSource>();
        _box = GetComponent<BoxCollider2D>();
        numberLabel = GetComponentInChildren<UILabel>();
        m_ColorGrade = GetComponentInChildren<ColorGrade>();

        // The grade display stays hidden until DoubleDamageSetting shows it outside play.
        if (m_ColorGrade != null)
        {
            m_ColorGrade.gameObject.SetActive(false);
        }
    }

    void Start ()
    {
        LineCheckActive();
        if (numberLabel != null)
            numberLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stopping all coroutines first keeps a single check loop alive, since each loop restarts
    /// E_UnPlayLineCheck itself.
    /// </summary>
    public void Reset()
    {
        StopAllCoroutines();

        AllDeadColor();
        LineCheckActive();
    }

    void LineCheckActive()
    {
        StartCoroutine(E_UnPlayLineCheck());
    }

    /// <summary>
    /// Works like Reset, except the coloured line is first emptied and given one fill step before
    /// the check restarts.
    /// </summary>
    public void HomeCancle()
    {
        StopAllCoroutines();
        AllDeadColor();
        StartCoroutine(E_HomeCancle());
    }

    IEnumerator E_HomeCancle()
    {
        CircleObj.SetActive(false);
        bool isOffWait = false;
        LineUpSprite.fillAmount = 0;
        LineDownSprite.fillAmount = 0;
        // The loop body runs once because isOffWait is set at its end, so this waits at most one
        // frame.
        while (isOffWait.Equals(false))
        {
            if (UnPlayLineCreate(1).Equals(1))
            {
                yield return null;
            }
            isOffWait = true;
        }
        LineCheckActive();
    }

    IEnumerator E_UnPlayLineCheck()
    {
        CircleObj.SetActive(false);
        // Phase one fills the plain line; the call that finds it full also starts
        // E_ClosePlayerDoubleView.
        while (UnPlayLineNormalCreate(1) != 1)
        {
            yield return null;
        }

        // Phase two lasts until play starts. The coloured line grows toward full while the pair is
        // usable and drains otherwise, and this is checked again on every pass.
        while (Singleton<GameManager>.Instance.isPlay.Equals(false))
        {
            if (PlayerslotCheck())
            {
                if (UnPlayLineCreate(1).Equals(1))
                {
                    yield return null;
                }
            }
            else
            {
                if (UnPlayLineCreate(0).Equals(0))
                {
                    yield return null;
                }
                yield return null;
            }
            yield return null;
        }

        // Phase three: once play starts, the coloured line is emptied before the pair decides what
        // runs next.
        while (UnPlayLineCreate(0) != 0)
        {
            yield return null;
        }

        if (!PlayerslotCheck()) // 플레이어 슬롯 사용 X 시에
        {
            // Without a usable pair nothing spawns: the plain line drains, the loop waits out the
            // round and then starts over.
            while (UnPlayLineNormalCreate(0) != 0)
            {
                yield return null;
            }
            while (Singleton<GameManager>.Instance.isPlay.Equals(true))
            {
                yield return null;
            }
            StartCoroutine(E_UnPlayLineCheck());
        }
        else
        {
            CreateTime = 0;
            CircleObj.SetActive(false);

            while (UnPlayLineNormalCreate(0) != 0)
            {
                yield return null;
            }
            // Checked again because slots may have died or been dragged while the plain line
            // drained; if so, the check starts over.
            if (PlayerslotCheck())
            {
                StartCoroutine(E_PlayLineCreateColor());
            }
            else
            {
                UnNormalLine.gameObject.SetActive(false);
                StartCoroutine(E_UnPlayLineCheck());
            }
        }
        yield break;
    }

    /// <summary>
    /// Runs during play for a usable pair; it reads ClosePlayerSlot[0] and [1], so both must be
    /// present.
    /// </summary>
    IEnumerator E_PlayLineCreateColor()
    {
        float rateTime = 0;
        bool ColorLineSetting = false;

        Color _upColor = Shared.GetColor(ClosePlayerSlot[0].GetPlayer().myColor);
        Color _downColor = Shared.GetColor(ClosePlayerSlot[1].GetPlayer().myColor);
        LineUpSprite.color = _upColor;
        LineDownSprite.color = _downColor;

        CircleUp.color = _upColor;
        CircleDown.color =  _downColor;
        GameManager.BulletColor[] DoubleColor = new GameManager.BulletColor[] { ClosePlayerSlot[0].GetPlayer().myColor, ClosePlayerSlot[1].GetPlayer().myColor };
        int doubleActive = DoubleDamageSetting(ClosePlayerSlot);

        // CreateTime is half the summed cooldowns of the live slots, then shifted and clamped by
        // grade. Cooldowns 2 and 3 give 2.5. Grade 1 then makes it Mathf.Clamp(4.5, 2, 4) = 4,
        // grade 3 gives Clamp(6.5, 4, 6) = 6, and grade 5 gives Clamp(8.5, 6, 8) = 8.
        float totalCoolTime = 0;
        for(int i = 0; i< ClosePlayerSlot.Count; i++)
        {
            if(ClosePlayerSlot[i].GetPlayer().isLive == true)
            {
                totalCoolTime = totalCoolTime + Singleton<GameManager>.Instance.Battle_Action.ColorCoolTime(ClosePlayerSlot[i].GetPlayer().myColor);
            }
            
        }

        CreateTime = totalCoolTime / 2;

        if (doubleActive == 1)
        {
            CreateTime = Mathf.Clamp(CreateTime + 2, 2, 4);
        }
        else if(doubleActive == 3)
        {
            CreateTime = Mathf.Clamp(CreateTime + 4, 4, 6);
        }
        else if (doubleActive == 5)
        {
            CreateTime = Mathf.Clamp(CreateTime + 6, 6, 8);
        }
        // Grade 0 comes from equal colours, a dead player or an ungraded pair, and spawns nothing.
        // The line drains, and the check restarts only after play ends.
        if (doubleActive == 0)
        {
            CircleObj.SetActive(false);
            AllDeadColor();
            while (PlayLineCreate(0) != 0)
            {
                yield return null;
            }
            while (Singleton<GameManager>.Instance.isPlay.Equals(true))
            {
                yield return null;
            }
            StartCoroutine(E_UnPlayLineCheck());
            yield break;
        }
        // The circle appears only after the coloured line is full; the first fill step runs one
        // frame after the coroutine starts.
        while (ColorLineSetting.Equals(false))
        {
            yield return null;

            if (PlayLineCreate(1) == 1)
            {
                ColorLineSetting = true;
                CircleObj.SetActive(true);
            }


        }
        // The loop leaves as soon as either slot dies or is dragged.
        while (PlayerslotCheck().Equals(true))
        {
            // Play ended with the pair intact. Soldiers are reset on every frame while the line
            // drains, and once it is empty the check restarts and the loop ends.
            if (!Singleton<GameManager>.Instance.isPlay)
            {
                AllDeadColor();
                if (PlayLineCreate(0) == 0)
                {
                    StartCoroutine(E_UnPlayLineCheck());
                    break;
                }
            }
            else
            {
                // The circle scales from 0 to 2.4 and turns 183 degrees clockwise over each
                // interval. With CreateTime 4 and rateTime 2, it is at scale 1.2 and -91.5
                // degrees.
                rateTime += Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
                float Scale = (rateTime / CreateTime) * 2.4f;
                float rotationIndex = (rateTime / CreateTime) * 183;
                Quaternion _quat = Quaternion.Euler(0, 0, -rotationIndex);
                CircleObj.transform.localScale = new Vector2(Scale, Scale);
                CircleObj.transform.localRotation = _quat;

                // At the end of an interval one unit is spawned and the timer restarts from 0,
                // dropping any time past CreateTime.
                if (CreateTime <= rateTime)
                {
                    CircleObj.transform.localScale = new Vector2(1, 1);

                    CreateChildColor(DoubleColor);
                  
                    rateTime = 0;
                    Singleton<GameManager>.Instance.SoundManager.EffectSound(_audiosource, Singleton<GameManager>.Instance.SoundManager.doubleUnit, 0.4f);
                }
            }
            yield return null;
        }
        // The pair broke up: during play, or after play stopped but before the line had drained.
        if (Singleton<GameManager>.Instance.isPlay || !PlayerslotCheck())
        {
            // Existing soldiers are reset before the drain, and the restarted check then decides
            // what runs next.
            CircleObj.SetActive(false);
            AllDeadColor();
            while (PlayLineCreate(0) != 0)
            {
                yield return null;
            }
            StartCoroutine(E_UnPlayLineCheck());
        }
    }

    /// <summary>
    /// Spawns a pooled double unit at this line's position, at scale 1 and 50 by 50, and a pooled
    /// colour soldier at the same position. The soldier gets a back-reference to this line, the
    /// pair's colours and a per-colour count of the slots.
    /// </summary>
    public void CreateChildColor(GameManager.BulletColor[] _DoubleColor)
    {
        // DoubleColor
        GameObject _doubleUnit = Singleton<GameManager>.Instance.pool_bundle.Get_DoubleUnit();
        _doubleUnit.transform.position = this.transform.position;
        _doubleUnit.transform.localScale = new Vector3(1, 1, 1);
        UI2DSprite _sprite = _doubleUnit.GetComponent<UI2DSprite>();
        _sprite.width = 50;
        _sprite.height = 50;

        // Colour soldier
        Vector3 ranVec;
        GameObject _colorSoldier = Singleton<GameManager>.Instance.pool_bundle.GetSoldierColor();
        float randomX = Random.Range(this.transform.position.x - 0.05f, this.transform.position.x + 0.05f);
        float randomY = Random.Range(this.transform.position.y - 0.05f, this.transform.position.y + 0.05f);

        ranVec = new Vector3(randomX, randomY, 0);

        _colorSoldier.transform.position = this.transform.position;
        _colorSoldier.transform.localScale = new Vector3(1, 1, 1);

        SoldierColor _soldier = _colorSoldier.GetComponent<SoldierColor>();

        // Counts are indexed red 0, yellow 1, blue 2 and green 3; any other colour is not counted.
        // A red slot and a blue slot give {1, 0, 1, 0}.
        int[] colorCounts = new int[4] { 0, 0, 0, 0 };

        for (int i = 0; i < ClosePlayerSlot.Count; i++)
        {
            if (ClosePlayerSlot[i].GetPlayer().myColor != GameManager.BulletColor.end)
            {
                switch (ClosePlayerSlot[i].GetPlayer().myColor)
                {
                    case GameManager.BulletColor.red:
                        colorCounts[0]++;
                        break;
                    case GameManager.BulletColor.yellow:
                        colorCounts[1]++;
                        break;
                    case GameManager.BulletColor.green:
                        colorCounts[3]++;
                        break;
                    case GameManager.BulletColor.blue:
                        colorCounts[2]++;
                        break;
                }
            }
        }
        // The back-reference lets the soldier hand itself to DeadSoldier.
        _soldier.color_Line = this;
        _soldier.SetColor(_DoubleColor, colorCounts);
        mySoldier.Add(_soldier);
    }

    /// <summary>
    /// Returns true when at least two slots hold a player that is live and not being dragged; a
    /// slot whose check throws is simply not counted. With three slots and one of them being
    /// dragged, the count is 2 and the result is true.
    /// </summary>
    bool PlayerslotCheck()
    {
        bool usable = false;

        int ActiveSlotCount = 0;
        for (int i = 0; i < ClosePlayerSlot.Count; i++)
        {
            try
            {
                if (ClosePlayerSlot[i].GetPlayer().isLive == true && ClosePlayerSlot[i].GetPlayer().DragTarget == false)
                {
                    ActiveSlotCount++;
                }
            }
            catch
            {
                usable = false;
            }

        }

        if(2 <= ActiveSlotCount)
        {
            usable = true;
            return usable;
        }
        else
        {
            return usable;
        }


    }

    /// <summary>
    /// The soldier is reset whether or not this line was tracking it.
    /// </summary>
    public void DeadSoldier(SoldierColor soldier)
    {
        if(mySoldier.Contains(soldier))
        {
            mySoldier.Remove(soldier);
        }
        
        soldier.Reset();
    }

    /// <summary>
    /// Resets every tracked soldier, then empties the list.
    /// </summary>
    void AllDeadColor()
    {
        foreach(SoldierColor item in mySoldier)
        {
            item.Reset();
        }
        mySoldier.Clear();
    }



    /// <summary>
    /// Steps the coloured line one frame toward empty (type 0) or full (any other type), at one
    /// full fill per game-speed-scaled second, so GameSpeed 2 fills it in half a second. The bound
    /// is checked before the step, so the frame that reports 0 or 1 still applies one more step
    /// after the clamp. It always hides the plain line.
    /// </summary>
    public int PlayLineCreate(int type)
    {
        int _returnInt = 3;
        UnNormalLine.gameObject.SetActive(false);
        if (type == 0)
        {
            if(LineUpSprite.fillAmount <= 0)
            {
                LineUpSprite.fillAmount = 0;
                LineDownSprite.fillAmount = 0;
                _returnInt = 0;
            }
            LineUpSprite.fillAmount -= Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
            LineDownSprite.fillAmount -= Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
        }
        else
        {
            if (LineUpSprite.fillAmount >= 1)
            {
                LineUpSprite.fillAmount = 1;
                LineDownSprite.fillAmount = 1;
                _returnInt = 1;
            }
            LineUpSprite.fillAmount += Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
            LineDownSprite.fillAmount += Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
            
        }

        return _returnInt;
        
    }

    public int UnPlayLineCreate(int type)
    {
        int _returnInt = 3;
        // With no slots nothing moves and 3 is returned; type 1 reads indices 0 and 1, so it
        // expects two slots.
        if (ClosePlayerSlot.Count > 0)
        {
            if (type == 1)
            {
                Color _upColor = Shared.GetColor(ClosePlayerSlot[0].GetPlayer().myColor);
                Color _downColor = Shared.GetColor(ClosePlayerSlot[1].GetPlayer().myColor);
                // The halves are recoloured and the pair re-graded only when a slot's colour has
                // changed.
                if (LineUpSprite.color != _upColor || LineDownSprite.color != _downColor)
                {
                    LineUpSprite.color = _upColor;
                    LineDownSprite.color = _downColor;
                    DoubleDamageSetting(ClosePlayerSlot);
                }
            }

            // Unlike PlayLineCreate, the drain steps only while the line is not empty, and the
            // plain line is shown.
            if (type == 0)
            {
                if (LineUpSprite.fillAmount <= 0)
                {
                    LineUpSprite.fillAmount = 0;
                    LineDownSprite.fillAmount = 0;
                    _returnInt = 0;
                }
                else
                {
                    LineUpSprite.fillAmount -= Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
                    LineDownSprite.fillAmount -= Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
                }
                UnNormalLine.gameObject.SetActive(true);
            }
            else
            {
                if (LineUpSprite.fillAmount >= 1)
                {
                    LineUpSprite.fillAmount = 1;
                    LineDownSprite.fillAmount = 1;
                    _returnInt = 1;
                }
                LineUpSprite.fillAmount += Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
                LineDownSprite.fillAmount += Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
                // Outside play the plain line shows only for same-colour pairs; during play it is
                // hidden.
                if (!Singleton<GameManager>.Instance.isPlay)
                {
                    if (sameColor)
                    {
                        UnNormalLine.gameObject.SetActive(true);
                    }
                    else
                    {
                        UnNormalLine.gameObject.SetActive(false);
                    }
                }
                else
                {
                    UnNormalLine.gameObject.SetActive(false);
                }
            }
        }

        return _returnInt;
    }

    /// <summary>
    /// Drives the plain line: on drain it instead grows while sameColor is set, which keeps it
    /// filled, and reports 0 at once.
    /// </summary>
    public int UnPlayLineNormalCreate(int type)
    {
        int _returnInt = 3;

        // The plain line is visible only outside play, whatever the type.
        if (Singleton<GameManager>.Instance.isPlay == true)
        {
            UnNormalLine.gameObject.SetActive(false);
        }
        else
        {
            UnNormalLine.gameObject.SetActive(true);
        }

        

        if (type == 0)
        {
            if (UnNormalLine.fillAmount <= 0)
            {
                UnNormalLine.fillAmount = 0;
                _returnInt = 0;
            }
            if (!sameColor)
            {
                UnNormalLine.fillAmount -= Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
            }
            else
            {
                UnNormalLine.fillAmount += Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
                _returnInt = 0;
            }
        }
        else
        {
            // Each call that finds the line full starts another delayed grade refresh;
            // E_UnPlayLineCheck stops calling once 1 is returned.
            if (UnNormalLine.fillAmount >= 1)
            {
                UnNormalLine.fillAmount = 1;
                _returnInt = 1;

                //플레이어 슬롯 조합 표기창 정보 제공
                StartCoroutine(E_ClosePlayerDoubleView());
            }
            UnNormalLine.fillAmount += Time.deltaTime * Singleton<GameManager>.Instance.GameSpeed;
        }

        return _returnInt;

    }

    /// <summary>
    /// Waits one second with WaitForSeconds, which follows Unity time and not GameSpeed, then
    /// refreshes the grade display if the coloured line is already full.
    /// </summary>
    IEnumerator E_ClosePlayerDoubleView()
    {
        yield return new WaitForSeconds(1f);
        if (ClosePlayerSlot.Count > 0)
        {
            if (LineUpSprite.fillAmount >= 1)
            {
                DoubleDamageSetting(ClosePlayerSlot);
            }
        }
    }

    /// <summary>
    /// Collects each PlayerSlot once. With two collected, the pair is ordered so index 0 has the
    /// larger y (direction 0) or the larger x (otherwise), and the box collider is turned off so no
    /// later slot is collected. Slots at y 1 and y 2 are swapped so the one at y 2 comes first.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<PlayerSlot>())
        {
            PlayerSlot _playerSlot = other.GetComponent<PlayerSlot>();
            if (ClosePlayerSlot.Contains(_playerSlot).Equals(false))
            {
                ClosePlayerSlot.Add(_playerSlot);
                if(ClosePlayerSlot.Count > 1)
                {
                    if (direction == 0)
                    {
                        if(ClosePlayerSlot[0].transform.position.y < ClosePlayerSlot[1].transform.position.y)
                        {
                            PlayerSlot _swap = ClosePlayerSlot[1];
                            ClosePlayerSlot[1] = ClosePlayerSlot[0];
                            ClosePlayerSlot[0] = _swap;
                        }
                    }
                    else
                    {
                        if (ClosePlayerSlot[0].transform.position.x < ClosePlayerSlot[1].transform.position.x)
                        {
                            PlayerSlot _swap = ClosePlayerSlot[1];
                            ClosePlayerSlot[1] = ClosePlayerSlot[0];
                            ClosePlayerSlot[0] = _swap;
                        }
                    }
                    _box.enabled = false;
                }
                
            }
        }
    }

    /// <summary>
    /// Returns the pair's grade: 0 if any player is dead or the colours match, 1 for red-green or
    /// yellow-blue, 3 for red-yellow or blue-green, and 5 for red-blue or yellow-green, in either
    /// order. Any other colour falls through to 0. Outside play it also shows the grade display
    /// 0.03 above the line and sets the coloured halves and sameColor.
    /// </summary>
    public int DoubleDamageSetting(List<PlayerSlot> _playerslot)
    {
        for(int i = 0; i < _playerslot.Count; i++)
        {
            if(_playerslot[i].GetPlayer().isLive == false)
            {
                m_ColorGrade.gameObject.SetActive(false);
                return 0;
            }
        }
        int returns = 0;
        // Only indices 0 and 1 are graded, so the list needs at least two slots here.
        GameManager.BulletColor _color_1 = _playerslot[0].GetPlayer().myColor;
        GameManager.BulletColor _color_2 = _playerslot[1].GetPlayer().myColor;

        if(_color_1 == _color_2)
        {
            returns = 0;
        }
        else
        {
            switch(_color_1)
            {
                case GameManager.BulletColor.red:
                    if(_color_2 == GameManager.BulletColor.red)
                    {
                        returns = 0;
                    }
                    if (_color_2 == GameManager.BulletColor.yellow)
                    {
                        returns = 3;
                    }
                    if (_color_2 == GameManager.BulletColor.green)
                    {
                        returns = 1;
                    }
                    if (_color_2 == GameManager.BulletColor.blue)
                    {
                        returns = 5;
                    }
                    break;
                case GameManager.BulletColor.yellow:
                    if (_color_2 == GameManager.BulletColor.red)
                    {
                        returns = 3;
                    }
                    if (_color_2 == GameManager.BulletColor.yellow)
                    {
                        returns = 0;
                    }
                    if (_color_2 == GameManager.BulletColor.green)
                    {
                        returns = 5;
                    }
                    if (_color_2 == GameManager.BulletColor.blue)
                    {
                        returns = 1;
                    }
                    break;
                case GameManager.BulletColor.blue:
                    if (_color_2 == GameManager.BulletColor.red)
                    {
                        returns = 5;
                    }
                    if (_color_2 == GameManager.BulletColor.yellow)
                    {
                        returns = 1;
                    }
                    if (_color_2 == GameManager.BulletColor.green)
                    {
                        returns = 3;
                    }
                    if (_color_2 == GameManager.BulletColor.blue)
                    {
                        returns = 0;
                    }
                    break;
                case GameManager.BulletColor.green:
                    if (_color_2 == GameManager.BulletColor.red)
                    {
                        returns = 1;
                    }
                    if (_color_2 == GameManager.BulletColor.yellow)
                    {
                        returns = 5;
                    }
                    if (_color_2 == GameManager.BulletColor.green)
                    {
                        returns = 0;
                    }
                    if (_color_2 == GameManager.BulletColor.blue)
                    {
                        returns = 3;
                    }
                    break;

            }
        }

        // During play the grade display is hidden, and sameColor and the line sprites are left as
        // they are.
        if(Singleton<GameManager>.Instance.isPlay == true)
        {
            if (m_ColorGrade != null)
            {
                m_ColorGrade.gameObject.SetActive(false);
            }
        }
        else if (m_ColorGrade != null)
        {
            m_ColorGrade.gameObject.SetActive(true);
            Vector2 _gradePos = this.transform.position;
            _gradePos.y += 0.03f;
            m_ColorGrade.transform.position = _gradePos;

            // Grades 3, 5 and 1 show the coloured halves and use ColorOn codes 2, 3 and 1, which
            // are set only while the coloured line is not completely full. Grade 0 hides the
            // halves, sets sameColor and uses code 4.
            if(returns == 3)
            {
                LineUpSprite.gameObject.SetActive(true);
                LineDownSprite.gameObject.SetActive(true);
                sameColor = false;
                if(LineUpSprite.fillAmount != 1)
                {
                    m_ColorGrade.ColorOn(2);
                }
            }
            else if (returns == 5)
            {
                LineUpSprite.gameObject.SetActive(true);
                LineDownSprite.gameObject.SetActive(true);
                sameColor = false;
                if (LineUpSprite.fillAmount != 1)
                {
                    m_ColorGrade.ColorOn(3);
                }
            }
            else if (returns == 1)
            {
                LineUpSprite.gameObject.SetActive(true);
                LineDownSprite.gameObject.SetActive(true);
                sameColor = false;
                if (LineUpSprite.fillAmount != 1)
                {
                    m_ColorGrade.ColorOn(1);
                }
            }
            else
            {
                LineUpSprite.gameObject.SetActive(false);
                LineDownSprite.gameObject.SetActive(false);
                sameColor = true;
                m_ColorGrade.ColorOn(4);
            }
        }

        return returns;
    }
}
