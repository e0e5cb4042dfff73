/*
 * Builds an endless scrolling course from pooled pattern GameObjects. PatternManager keeps two
 * live segments, CurPattern and NextPattern. CreatePattern picks the first pattern tier whose
 * TargetCount the run's Count has reached, takes an inactive object from that tier's pool, places
 * it 25.1 units to the right of the current segment and activates it; ReleaseCurPattern then
 * retires the current segment and promotes the next one. Update turns speed into distance and
 * applies speed steps as Count crosses thresholds, and ColorData tiers recolor the background in
 * the same way. Fever and random-character lists replace the current segment before chaining into
 * the next one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PatternData
{
    public int TargetCount;
    public GameObject[] PatternList;
    /// <summary>
    /// Set by GetData. Once set, IsTargetCount returns false, and nothing in this class clears it,
    /// so each tier is taken at most once.
    /// </summary>
    private bool m_Action;
    private int m_index;

    /// <summary>
    /// Example: TargetCount 10 with count 12 gives true, until GetData marks the tier as taken.
    /// </summary>
    public bool IsTargetCount(int count)
    {
        if (m_Action == true)
        {
            return false;
        }

        if (TargetCount <= count)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the same instance rather than a copy, so a caller's CurrPatternData shares this
    /// tier's pool and flags.
    /// </summary>
    public PatternData GetData()
    {
        m_Action = true;
        return this;
    }

    /// <summary>
    /// Makes up to 100 random probes for an inactive entry, then falls back to a linear scan. It
    /// returns null only when every entry is active. Expects a non-empty PatternList.
    /// </summary>
    public GameObject GetPattern()
    {

        for (int i = 0; i < 100; ++i)
        {
            int random = UnityEngine.Random.Range(0, PatternList.Length);
            if (PatternList[random].activeInHierarchy == false)
            {
                return PatternList[random];
            }
        }

        foreach (GameObject data in PatternList)
        {
            if (data.activeInHierarchy)
            {
                continue;
            }

            return data;
        }
        

        return null;
    }

    /// <summary>
    /// Round robin that skips at most one active entry. Example: length 3, m_index 2 and entry 2
    /// active: the index wraps to 0 and entry 0 is returned even if it is active, and m_index ends
    /// at 1.
    /// </summary>
    public GameObject GetIndexPattern()
    {
        if (m_index >= PatternList.Length)
        {
            m_index = 0;
        }

        if (PatternList[m_index].activeInHierarchy)
        {
            m_index += 1;
            if (m_index >= PatternList.Length)
            {
                m_index = 0;
            }
        }

        return PatternList[m_index++];
    }
}

[System.Serializable]
public class ColorData
{
    public int TargetCount;
    /// <summary>
    /// Set in CreatePattern after ChangeColor, so each color tier fires once.
    /// </summary>
    [HideInInspector] public bool Action;
    public Color ColorValue = Color.white;

    /// <summary>
    /// Messages every object tagged "BG" at call time, passing ColorValue to its StartChangeColor.
    /// </summary>
    public void ChangeColor()
    {
        GameObject[] BGList = GameObject.FindGameObjectsWithTag("BG");
        foreach (GameObject data in BGList)
        {
            data.SendMessage("StartChangeColor",ColorValue);
        }
    }
}

[System.Serializable]
public class FeverPatternData
{
    public GameObject[] PatternList;
}


[System.Serializable]
public class RandomPlayerPatternData
{
    public GameObject[] StartPatternList;
    public GameObject[] EndPatternList;
    public PatternData[] PatternList;
    /// <summary>
    /// Keeps the last tier chosen for this character, so later calls reuse it until another tier
    /// qualifies.
    /// </summary>
    [HideInInspector] public PatternData CurrPatternData;
}

public class PatternManager : MonoBehaviour
{
    public float InitSpeed = 0;
    public float DistanceOffset;

    
    
    /// <summary>
    /// Receives the new step speed instead of Speed while the player is boosting.
    /// </summary>
    [HideInInspector] public float NextSpeed;

    public SpeedData[] SpeedDataList;
    public float MaxSpeed = 0;
    public InGameUICtrl UICtrl;

    public GameObject[] StartPatternList;
    public GameObject CurPattern;
    public GameObject NextPattern;
    public PatternData CurrPatternData;

    public ColorData[] ColorList;
    public PatternData[] PatternList;
    public FeverPatternData[] FeverPatternList;
    public RandomPlayerPatternData[] RndCharacterPatternList;

    private int m_AddSpeedValue = 1;
    /// <summary>
    /// Raised by UpdateCount and compared against the SpeedData, ColorData and PatternData
    /// thresholds.
    /// </summary>
    public int Count;
    public float Speed;
    public bool IsPlay;
    private float m_Distance;
    /// <summary>
    /// Speed as captured in Start; SpeedInit restores it.
    /// </summary>
    private float m_OldSpeed;
    private Color m_CurrColor;
    /// <summary>
    /// Set when a start segment is placed, and used by later calls while CurPattern is non-null.
    /// </summary>
    private int m_RndCharIndex = 0;

    private PlayerCtrl m_PlayerCtrl;

    private static PatternManager m_Instance = null;
    /// <summary>
    /// Falls back to a lookup by tag when called before Awake has stored the instance.
    /// </summary>
    public static PatternManager GetInstance()
    {
        if (m_Instance == null)
        {
            GameObject obj = GameObject.FindWithTag("PatternManager");
            m_Instance = obj.GetComponent<PatternManager>();
        }
        return m_Instance;
    }
    void Awake()
    {
        m_Instance = this;
    }
	// Use this for initialization
	void Start () {

        GameObject obj = GameObject.FindWithTag("PlayerRoot");
        if (obj != null)
        {
            m_PlayerCtrl = obj.GetComponent<PlayerCtrl>();

        }

        m_CurrColor = Color.white;

	    m_OldSpeed = Speed;
        // Example: the start segment goes to x 11, so CreatePattern places the next segment at x
        // 36.1 if a tier qualifies at the current Count.
        int index = UnityEngine.Random.Range(0, StartPatternList.Length);
        GameObject pattern = StartPatternList[index];
        pattern.transform.position = new Vector3(11f, pattern.transform.position.y, pattern.transform.position.z);
        CurPattern = pattern;
        pattern.SetActive(true);
        CreatePattern();
	}

	// Update is called once per frame
	void Update () {
        IsPlay = UICtrl.IsPlay;
	    if (IsPlay == false)
	    {
            return;
	    }
        // Added once per frame, not scaled by Time.deltaTime. Example: Speed 5, InitSpeed 0 and
        // DistanceOffset 0.01 add 0.05 per frame.
        m_Distance += (InitSpeed + Speed) * DistanceOffset;
        UICtrl.UpdateMoveDistance((int)m_Distance);
        // Applies the first unapplied entry whose threshold is reached, then stops, so at most one
        // speed step lands per frame and list order decides which one.
        foreach (SpeedData data in SpeedDataList)
        {
	        if (data.Action) { continue;}

	        if (data.TargetCount <= Count)
	        {
                if (m_PlayerCtrl.IsState(PlayerCtrl.STATE.BOOSTER))
                {
                    NextSpeed = data.SpeedValue;
                }
                else
                {
                    SetSpeed(data.SpeedValue, data.LerpTime);
                }
                data.Action = true;
                break;
	        }
        }
    }

    public void UpdateCount()
    {
        Count++;
    }

    public void CreatePattern()
    {
        GameObject pattern = null;
        // Applies the first unapplied color tier that Count has reached, once only.
        foreach (ColorData data in ColorList)
        {
            if (data.Action)
            {
                continue;
            }
            
            if (data.TargetCount <= Count)
            {
                data.ChangeColor();
                data.Action = true;
                break;
            }
        }

        // The first eligible untaken tier wins. When none newly qualifies, CurrPatternData stays
        // on the previous tier and keeps supplying patterns.
        foreach (PatternData data in PatternList)
        {
            if (data.IsTargetCount(Count))
            {
                CurrPatternData = data.GetData();
                break;
            }
        }

        if (CurrPatternData != null)
        { pattern = CurrPatternData.GetPattern(); }


        // With no tier yet, or an exhausted pool, NextPattern is left as it was and nothing is
        // placed.
        if (pattern == null)
        {
            GameCtrl.DebugPrint("Not Found Pattern");
            return;
        }
        NextPattern = pattern;

        Vector3 currPos = CurPattern.transform.position;

        float gapX = 0;
        // All three tag cases use the same 25.1 gap.
        if (CurPattern.CompareTag("FeverPattern"))
        {
            gapX = 25.1f;
        }
        else if (CurPattern.CompareTag("RndCharPattern"))
        {
            gapX = 25.1f;
        }
        else
        {
            gapX = 25.1f;
        }

        // Only x changes; the new segment keeps the current segment's y and z.
        NextPattern.transform.position = new Vector3(currPos.x + gapX, currPos.y, currPos.z);
        ActivePattern(true);

    }

    public void CreateFeverPattern(int nType)
    {
        // nType selects the fever set. The chosen object becomes CurPattern directly, 25.1 units
        // right of the camera.
        int nIndex = Random.Range(0, FeverPatternList[nType].PatternList.Length);
        CurPattern = FeverPatternList[nType].PatternList[nIndex];
        CurPattern.transform.position = new Vector3(InGameUICtrl.GetInstance().MainCamera.transform.position.x + 25.1f, CurPattern.transform.position.y, CurPattern.transform.position.z);
        ActivePattern(false);

        // Moves the player to the segment's left end on x, so play resumes from its start.
        PatternCtrl pCtrl = CurPattern.GetComponent<PatternCtrl>();
        if (pCtrl != null)
        {
            float posX = pCtrl.m_LeftEnd.transform.position.x;
            Vector3 pos = PlayerCtrl.GetInstance().transform.position;
            PlayerCtrl.GetInstance().transform.position = new Vector3(posX, pos.y, pos.z);
        }

        CreatePattern();
    }

    /// <summary>
    /// A null CurPattern (as left by ReleaseCurPattern with no next segment) selects the branch. An
    /// end segment goes 15 units left of the camera and hands over to CreatePattern, while a start
    /// segment goes 2.5 units right and records index. Otherwise index is ignored and
    /// m_RndCharIndex is used.
    /// </summary>
    public void CreateRndCharacterPattern(int index, bool IsStart)
    {
        if (CurPattern == null)
        {
            if (IsStart == false)
            {
                CurPattern =
                    RndCharacterPatternList[index].EndPatternList[
                        UnityEngine.Random.Range(0, RndCharacterPatternList[index].EndPatternList.Length)];
                CurPattern.transform.position = new Vector3(InGameUICtrl.GetInstance().MainCamera.transform.position.x - 15, CurPattern.transform.position.y, CurPattern.transform.position.z);
                ActivePattern(false);
                CreatePattern();
                return;
            }
            else
            {
                CurPattern =
                    RndCharacterPatternList[index].StartPatternList[
                        UnityEngine.Random.Range(0, RndCharacterPatternList[index].StartPatternList.Length)];
                CurPattern.transform.position = new Vector3(InGameUICtrl.GetInstance().MainCamera.transform.position.x + 2.5f, CurPattern.transform.position.y, CurPattern.transform.position.z);
                ActivePattern(false);
                m_RndCharIndex = index;
            }
        }


        foreach (PatternData data in RndCharacterPatternList[m_RndCharIndex].PatternList)
        {
            if (data.IsTargetCount(Count))
            {
                RndCharacterPatternList[m_RndCharIndex].CurrPatternData = data.GetData();
                break;
            }
        }

        GameObject pattern = null;
        if (RndCharacterPatternList[m_RndCharIndex].CurrPatternData != null)
        { pattern = RndCharacterPatternList[m_RndCharIndex].CurrPatternData.GetPattern(); }



        if (pattern == null)
        {
            GameCtrl.DebugPrint("Not Found Pattern");
            return;
        }
        NextPattern = pattern;

        Vector3 currentPos = CurPattern.transform.position;

        // This gap is 26, against 25.1 in CreatePattern.
        float gapX = 26f;
        NextPattern.transform.position = new Vector3(currentPos.x + gapX, currentPos.y, currentPos.z);
        ActivePattern(true);

    }

    /// <summary>
    /// If NextPattern is null, CurPattern becomes null, which CreateRndCharacterPattern tests for.
    /// </summary>
    public void ReleaseCurPattern()
    {
        CurPattern.SetActive(false);
        CurPattern = NextPattern;
        NextPattern = null;
    }

    public void SpeedInit()
    {
        Speed = m_OldSpeed;
    }

    /// <summary>
    /// LerpTime 0 sets the speed at once; any other value eases toward it over LerpTime seconds.
    /// </summary>
    public void SetSpeed(float speed, float LerpTime = 0)
    {
        if (LerpTime == 0)
        {
            Speed = speed;
        }
        else
        {
            StartCoroutine(UpdateSpeed(speed, LerpTime));
        }
    }

    /// <summary>
    /// t grows by elapsed game time divided by LerpTime. Example: LerpTime 2 with 0.5 s frames
    /// gives t 0.25, 0.5, 0.75, 1. The final assignment snaps to the exact target, since t can
    /// overshoot.
    /// </summary>
    IEnumerator UpdateSpeed(float speed, float LerpTime)
    {
        float t = 0, fLastTime = Time.time;
        float startSpeed = Speed;

        while (t < 1)
        {
            t += (Time.time - fLastTime) / LerpTime;
            fLastTime = Time.time;
            Speed = Mathf.Lerp(startSpeed, speed, t);
            yield return null;
        }
        Speed = speed;
    }

    /// <summary>
    /// Bubble sort, ascending by TargetCount, so the first-eligible loop in CreatePattern meets
    /// lower thresholds first.
    /// </summary>
    void TargetCountSort()
    {
        for (int j = 0; j < PatternList.Length; ++j)
        {
            for (int i = 0; i < PatternList.Length - 1; ++i)
            {
                if (PatternList[i].TargetCount > PatternList[i + 1].TargetCount)
                {
                    PatternData p = PatternList[i];
                    PatternList[i] = PatternList[i + 1];
                    PatternList[i + 1] = p;
                }
            }
        }
    }

    /// <summary>
    /// Re-enables every direct child as well, so children switched off individually are restored
    /// when a pooled object is reused. Grandchildren keep their state.
    /// </summary>
    public void ActivePattern(bool IsNext)
    {
        GameObject pattern = null;
        if (IsNext)
        {
            pattern = NextPattern;
        }
        else
        {
            pattern = CurPattern;
        }

        if (pattern == null)
        {
            return;
        }

        pattern.SetActive(true);

        for (int i = 0, end = pattern.transform.childCount; i < end; ++i)
        {
            Transform pEffectPattern = pattern.transform.GetChild(i);
            pEffectPattern.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Deactivates both segments but keeps the references.
    /// </summary>
    public void HidePattern()
    {
        if (CurPattern != null)
        {
            CurPattern.SetActive(false);
        }

        if (NextPattern != null)
        {
            NextPattern.SetActive(false);
        }
    }

}
